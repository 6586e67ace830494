/*
 * Maps TCostRc and Cost2Record values to and from rows of two tables through the DataRowEditor
 * base, with one class per table and the same shape in both. Reads go through the static GetAll,
 * which copies each column of the editor's current row into a new record, or the row's pre-write
 * values when Org is true. Writes go through the private SetAll, which sets the editor's field
 * properties, posts when adding or when AutoCommit is on, and then clears AddMode. Insert bypasses
 * the row buffer: it builds column and value lists in the shared FStr/VStr fields, calls
 * WriteLogBak, and runs one insert statement.
 */
namespace AlneNix {
	// 工程テーブルの代替テーブル
	public class CostTableAccess : DataRowEditor {
		/// <summary>
		/// Each constructor binds the instance to the table named by AppStartup.CostTbl and calls
		/// SetDefValInTeigi; the overloads also take a SqlBuilder to use as DbControl, an
		/// AutoCommit flag passed to the base, or both.
		/// </summary>
		public CostTableAccess() {
			tName = AppStartup.CostTbl;
			SetDefValInTeigi();
		}
		public CostTableAccess(SqlBuilder _DBL) {
			DbControl = _DBL;
			tName = AppStartup.CostTbl;
			SetDefValInTeigi();
		}
		public CostTableAccess(bool _AutoCommit) : base(_AutoCommit) {
			tName = AppStartup.CostTbl;
			SetDefValInTeigi();
		}
		public CostTableAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
			DbControl = _DBL;
			tName = AppStartup.CostTbl;
			SetDefValInTeigi();
		}


		/// <summary>
		/// 工程テーブル へ新規データ挿入
		/// </summary>
		public bool Add(TCostRc rc) {
			// The condition 1=2 is never true, so this query returns no rows and only gives Table
			// its columns, which SetAll needs before it can assign fields.
			if(Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.CostTbl + " where 1=2"); }	// 非バインド時に対応
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TCostData");		// 追加モードになっていません。
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));					// データ追加処理は注意して行ってください。
			// Passing true puts the editor in add mode, so SetAll posts the row whatever
			// AutoCommit is.
			return SetAll(rc,true);
		}

		/// <summary>
		/// 仕入一式専用の追加処理。通常の注文と違い追加前に追加モードにしておく必要がない
		/// </summary>
		public bool AddSumi(TCostRc rc) {
			// Same as Add but with no messages; the empty-schema load is still needed because
			// SetAll writes into Table's columns.
			if(Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.CostTbl + " where 1=2"); }	// 非バインド時に対応
			return SetAll(rc,true);
		}

		/// <summary>
		/// 工程テーブル へ変更用データ挿入
		/// </summary>
		public bool Put(TCostRc rc) {
			// Passing false means the row is posted only when AutoCommit is on; otherwise it stays
			// pending in the buffer.
			return SetAll(rc,false);
		}


		/// <summary>
		/// dtに書き込まないで直接インサート
		/// </summary>
		public bool Insert(TCostRc rc) {
			// Each column is added with a leading comma so that every pair can be appended the
			// same way; the first comma is stripped below.
			FStr="";
			VStr="";
			FStr += ",RCNO"		; VStr += "," + rc.RcNo			.ToString();
			FStr += ",CODE"		; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",NAME"		; VStr += "," + DbControl.QuoteValue(rc.Name);
			FStr += ",HIMOKU"	; VStr += "," + rc.Himoku		.ToString();
			FStr += ",BUMO"		; VStr += "," + DbControl.QuoteValue(rc.Bumo);
			FStr += ",KBAN"		; VStr += "," + rc.KBan			.ToString();
			FStr += ",WCODE"	; VStr += "," + DbControl.QuoteValue(rc.WCode);
			FStr += ",VOL"		; VStr += "," + rc.Vol			.ToString();
			FStr += ",SGAKU"	; VStr += "," + rc.SGaku		.ToString();
			FStr += ",AGAKU"	; VStr += "," + rc.AGaku		.ToString();
			FStr += ",SPRICE"	; VStr += "," + rc.SPrice		.ToString();
			FStr += ",APRICE"	; VStr += "," + rc.APrice		.ToString();
			FStr += ",DTIME"	; VStr += "," + rc.DTime		.ToString();
			FStr += ",STIME"	; VStr += "," + rc.STime		.ToString();
			FStr += ",ADTIME"	; VStr += "," + rc.ADTime		.ToString();
			FStr += ",ATIME"	; VStr += "," + rc.ATime		.ToString();
			// A missing UserID is replaced by the current user, and the change is written back
			// into the caller's record as well.
			if(TextExtensions.isNull(rc.UserID)) { rc.UserID = AppGlobals.MyUserID; }
			FStr += ",USERID"	; VStr += "," + DbControl.QuoteValue(rc.UserID);

			// Drops the leading comma, so ",RCNO,CODE" becomes "RCNO,CODE".
			FStr = FStr.Remove(0,1);
			VStr = VStr.Remove(0,1);
			WriteLogBak(false,rc);
			// DateUserStr and DateUserVal add the extra columns and values that DbControl
			// supplies; the result is true when at least one row was inserted.
			return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + DbControl.DateUserStr() + ")\r\n values \r\n(" + VStr + DbControl.DateUserVal() + ")"));
		}
		/// <summary>
		/// 工程テーブルのバックアップへデータを挿入
		/// </summary>
		private void WriteLogBak(bool forInsert, TCostRc rc) {
			// A scratch instance with an empty result set and one new row is filled from rc
			// through Put, so the record's values sit in a row without touching this instance's
			// table.
			CostTableAccess b = new CostTableAccess();
			b.GetNoData();
			b.AddRow();
			b.Put(rc);
			// The user field list is built from the scratch instance only once, then reused on
			// later calls.
			if(UserfldList.Count == 0) {
				MakeUserFldList(b);
			}
			UserFldInsertStr(forInsert,b);
		}

		/// <summary>
		/// dtから工程データを抜き出し
		/// </summary>
		public static TCostRc GetAll(DataRowEditor ad, bool Org) {
			// Every column is read from the same row version chosen by Org, so mixing current and
			// original values in one record cannot happen.
			return(new TCostRc() {
				RcNo		= ad.GetInt("RCNO",Org)		,
				Code		= ad.GetStr("CODE",Org)		,
				Name		= ad.GetStr("NAME",Org)		,
				Himoku		= ad.GetInt("HIMOKU",Org)	,
				Bumo		= ad.GetStr("BUMO",Org)		,
				KBan		= ad.GetInt("KBAN",Org)		,
				WCode		= ad.GetStr("WCODE",Org)	,
				Vol			= ad.GetDcm("VOL",Org)		,
				SGaku		= ad.GetDcm("SGAKU",Org)	,
				AGaku		= ad.GetDcm("AGAKU",Org)	,
				SPrice		= ad.GetDcm("SPRICE",Org)	,
				APrice		= ad.GetDcm("APRICE",Org)	,
				DTime		= ad.GetDcm("DTIME",Org)	,
				STime		= ad.GetDcm("STIME",Org)	,
				ADTime		= ad.GetDcm("ADTIME",Org)	,
				ATime		= ad.GetDcm("ATIME",Org)	,
				UserID		= ad.GetStr("USERID",Org)	,
			});
		}

		private bool SetAll(TCostRc rc,bool den) {
			// Add mode is set only for the span of this call and cleared before returning.
			AddMode = den;
            RecordNumber	= rc.RcNo;
            Code		= rc.Code;
            Name		= rc.Name;
            Himoku		= rc.Himoku;
            Bumo		= rc.Bumo;
            BatchNumber	= rc.KBan;
            WCode		= rc.WCode;
            Volume2		= rc.Vol;
            SubtotalAmount	= rc.SGaku;
            AdjustedAmount	= rc.AGaku;
            SPrice		= rc.SPrice;
            APrice		= rc.APrice;
            DTime		= rc.DTime;
            STime		= rc.STime;
            ADTime		= rc.ADTime;
            ATime		= rc.ATime;
            if(TextExtensions.isNull(rc.UserID	)) { rc.UserID = AppGlobals.MyUserID; }
            UserID		= rc.UserID	;
			// The non-short-circuit | posts when either AutoCommit is on or the call is an add;
			// with AutoCommit off and den false, the values stay unposted.
			if(AutoCommit | den) { Post(true,false,true); }
			AddMode = false;
			return(true);
		}

		/// <summary>
		/// dt(注文)を全体取り込み
		/// </summary>
		public TCostRc All {
			get { return GetAll(this,false); }
			// The setter posts even when SetAll has just posted because of AutoCommit.
			set { SetAll(value,false); Post(true,false,true); }
		}
		/// <summary>書込み前の状態を取得</summary>
		public TCostRc AllOrg{ get { return GetAll(this,true); } }
	}

	// 記号テーブルの代替テーブル
	public class Cost2TableAccess : DataRowEditor {
		public Cost2TableAccess() {
			tName = AppStartup.Cst2Tbl;
		}
		public Cost2TableAccess(SqlBuilder _DBL) {
			DbControl = _DBL;
			tName = AppStartup.Cst2Tbl;
		}
		public Cost2TableAccess(bool _AutoCommit) : base(_AutoCommit) {
			tName = AppStartup.Cst2Tbl;
		}
		public Cost2TableAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
			DbControl = _DBL;
			tName = AppStartup.Cst2Tbl;
		}


		/// <summary>
		/// 記号テーブル へ新規データ挿入
		/// </summary>
		public bool Add(Cost2Record rc) {
			// The 1=2 query only loads the column schema of the Cst2Tbl table.
			if(Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.Cst2Tbl + " where 1=2"); }	// 非バインド時に対応
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TCst2Data");		// 追加モードになっていません。
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));					// データ追加処理は注意して行ってください。
			return SetAll(rc,true);
		}

		/// <summary>
		/// 仕入一式専用の追加処理。通常の注文と違い追加前に追加モードにしておく必要がない
		/// </summary>
		public bool AddSumi(Cost2Record rc) {
			if(Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.Cst2Tbl + " where 1=2"); }	// 非バインド時に対応
			return SetAll(rc,true);
		}

		/// <summary>
		/// 記号テーブル へ変更用データ挿入
		/// </summary>
		public bool Put(Cost2Record rc) {
			return SetAll(rc,false);
		}


		/// <summary>
		/// dtに書き込まないで直接インサート
		/// </summary>
		public bool Insert(Cost2Record rc) {
			FStr="";
			VStr="";
			FStr += ",CODE"		; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",CKUBU"	; VStr += "," + rc.CKubu		.ToString();
			FStr += ",HIMOKU1"	; VStr += "," + rc.Himoku1		.ToString();
			FStr += ",PRICE"	; VStr += "," + rc.Price		.ToString();
			FStr += ",DTIME"	; VStr += "," + rc.DTime		.ToString();
			FStr += ",WTIME"	; VStr += "," + rc.WTime		.ToString();
			FStr += ",BPRICE"	; VStr += "," + rc.BPrice		.ToString();
			// Input date and user are always stamped from today's date and the current user, not
			// taken from rc.
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0,1);
			VStr = VStr.Remove(0,1);
			WriteLogBak(false,rc);
			// Unlike the cost table, no DateUserStr columns are appended here; the result is true
			// when at least one row was inserted.
			return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
		}
		/// <summary>
		/// 記号テーブルのバックアップへデータを挿入
		/// </summary>
		private void WriteLogBak(bool forInsert, Cost2Record rc) {
			// Same scratch-row technique as the cost table, using Cost2TableAccess.Put.
			Cost2TableAccess b = new Cost2TableAccess();
			b.GetNoData();
			b.AddRow();
			b.Put(rc);
			if(UserfldList.Count == 0) {
				MakeUserFldList(b);
			}
			UserFldInsertStr(forInsert,b);
		}

		/// <summary>
		/// dtから記号データを抜き出し
		/// </summary>
		public static Cost2Record GetAll(DataRowEditor ad, bool Org) {
			return(new Cost2Record() {
				Code		= ad.GetStr("CODE",Org)			,
				CKubu		= ad.GetInt("CKUBU",Org)		,
				Himoku1		= ad.GetDcm("HIMOKU1",Org)		,
				Price		= ad.GetDcm("PRICE",Org)		,
				DTime		= ad.GetDcm("DTIME",Org)		,
				WTime		= ad.GetDcm("WTIME",Org)		,
				BPrice		= ad.GetDcm("BPRICE",Org)		,
				InputDate	= ad.GetDcm("INPUTDATE",Org)	,
				InputUser	= ad.GetStr("INPUTUSER",Org)	,
			});
		}

		private bool SetAll(Cost2Record rc,bool den) {
			AddMode = den;
            Code		= rc.Code		;
            ClassGrade	= rc.CKubu		;
            Himoku1		= rc.Himoku1	;
            Price		= rc.Price		;
            DTime		= rc.DTime		;
            WTime		= rc.WTime		;
            BPrice		= rc.BPrice		;
            // rc.InputDate and rc.InputUser are ignored; each write restamps both from today's
            // date and the current user.
            InputDate	= LL_DBLib.TodayInputDate(false);
            InputUser	= AppGlobals.MyUserID;
			if(AutoCommit | den) { Post(true,false,true); }
			AddMode = false;
			return(true);
		}

		/// <summary>
		/// dt(注文)を全体取り込み
		/// </summary>
		public Cost2Record All {
			get { return GetAll(this,false); }
			set { SetAll(value,false); Post(true,false,true); }
		}
		/// <summary>書込み前の状態を取得</summary>
		public Cost2Record AllOrg{ get { return GetAll(this,true); } }
	}
}
