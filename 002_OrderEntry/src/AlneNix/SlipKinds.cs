namespace AlneNix
{
	/// <summary>
	/// ピック区分(PICKKU). 1 and 3 pick at the parent, 2 and 3 at the child (AppGlobals.PickOyaSet,
	/// PickKoSet); 10 more is the same by order (PickKoByPoSet 12, 13).
	/// </summary>
	public enum TPickKu
	{
		kKara = 1,
		kKaishu = 2,
		kKaishuTai = 3,
		kKaraP = 11,
		kKaishuP = 12,
	}

	/// <summary>親区分(OYAK) of the item head: 255 is raw material, which has no child items.</summary>
	public enum TOyaK
	{
		kGenzairyo = 255,
	}

	/// <summary>
	/// 工程形態 (setting KouteiType). 3 and 4 are the seiban forms, for which the process
	/// allocation (KOUTHIKI) does not apply.
	/// </summary>
	public enum TKouteiType
	{
		kSeibanK = 3,
		kSeibanNashiNahuda = 4,
	}

	/// <summary>Journal levels of JournalLogger.Write; errors are written at level 1 as ErrorHandler does.</summary>
	public enum eLogLevel
	{
		kError = 1,
	}
}
