using System;


namespace AlneNix {
/// <summary>
/// Binds a DataRowEditor to the table named by AppStartup.PickTbl. GetAll and SetAll map a TPickRc
/// record to and from the row's columns, and MakeInsertStr builds a raw insert statement from the
/// same fields.
/// </summary>
public class PickBusiness : DataRowEditor {
	/// <summary>
	/// Every constructor assigns tName, and DbControl when one is passed, before SetDefValInTeigi
	/// runs.
	/// </summary>
	public PickBusiness() { 
		tName = AppStartup.PickTbl; SetDefValInTeigi(); 
	}
	public PickBusiness(SqlBuilder _DBL) { 
		DbControl = _DBL; tName = AppStartup.PickTbl; SetDefValInTeigi(); 
	}
	public PickBusiness(bool _AutoCommit)
		: base(_AutoCommit) { 
		tName = AppStartup.PickTbl; SetDefValInTeigi(); 
	}
	public PickBusiness(SqlBuilder _DBL, bool _AutoCommit)
		: base(_AutoCommit) { 
		DbControl = _DBL; tName = AppStartup.PickTbl; SetDefValInTeigi(); 
	}

	//Insert
	public bool Add(TPickRc rc) {
		// When no columns are loaded yet, the query runs with a where 1=2 condition. That
		// condition matches no row, so the editor gets the column layout without data before
		// SetAll writes into it.
		if (Table.Columns.Count == 0)
			GetSQL("select * from " + AppStartup.PickTbl + " where 1=2");

		AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TPickData");
		AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
		return this.SetAll(rc, true);
	}
	/// <summary>
	/// Loads columns the same way as Add, then writes the record in add mode, so SetAll always
	/// posts it.
	/// </summary>
	public bool AddSumi(TPickRc rc) {
		if (Table.Columns.Count == 0)
			GetSQL("select * from " + AppStartup.PickTbl + " where 1=2");

		return this.SetAll(rc, true);
	}

	/// <summary>
	/// Writes the record into the current row without add mode, so it is posted only when
	/// AutoCommit is set.
	/// </summary>
	public bool Put(TPickRc rc) { return this.SetAll(rc, false); }

	/// <summary>
	/// Builds the column list in FStr and the value list in VStr in matching order. Each piece
	/// starts with a comma that is stripped once at the end. String fields go through
	/// DbControl.QuoteValue and numbers through ToString. It only returns the SQL; Insert executes
	/// it.
	/// </summary>
	public string MakeInsertStr(TPickRc rc, string Kubu = "") {
		FStr = "";
		VStr = "";

		// A non-empty Kubu adds MKUBU as the first column. For example, Kubu "X" starts FStr as
		// ",MKUBU" and VStr as ",'X'", with the value wrapped in literal quotes rather than passed
		// through QuoteValue.
		if (TextExtensions.isNotNull(Kubu)) {
			FStr += ",MKUBU"; 
			VStr = VStr + (",'" + Kubu + "'");
		}

		FStr += ",PORDER"; VStr = VStr + ("," + DbControl.QuoteValue(rc.POrder));
		FStr += ",PEDA"; VStr = VStr + ("," + (rc.PEda).ToString());
		FStr += ",CODE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Code));
		FStr += ",KEDA"; VStr = VStr + ("," + (rc.KEda).ToString());
		FStr += ",MOTO"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Moto));
		FStr += ",HOKAN"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Hokan));
		FStr += ",SEIBAN"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Seiban));
		FStr += ",BEDA"; VStr = VStr + ("," + (rc.BEda).ToString());

		FStr += ",NEED"; VStr = VStr + ("," + (rc.Need).ToString());
		FStr += ",PACTVOL"; VStr = VStr + ("," + (rc.PActVol).ToString());
		FStr += ",KVOL"; VStr = VStr + ("," + (rc.KVol).ToString());
		FStr += ",KARIVOL"; VStr = VStr + ("," + (rc.KariVol).ToString());
		FStr += ",PICKDATE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.PickDate));
		FStr += ",IPORDER"; VStr = VStr + ("," + DbControl.QuoteValue(rc.iPOrder));
		FStr += ",IEDA"; VStr = VStr + ("," + (rc.iEda).ToString());
		FStr += ",IBUN"; VStr = VStr + ("," + (rc.iBun).ToString());
		FStr += ",FROMPS"; VStr = VStr + ("," + DbControl.QuoteValue(rc.fromPS));
		FStr += ",LOTNAME"; VStr = VStr + ("," + DbControl.QuoteValue(rc.LotName));
		FStr += ",GDATE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.GDate));
		FStr += ",REV"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Rev));
		FStr += ",PSUMI"; VStr = VStr + ("," + DbControl.QuoteValue(rc.PSumi));
		FStr += ",DORIREKIKO"; VStr = VStr + ("," + (rc.DoRirekiKo).ToString());
		FStr += ",DOSEIBAN"; VStr = VStr + ("," + (rc.DoSeiban).ToString());
		FStr += ",PICKKU"; VStr = VStr + ("," + (rc.PickKu).ToString());
		FStr += ",HID"; VStr = VStr + ("," + (rc.HID).ToString());
		FStr += ",FROMHR"; VStr = VStr + ("," + DbControl.QuoteValue(rc.fromHR));
		FStr += ",WATRN"; VStr = VStr + ("," + (rc.WAtrn).ToString());
		FStr += ",NOTE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Note));
		FStr += ",SYSNOTE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.SysNote));
		// INPUTDATE and INPUTUSER come from today's input date and the current user, not from rc,
		// so rc.InputDate and rc.InputUser never reach the insert.
		FStr += ",INPUTDATE"; VStr = VStr + (",'" + LL_DBLib.TodayInputDate().ToString() + "'");
		FStr += ",INPUTUSER"; VStr = VStr + ("," + DbControl.QuoteValue(AppGlobals.MyUserID));
		// Runs while FStr and VStr are still being built, before the single leading comma is
		// removed.
		this.AddUserFields(TextExtensions.isNotNull(Kubu), rc);
		// Drops the first comma, so ",PORDER,PEDA" becomes "PORDER,PEDA". The fixed columns are
		// always added, so neither string is empty at this point.
		FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

		return "insert into " + tName + " (" + FStr + ")\r\n" +
			 " values \r\n" +
			"(" + VStr + ")";
	}
	/// <summary>
	/// Puts rc into a fresh row of a separate PickBusiness and uses that row as the source of
	/// user-defined field values. The user field list is built from it only on the first call,
	/// while UserfldList is still empty.
	/// </summary>
	private void AddUserFields(bool isLog, TPickRc rc) {
		PickBusiness temp;
		temp = new PickBusiness();
		temp.GetNoData();
		temp.AddRow();

		temp.Put(rc);
		if (this.UserfldList.Count == 0) { this.MakeUserFldList(temp); }
		this.UserFldInsertStr(isLog, temp);
	}

	/// <summary>
	/// MakeDModeStr turns the mode into the MKUBU text. The result is true when the statement
	/// reports at least one affected row.
	/// </summary>
	public bool Insert(TPickRc rc, TDMode Kubu = TDMode.err) {
		string DKubu;
		DKubu = this.MakeDModeStr(Kubu);
		return (1 <= DbControl.ExeSQLNoCheck(MakeInsertStr(rc, DKubu)));
	}

	/// <summary>
	/// Static, so it can read a TPickRc from any DataRowEditor positioned on a matching row. Org is
	/// passed to every getter; AllOrg passes true and All passes false.
	/// </summary>
	public static TPickRc GetAll(DataRowEditor ad, bool Org) {
		TPickRc Rec;
		Rec = new TPickRc();

		Rec.POrder = ad.GetStr("PORDER", Org);
		Rec.PEda = ad.GetInt("PEDA", Org);
		Rec.Code = ad.GetStr("CODE", Org);
		Rec.KEda = ad.GetInt("KEDA", Org);
		Rec.Moto = ad.GetStr("MOTO", Org);
		Rec.Hokan = ad.GetStr("HOKAN", Org);
		Rec.Seiban = ad.GetStr("SEIBAN", Org);
		Rec.BEda = ad.GetInt("BEDA", Org);

		Rec.Need = ad.GetDcm("NEED", Org);
		Rec.PActVol = ad.GetDcm("PACTVOL", Org);
		Rec.KVol = ad.GetDcm("KVOL", Org);
		Rec.KariVol = ad.GetDcm("KARIVOL", Org);
		Rec.PickDate = ad.GetStr("PICKDATE", Org);
		Rec.iPOrder = ad.GetStr("IPORDER", Org);
		Rec.iEda = ad.GetInt("IEDA", Org);
		Rec.iBun = ad.GetInt("IBUN", Org);
		Rec.fromPS = ad.GetStr("FROMPS", Org);
		Rec.LotName = ad.GetStr("LOTNAME", Org);
		Rec.GDate = ad.GetStr("GDATE", Org);
		Rec.Rev = ad.GetStr("REV", Org);
		Rec.PSumi = ad.GetStr("PSUMI", Org);
		Rec.DoRirekiKo = ad.GetInt("DORIREKIKO", Org);
		Rec.DoSeiban = ad.GetInt("DOSEIBAN", Org);
		Rec.PickKu = ad.GetInt("PICKKU", Org);
		Rec.HID = ad.GetInt("HID", Org);
		Rec.fromHR = ad.GetStr("FROMHR", Org);
		// WATRN is read only when the column exists. Otherwise Rec.WAtrn keeps the default value
		// of a new TPickRc.
		if (ad.FieldExist("WATRN")) {
			Rec.WAtrn = ad.GetInt("WATRN", Org);
		}
		Rec.Note = ad.GetStr("NOTE", Org);
		Rec.SysNote = ad.GetStr("SYSNOTE", Org);
		Rec.InputDate = ad.GetDcm("INPUTDATE", Org);
		Rec.InputUser = ad.GetStr("INPUTUSER", Org);

		return Rec;
	}
	/// <summary>
	/// Copies rc into the row's properties and stamps today's input date and the current user. It
	/// posts when AutoCommit or addMode is set, then clears AddMode and always returns true.
	/// </summary>
	private bool SetAll(TPickRc rc, bool addMode) {
		this.AddMode = addMode;
		this.POrder = rc.POrder;
		this.ProcessBranch = rc.PEda;
		this.Code = rc.Code;
		this.KBranchNumber = rc.KEda;
		this.Moto = rc.Moto;
		this.Hokan = rc.Hokan;
		this.Seiban = rc.Seiban;
		this.BEda = rc.BEda;
		this.Need = rc.Need;
		this.PActVol = rc.PActVol;
		this.KeyVolume = rc.KVol;
		this.KariVol = rc.KariVol;
		this.PickDate = rc.PickDate;
		this.iPOrder = rc.iPOrder;
		this.iEda = rc.iEda;
		this.iBun = rc.iBun;
		this.fromPS = rc.fromPS;
		this.LotName = rc.LotName;
		this.GDate = rc.GDate;
		this.Revision = rc.Rev;
		this.PSumi = rc.PSumi;
		this.DoRirekiKo = rc.DoRirekiKo;
		this.DoSeiban = rc.DoSeiban;
		this.PickKu = rc.PickKu;
		this.HID = rc.HID;
		this.fromHR = rc.fromHR;
		this.WAtrn = rc.WAtrn;
		this.Note = rc.Note;
		this.SysNote = rc.SysNote;
		this.InputDate = LL_DBLib.TodayInputDate();
		this.InputUser = AppGlobals.MyUserID;
		// Without AutoCommit or add mode, the values stay in the row until the caller posts them.
		if (this.AutoCommit || addMode) {
			this.Post(true, false, true);
		}

		// Clearing AddMode keeps later edits on this instance from being handled as a new row.
		this.AddMode = false;
		return true;
	}


	/// <summary>
	/// The setter posts regardless of AutoCommit, so assigning All always writes the row.
	/// </summary>
	public TPickRc All { get { return GetAll(this, false); } set { this.SetAll(value, false); this.Post(true, false, true); } }

	public TPickRc AllOrg { get { return GetAll(this, true); } }
}
	
/// <summary>
/// Binds a DataRowEditor to AppStartup.PActTbl. Inserts can also target the log table
/// AppStartup.LPAcTbl, and InsertLogATrn decides which log and transaction writes follow a change.
/// </summary>
public class PActBusiness : DataRowEditor {
	public PActBusiness() { 
		tName = AppStartup.PActTbl; SetDefValInTeigi(); 
	}
	public PActBusiness(SqlBuilder _DBL) { 
		DbControl = _DBL; tName = AppStartup.PActTbl; SetDefValInTeigi(); 
	}
	public PActBusiness(bool _AutoCommit)
		: base(_AutoCommit) { 
		tName = AppStartup.PActTbl; SetDefValInTeigi(); 
	}
	public PActBusiness(SqlBuilder _DBL, bool _AutoCommit)
		: base(_AutoCommit) { 
		DbControl = _DBL; tName = AppStartup.PActTbl; SetDefValInTeigi(); 
	}

	//Insert
	public bool Add(TPActRc rc) {
		if (Table.Columns.Count == 0)
			GetSQL("select * from " + AppStartup.PActTbl + " where 1=2");

		AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TPActData");
		AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
		return this.SetAll(rc, true);
	}
	public bool AddSumi(TPActRc rc) {
		if (Table.Columns.Count == 0)
			GetSQL("select * from " + AppStartup.PActTbl + " where 1=2");
		return this.SetAll(rc, true);
	}
	public bool Put(TPActRc rc) { return this.SetAll(rc, false); }

	/// <summary>
	/// Follows the same scheme as the pick insert, with one addition. When Kubu is non-empty, it
	/// adds MKUBU and ORGDATE (today's update date) and targets LPAcTbl instead of tName.
	/// </summary>
	public string MakeInsertStr(TPActRc rc, string Kubu = "") {
		FStr = "";
		VStr = "";
		if (TextExtensions.isNotNull(Kubu)) {
			FStr += ",MKUBU"; VStr = VStr + (",'" + Kubu + "'");
			FStr += ",ORGDATE"; VStr = VStr + (",'" + LL_DBLib.TodayKousinDate() + "'");
		}
		FStr += ",PORDER"; VStr = VStr + ("," + DbControl.QuoteValue(rc.POrder));
		FStr += ",PEDA"; VStr = VStr + ("," + (rc.PEda).ToString());
		FStr += ",CODE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Code));
		FStr += ",KEDA"; VStr = VStr + ("," + (rc.KEda).ToString());
		FStr += ",BUN"; VStr = VStr + ("," + (rc.Bun).ToString());
		FStr += ",MOTO"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Moto));
		FStr += ",HOKAN"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Hokan));
		FStr += ",JITU0"; VStr = VStr + ("," + (rc.Jitu0).ToString());
		FStr += ",IPORDER"; VStr = VStr + ("," + DbControl.QuoteValue(rc.iPOrder));
		FStr += ",IEDA"; VStr = VStr + ("," + (rc.iEda).ToString());
		FStr += ",IBUN"; VStr = VStr + ("," + (rc.iBun).ToString());
		FStr += ",FROMPS"; VStr = VStr + ("," + DbControl.QuoteValue(rc.fromPS));
		FStr += ",LOTNAME"; VStr = VStr + ("," + DbControl.QuoteValue(rc.LotName));
		FStr += ",HPRICE"; VStr = VStr + ("," + (rc.HPrice).ToString());
		FStr += ",TUVOL"; VStr = VStr + ("," + (rc.TUVol).ToString());
		FStr += ",KARIUVOL"; VStr = VStr + ("," + (rc.KariUVol).ToString());
		FStr += ",HAIKI"; VStr = VStr + ("," + (rc.Haiki).ToString());
		FStr += ",REV"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Rev));
		FStr += ",DORIREKIKO"; VStr = VStr + ("," + (rc.DoRirekiKo).ToString());
		FStr += ",DOSEIBAN"; VStr = VStr + ("," + (rc.DoSeiban).ToString());
		FStr += ",NOTE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Note));
		FStr += ",SYSNOTE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.SysNote));
		FStr += ",FDATE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.FDate));
		FStr += ",FTIME"; VStr = VStr + ("," + DbControl.QuoteValue(rc.FTime));
		FStr += ",GDATE"; VStr = VStr + ("," + DbControl.QuoteValue(rc.GDate));
		FStr += ",KUBU"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Kubu));
		FStr += ",HID"; VStr = VStr + ("," + (rc.HID).ToString());
		FStr += ",FROMHR"; VStr = VStr + ("," + DbControl.QuoteValue(rc.fromHR));
		FStr += ",WATRN"; VStr = VStr + ("," + (rc.WAtrn).ToString());
		FStr += ",INPUTDATE"; VStr = VStr + (",'" + LL_DBLib.TodayInputDate().ToString() + "'");
		FStr += ",INPUTUSER"; VStr = VStr + ("," + DbControl.QuoteValue(AppGlobals.MyUserID));
		// Runs before the leading commas are removed, as in PickBusiness.
		this.AddUserFields(TextExtensions.isNotNull(Kubu), rc);
		FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

		// Kubu alone selects the table. With a mode string the row goes to LPAcTbl, and with an
		// empty one it goes to tName.
		if (TextExtensions.isNotNull(Kubu))
			return "insert into " + AppStartup.LPAcTbl + " (" + FStr + ")\r\n" +
			" values \r\n" +
			"(" + VStr + ")";
		return "insert into " + tName + " (" + FStr + ")\r\n" +
			 " values \r\n" +
			"(" + VStr + ")";
	}
	/// <summary>
	/// Builds the user field source row through a separate PActBusiness, as
	/// PickBusiness.AddUserFields does.
	/// </summary>
	private void AddUserFields(bool isLog, TPActRc rc) {
		PActBusiness temp;
		temp = new PActBusiness();
		temp.GetNoData();
		temp.AddRow();

		temp.Put(rc);
		if (this.UserfldList.Count == 0) { this.MakeUserFldList(temp); }
		this.UserFldInsertStr(isLog, temp);
	}

	/// <summary>
	/// DKubu is filled only when IsLogTbl is set, so the mode marker and log table are used only
	/// for log rows. With the defaults, rc goes into PActTbl and then WriteATrn(PActTbl, New) runs.
	/// The result reflects only the first statement.
	/// </summary>
	public bool Insert(TPActRc rc, TDMode Kubu = TDMode.New, bool DoWriteAtrn = true, bool DoWriteLog = false, bool IsLogTbl = false) {
		string DKubu = "";
		if (IsLogTbl)
			DKubu = this.MakeDModeStr(Kubu);
		int ret = DbControl.ExeSQLNoCheck(MakeInsertStr(rc, DKubu));
		// TDMode.err or DoWriteAtrn false skips every follow-up write. DoWriteLog selects
		// InsertLogATrn over a direct WriteATrn.
		if (Kubu != TDMode.err && DoWriteAtrn) {
			if (DoWriteLog) {
				// Passes rc as both the original and the new record, so either branch in
				// InsertLogATrn uses the same data.
				this.InsertLogATrn(rc, rc, Kubu);
			} else {
				this.WriteATrn(AppStartup.PActTbl, Kubu);
			}
		}
		return (1 <= ret);
	}

	/// <summary>
	/// Reads each column with the Org flag; WATRN is read only when that column exists.
	/// </summary>
	public static TPActRc GetAll(DataRowEditor ad, bool Org) {
		TPActRc Rec;
		Rec = new TPActRc();

		Rec.POrder = ad.GetStr("PORDER", Org);
		Rec.PEda = ad.GetInt("PEDA", Org);
		Rec.Bun = ad.GetInt("BUN", Org);
		Rec.Code = ad.GetStr("CODE", Org);
		Rec.KEda = ad.GetInt("KEDA", Org);
		Rec.Moto = ad.GetStr("MOTO", Org);
		Rec.Hokan = ad.GetStr("HOKAN", Org);
		Rec.Jitu0 = ad.GetDcm("JITU0", Org);
		Rec.iPOrder = ad.GetStr("IPORDER", Org);
		Rec.iEda = ad.GetInt("IEDA", Org);
		Rec.iBun = ad.GetInt("IBUN", Org);
		Rec.fromPS = ad.GetStr("FROMPS", Org);
		Rec.LotName = ad.GetStr("LOTNAME", Org);
		Rec.HPrice = ad.GetDcm("HPRICE", Org);
		Rec.TUVol = ad.GetDcm("TUVOL", Org);
		Rec.KariUVol = ad.GetDcm("KARIUVOL", Org);
		Rec.Haiki = ad.GetDcm("HAIKI", Org);
		Rec.Rev = ad.GetStr("REV", Org);
		Rec.DoRirekiKo = ad.GetInt("DORIREKIKO", Org);
		Rec.DoSeiban = ad.GetInt("DOSEIBAN", Org);
		Rec.Note = ad.GetStr("NOTE", Org);
		Rec.SysNote = ad.GetStr("SYSNOTE", Org);
		Rec.FDate = ad.GetStr("FDATE", Org);
		Rec.FTime = ad.GetStr("FTIME", Org);
		Rec.GDate = ad.GetStr("GDATE", Org);
		Rec.Kubu = ad.GetStr("KUBU", Org);
		Rec.HID = ad.GetInt("HID", Org);
		Rec.fromHR = ad.GetStr("FROMHR", Org);
		if (ad.FieldExist("WATRN")) {
			Rec.WAtrn = ad.GetInt("WATRN", Org);
		}

		Rec.InputDate = ad.GetDcm("INPUTDATE", Org);
		Rec.InputUser = ad.GetStr("INPUTUSER", Org);

		return Rec;
	}


	/// <summary>
	/// Public here, unlike in the other two classes. The same rules apply: posting happens on
	/// AutoCommit or add mode, and AddMode is cleared afterwards.
	/// </summary>
	public bool SetAll(TPActRc rc, bool _AddMode) {
		this.AddMode = _AddMode;
		this.POrder = rc.POrder;
		this.ProcessBranch = rc.PEda;
		this.Portion = rc.Bun;
		this.Code = rc.Code;
		this.KBranchNumber = rc.KEda;
		this.Moto = rc.Moto;
		this.Hokan = rc.Hokan;
		this.OriginalUnitPrice = rc.Jitu0;
		this.iPOrder = rc.iPOrder;
		this.iEda = rc.iEda;
		this.iBun = rc.iBun;
		this.fromPS = rc.fromPS;
		this.LotName = rc.LotName;
		this.HPrice = rc.HPrice;
		this.TotalVolume = rc.TUVol;
		this.KariUVol = rc.KariUVol;
		this.Haiki = rc.Haiki;
		this.Revision = rc.Rev;
		this.DoRirekiKo = rc.DoRirekiKo;
		this.DoSeiban = rc.DoSeiban;
		this.Note = rc.Note;
		this.SysNote = rc.SysNote;
		this.FDate = rc.FDate;
		this.FTime = rc.FTime;
		this.GDate = rc.GDate;
		this.Kubu = rc.Kubu;
		this.HID = rc.HID;
		this.fromHR = rc.fromHR;
		this.WAtrn = rc.WAtrn;
		this.InputDate = LL_DBLib.TodayInputDate();
		this.InputUser = AppGlobals.MyUserID;
		if (this.AutoCommit || _AddMode) {
			this.Post(true, false, true);
		}

		this.AddMode = false;
		return true;
	}


	/// <summary>
	/// The setter posts regardless of AutoCommit.
	/// </summary>
	public TPActRc All { get { return GetAll(this, false); } set { this.SetAll(value, false); this.Post(true, false, true); } }

	public TPActRc AllOrg { get { return GetAll(this, true); } }


	/// <summary>
	/// Has two independent stages. The first writes a log row when DoLogWritePAct is 1. The second,
	/// gated by WritePAct or WriteRPac, resolves the mode and calls WriteATrn. The result comes
	/// from the first stage and stays true when that stage does not run.
	/// </summary>
	public bool InsertLogATrn(TPActRc orgrc, TPActRc newrc, TDMode mode = TDMode.err, bool InDelAct = false) {
		bool ret = true;
		if (AppStartup.Network.DoLogWritePAct == 1) {
			// New and Modi log the new record, Del logs the original, and any other mode writes no
			// log row.
			if (TextExtensions.In(mode, TDMode.Modi, TDMode.New)) {
				// DoWriteAtrn is false here so that Insert does not call back into this method or
				// WriteATrn. IsLogTbl true sends the row to the log table with its mode marker.
				ret = this.Insert(newrc, mode, false, false, true);
			} else if (TextExtensions.In(mode, TDMode.Del)) {
				ret = this.Insert(orgrc, mode, false, false, true);
			}
		}
		if (AppStartup.Network.WritePAct || AppStartup.Network.WriteRPac) {
			// An unknown mode is derived from the records. An empty original POrder gives New;
			// otherwise a new Jitu0 of 0 gives Del, and anything else gives Modi. For example,
			// original POrder "A" with new Jitu0 0 resolves to Del.
			if (mode == TDMode.err) {
				if (TextExtensions.isNull(orgrc.POrder)) {
					mode = TDMode.New;
				} else if (newrc.Jitu0 == 0) {
					mode = TDMode.Del;
				} else {
					mode = TDMode.Modi;
				}
			}
			// With InDelAct set, a modification stops here without a WriteATrn call.
			if (InDelAct && mode == TDMode.Modi) {
				return ret;
			}
			// Del and VerUp build the statement from the original record with a mode marker; other
			// modes use the new record with none. The returned string is not used, and the call
			// only leaves FStr and VStr set on this instance.
			if (TextExtensions.In(mode, TDMode.Del, TDMode.VerUp)) {
				this.MakeInsertStr(orgrc, this.MakeDModeStr(mode));
			} else {
				this.MakeInsertStr(newrc, "");
			}
			this.WriteATrn(AppStartup.PActTbl, mode);
		}
		return ret;
	}
}
	


/// <summary>
/// Binds a DataRowEditor to AppStartup.TimeTbl. A row holds BUMO, TKUBU, one TM column per index
/// from 1 to AppGlobals.Maxb, and USERID.
/// </summary>
public class TimeBusiness : DataRowEditor {
	public TimeBusiness() { 
		tName = AppStartup.TimeTbl; SetDefValInTeigi(); 
	}
	public TimeBusiness(SqlBuilder _DBL) { 
		DbControl = _DBL; tName = AppStartup.TimeTbl; SetDefValInTeigi(); 
	}
	public TimeBusiness(bool _AutoCommit)
		: base(_AutoCommit) { 
		tName = AppStartup.TimeTbl; SetDefValInTeigi(); 
	}
	public TimeBusiness(SqlBuilder _DBL, bool _AutoCommit)
		: base(_AutoCommit) { 
		DbControl = _DBL; tName = AppStartup.TimeTbl; SetDefValInTeigi(); 
	}

	//Insert
	public bool Add(TTimeRc rc) {
		if (Table.Columns.Count == 0)
			GetSQL("select * from " + AppStartup.TimeTbl + " where 1=2");

		AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TTimeData");
		AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
		return this.SetAll(rc, true);
	}
	public bool AddSumi(TTimeRc rc) {
		if (Table.Columns.Count == 0)
			GetSQL("select * from " + AppStartup.TimeTbl + " where 1=2");
		return this.SetAll(rc, true);
	}
	public bool Put(TTimeRc rc) { return this.SetAll(rc, false); }

	/// <summary>
	/// Builds and executes the insert directly. Two loops emit the TM column names and their values
	/// in the same order. With Maxb 3, FStr gets ",TM1,TM2,TM3" and values from rc.TM[1] to
	/// rc.TM[3], so rc.TM needs at least Maxb + 1 elements.
	/// </summary>
	public bool Insert(TTimeRc rc) {
		FStr = "";
		VStr = "";

		FStr += ",BUMO"; VStr = VStr + ("," + DbControl.QuoteValue(rc.Bumo));
		FStr += ",TKUBU"; VStr = VStr + ("," + (rc.TKubu).ToString());
		for (int i = 1; i <= AppGlobals.Maxb; i++) {
			FStr = FStr + ",TM" + i.ToString();
		}
		for (int i = 1; i <= AppGlobals.Maxb; i++) {
			VStr = VStr + ("," + (rc.TM[i]).ToString());
		}
		// An empty UserID is replaced with the current user and written back into rc, so the
		// caller's record changes too.
		if (TextExtensions.isNull(rc.UserID)) {
			rc.UserID = AppGlobals.MyUserID;
		}
		FStr += ",USERID"; VStr = VStr + ("," + DbControl.QuoteValue(rc.UserID));

		// Here the leading commas are removed before AddUserFields runs. DateUserStr and
		// DateUserVal are then appended straight after the two lists.
		FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

		this.AddUserFields(false, rc);

		// True when the insert reports at least one affected row.
		return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + DbControl.DateUserStr() + ")\r\n" +
			 " values \r\n" +
			"(" + VStr + DbControl.DateUserVal() + ")"));
	}
	private void AddUserFields(bool isLog, TTimeRc rc) {
		TimeBusiness temp;
		temp = new TimeBusiness();
		temp.GetNoData();
		temp.AddRow();
		temp.Put(rc);
		if (this.UserfldList.Count == 0) { this.MakeUserFldList(temp); }
		this.UserFldInsertStr(isLog, temp);
	}

	public static TTimeRc GetAll(DataRowEditor ad, bool Org) {
		TTimeRc Rec;
		Rec = new TTimeRc();
		// The array is sized Maxb + 1 so the 1-based indexes 1 to Maxb fit; slot 0 is never read
		// or written.
		Rec.TM = new decimal[AppGlobals.Maxb + 1];

		Rec.Bumo = ad.GetStr("BUMO", Org);
		Rec.TKubu = ad.GetInt("TKUBU", Org);
		for (int i = 1; i <= AppGlobals.Maxb; i++) {
			Rec.TM[i] = ad.GetDcm("TM" + i.ToString(), Org);
		}
		Rec.UserID = ad.GetStr("USERID", Org);

		return Rec;
	}


	/// <summary>
	/// TM values are written by column name through SetVal. An empty UserID is filled and written
	/// back into rc as in Insert, and posting follows the same AutoCommit or add mode rule.
	/// </summary>
	private bool SetAll(TTimeRc rc, bool addMode) {
		this.AddMode = addMode;
		this.Bumo = rc.Bumo;
		this.TypeCode = rc.TKubu;
		for (int i = 1; i <= AppGlobals.Maxb; i++) {
			this.SetVal("TM" + i.ToString(), rc.TM[i]);
		}
		if (TextExtensions.isNull(rc.UserID)) {
			rc.UserID = AppGlobals.MyUserID;
		}
		this.UserID = rc.UserID;

		if (this.AutoCommit || addMode) {
			this.Post(true, false, true);
		}

		this.AddMode = false;
		return true;
	}


	/// <summary>
	/// The setter posts regardless of AutoCommit, as in the other two classes.
	/// </summary>
	public TTimeRc All { get { return GetAll(this, false); } set { this.SetAll(value, false); this.Post(true, false, true); } }

	public TTimeRc AllOrg { get { return GetAll(this, true); } }
}
}
