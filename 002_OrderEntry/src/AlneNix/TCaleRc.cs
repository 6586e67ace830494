using System;

namespace AlneNix
{
	#region struct TCale
	/// <summary>
	/// 個別カレンダー
	/// </summary>
	public struct TCaleRc
    {
        /// <summary>
        /// Calendar record keyed by CaleName, CaleType and CaleNo.
        /// </summary>
        public string CaleName;     // PK
        public int CaleType;       // PK
        public int CaleNo;         // PK
        public int CaleS;
        public int DayN;
        public decimal[] WdayNum;
        /// <summary>
        /// Power calendar number (CaleNo of the CALETYPE 3 row) per day-of-week key 1..7
        /// (Sunday=1); element 0 is unused.
        /// </summary>
        public int[] WPwrNum;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			CaleName = "";
			CaleType = 0;
			CaleNo = 0;
			CaleS = 0;
			DayN = 0;
			// Each Clear allocates a new 32-slot array, so a cleared record never shares WdayNum
			// with another record.
			WdayNum = new decimal[32];
			WPwrNum = new int[8];
			// Clear leaves InputUser unchanged.
			InputDate = 0;
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TCaleRc All
		{
			get
			{
				// ValueType の配列＝は、Deep Copyされない
				TCaleRc copy = this;
				// Cloning WdayNum keeps the copy independent. A plain struct copy would share the
				// array, and an edit through either record would show in both.
				copy.WdayNum = (decimal[])WdayNum.Clone();
				if (WPwrNum != null) copy.WPwrNum = (int[])WPwrNum.Clone();
				return copy;
			}
		}
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
	#endregion
}
