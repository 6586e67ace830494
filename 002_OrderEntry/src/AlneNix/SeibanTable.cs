/*
 * Maps rows of the table named by AppStartup.SeibTbl to and from TSeibRc records, built on
 * DataRowEditor. Constructors set tName and call SetDefValInTeigi, storing any SqlBuilder in
 * DbControl first. Add, AddSumi, Put and the All setter fill the current row through AuPut, and
 * GetAll reads it back. Unlike the sibling tables, building the INSERT text (InsertStr) is
 * separate from running it (Insert), and Insert can also write a log entry through WriteATrn.
 */
namespace AlneNix
{
  public class SeibanTable : DataRowEditor
  {
	public SeibanTable() : base()
	{
	  tName = AppStartup.SeibTbl;
	  SetDefValInTeigi();
	}

	public SeibanTable(SqlBuilder _DBL) : base()
	{
	  DbControl = _DBL;
	  tName = AppStartup.SeibTbl;
	  SetDefValInTeigi();
	}

	public SeibanTable(bool _AutoCommit) : base(_AutoCommit)
	{
	  tName = AppStartup.SeibTbl;
	  SetDefValInTeigi();
	}

	public SeibanTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
	{
	  DbControl = _DBL;
	  tName = AppStartup.SeibTbl;
	  SetDefValInTeigi();
	}

	/// <summary>
	/// Passes translated message 31790 with the record type name to AppStartup.Err.ExitEmg and
	/// shows message 31791, then adds the record as AddSumi does.
	/// </summary>
	public bool Add(TSeibRc rc)
	{
	  // The 1=2 condition returns no rows, so an empty Table only gets its columns here.
	  if (Table.Columns.Count == 0)
	  {
		GetSQL("select * from " + AppStartup.SeibTbl + " where 1=2");
	  }

	  AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSeibData");
	  AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791), null);

	  return AuPut(rc, true);
	}

	public bool AddSumi(TSeibRc rc)
	{
	  if (Table.Columns.Count == 0)
	  {
		GetSQL("select * from " + AppStartup.SeibTbl + " where 1=2");
	  }

	  return AuPut(rc, true);
	}

	/// <summary>
	/// Posts only when AutoCommit is set.
	/// </summary>
	public bool Put(TSeibRc rc)
	{
	  return AuPut(rc, false);
	}

	/// <summary>
	/// Returns the INSERT text without running it. FStr and VStr are built in step, each entry
	/// prefixed by a comma, with strings quoted by DbControl.QuoteValue and numbers appended as
	/// text.
	/// </summary>
	public string InsertStr(TSeibRc rc)
	{
	  FStr = "";
	  VStr = "";
	  string _UserFldList = "";

	  FStr += ",SEIBAN";
	  VStr += ("," + DbControl.QuoteValue(rc.Seiban));
	  FStr += ",BEDA";
	  VStr += ("," + rc.BEda);
	  FStr += ",CODE";
	  VStr += ("," + DbControl.QuoteValue(rc.Code));
	  FStr += ",BUMO";
	  VStr += ("," + DbControl.QuoteValue(rc.Bumo));
	  FStr += ",NDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.NDate));
	  FStr += ",RDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.RDate));
	  FStr += ",KVOL";
	  VStr += ("," + rc.KVol);
	  FStr += ",OPT";
	  VStr += ("," + DbControl.QuoteValue(rc.Opt));
	  FStr += ",HLEVEL";
	  VStr += ("," + rc.HLevel);
	  FStr += ",PDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.PDate));
	  FStr += ",SDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.SDate));
	  FStr += ",FDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.FDate));
	  FStr += ",HAND";
	  VStr += ("," + rc.Hand);
	  FStr += ",DOSEIBAN";
	  VStr += ("," + rc.DoSeiban);
	  FStr += ",SORDER";
	  VStr += ("," + DbControl.QuoteValue(rc.SOrder));
	  FStr += ",SEDA";
	  VStr += ("," + rc.SEda);
	  FStr += ",CUST";
	  VStr += ("," + DbControl.QuoteValue(rc.Cust));
	  FStr += ",NOUBA";
	  VStr += ("," + DbControl.QuoteValue(rc.Nouba));
	  FStr += ",HDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.HDate));
	  FStr += ",NAIJI";
	  VStr += ("," + rc.Naiji);
	  FStr += ",HVOL";
	  VStr += ("," + rc.HVol);
	  FStr += ",URIAGEGAKU";
	  VStr += ("," + rc.UriageGaku);
	  FStr += ",SGAKU";
	  VStr += ("," + rc.SGaku);
	  FStr += ",MGAKU";
	  VStr += ("," + rc.MGaku);
	  FStr += ",AGAKU";
	  VStr += ("," + rc.AGaku);
	  FStr += ",ZAN";
	  VStr += ("," + rc.Zan);
	  FStr += ",MYSGAKU";
	  VStr += ("," + rc.MySGaku);
	  FStr += ",MYMGAKU";
	  VStr += ("," + rc.MyMGaku);
	  FStr += ",MYAGAKU";
	  VStr += ("," + rc.MyAGaku);
	  FStr += ",TAX";
	  VStr += ("," + rc.Tax);
	  FStr += ",NOTE";
	  VStr += ("," + DbControl.QuoteValue(rc.Note));
	  FStr += ",SYSNOTE";
	  VStr += ("," + DbControl.QuoteValue(rc.SysNote));
	  // In this table the user fields are handled before INPUTDATE and INPUTUSER are added and
	  // before the leading comma is stripped.
	  AppendUserFldList(TextExtensions.isNotNull(_UserFldList), rc);

	  FStr += ",INPUTDATE";
	  VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
	  FStr += ",INPUTUSER";
	  VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

	  // Removes the first comma, e.g. ",SEIBAN,BEDA" becomes "SEIBAN,BEDA".
	  FStr = FStr.Remove(0, 1);
	  VStr = VStr.Remove(0, 1);

	  string sql = "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";

	  return sql;
	}

	/// <summary>
	/// Fills a scratch SeibanTable row with rc. It builds UserfldList from that row only while the
	/// list is empty, then passes the row and how to UserFldInsertStr.
	/// </summary>
	private void AppendUserFldList(bool how, TSeibRc rc)
	{
	  SeibanTable dummyBu = new SeibanTable();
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
	/// Runs InsertStr's SQL. WriteATrn is called only when Kubu is not TDMode.err and DoWriteLog is
	/// true, so with the default Kubu no log is written. The log call does not depend on res.
	/// </summary>
	public bool Insert(TSeibRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true)
	{
	  int res = DbControl.ExeSQLNoCheck(InsertStr(rc));

	  if (Kubu != TDMode.err && DoWriteLog)
	  {
		WriteATrn(tName, Kubu);
	  }

	  return (res >= 1);
	}

	/// <summary>
	/// Org is passed unchanged to each getter, and it is the only difference between All and
	/// AllOrg.
	/// </summary>
	public static TSeibRc GetAll(DataRowEditor ad, bool Org)
	{
	  TSeibRc rc = new TSeibRc();

	  rc.Seiban = ad.GetStr("SEIBAN", Org);
	  rc.BEda = ad.GetInt("BEda", Org);
	  rc.Code = ad.GetStr("CODE", Org);
	  rc.Bumo = ad.GetStr("BUMO", Org);
	  rc.NDate = ad.GetStr("NDATE", Org);
	  rc.RDate = ad.GetStr("RDATE", Org);
	  rc.KVol = ad.GetDcm("KVOL", Org);
	  rc.Opt = ad.GetStr("OPT", Org);
	  rc.HLevel = ad.GetInt("HLEVEL", Org);
	  rc.PDate = ad.GetStr("PDATE", Org);
	  rc.SDate = ad.GetStr("SDATE", Org);
	  rc.FDate = ad.GetStr("FDATE", Org);
	  rc.Hand = ad.GetInt("HAND", Org);
	  rc.DoSeiban = ad.GetInt("DOSEIBAN", Org);
	  rc.SOrder = ad.GetStr("SORDER", Org);
	  rc.SEda = ad.GetInt("SEDA", Org);
	  rc.Cust = ad.GetStr("CUST", Org);
	  rc.Nouba = ad.GetStr("NOUBA", Org);
	  // HDATE is read only when the row has that field. Otherwise rc.HDate keeps the value TSeibRc
	  // gave it on construction.
	  if (ad.FieldExist("HDATE"))
	  {
		rc.HDate = ad.GetStr("HDATE", Org);
	  }

	  rc.Naiji = ad.GetInt("NAIJI", Org);
	  rc.HVol = ad.GetDcm("HVOL", Org);
	  rc.UriageGaku = ad.GetDcm("URIAGEGAKU", Org);
	  rc.SGaku = ad.GetDcm("SGAKU", Org);
	  rc.MGaku = ad.GetDcm("MGAKU", Org);
	  rc.AGaku = ad.GetDcm("AGAKU", Org);
	  rc.Zan = ad.GetDcm("ZAN", Org);
	  rc.MySGaku = ad.GetDcm("MYSGAKU", Org);
	  rc.MyMGaku = ad.GetDcm("MYMGAKU", Org);
	  rc.MyAGaku = ad.GetDcm("MYAGAKU", Org);
	  rc.Tax = ad.GetDcm("TAX", Org);
	  rc.Note = ad.GetStr("NOTE", Org);
	  rc.SysNote = ad.GetStr("SYSNOTE", Org);
	  rc.InputDate = ad.GetDcm("INPUTDATE", Org);
	  rc.InputUser = ad.GetStr("INPUTUSER", Org);

	  return rc;
	}

	/// <summary>
	/// Several fields land under other names: SEda to SlipNumber, Naiji to InternalNote, SGaku to
	/// SubtotalAmount, AGaku to AdjustedAmount, Zan to Balance. InputDate and InputUser come from
	/// today and the current user, not rc.
	/// </summary>
	private bool AuPut(TSeibRc rc, bool AddMode)
	{
	  this.AddMode = AddMode;
	  Seiban = rc.Seiban;
	  BEda = rc.BEda;
	  Code = rc.Code;
	  Bumo = rc.Bumo;
	  NDate = rc.NDate;
	  RDate = rc.RDate;
	  KeyVolume = rc.KVol;
	  Opt = rc.Opt;
	  HLevel = rc.HLevel;
	  PDate = rc.PDate;
	  SDate = rc.SDate;
	  FDate = rc.FDate;
	  Hand = rc.Hand;
	  DoSeiban = rc.DoSeiban;
	  SOrder = rc.SOrder;
	  SlipNumber = rc.SEda;
	  Cust = rc.Cust;
	  Nouba = rc.Nouba;
	  HDate = rc.HDate;
	  InternalNote = rc.Naiji;
	  HVolume = rc.HVol;
	  UriageGaku = rc.UriageGaku;
	  SubtotalAmount = rc.SGaku;
	  MiscAmount = rc.MGaku;
	  AdjustedAmount = rc.AGaku;
	  Balance = rc.Zan;
	  MySubtotalAmount = rc.MySGaku;
	  MyMiscAmount = rc.MyMGaku;
	  MyAdjustedAmount = rc.MyAGaku;
	  Tax = rc.Tax;
	  Note = rc.Note;
	  SysNote = rc.SysNote;
	  InputDate = LL_DBLib.TodayInputDate();
	  InputUser = AppGlobals.MyUserID;

	  // Posts when adding or auto-committing, then clears AddMode so later edits of the row are
	  // not treated as additions.
	  if (AutoCommit || AddMode)
	  {
		Post(true);
	  }

	  this.AddMode = false;

	  return true;
	}

	public TSeibRc All
	{
	  get
	  {
		return GetAll(this, false);
	  }

	  // Posts after AuPut even with AutoCommit off. With AutoCommit on, Post also runs inside
	  // AuPut.
	  set
	  {
		AuPut(value, false);
		Post(true);
	  }
	}

	public TSeibRc AllOrg
	{
	  get
	  {
		return GetAll(this, true);
	  }
	}
  }
}
