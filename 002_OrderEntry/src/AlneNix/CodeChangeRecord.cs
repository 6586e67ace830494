/*
 * Holds a record as a value type whose Clear writes fixed defaults into each field and whose All
 * property returns a copy. Every field is a string, int or decimal, so copies share no mutable
 * state.
 */
namespace AlneNix
{
	/// <summary>
	/// 品目変更管理
	/// </summary>
	public struct CodeChangeRecord
    {
        public string Code;
        public string Bumo;
        public string NextBumo;
        public string SDate;
		public string NewCode;
		public string OldGrp;
		public string NewGrp;
		public string CDate;
		public int Fixed;
		public string Note, SysNote;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			Code = "";
			// Bumo defaults to the literal "ALL" here, unlike the empty Bumo that the other
			// records' Clear methods set.
			Bumo = "ALL";
			NextBumo = AppGlobals.NotNextBumo;
			SDate = "";
			NewCode = "";
			OldGrp = "";
			NewGrp = "";
			CDate = "";
			Fixed = 0;
			Note = "";
			SysNote = "";
			InputDate = 0;
			InputUser = "User";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public CodeChangeRecord All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
}
