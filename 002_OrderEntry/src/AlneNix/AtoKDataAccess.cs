/*
 * Six table-access classes derived from DataRowEditor each bind to one table name taken from
 * AppStartup and move data between a plain record object and either the editor's current row or a
 * hand-built SQL insert. Add, AddSumi and Put all route through the private SetRecord, which
 * copies every field onto inherited properties and posts the row when adding or when AutoCommit is
 * set. Add and AddSumi first make sure the column schema is loaded. Insert bypasses the row
 * buffer: it concatenates a column list and a value list into the inherited FStr and VStr fields
 * and executes one statement through DbControl. The static GetAll reads the fields back, current
 * or original, and the All and AllOrg properties wrap it.
 */
using System.Windows.Forms;

namespace AlneNix
{
	////////////////////////////////////////////////////////////////
//  ﾃｰﾌﾞﾙ名 = AtoKTbl
////////////////////////////////////////////////////////////////

	/// <summary>
	/// テーブル・クラス
	/// </summary>
	public class AtoKDataAccess : DataRowEditor
	{
		/// <summary>
		/// Each of the four constructor overloads assigns tName before calling SetDefValInTeigi.
		/// The overloads differ only in whether a SqlBuilder is supplied for DbControl and whether
		/// the base is built with an explicit AutoCommit flag.
		/// </summary>
		public AtoKDataAccess()
		{
			tName = AppStartup.AtoKTbl;
			SetDefValInTeigi();
		}
		public AtoKDataAccess(SqlBuilder _DBL)
		{
			// A supplied SqlBuilder replaces DbControl before tName is set, so every later query
			// and Insert from this instance goes through that builder.
			DbControl = _DBL;
			tName = AppStartup.AtoKTbl;
			SetDefValInTeigi();
		}
		public AtoKDataAccess(bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.AtoKTbl;
			SetDefValInTeigi();
		}

		public AtoKDataAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.AtoKTbl;
			SetDefValInTeigi();
		}

		/// <summary>
		/// テーブルにレコードを追加
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool Add(ChildAllocationRecord rc)
		{
			// The condition 1=2 is never true, so the query returns no rows and only the table's
			// columns. It runs only when Table has no columns yet, so repeated Adds load the
			// schema once.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.AtoKTbl+" where 1=2");
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TAtoKData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			// SetRecord with add=true turns on AddMode and posts whatever AutoCommit is.
			return SetRecord(rc, true);
		}
		/// <summary>
		/// テーブルにレコードを追加(テーブルは、テーブルへのコントロールバインドなどにより、オープンしてあるものとする)
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool AddSumi(ChildAllocationRecord rc)
		{
			// Same schema guard as Add. If Table already has columns, for example from a bound
			// control, no query is issued.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.AtoKTbl+" where 1=2");
			return SetRecord(rc, true);
		}
		/// <summary>
		/// コントロールに表示しているレコードを書き換え
		/// </summary>
		/// <param name="rc">書きかえるレコードのﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功したらtrueが返ります。</returns>
		public bool Put(ChildAllocationRecord rc)
		{
			// With add=false the values are written into the current row and posted here only when
			// AutoCommit is set; otherwise Post is not called by this method.
			return SetRecord(rc, false);
		}
		/// <summary>
		/// ﾃｰﾌﾞﾙにﾚｺｰﾄﾞを追加(SQLを直接発行)
		/// </summary>
		/// <param name="rc">追加するﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功すればtrueを返します</returns>
		public bool Insert(ChildAllocationRecord rc)
		{
			// FStr and VStr are inherited fields shared by every Insert call on this instance, so
			// they are reset first. Each field below then appends a leading comma to both strings.
			FStr = "";
			VStr = "";
			// Text fields go through DbControl.QuoteValue, while the numeric fields in this insert
			// are wrapped in single quotes around their ToString output.
			FStr += ",PORDER"; VStr += ","+DbControl.QuoteValue(rc.POrder);
			FStr += ",PEDA"; VStr += ",'"+rc.PEda.ToString()+"'";
			FStr += ",KBAN"; VStr += ",'"+rc.KBan.ToString()+"'";
			FStr += ",CODE"; VStr += ","+DbControl.QuoteValue(rc.Code);
			FStr += ",KVOL"; VStr += ",'"+rc.KVol.ToString()+"'";
			FStr += ",BUMO"; VStr += ","+DbControl.QuoteValue(rc.Bumo);
			FStr += ",VENDOR"; VStr += ","+DbControl.QuoteValue(rc.Vendor);
			FStr += ",HVOL"; VStr += ",'"+rc.HVol.ToString()+"'";
			FStr += ",OYABUMO"; VStr += ","+DbControl.QuoteValue(rc.OyaBumo);
			FStr += ",OYAVENDOR"; VStr += ","+DbControl.QuoteValue(rc.OyaVendor);
			FStr += ",SEIBAN"; VStr += ","+DbControl.QuoteValue(rc.Seiban);
			FStr += ",BEDA"; VStr += ",'"+rc.BEda.ToString()+"'";
			FStr += ",OYAORDER"; VStr += ","+DbControl.QuoteValue(rc.OyaOrder);
			FStr += ",OYAEDA"; VStr += ",'"+rc.OyaEda.ToString()+"'";
			FStr += ",OYACODE"; VStr += ","+DbControl.QuoteValue(rc.OyaCode);
			FStr += ",NDATE"; VStr += ","+DbControl.QuoteValue(rc.NDate);
			// Dropping the first character removes the extra leading comma, so ",PORDER,PEDA"
			// becomes "PORDER,PEDA"; the same happens to the value list.
			FStr = FStr.Remove(0,1); VStr = VStr.Remove(0,1);
			// The result of ExeSQLNoCheck is compared with 1, so any value of 1 or more gives true
			// and anything lower gives false. The row buffer and AddMode are not touched.
			return (1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values "+"\r\n"+"("+VStr+")"));
		}
		/// <summary>
		/// ﾚｺｰﾄﾞ構造に現在ﾚｺｰﾄﾞの内容を取得
		/// </summary>
		/// <param name="ad">ﾃｰﾌﾞﾙﾃﾞｰﾀｲﾝﾌﾟｯﾄ</param>
		/// <param name="Org">書きかえる前のﾃﾞｰﾀを取得するときtrue</param>
		/// <returns>ﾚｺｰﾄﾞの内容</returns>
		public static ChildAllocationRecord GetAll(DataRowEditor ad,bool Org)
		{
			// Org is passed straight to every getter, so one call reads either all current values
			// or all original values. Any DataRowEditor can be passed, because the columns are
			// looked up on it by string name.
			ChildAllocationRecord rc = new ChildAllocationRecord();
			rc.POrder = ad.GetStr("PORDER",Org);
			// PEDA, KBAN and BEDA come back as ints, and KVOL and HVOL as decimals, matching the
			// record fields Insert writes.
			rc.PEda = ad.GetInt("PEDA",Org);
			rc.KBan = ad.GetInt("KBAN",Org);
			rc.Code = ad.GetStr("CODE",Org);
			rc.KVol = ad.GetDcm("KVOL",Org);
			rc.Bumo = ad.GetStr("BUMO",Org);
			rc.Vendor = ad.GetStr("VENDOR",Org);
			rc.HVol = ad.GetDcm("HVOL",Org);
			rc.OyaBumo = ad.GetStr("OYABUMO",Org);
			rc.OyaVendor = ad.GetStr("OYAVENDOR",Org);
			rc.Seiban = ad.GetStr("SEIBAN",Org);
			rc.BEda = ad.GetInt("BEDA",Org);
			rc.OyaOrder = ad.GetStr("OYAORDER",Org);
			rc.OyaEda = ad.GetInt("OYAEDA",Org);
			rc.OyaCode = ad.GetStr("OYACODE",Org);
			rc.NDate = ad.GetStr("NDATE",Org);
			return rc;
		}
		/// <summary>
		/// AddMode carries the add flag through the assignments and Post, then is set back to
		/// false. The return value is true whatever Post does.
		/// </summary>
		private bool SetRecord(ChildAllocationRecord rc, bool add)
		{
			this.AddMode = add;
			POrder = rc.POrder;
			// Several record fields map onto inherited properties with different names: PEda to
			// ProcessBranch, KBan to BatchNumber, KVol to KeyVolume and HVol to HVolume. Renaming
			// either side means keeping this mapping in step.
			ProcessBranch = rc.PEda;
			BatchNumber = rc.KBan;
			Code = rc.Code;
			KeyVolume = rc.KVol;
			Bumo = rc.Bumo;
			Vendor = rc.Vendor;
			HVolume = rc.HVol;
			OyaBumo = rc.OyaBumo;
			OyaVendor = rc.OyaVendor;
			Seiban = rc.Seiban;
			BEda = rc.BEda;
			OyaOrder = rc.OyaOrder;
			OyaEda = rc.OyaEda;
			OyaCode = rc.OyaCode;
			NDate = rc.NDate;
			// The non-short-circuit | on two bools gives the same result as ||: Post runs for any
			// add, and for a Put only when AutoCommit is true.
			if(this.AutoCommit | add)
			{
				Post(true,false,true);
			}
			AddMode = false;
			return true;
		}
		/// <summary>
		/// レコード構造の内容を取得または、書き換え
		/// </summary>
		public ChildAllocationRecord All
		{
			// Each read builds a fresh record from the current values, so changing the returned
			// object does not reach the row until it is assigned back.
			get {return GetAll(this,false);}
			// The setter calls Post itself after SetRecord, so assigning All posts even when
			// AutoCommit is false. With AutoCommit true, Post is reached twice.
			set {SetRecord(value,false);Post(true,false,true);}
		}
		/// <summary>
		/// レコード構造の書きかえる前の内容を取得
		/// </summary>
		public ChildAllocationRecord AllOrg
		{
			// Passes Org=true, so the values read are those from before the pending edits.
			get {return GetAll(this,true);}
		}
	}
	////////////////////////////////////////////////////////////////
//  ﾃｰﾌﾞﾙ名 = TempTbl
////////////////////////////////////////////////////////////////

	/// <summary>
	/// 一時的なデータを格納する テーブル・クラス
	/// </summary>
	public class TempDataAccess : DataRowEditor
	{
		/// <summary>
		/// Same four-constructor pattern as the class above, bound to AppStartup.TempTbl.
		/// </summary>
		public TempDataAccess()
		{
			tName = AppStartup.TempTbl;
			SetDefValInTeigi();
		}
		public TempDataAccess(SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.TempTbl;
			SetDefValInTeigi();
		}
		public TempDataAccess(bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.TempTbl;
			SetDefValInTeigi();
		}

		public TempDataAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.TempTbl;
			SetDefValInTeigi();
		}

		/// <summary>
		/// テーブルにレコードを追加
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool Add(TTempRc rc)
		{
			// Same schema guard and SetRecord call as the other Add methods, for the temporary
			// table.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.TempTbl+" where 1=2");
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TTempData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetRecord(rc, true);
		}
		/// <summary>
		/// テーブルにレコードを追加(テーブルは、テーブルへのコントロールバインドなどにより、オープンしてあるものとする)
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool AddSumi(TTempRc rc)
		{
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.TempTbl+" where 1=2");
			return SetRecord(rc, true);
		}
		/// <summary>
		/// コントロールに表示しているレコードを書き換え
		/// </summary>
		/// <param name="rc">書きかえるレコードのﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功したらtrueが返ります。</returns>
		public bool Put(TTempRc rc)
		{
			// Posts here only when AutoCommit is set, as with the other Put methods.
			return SetRecord(rc, false);
		}
		/// <summary>
		/// ﾃｰﾌﾞﾙにﾚｺｰﾄﾞを追加(SQLを直接発行)
		/// </summary>
		/// <param name="rc">追加するﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功すればtrueを返します</returns>
		public bool Insert(TTempRc rc)
		{
			// Only CODE and FLAG are written. With Flag 1 the statement becomes insert into the
			// table (CODE,FLAG) values (quoted code,'1').
			FStr = "";
			VStr = "";
			FStr += ",CODE"; VStr += ","+DbControl.QuoteValue(rc.Code);
			FStr += ",FLAG"; VStr += ",'"+rc.Flag.ToString()+"'";
			FStr = FStr.Remove(0,1); VStr = VStr.Remove(0,1);
			return (1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values "+"\r\n"+"("+VStr+")"));
		}
		/// <summary>
		/// ﾚｺｰﾄﾞ構造に現在ﾚｺｰﾄﾞの内容を取得
		/// </summary>
		/// <param name="ad">ﾃｰﾌﾞﾙﾃﾞｰﾀｲﾝﾌﾟｯﾄ</param>
		/// <param name="Org">書きかえる前のﾃﾞｰﾀを取得するときtrue</param>
		/// <returns>ﾚｺｰﾄﾞの内容</returns>
		public static TTempRc GetAll(DataRowEditor ad,bool Org)
		{
			TTempRc rc = new TTempRc();
			rc.Code = ad.GetStr("CODE",Org);
			// FLAG is read back with GetInt under its upper-case column name.
			rc.Flag = ad.GetInt("FLAG",Org);
			return rc;
		}
		private bool SetRecord(TTempRc rc, bool add)
		{
			this.AddMode = add;
			Code = rc.Code;
			// Flag is set by column name through SetVal rather than through a property.
			SetVal("Flag",rc.Flag);
			if(this.AutoCommit | add)
			{
				Post(true,false,true);
			}
			AddMode = false;
			return true;
		}
		/// <summary>
		/// レコード構造の内容を取得または、書き換え
		/// </summary>
		public TTempRc All
		{
			get {return GetAll(this,false);}
			// As in the other classes, this setter posts unconditionally after SetRecord.
			set {SetRecord(value,false);Post(true,false,true);}
		}
		/// <summary>
		/// レコード構造の書きかえる前の内容を取得
		/// </summary>
		public TTempRc AllOrg
		{
			get {return GetAll(this,true);}
		}
	}
	////////////////////////////////////////////////////////////////
//  ﾃｰﾌﾞﾙ名 = JrnlTbl
////////////////////////////////////////////////////////////////

	/// <summary>
	/// 作業ログ テーブル・クラス
	/// </summary>
	public class JournalDataAccess : DataRowEditor
	{
		public JournalDataAccess()
		{
			tName = AppStartup.JrnlTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// A supplied SqlBuilder becomes DbControl, so the journal Insert below executes through
		/// it.
		/// </summary>
		public JournalDataAccess(SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.JrnlTbl;
			SetDefValInTeigi();
		}
		public JournalDataAccess(bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.JrnlTbl;
			SetDefValInTeigi();
		}

		public JournalDataAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.JrnlTbl;
			SetDefValInTeigi();
		}

		/// <summary>
		/// テーブルにレコードを追加
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool Add(JournalRecord rc)
		{
			// Same schema guard as the other Add methods, for the journal table.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.JrnlTbl+" where 1=2");
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TJrnlData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetRecord(rc, true);
		}
		/// <summary>
		/// テーブルにレコードを追加(テーブルは、テーブルへのコントロールバインドなどにより、オープンしてあるものとする)
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool AddSumi(JournalRecord rc)
		{
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.JrnlTbl+" where 1=2");
			return SetRecord(rc, true);
		}
		/// <summary>
		/// コントロールに表示しているレコードを書き換え
		/// </summary>
		/// <param name="rc">書きかえるレコードのﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功したらtrueが返ります。</returns>
		public bool Put(JournalRecord rc)
		{
			return SetRecord(rc, false);
		}
		/// <summary>
		/// ﾃｰﾌﾞﾙにﾚｺｰﾄﾞを追加(SQLを直接発行)
		/// </summary>
		/// <param name="rc">追加するﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功すればtrueを返します</returns>
		public bool Insert(JournalRecord rc)
		{
			FStr = "";
			VStr = "";
			// JID is quoted like text, while PROCNUM and MSGNUM below are written bare, so those
			// two must format as plain numbers for the statement to parse.
			FStr += ",JID"; VStr += ",'"+rc.JID.ToString()+"'";
			FStr += ",KUBU"; VStr += ","+DbControl.QuoteValue(rc.Kubu);
			FStr += ",PROCNUM"; VStr += ","+rc.ProcNum.ToString();
			FStr += ",MSGNUM"; VStr += ","+rc.MsgNum.ToString();
			FStr += ",BUNRJ"; VStr += ","+DbControl.QuoteValue(rc.BunrJ);
			FStr += ",NOTE"; VStr += ","+DbControl.QuoteValue(rc.Note);
			FStr += ",CODE"; VStr += ","+DbControl.QuoteValue(rc.Code);
			FStr += ",BIKOU"; VStr += ","+DbControl.QuoteValue(rc.Bikou);
			// INPUTDATE and INPUTUSER are not taken from rc. The insert stamps the value from
			// LL_DBLib.TodayInputDate(false,false) and AppGlobals.MyUserID instead.
			FStr += ",INPUTDATE"; VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
			FStr += ",INPUTUSER"; VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0,1); VStr = VStr.Remove(0,1);
			return (1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values "+"\r\n"+"("+VStr+")"));
		}
		/// <summary>
		/// ﾚｺｰﾄﾞ構造に現在ﾚｺｰﾄﾞの内容を取得
		/// </summary>
		/// <param name="ad">ﾃｰﾌﾞﾙﾃﾞｰﾀｲﾝﾌﾟｯﾄ</param>
		/// <param name="Org">書きかえる前のﾃﾞｰﾀを取得するときtrue</param>
		/// <returns>ﾚｺｰﾄﾞの内容</returns>
		public static JournalRecord GetAll(DataRowEditor ad,bool Org)
		{
			JournalRecord rc = new JournalRecord();
			// The field list mirrors Insert, with INPUTDATE and INPUTUSER added back from the row.
			rc.JID = ad.GetInt("JID",Org);
			rc.Kubu = ad.GetStr("KUBU",Org);
			rc.ProcNum = ad.GetInt("PROCNUM",Org);
			rc.MsgNum = ad.GetInt("MSGNUM",Org);
			rc.BunrJ = ad.GetStr("BUNRJ",Org);
			rc.Note = ad.GetStr("NOTE",Org);
			rc.Code = ad.GetStr("CODE",Org);
			rc.Bikou = ad.GetStr("BIKOU",Org);
			// INPUTDATE is read with GetDcm, so the record receives it as a decimal.
			rc.InputDate = ad.GetDcm("INPUTDATE",Org);
			rc.InputUser = ad.GetStr("INPUTUSER",Org);
			return rc;
		}
		private bool SetRecord(JournalRecord rc, bool add)
		{
			this.AddMode = add;
			JournalId = rc.JID;
			Kubu = rc.Kubu;
			ProcNum = rc.ProcNum;
			MsgNum = rc.MsgNum;
			// BUNRJ is written by column name through SetVal instead of a property.
			SetVal("BUNRJ",rc.BunrJ);
			Note = rc.Note;
			Code = rc.Code;
			// The record's Bikou field is stored through the Remarks property.
			Remarks = rc.Bikou;
			// Like Insert, SetRecord ignores rc.InputDate and rc.InputUser and stamps the current
			// input date and user, so even a Put overwrites both values.
			InputDate = LL_DBLib.TodayInputDate(false,false);
			InputUser = AppGlobals.MyUserID;
			if(this.AutoCommit | add)
			{
				Post(true,false,true);
			}
			AddMode = false;
			return true;
		}
		/// <summary>
		/// レコード構造の内容を取得または、書き換え
		/// </summary>
		public JournalRecord All
		{
			get {return GetAll(this,false);}
			// Posts after SetRecord regardless of AutoCommit.
			set {SetRecord(value,false);Post(true,false,true);}
		}
		/// <summary>
		/// レコード構造の書きかえる前の内容を取得
		/// </summary>
		public JournalRecord AllOrg
		{
			get {return GetAll(this,true);}
		}
	}
	////////////////////////////////////////////////////////////////
//  ﾃｰﾌﾞﾙ名 = VhclTbl
////////////////////////////////////////////////////////////////

	/// <summary>
	/// 車種のマスター テーブル・クラス
	/// </summary>
	public class VehicleDataAccess : DataRowEditor
	{
		public VehicleDataAccess()
		{
			tName = AppStartup.VhclTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// A supplied SqlBuilder becomes DbControl. AppendUserFields below does not pass it to the
		/// helper it creates.
		/// </summary>
		public VehicleDataAccess(SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.VhclTbl;
			SetDefValInTeigi();
		}
		public VehicleDataAccess(bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.VhclTbl;
			SetDefValInTeigi();
		}

		public VehicleDataAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.VhclTbl;
			SetDefValInTeigi();
		}

		/// <summary>
		/// テーブルにレコードを追加
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool Add(VehicleRecord rc)
		{
			// Same schema guard as the other Add methods, for the vehicle table.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.VhclTbl+" where 1=2");
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TVhclData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetRecord(rc, true);
		}
		/// <summary>
		/// テーブルにレコードを追加(テーブルは、テーブルへのコントロールバインドなどにより、オープンしてあるものとする)
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool AddSumi(VehicleRecord rc)
		{
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.VhclTbl+" where 1=2");
			return SetRecord(rc, true);
		}
		/// <summary>
		/// コントロールに表示しているレコードを書き換え
		/// </summary>
		/// <param name="rc">書きかえるレコードのﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功したらtrueが返ります。</returns>
		public bool Put(VehicleRecord rc)
		{
			return SetRecord(rc, false);
		}
		/// <summary>
		/// ﾃｰﾌﾞﾙにﾚｺｰﾄﾞを追加(SQLを直接発行)
		/// </summary>
		/// <param name="rc">追加するﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功すればtrueを返します</returns>
		public bool Insert(VehicleRecord rc)
		{
			FStr = "";
			VStr = "";
			FStr += ",VEHICLE"; VStr += ","+DbControl.QuoteValue(rc.Vehicle);
			FStr += ",VNAME"; VStr += ","+DbControl.QuoteValue(rc.VName);
			FStr += ",CARRIER"; VStr += ","+DbControl.QuoteValue(rc.Carrier);
			// VKUBU, CAPACITY, PAYLOAD and VRATE are written unquoted from ToString, unlike the
			// quoted numeric fields of the child-allocation insert.
			FStr += ",VKUBU"; VStr += ","+rc.VKubu.ToString();
			FStr += ",CAPACITY"; VStr += ","+rc.Capacity.ToString();
			FStr += ",PAYLOAD"; VStr += ","+rc.Payload.ToString();
			FStr += ",VRATE"; VStr += ","+rc.VRate.ToString();
			FStr += ",NOTE"; VStr += ","+DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += ","+DbControl.QuoteValue(rc.SysNote);
			// The input date and user are stamped here, not read from rc.
			FStr += ",INPUTDATE"; VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
			FStr += ",INPUTUSER"; VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0,1); VStr = VStr.Remove(0,1);
			// AppendUserFields runs after the leading commas are removed and before the statement
			// executes. It receives HozonDBL=false here and in every Insert that calls it.
			AppendUserFields(false, rc);
			return (1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values "+"\r\n"+"("+VStr+")"));
		}
		/// <summary>
		/// Builds a separate VehicleDataAccess, opens it with GetNoData, adds a row and loads rc
		/// into it through Put, so the user-field helpers work on the record as a table row. The
		/// helper uses the default constructor, not this instance's SqlBuilder.
		/// </summary>
		private void AppendUserFields(bool HozonDBL, VehicleRecord rc)
		{
			VehicleDataAccess hzDBL = new VehicleDataAccess();
			hzDBL.GetNoData();
			hzDBL.AddRow(true);
			hzDBL.Put(rc);
			// UserfldList belongs to this instance and is filled from the helper only while it is
			// empty, so the list is built on the first Insert and reused afterwards.
			if(UserfldList.Count == 0)	MakeUserFldList(hzDBL);
			UserFldInsertStr(HozonDBL, hzDBL);
		}
		/// <summary>
		/// ﾚｺｰﾄﾞ構造に現在ﾚｺｰﾄﾞの内容を取得
		/// </summary>
		/// <param name="ad">ﾃｰﾌﾞﾙﾃﾞｰﾀｲﾝﾌﾟｯﾄ</param>
		/// <param name="Org">書きかえる前のﾃﾞｰﾀを取得するときtrue</param>
		/// <returns>ﾚｺｰﾄﾞの内容</returns>
		public static VehicleRecord GetAll(DataRowEditor ad,bool Org)
		{
			VehicleRecord rc = new VehicleRecord();
			rc.Vehicle = ad.GetStr("VEHICLE",Org);
			rc.VName = ad.GetStr("VNAME",Org);
			rc.Carrier = ad.GetStr("CARRIER",Org);
			rc.VKubu = ad.GetInt("VKUBU",Org);
			// CAPACITY, PAYLOAD and VRATE are read as decimals and VKUBU as an int.
			rc.Capacity = ad.GetDcm("CAPACITY",Org);
			rc.Payload = ad.GetDcm("PAYLOAD",Org);
			rc.VRate = ad.GetDcm("VRATE",Org);
			rc.Note = ad.GetStr("NOTE",Org);
			rc.SysNote = ad.GetStr("SYSNOTE",Org);
			rc.InputDate = ad.GetDcm("INPUTDATE",Org);
			rc.InputUser = ad.GetStr("INPUTUSER",Org);
			return rc;
		}
		private bool SetRecord(VehicleRecord rc, bool add)
		{
			this.AddMode = add;
			Vehicle = rc.Vehicle;
			VName = rc.VName;
			Carrier = rc.Carrier;
			Capacity = rc.Capacity;
			// The record's VKubu field is stored through the VehicleClass property.
			VehicleClass = rc.VKubu;
			Payload = rc.Payload;
			VRate = rc.VRate;
			Note = rc.Note;
			SysNote = rc.SysNote;
			// Input date and user are stamped from the current values, replacing any values rc
			// carried.
			InputDate = LL_DBLib.TodayInputDate(false,false);
			InputUser = AppGlobals.MyUserID;
			if(this.AutoCommit | add)
			{
				Post(true,false,true);
			}
			AddMode = false;
			return true;
		}
		/// <summary>
		/// レコード構造の内容を取得または、書き換え
		/// </summary>
		public VehicleRecord All
		{
			get {return GetAll(this,false);}
			// Posts after SetRecord regardless of AutoCommit.
			set {SetRecord(value,false);Post(true,false,true);}
		}
		/// <summary>
		/// レコード構造の書きかえる前の内容を取得
		/// </summary>
		public VehicleRecord AllOrg
		{
			get {return GetAll(this,true);}
		}
	}
	////////////////////////////////////////////////////////////////
//  ﾃｰﾌﾞﾙ名 = AreaTbl
////////////////////////////////////////////////////////////////

	/// <summary>
	/// エリアのマスター テーブル・クラス
	/// </summary>
	public class AreaDataAccess : DataRowEditor
	{
		public AreaDataAccess()
		{
			tName = AppStartup.AreaTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// A supplied SqlBuilder becomes DbControl for this area instance's queries and inserts.
		/// </summary>
		public AreaDataAccess(SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.AreaTbl;
			SetDefValInTeigi();
		}
		public AreaDataAccess(bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.AreaTbl;
			SetDefValInTeigi();
		}

		public AreaDataAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.AreaTbl;
			SetDefValInTeigi();
		}

		/// <summary>
		/// テーブルにレコードを追加
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool Add(TAreaRc rc)
		{
			// Same schema guard as the other Add methods, for the area table.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.AreaTbl+" where 1=2");
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TAreaData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetRecord(rc, true);
		}
		/// <summary>
		/// テーブルにレコードを追加(テーブルは、テーブルへのコントロールバインドなどにより、オープンしてあるものとする)
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool AddSumi(TAreaRc rc)
		{
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.AreaTbl+" where 1=2");
			return SetRecord(rc, true);
		}
		/// <summary>
		/// コントロールに表示しているレコードを書き換え
		/// </summary>
		/// <param name="rc">書きかえるレコードのﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功したらtrueが返ります。</returns>
		public bool Put(TAreaRc rc)
		{
			return SetRecord(rc, false);
		}
		/// <summary>
		/// ﾃｰﾌﾞﾙにﾚｺｰﾄﾞを追加(SQLを直接発行)
		/// </summary>
		/// <param name="rc">追加するﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功すればtrueを返します</returns>
		public bool Insert(TAreaRc rc)
		{
			FStr = "";
			VStr = "";
			FStr += ",AREA"; VStr += ","+DbControl.QuoteValue(rc.Area);
			FStr += ",ANAME"; VStr += ","+DbControl.QuoteValue(rc.AName);
			// Adds one column for each slot from NOUBA0 to MaxNouba-1. With MaxNouba = 3 the list
			// gains NOUBA0,NOUBA1,NOUBA2, so rc.Nouba must have at least MaxNouba entries.
			for(int i = 0; i<AppStartup.Network.MaxNouba; i++)
			{
				FStr += ",NOUBA"+i.ToString(); VStr += ","+DbControl.QuoteValue(rc.Nouba[i]);
			}
			FStr += ",NOTE"; VStr += ","+DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += ","+DbControl.QuoteValue(rc.SysNote);
			FStr += ",INPUTDATE"; VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
			FStr += ",INPUTUSER"; VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0,1); VStr = VStr.Remove(0,1);
			// Same placement as in the vehicle Insert: after the comma strip and before execution.
			AppendUserFields(false, rc);
			return (1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values "+"\r\n"+"("+VStr+")"));
		}
		private void AppendUserFields(bool HozonDBL, TAreaRc rc)
		{
			// Same helper pattern as the vehicle class, using a default-constructed AreaDataAccess
			// row loaded through Put.
			AreaDataAccess hzDBL = new AreaDataAccess();
			hzDBL.GetNoData();
			hzDBL.AddRow(true);
			hzDBL.Put(rc);
			if(UserfldList.Count == 0)	MakeUserFldList(hzDBL);
			UserFldInsertStr(HozonDBL, hzDBL);
		}
		/// <summary>
		/// ﾚｺｰﾄﾞ構造に現在ﾚｺｰﾄﾞの内容を取得
		/// </summary>
		/// <param name="ad">ﾃｰﾌﾞﾙﾃﾞｰﾀｲﾝﾌﾟｯﾄ</param>
		/// <param name="Org">書きかえる前のﾃﾞｰﾀを取得するときtrue</param>
		/// <returns>ﾚｺｰﾄﾞの内容</returns>
		public static TAreaRc GetAll(DataRowEditor ad,bool Org)
		{
			TAreaRc rc = new TAreaRc();
			rc.Area = ad.GetStr("AREA",Org);
			rc.AName = ad.GetStr("ANAME",Org);
			// Reads the same NOUBAi columns that Insert and SetRecord write. rc.Nouba is indexed
			// directly, so the new TAreaRc must already provide MaxNouba slots.
			for(int i = 0; i<AppStartup.Network.MaxNouba; i++)
			{
				rc.Nouba[i] = ad.GetStr("NOUBA"+i.ToString(),Org);
			}
			rc.Note = ad.GetStr("NOTE",Org);
			rc.SysNote = ad.GetStr("SYSNOTE",Org);
			rc.InputDate = ad.GetDcm("INPUTDATE",Org);
			rc.InputUser = ad.GetStr("INPUTUSER",Org);
			return rc;
		}
		private bool SetRecord(TAreaRc rc, bool add)
		{
			this.AddMode = add;
			Area = rc.Area;
			AName = rc.AName;
			for(int i = 0; i<AppStartup.Network.MaxNouba; i++)
			{
				// The slot columns have no named properties, so each one is set by its built name
				// through SetStr.
				SetStr("NOUBA"+i.ToString(),rc.Nouba[i]);
			}
			Note = rc.Note;
			SysNote = rc.SysNote;
			// Input date and user are stamped here, as in the other master tables.
			InputDate = LL_DBLib.TodayInputDate(false,false);
			InputUser = AppGlobals.MyUserID;
			if(this.AutoCommit | add)
			{
				Post(true,false,true);
			}
			AddMode = false;
			return true;
		}
		/// <summary>
		/// レコード構造の内容を取得または、書き換え
		/// </summary>
		public TAreaRc All
		{
			get {return GetAll(this,false);}
			// Posts after SetRecord regardless of AutoCommit.
			set {SetRecord(value,false);Post(true,false,true);}
		}
		/// <summary>
		/// レコード構造の書きかえる前の内容を取得
		/// </summary>
		public TAreaRc AllOrg
		{
			get {return GetAll(this,true);}
		}
	}
	////////////////////////////////////////////////////////////////
//  ﾃｰﾌﾞﾙ名 = HaisTbl
////////////////////////////////////////////////////////////////

	/// <summary>
	/// 配送計画 テーブル・クラス
	/// </summary>
	public class DispatchDataAccess : DataRowEditor
	{
		public DispatchDataAccess()
		{
			tName = AppStartup.HaisTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// A supplied SqlBuilder becomes DbControl for this dispatch instance.
		/// </summary>
		public DispatchDataAccess(SqlBuilder _DBL)
		{
			DbControl = _DBL;
			tName = AppStartup.HaisTbl;
			SetDefValInTeigi();
		}
		public DispatchDataAccess(bool _AutoCommit) : base(_AutoCommit)
		{
			tName = AppStartup.HaisTbl;
			SetDefValInTeigi();
		}

		public DispatchDataAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.HaisTbl;
			SetDefValInTeigi();
		}

		/// <summary>
		/// テーブルにレコードを追加
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool Add(THaisRc rc)
		{
			// Same schema guard as the other Add methods, for the dispatch table.
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.HaisTbl+" where 1=2");
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" THaisData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetRecord(rc, true);
		}
		/// <summary>
		/// テーブルにレコードを追加(テーブルは、テーブルへのコントロールバインドなどにより、オープンしてあるものとする)
		/// </summary>
		/// <param name="rc">追加するレコードのﾃﾞｰﾀ</param>
		/// <returns>追加が成功したらtrueが返ります。</returns>
		public bool AddSumi(THaisRc rc)
		{
			if(Table.Columns.Count == 0)	GetSQL("select * from "+AppStartup.HaisTbl+" where 1=2");
			return SetRecord(rc, true);
		}
		/// <summary>
		/// コントロールに表示しているレコードを書き換え
		/// </summary>
		/// <param name="rc">書きかえるレコードのﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功したらtrueが返ります。</returns>
		public bool Put(THaisRc rc)
		{
			return SetRecord(rc, false);
		}
		/// <summary>
		/// ﾃｰﾌﾞﾙにﾚｺｰﾄﾞを追加(SQLを直接発行)
		/// </summary>
		/// <param name="rc">追加するﾃﾞｰﾀ</param>
		/// <returns>書き換えが成功すればtrueを返します</returns>
		public bool Insert(THaisRc rc)
		{
			FStr = "";
			VStr = "";
			FStr += ",VORDER"; VStr += ","+DbControl.QuoteValue(rc.VOrder);
			FStr += ",VEHICLE"; VStr += ","+DbControl.QuoteValue(rc.Vehicle);
			FStr += ",CARRIER"; VStr += ","+DbControl.QuoteValue(rc.Carrier);
			// CAPACITY and PAYLOAD go in unquoted, while the date and time fields are text passed
			// through QuoteValue.
			FStr += ",CAPACITY"; VStr += ","+rc.Capacity.ToString();
			FStr += ",PAYLOAD"; VStr += ","+rc.Payload.ToString();
			FStr += ",HDATE"; VStr += ","+DbControl.QuoteValue(rc.HDate);
			FStr += ",HTIME"; VStr += ","+DbControl.QuoteValue(rc.HTime);
			FStr += ",CDATE"; VStr += ","+DbControl.QuoteValue(rc.CDate);
			FStr += ",DDATE"; VStr += ","+DbControl.QuoteValue(rc.DDate);
			FStr += ",FDATE"; VStr += ","+DbControl.QuoteValue(rc.FDate);
			// NOUBA and ROUTE columns alternate by slot. For MaxNouba = 2 the list continues
			// NOUBA0,ROUTE0,NOUBA1,ROUTE1, and the ROUTE values are written bare from ToString.
			for(int i = 0; i<AppStartup.Network.MaxNouba; i++)
			{
				FStr += ",NOUBA"+i.ToString(); VStr += ","+DbControl.QuoteValue(rc.Nouba[i]);
				FStr += ",ROUTE"+i.ToString(); VStr += ","+rc.Route[i].ToString();
			}
			FStr += ",NOTE"; VStr += ","+DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += ","+DbControl.QuoteValue(rc.SysNote);
			FStr += ",INPUTDATE"; VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
			FStr += ",INPUTUSER"; VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0,1); VStr = VStr.Remove(0,1);
			// User-field handling runs with HozonDBL=false between the comma strip and execution,
			// as in the other two master inserts.
			AppendUserFields(false, rc);
			return (1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values "+"\r\n"+"("+VStr+")"));
		}
		private void AppendUserFields(bool HozonDBL, THaisRc rc)
		{
			// A default-constructed DispatchDataAccess row receives rc through Put before the
			// user-field list is built or used.
			DispatchDataAccess hzDBL = new DispatchDataAccess();
			hzDBL.GetNoData();
			hzDBL.AddRow(true);
			hzDBL.Put(rc);
			if(UserfldList.Count == 0)	MakeUserFldList(hzDBL);
			UserFldInsertStr(HozonDBL, hzDBL);
		}
		/// <summary>
		/// ﾚｺｰﾄﾞ構造に現在ﾚｺｰﾄﾞの内容を取得
		/// </summary>
		/// <param name="ad">ﾃｰﾌﾞﾙﾃﾞｰﾀｲﾝﾌﾟｯﾄ</param>
		/// <param name="Org">書きかえる前のﾃﾞｰﾀを取得するときtrue</param>
		/// <returns>ﾚｺｰﾄﾞの内容</returns>
		public static THaisRc GetAll(DataRowEditor ad,bool Org)
		{
			THaisRc rc = new THaisRc();
			// Clear is called on the new record before any column is read, and the slot loop below
			// writes into rc.Nouba and rc.Route by index.
			rc.Clear();
			rc.VOrder = ad.GetStr("VORDER",Org);
			rc.Vehicle = ad.GetStr("VEHICLE",Org);
			rc.Carrier = ad.GetStr("CARRIER",Org);
			rc.Capacity = ad.GetDcm("CAPACITY",Org);
			rc.Payload = ad.GetDcm("PAYLOAD",Org);
			rc.HDate = ad.GetStr("HDATE",Org);
			rc.HTime = ad.GetStr("HTIME",Org);
			rc.CDate = ad.GetStr("CDATE",Org);
			rc.DDate = ad.GetStr("DDATE",Org);
			rc.FDate = ad.GetStr("FDATE",Org);
			for(int i = 0; i<AppStartup.Network.MaxNouba; i++)
			{
				rc.Nouba[i] = ad.GetStr("NOUBA"+i.ToString(),Org);
				// ROUTEi is read with GetInt, matching the SetInt used by SetRecord.
				rc.Route[i] = ad.GetInt("ROUTE"+i.ToString(),Org);
			}
			rc.Note = ad.GetStr("NOTE",Org);
			rc.SysNote = ad.GetStr("SYSNOTE",Org);
			rc.InputDate = ad.GetDcm("INPUTDATE",Org);
			rc.InputUser = ad.GetStr("INPUTUSER",Org);
			return rc;
		}
		private bool SetRecord(THaisRc rc, bool add)
		{
			this.AddMode = add;
			VOrder = rc.VOrder;
			Vehicle = rc.Vehicle;
			Carrier = rc.Carrier;
			Capacity = rc.Capacity;
			Payload = rc.Payload;
			HDate = rc.HDate;
			HTime = rc.HTime;
			CDate = rc.CDate;
			DDate = rc.DDate;
			FDate = rc.FDate;
			// Each slot writes NOUBAi through SetStr and ROUTEi through SetInt, using the same
			// names Insert and GetAll build.
			for(int i = 0; i<AppStartup.Network.MaxNouba; i++)
			{
				SetStr("NOUBA"+i.ToString(),rc.Nouba[i]);
				SetInt("ROUTE"+i.ToString(),rc.Route[i]);
			}
			Note = rc.Note;
			SysNote = rc.SysNote;
			// The input date and user are stamped from the current values, overwriting those in
			// rc.
			InputDate = LL_DBLib.TodayInputDate(false,false);
			InputUser = AppGlobals.MyUserID;
			if(this.AutoCommit | add)
			{
				Post(true,false,true);
			}
			AddMode = false;
			return true;
		}
		/// <summary>
		/// レコード構造の内容を取得または、書き換え
		/// </summary>
		public THaisRc All
		{
			get {return GetAll(this,false);}
			// Posts after SetRecord regardless of AutoCommit, so with AutoCommit true Post is
			// reached twice.
			set {SetRecord(value,false);Post(true,false,true);}
		}
		/// <summary>
		/// レコード構造の書きかえる前の内容を取得
		/// </summary>
		public THaisRc AllOrg
		{
			// Returns the pre-edit values, including the original NOUBA and ROUTE slots.
			get {return GetAll(this,true);}
		}
	}
}
