/*
 * Holds a record as a value type with Clear, All and methods that reset or copy groups of fields.
 * DontCopy blanks the fields it lists after a whole-struct copy. SetMasterKubun takes seven
 * settings from a TItemMemoryRc, and SetNeedOrgVal takes those same seven plus several quantity,
 * Seiban and link fields from another TSlipRc. ClearSeib empties Seiban and BEda and also adds a
 * key for POrder and PEda to AllocationManager.ClearedSlip; it is the only member that touches
 * shared state.
 */
namespace AlneNix
{
    public struct TSlipRc
    {
        public string POrder;
        public int PEda;
        public int KBan;
        public string Code;

        public decimal KariVol;
        public string Bumo;
        public string Vendor;

        /// <summary>
        /// KVol and KVol0 are properties over the public fields _KVol and _KVol0, so reading or
        /// writing either the property or the field has the same effect. HVol, by contrast, has a
        /// private backing field.
        /// </summary>
        public decimal _KVol;
        public decimal KVol
        {
            get { return _KVol; }
            set { _KVol = value; }
        }

        public decimal _KVol0;
        public decimal KVol0
        {
            get { return _KVol0; }
            set { _KVol0 = value; }
        }

		private decimal _HVol;
		public decimal HVol{
			get { return _HVol; }
			set { _HVol = value; }
		}
	
        public decimal WVol;

        public decimal TJitu;
        public int Ema;
        public string PDate;
        public string NDate;
        public string IDate;

        public decimal DTime, STime;

        public decimal Tax, Rate, CRate;

        public string YDate, DDate;
        public string FstDDate;
        public string PSumi;

        public decimal TJituM;
        public decimal SikaVol;

        public string JCode;
        public string WCode;

        public string Rev;
        public string Opt;
        public string Seiban;
        public int BEda;

        public int TID;
        public decimal Price;

        public string VCode;
        public string NextBumo;
        public string Hokan;

        public int Hand;

        public int DoFukusuu;
        public int DoSeiban;
        public int LinkSlip;
        public int DoRirekiOya;
        public int DoRirekiKo;
        public int PickKu;
        public int KoutHiki;

        public string BDate, BTime;
        public string Dengon;
        public string Note;
        public string SysNote;

        public string ApproveKey;

        public string Approver;
        public string ApproveDate;

        public string ODate;

        public int Himoku;
        public int WAtrn;

        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
            // WCode defaults to "NONE", KoutHiki to 1, CRate to 1.0M and NextBumo to
            // AppGlobals.NotNextBumo; all other fields get empty strings or 0.
            POrder = "";
            PEda = 0;
            KBan = 0;
            Code = "";
            KariVol = 0;
            Bumo = "";
            Vendor = "";
            KVol = 0;
            KVol0 = 0;
            HVol = 0;
            WVol = 0;
            TJitu = 0;
            Ema = 0;
            PDate = "";
            NDate = "";
            IDate = "";
            DTime = 0;
            STime = 0;
            Tax = 0;
            Rate = 0;
            CRate = 1.0M;
            YDate = "";
            DDate = "";
            FstDDate = "";
            PSumi = "";
            TJituM = 0;
            SikaVol = 0;
            JCode = "";
            WCode = "NONE";
            Rev = "";
            Opt = "";
            Seiban = "";
            BEda = 0;
            TID = 0;
            Price = 0;
            VCode = "";
            Hokan = "";
            NextBumo = AppGlobals.NotNextBumo;
            Hand = 0;
            DoFukusuu = 0;
            DoSeiban = 0;
            LinkSlip = 0;
            DoRirekiOya = 0;
            DoRirekiKo = 0;
            PickKu = 0;
            KoutHiki = 1;
            BDate = "";
            BTime = "";
            Dengon = "";
            Note = "";
            SysNote = "";
            ApproveKey = "";
            Approver = "";
            ApproveDate = "";
            ODate = "";
            Himoku = 0;
            WAtrn = 0;
            InputDate = 0;
            InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TSlipRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion

        //
        // 構造体メンバ関数にする
        // 構造体コピーで、必要なものはクリアしなくてよいはず
        //
        public void DontCopy(bool include)
		{
            // Runs after a whole-struct copy to blank the fields listed here. Fields not listed,
            // such as POrder, Code, KVol and the DoFukusuu-style settings, keep the copied values.
            TJitu = 0;
            TJituM = 0;
			SikaVol = 0;
			IDate = "";

			// With include true, Seiban and BEda are blanked as well; with false they keep the
			// copied values.
			if (include)
			{
                Seiban = "";
                BEda = 0;
            }

            HVol = 0;
			DDate = "";
			PSumi = "";
			FstDDate = "";
			BDate = "";
			BTime = "";
			ApproveDate = "";
			ApproveKey = "";
			Approver = "";
			WAtrn = 0;
			Dengon = "";
			LinkSlip = 0;
			Ema = 0;
			KariVol = 0;
		}

		public void ClearSeib()
        {
            Seiban = "";
            BEda = 0;
            // The key is built from the current POrder and PEda, so both must already be set when
            // this runs, or the entry added to the shared collection will not match the record.
            AllocationManager.ClearedSlip.Add(AllocationManager.MakeClearedSlipKey(POrder, PEda));
        }

        /// <summary>
        /// Copies DoMultiple into DoFukusuu and six same-named values from rc; no other field
        /// changes.
        /// </summary>
        public void SetMasterKubun(TItemMemoryRc rc)
		{
            DoFukusuu = rc.DoMultiple;
            DoSeiban = rc.DoSeiban;
            DoRirekiOya = rc.DoRirekiOya;
            DoRirekiKo = rc.DoRirekiKo;
            PickKu = rc.PickKu;
            KoutHiki = rc.KoutHiki;
            JCode = rc.JCode;
		}
       
		/// <summary>
		/// 元の伝票から引き継ぐ値をセットする
		/// </summary>
		/// <param name="OrgRc"></param>
		public void SetNeedOrgVal(TSlipRc OrgRc,bool DoKVol0)
		{
            // Covers the same seven fields as SetMasterKubun, but takes them from another TSlipRc
            // instead of from a TItemMemoryRc.
            DoFukusuu = OrgRc.DoFukusuu;
            DoSeiban = OrgRc.DoSeiban;
            DoRirekiOya = OrgRc.DoRirekiOya;
            DoRirekiKo = OrgRc.DoRirekiKo;
            PickKu = OrgRc.PickKu;
            KoutHiki = OrgRc.KoutHiki;
            JCode = OrgRc.JCode;

            TJitu = OrgRc.TJitu;
            TJituM = OrgRc.TJituM;
            Seiban = OrgRc.Seiban;
            BEda = OrgRc.BEda;

            HVol = OrgRc.HVol;
			// KVol0 is copied only when DoKVol0 is true; with false the record keeps its own
			// KVol0, such as a value set before this call.
			if (DoKVol0)
			{
                KVol0 = OrgRc.KVol0;
            }

            Opt = OrgRc.Opt;

            SikaVol = OrgRc.SikaVol;

            LinkSlip = OrgRc.LinkSlip;
		}
	}
}
