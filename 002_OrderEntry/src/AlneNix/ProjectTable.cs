/*
 * Maps rows of the table named by AppStartup.ProjTbl to and from TProjRc records, built on
 * DataRowEditor. Every constructor sets tName and calls SetDefValInTeigi, and the ones taking a
 * SqlBuilder store it in DbControl first. Add, AddSumi, Put and the All setter all fill the
 * editor's current row through AuPut, and GetAll reads a row back out. Insert skips the row and
 * builds and runs a literal INSERT statement instead. The GetOld methods fetch earlier values
 * through an AllocationManager that is created on first use.
 */
using System;


namespace AlneNix
{
  public class ProjectTable : DataRowEditor
  {
	public ProjectTable() : base()
	{
	  tName = AppStartup.ProjTbl;
	  SetDefValInTeigi();
	}

	public ProjectTable(SqlBuilder _DBL) : base()
	{
	  DbControl = _DBL;
	  tName = AppStartup.ProjTbl;
	  SetDefValInTeigi();
	}

	public ProjectTable(bool _AutoCommit) : base(_AutoCommit)
	{
	  tName = AppStartup.ProjTbl;
	  SetDefValInTeigi();
	}

	public ProjectTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
	{
	  DbControl = _DBL;
	  tName = AppStartup.ProjTbl;
	  SetDefValInTeigi();
	}

	/// <summary>
	/// Works like AddSumi, but before storing the record it passes translated message 31790 plus
	/// the record type name to AppStartup.Err.ExitEmg and shows message 31791 through
	/// AppStartup.Ui.MsgS.
	/// </summary>
	public bool Add(TProjRc rc)
	{
	  // The condition 1=2 matches no rows, so when Table has no columns yet this query gives it
	  // the table's columns without loading any data, before AuPut fills the row.
	  if (Table.Columns.Count == 0)
	  {
		GetSQL("select * from " + AppStartup.ProjTbl + " where 1=2");
	  }

	  AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TProjData");
	  AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791), null);

	  return AuPut(rc, true);
	}

	/// <summary>
	/// Calls AuPut in add mode, so the row is posted whether or not AutoCommit is set.
	/// </summary>
	public bool AddSumi(TProjRc rc)
	{
	  if (Table.Columns.Count == 0)
	  {
		GetSQL("select * from " + AppStartup.ProjTbl + " where 1=2");
	  }

	  return AuPut(rc, true);
	}

	/// <summary>
	/// With AutoCommit off, AuPut does not post, so the change stays unposted until Post is called.
	/// </summary>
	public bool Put(TProjRc rc)
	{
	  return AuPut(rc, false);
	}

	/// <summary>
	/// Builds the column list and the value list in step, each entry prefixed by a comma, so the
	/// k-th column in FStr pairs with the k-th value in VStr. Strings go through
	/// DbControl.QuoteValue and numbers are appended as text. Returns true when ExeSQLNoCheck
	/// returns 1 or more.
	/// </summary>
	public bool Insert(TProjRc rc)
	{
	  FStr = "";
	  VStr = "";

	  FStr += ",PSTATUS";
	  VStr += ("," + rc.PStatus);
	  FStr += ",SEIBAN";
	  VStr += ("," + DbControl.QuoteValue(rc.Seiban));
	  FStr += ",BEDA";
	  VStr += ("," + rc.BEda);
	  FStr += ",JEDA";
	  VStr += ("," + rc.JEda);
	  FStr += ",NEXTEDA";
	  VStr += ("," + rc.NextEda);
	  FStr += ",RBAN";
	  VStr += ("," + rc.RBan);
	  FStr += ",CODE";
	  VStr += ("," + DbControl.QuoteValue(rc.Code));
	  FStr += ",KAHI";
	  VStr += ("," + rc.Kahi);
	  FStr += ",JCODE";
	  VStr += ("," + DbControl.QuoteValue(rc.JCode));
	  FStr += ",BUNRB";
	  VStr += ("," + DbControl.QuoteValue(rc.BunrB));
	  FStr += ",BUNRM";
	  VStr += ("," + DbControl.QuoteValue(rc.BunrM));
	  FStr += ",BUMO";
	  VStr += ("," + DbControl.QuoteValue(rc.Bumo));
	  FStr += ",VENDOR";
	  VStr += ("," + DbControl.QuoteValue(rc.Vendor));
	  FStr += ",VCODE";
	  VStr += ("," + DbControl.QuoteValue(rc.VCode));
	  FStr += ",HOKAN";
	  VStr += ("," + DbControl.QuoteValue(rc.Hokan));
	  FStr += ",YDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.YDate));
	  FStr += ",PDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.PDate));
	  FStr += ",NDATE";
	  VStr += ("," + DbControl.QuoteValue(rc.NDate));
	  FStr += ",KVOL";
	  VStr += ("," + rc.KVol);
	  FStr += ",HIMOKU";
	  VStr += ",'" + rc.Himoku + "'";
	  FStr += ",DTIME";
	  VStr += ("," + rc.DTime);
	  FStr += ",STIME";
	  VStr += ("," + rc.STime);
	  FStr += ",MTIME";
	  VStr += ("," + rc.MTime);
	  FStr += ",PRICE";
	  VStr += ("," + rc.Price);
	  FStr += ",TAX";
	  VStr += ("," + rc.Tax);
	  FStr += ",MPRICE";
	  VStr += ("," + rc.MPrice);
	  FStr += ",MGAKU";
	  VStr += ("," + rc.MGaku);
	  FStr += ",PORDER";
	  VStr += ("," + DbControl.QuoteValue(rc.POrder));
	  FStr += ",PEDA";
	  VStr += ("," + rc.PEda);
	  FStr += ",DOSEIBAN";
	  VStr += ("," + rc.DoSeiban);
	  FStr += ",ITEMKUBU";
	  VStr += ("," + rc.ItemKubu);
	  FStr += ",TID";
	  VStr += ("," + rc.TID);
	  FStr += ",NOTE";
	  VStr += ("," + DbControl.QuoteValue(rc.Note));
	  FStr += ",SYSNOTE";
	  VStr += ("," + DbControl.QuoteValue(rc.SysNote));

	  // These two values come from today's date and AppGlobals.MyUserID, not from rc.
	  FStr += ",INPUTDATE";
	  VStr += (",'" + LL_DBLib.TodayInputDate() + "'");
	  FStr += ",INPUTUSER";
	  VStr += ("," + DbControl.QuoteValue(AppGlobals.MyUserID));

	  // Drops the leading comma, e.g. ",PSTATUS,SEIBAN" becomes "PSTATUS,SEIBAN".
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
	/// Puts rc into a scratch ProjectTable row with no data fetched. It builds UserfldList from
	/// that row only while the list is empty, then hands the row and the how flag to
	/// UserFldInsertStr.
	/// </summary>
	private void AppendUserFldList(bool how, TProjRc rc)
	{
	  ProjectTable dummyBu = new ProjectTable();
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
	/// Static, so it can read a TProjRc from any DataRowEditor. Org is passed unchanged to every
	/// getter, and that flag is the only difference between All and AllOrg.
	/// </summary>
	public static TProjRc GetAll(DataRowEditor ad, bool Org)
	{
	  TProjRc rc = new TProjRc()
	  {
		PStatus = ad.GetInt("PSTATUS", Org),
		Seiban = ad.GetStr("SEIBAN", Org),
		BEda = ad.GetInt("BEDA", Org),
		JEda = ad.GetInt("JEDA", Org),
		NextEda = ad.GetInt("NEXTEDA", Org),
		RBan = ad.GetInt("RBAN", Org),
		Code = ad.GetStr("CODE", Org),
		Kahi = ad.GetInt("KAHI", Org),
		JCode = ad.GetStr("JCODE", Org),
		BunrB = ad.GetStr("BUNRB", Org),
		BunrM = ad.GetStr("BUNRM", Org),
		Bumo = ad.GetStr("BUMO", Org),
		Vendor = ad.GetStr("VENDOR", Org),
		VCode = ad.GetStr("VCODE", Org),
		Hokan = ad.GetStr("HOKAN", Org),
		YDate = ad.GetStr("YDATE", Org),
		PDate = ad.GetStr("PDATE", Org),
		NDate = ad.GetStr("NDATE", Org),
		KVol = ad.GetDcm("KVOL", Org),
		Himoku = ad.GetInt("HIMOKU", Org),
		DTime = ad.GetDcm("DTIME", Org),
		STime = ad.GetDcm("STIME", Org),
		MTime = ad.GetDcm("MTIME", Org),
		Price = ad.GetDcm("PRICE", Org),
		Tax = ad.GetDcm("TAX", Org),
		MPrice = ad.GetDcm("MPRICE", Org),
		MGaku = ad.GetDcm("MGAKU", Org),
		POrder = ad.GetStr("PORDER", Org),
		PEda = ad.GetInt("PEDA", Org),
		DoSeiban = ad.GetInt("DOSEIBAN", Org),
		ItemKubu = ad.GetInt("ITEMKUBU", Org),
		TID = ad.GetInt("TID", Org),
		Note = ad.GetStr("NOTE", Org),
		SysNote = ad.GetStr("SYSNOTE", Org),
		InputDate = ad.GetDcm("INPUTDATE", Org),
		InputUser = ad.GetStr("INPUTUSER", Org)
	  };

	  return rc;
	}

	/// <summary>
	/// Copies rc into the row's properties, several under other names, e.g. JEda to JobBranch, RBan
	/// to ReceiptNumber, Kahi to ProvisionalFlag, TID to TradeId. InputDate and InputUser ignore rc
	/// and are set to today and the current user.
	/// </summary>
	private bool AuPut(TProjRc rc, bool AddMode)
	{
	  this.AddMode = AddMode;
	  PStatus = rc.PStatus;
	  Seiban = rc.Seiban;
	  BEda = rc.BEda;
	  JobBranch = rc.JEda;
	  NextEda = rc.NextEda;
	  ReceiptNumber = rc.RBan;
	  Code = rc.Code;
	  ProvisionalFlag = rc.Kahi;
	  JCode = rc.JCode;
	  BunrB = rc.BunrB;
	  BunrM = rc.BunrM;
	  Bumo = rc.Bumo;
	  Vendor = rc.Vendor;
	  VCode = rc.VCode;
	  Hokan = rc.Hokan;
	  YDate = rc.YDate;
	  PDate = rc.PDate;
	  NDate = rc.NDate;
	  KeyVolume = rc.KVol;
	  Himoku = rc.Himoku;
	  DTime = rc.DTime;
	  STime = rc.STime;
	  MTime = rc.MTime;
	  Price = rc.Price;
	  Tax = rc.Tax;
	  MPrice = rc.MPrice;
	  MiscAmount = rc.MGaku;
	  POrder = rc.POrder;
	  ProcessBranch = rc.PEda;
	  DoSeiban = rc.DoSeiban;
	  ItemKubu = rc.ItemKubu;
	  TradeId = rc.TID;
	  Note = rc.Note;
	  SysNote = rc.SysNote;
	  InputDate = LL_DBLib.TodayInputDate();
	  InputUser = AppGlobals.MyUserID;

	  // AddMode is reset after posting so that later edits of the same row are not taken as
	  // additions.
	  if (AutoCommit || AddMode)
	  {
		Post(true);
	  }

	  this.AddMode = false;

	  return true;
	}

	public TProjRc All
	{
	  get
	  {
		return GetAll(this, false);
	  }

	  // Posts after AuPut even when AutoCommit is off, unlike Put.
	  set
	  {
		AuPut(value, false);
		Post(true);
	  }
	}

	public TProjRc AllOrg
	{
	  get
	  {
		return GetAll(this, true);
	  }
	}

	/// <summary>
	/// Created by whichever GetOld method runs first, then shared by all three.
	/// </summary>
	AllocationManager oJmF = null;

	public string GetOldStr(string fld)
	{
	  if (oJmF == null)
	  {
		oJmF = new AllocationManager(AppStartup.Network);
	  }

	  // Looks up fld for the current row's Seiban, BEda and JobBranch. The cast must succeed for
	  // the value returned.
	  return (String)oJmF.GetOldValInProj(fld, Seiban, BEda, JobBranch);
	}

	public decimal GetOldDcm(string fld)
	{
	  if (oJmF == null)
	  {
		oJmF = new AllocationManager(AppStartup.Network);
	  }

	  return (Decimal)oJmF.GetOldValInProj(fld, Seiban, BEda, JobBranch);
	}

	public int GetOldInt(string fld)
	{
	  if (oJmF == null)
	  {
		oJmF = new AllocationManager(AppStartup.Network);
	  }

	  return (Int32)oJmF.GetOldValInProj(fld, Seiban, BEda, JobBranch);
	}
  }
}
