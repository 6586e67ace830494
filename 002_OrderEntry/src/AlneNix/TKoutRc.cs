namespace AlneNix
{
    //----- ここからＤＢ対応レコード -----
    public struct TKoutRc
    {
        /// <summary>
        /// Process step record keyed by JCode and KBan. All is a plain struct copy because every
        /// field is a value or a string.
        /// </summary>
        public string JCode;     // PK
        public int KBan;        // PK
        public string WCode;     // FK
        public string Note, SysNote;
        public decimal InputDate;
        public string InputUser;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			JCode = "";
			// Clear starts KBan at 10, not 0, so a freshly cleared step already carries a first
			// step number.
			KBan = 10;
			WCode = "";
			Note = "";
			SysNote = "";
			InputDate = 0;
			InputUser = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TKoutRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
}
