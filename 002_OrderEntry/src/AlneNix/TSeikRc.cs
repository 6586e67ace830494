/*
 * Holds a record with a decimal array PV whose size comes from a count. The constructor and Clear
 * both read a count of 0 as AppGlobals.Maxb and allocate count + 1 elements, so new TSeikRc(10)
 * gets 11. mAll builds a fresh record and fills it through CopySeikTo, giving the copy its own PV
 * array.
 */
using System;

namespace AlneNix
{
    public struct TSeikRc
    {
        public string Code, Bumo;
        public int SKubu;

        public string NextBumo;
        public string Hokan;

        public int SDKaku;

        public int SKaku;
        public decimal Recover;
        public decimal[] PV;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public int SelectKaku(int KoteiM)
		{
            // Returns SKaku when TextExtensions.In reports KoteiM among 1 and 3, and SDKaku for
            // any other value.
            if (TextExtensions.In(KoteiM, new int[] { 1, 3 }))
                return SKaku;
            return SDKaku;
        }

        // コンストラクタ

        public TSeikRc(int mx)
		{
			if (mx == 0)
			{
				mx = AppGlobals.Maxb;
			}

			Code = "";
            Bumo = "";
            SKubu = 0;            
            NextBumo = AppGlobals.NotNextBumo;
            Hokan = "";

			SDKaku = 0;
			SKaku = 0;

            Recover = 0;
            PV = new decimal[mx + 1];

            InputDate = 0;
            InputUser = "";
        }

        public void Clear(int mx = 0)
		{
			if (mx == 0)
			{
				mx = AppGlobals.Maxb;
			}

			Code = "";
            Bumo = "";
            SKubu = 0;
            NextBumo = AppGlobals.NotNextBumo;
            Hokan = "";

			SDKaku = 0;
			SKaku = 0;

            Recover = 0;
            PV = new decimal[mx + 1];

            InputDate = 0;
            InputUser = "";
        }

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TSeikRc mAll
		{
			get
			{
				// PV must be non-null here, so a record built with default needs Clear or the
				// constructor first.
				TSeikRc tmp = new TSeikRc(PV.Length -1);
				CopySeikTo(ref tmp);
				return tmp;
			}
		}

		public void CopySeikTo(ref TSeikRc src)
		{
			src.Code = this.Code;
			src.Bumo = this.Bumo;
			src.SKubu = this.SKubu;
			src.NextBumo = this.NextBumo;
			src.Hokan = this.Hokan;

			src.SDKaku = this.SDKaku;
			src.SKaku = this.SKaku;

			src.Recover = this.Recover;
			// A shorter target PV is replaced; a longer one keeps its trailing elements.
			if (src.PV.Length < this.PV.Length)
				src.PV = new decimal[this.PV.Length];
			this.PV.CopyTo(src.PV,0);

			src.InputDate = this.InputDate;
			src.InputUser = this.InputUser;
		}
		#endregion
    }
}
