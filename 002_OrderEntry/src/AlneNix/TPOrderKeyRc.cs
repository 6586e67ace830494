namespace AlneNix
{
	//----- ここからＤＢ対応レコード -----
	public struct TPOrderKeyRc
	{
		/// <summary>
		/// Key fields of an order slip line. Clear empties all five fields.
		/// </summary>
		public string POrder;
		public int PEda;
		public int KBan;
		public int Bun;
		public string Code;

		#region メンバ関数
		//----- メンバ関数 -----

		public void Clear()
		{
			POrder = "";
			PEda = 0;
			KBan = 0;
			Bun = 0;
			Code = "";
		}

		// 構造体をコピーする(C#2.0からの仕様)
		// Read-Only to avoid copy-return
		public TPOrderKeyRc All { get { return this; } }
		//     重要 !!!
		// これを作ったからには全てのstructに
		// Copyの機能が必要
		#endregion
	}
	//----- ここまでＤＢ対応レコード -----
}
