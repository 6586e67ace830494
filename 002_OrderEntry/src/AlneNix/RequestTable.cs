/*
 * Maps rows of the table named by AppStartup.IraiTbl to and from TIraiRc records, built on
 * DataRowEditor. Every constructor sets tName and calls SetDefValInTeigi, storing any SqlBuilder
 * in DbControl first. Add, AddSumi, Put and the All setter fill the current row through AuPut, and
 * GetAll reads a row back. Insert instead builds an INSERT statement from the record and runs it
 * through DbControl.
 */
namespace AlneNix
{
  public class RequestTable : DataRowEditor
  {
	public RequestTable() : base()
	{
	  tName = AppStartup.IraiTbl;
	  SetDefValInTeigi();
	}

	public RequestTable(SqlBuilder _DBL) : base()
	{
	  DbControl = _DBL;
	  tName = AppStartup.IraiTbl;
	  SetDefValInTeigi();
	}

	public RequestTable(bool _AutoCommit) : base(_AutoCommit)
	{
	  tName = AppStartup.IraiTbl;
	  SetDefValInTeigi();
	}

	public RequestTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
	{
	  DbControl = _DBL;
	  tName = AppStartup.IraiTbl;
	  SetDefValInTeigi();
	}

	/// <summary>
	/// Before storing, passes translated message 31790 with the record type name to
	/// AppStartup.Err.ExitEmg and shows message 31791. AddSumi skips both.
	/// </summary>
	public bool Add(TIraiRc rc)
	{
	  // A query with 1=2 returns no rows, so it only gives an empty Table its columns before the
	  // row is filled.
	  if (Table.Columns.Count == 0)
	  {
		GetSQL("select * from " + AppStartup.IraiTbl + " where 1=2");
	  }

	  AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TIraiData");
	  AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791), null);

	  return AuPut(rc, true);
	}

	public bool AddSumi(TIraiRc rc)
	{
	  if (Table.Columns.Count == 0)
	  {
		GetSQL("select * from " + AppStartup.IraiTbl + " where 1=2");
	  }

	  return AuPut(rc, true);
	}

	/// <summary>
	/// Posts only when AutoCommit is set.
	/// </summary>
	public bool Put(TIraiRc rc)
	{
	  return AuPut(rc, false);
	}

	/// <summary>
	/// Pairs each column with its value through parallel comma-prefixed lists. QuoteValue wraps the
	/// text fields, and numeric fields are appended as plain text. The INPUTDATE and INPUTUSER
	/// values come from today and AppGlobals.MyUserID, not from rc. Returns true when ExeSQLNoCheck
	/// returns 1 or more.
	/// </summary>
	public bool Insert(TIraiRc rc)
	{
	  FStr = "";
	  VStr = "";

	  FStr += ",PORDER";
	  VStr += ("," + DbControl.QuoteValue(rc.POrder));
	  FStr += ",PEDA";
	  VStr += ("," + rc.PEda);
	  FStr += ",IBAN";
	  VStr += ("," + rc.IBan);
	  FStr += ",CODE";
	  VStr += ("," + DbControl.QuoteValue(rc.Code));
	  FStr += ",TANTOU";
	  VStr += ("," + DbControl.QuoteValue(rc.Tantou));
	  FStr += ",VENDOR";
	  VStr += ("," + DbControl.QuoteValue(rc.Vendor));
	  FStr += ",ISTATUS";
	  VStr += ("," + rc.IStatus);
	  FStr += ",ZENTEI";
	  VStr += ("," + rc.Zentei);
	  FStr += ",SEIBAN";
	  VStr += ("," + DbControl.QuoteValue(rc.Seiban));
	  FStr += ",BEDA";
	  VStr += ("," + rc.BEda);
	  FStr += ",JEDA";
	  VStr += ("," + rc.JEda);
	  FStr += ",APRICE";
	  VStr += ("," + rc.APrice);
	  FStr += ",KVOL";
	  VStr += ("," + rc.KVol);
	  FStr += ",AKVOL";
	  VStr += ("," + rc.AKVol);
	  FStr += ",TANI";
	  VStr += ("," + DbControl.QuoteValue(rc.Tani));
	  FStr += ",NDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.NDate));
	  FStr += ",ANDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.ANDate));
	  FStr += ",IDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.IDate));
	  FStr += ",ADATE";
	  VStr += ("," + DbControl.QuoteValue(rc.ADate));
	  FStr += ",TAX";
	  VStr += ("," + rc.Tax);
	  FStr += ",FROMPS";
	  VStr += ("," + DbControl.QuoteValue(rc.fromPS));
	  FStr += ",NOTE";
	  VStr += ("," + DbControl.QuoteValue(rc.Note));
	  FStr += ",SYSNOTE";
	  VStr += ("," + DbControl.QuoteValue(rc.SysNote));

	  FStr += ",INPUTDATE";
	  VStr += (",'" + LL_DBLib.TodayInputDate() + "'");
	  FStr += ",INPUTUSER";
	  VStr += ("," + DbControl.QuoteValue(AppGlobals.MyUserID));

	  // Strips the first comma so the lists start with PORDER and its value.
	  FStr = FStr.Remove(0, 1);
	  VStr = VStr.Remove(0, 1);

	  AppendUserFldList(false, rc);

	  string sql = "insert into " + tName;
	  sql += (" (" + FStr + ")");
	  sql += ("\r\n values ");
	  sql += ("\r\n(" + VStr + ")");

	  return (DbControl.ExeSQLNoCheck(sql) >= 1);
	}

	/// <summary>
	/// Fills a scratch RequestTable row with rc. It builds UserfldList from that row only while the
	/// list is empty, then passes the row and how to UserFldInsertStr.
	/// </summary>
	private void AppendUserFldList(bool how, TIraiRc rc)
	{
	  RequestTable dummyBu = new RequestTable();
	  dummyBu.GetNoData();
	  dummyBu.AddRow(true);
	  dummyBu.Put(rc);

	  if (UserfldList.Count == 0)
	  {
		MakeUserFldList(dummyBu);
	  }

	  UserFldInsertStr(how, dummyBu);
	}

	/// <summary>
	/// Org is handed to every getter unchanged. All passes false and AllOrg passes true.
	/// </summary>
	public static TIraiRc GetAll(DataRowEditor ad, bool Org)
	{
	  TIraiRc rc = new TIraiRc
	  {
		POrder = ad.GetStr("PORDER", Org),
		PEda = ad.GetInt("PEDA", Org),
		IBan = ad.GetInt("IBAN", Org),
		Code = ad.GetStr("CODE", Org),
		Tantou = ad.GetStr("TANTOU", Org),
		Vendor = ad.GetStr("VENDOR", Org),
		IStatus = ad.GetInt("ISTATUS", Org),
		Zentei = ad.GetInt("ZENTEI", Org),
		Seiban = ad.GetStr("SEIBAN", Org),
		BEda = ad.GetInt("BEDA", Org),
		JEda = ad.GetInt("JEDA", Org),
		APrice = ad.GetDcm("APRICE", Org),
		KVol = ad.GetDcm("KVOL", Org),
		AKVol = ad.GetDcm("AKVOL", Org),
		Tani = ad.GetStr("TANI", Org),
		NDate = ad.GetStr("NDATE", Org),
		ANDate = ad.GetStr("ANDATE", Org),
		IDate = ad.GetStr("IDATE", Org),
		ADate = ad.GetStr("ADATE", Org),
		Tax = ad.GetDcm("TAX", Org),
		fromPS = ad.GetStr("FROMPS", Org),
		Note = ad.GetStr("NOTE", Org),
		SysNote = ad.GetStr("SYSNOTE", Org),
		InputDate = ad.GetDcm("INPUTDATE", Org),
		InputUser = ad.GetStr("INPUTUSER", Org)
	  };

	  return rc;
	}

	/// <summary>
	/// Some fields land under other names: PEda to ProcessBranch, IBan to BankAccount, KVol to
	/// KeyVolume, AKVol to AccumulatedVolume. InputDate and InputUser are set to today and the
	/// current user regardless of rc.
	/// </summary>
	private bool AuPut(TIraiRc rc, bool AddMode)
	{
	  this.AddMode = AddMode;
	  POrder = rc.POrder;
	  ProcessBranch = rc.PEda;
	  BankAccount = rc.IBan;
	  Code = rc.Code;
	  Tantou = rc.Tantou;
	  Vendor = rc.Vendor;
	  IStatus = rc.IStatus;
	  Zentei = rc.Zentei;
	  Seiban = rc.Seiban;
	  BEda = rc.BEda;
	  JobBranch = rc.JEda;
	  APrice = rc.APrice;
	  KeyVolume = rc.KVol;
	  AccumulatedVolume = rc.AKVol;
	  Tani = rc.Tani;
	  NDate = rc.NDate;
	  ANDate = rc.ANDate;
	  IDate = rc.IDate;
	  ADate = rc.ADate;
	  Tax = rc.Tax;
	  fromPS = rc.fromPS;
	  Note = rc.Note;
	  SysNote = rc.SysNote;
	  InputDate = LL_DBLib.TodayInputDate();
	  InputUser = AppGlobals.MyUserID;

	  // Posts when adding or auto-committing, then clears AddMode so the next edit is not treated
	  // as an addition.
	  if (AutoCommit || AddMode)
	  {
		Post(true);
	  }

	  this.AddMode = false;

	  return true;
	}

	public TIraiRc All
	{
	  get
	  {
		return GetAll(this, false);
	  }

	  // Posts after AuPut even with AutoCommit off.
	  set
	  {
		AuPut(value, false);
		Post(true);
	  }
	}

	public TIraiRc AllOrg
	{
	  get
	  {
		return GetAll(this, true);
	  }
	}
  }
}
