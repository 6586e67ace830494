/*
 * Holds two row mappers on the DataRowEditor base: UserAccess for TUserRc records in
 * AppStartup.UserTbl and SearchAccess for SearchCriteria records in AppStartup.SrchTbl. In each,
 * the private Add copies a record into the current row and posts it in add mode or under
 * AutoCommit, and the public Add, AddSumi, Put and the All setter go through it. GetAll reads a
 * row back, and Insert writes a record with one built SQL insert.
 */
using System;
using System.Collections.Generic;

using System.Data.OracleClient;
namespace AlneNix {
	//ユーザーマスタ
	public partial class UserAccess:DataRowEditor {
		//コンストラクタ
		public UserAccess() {
			tName = AppStartup.UserTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public UserAccess(SqlBuilder _DBL) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.UserTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public UserAccess(bool _AutoCommit):base(_AutoCommit) {
			tName = AppStartup.UserTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public UserAccess(SqlBuilder _DBL, bool _AutoCommit):base(_AutoCommit) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.UserTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		//Addメソッド
		public bool Add(TUserRc rc) {
			// A where 1=2 query returns no rows and only loads the column layout into an empty
			// Table.
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.UserTbl + " where 1=2";
				GetSQL(SQL);
			}
			// Reports message 31790 tagged TUserData and shows message 31791 before adding.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TUserData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return Add(rc, true);
		}
		//追加済みメソッド
		public bool AddSumi(TUserRc rc) {
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.UserTbl + " where 1=2";
				GetSQL(SQL);
			}
			return Add(rc, true);
		}
		//Putメソッド
		public bool Put(TUserRc rc) {
			// Without add mode, the row is posted only when AutoCommit is on.
			return Add(rc, false);
		}
		//Insertメソッド
		public bool Insert(TUserRc rc) {
			FStr = "";
			VStr = "";
			// The record's SystemName goes to the SYS column; each entry carries a leading comma,
			// cut afterwards, e.g. ",QID,SYS" becomes "QID,SYS".
			FStr += ",QID"; VStr += "," + DbControl.QuoteValue(rc.QID);
			FStr += ",SYS"; VStr += "," + DbControl.QuoteValue(rc.SystemName);
			FStr += ",FUNC"; VStr += "," + DbControl.QuoteValue(rc.Func);
			FStr += ",IDATE"; VStr += "," + DbControl.QuoteValue(rc.IDate);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr += ",TITLE"; VStr += "," + DbControl.QuoteValue(rc.Title);
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			string SQL = "insert into "+ tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			// True when at least one row is reported as inserted.
			return DbControl.ExeSQLNoCheck(SQL) >= 1;
		}
		//プロパティ
		public TUserRc All {
			get { return GetAll(this, false); }
			set{
				Add(value,false);
				Post();
			}
		}
		public TUserRc AllOrg {
			get {
				return GetAll(this, true);
			}
		}
		//GetAllメソッド
		static public TUserRc GetAll(DataRowEditor ad, bool Org) {
			return new TUserRc {
				QID = ad.GetStr("QID", Org),
				SystemName = ad.GetStr("SYS", Org),
				Func = ad.GetStr("FUNC", Org),
				IDate = ad.GetStr("IDATE", Org),
				Note = ad.GetStr("NOTE", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org),
				Title = ad.GetStr("TITLE", Org)
			};
		}
		private bool Add(TUserRc rc, bool _AddMode) {
			AddMode = _AddMode;
			// QID, SYS, FUNC and TITLE are set by column name through SetVal, the rest through
			// properties; InputDate and InputUser ignore rc and use today and the current user.
			SetVal("QID", rc.QID);
			SetVal("SYS", rc.SystemName);
			SetVal("FUNC", rc.Func);
			IDate = rc.IDate;
			Note = rc.Note;
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			SetVal("TITLE", rc.Title);
			if (AutoCommit || _AddMode) {
				Post();
			}
			// AddMode is cleared and true is returned on every path.
			AddMode = false;
			return true;
		}
	}
	public partial class SearchAccess:DataRowEditor {
		//コンストラクタ
		public SearchAccess() {
			tName = AppStartup.SrchTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public SearchAccess(SqlBuilder _DBL) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.SrchTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public SearchAccess(bool _AutoCommit):base(_AutoCommit) {
			tName = AppStartup.SrchTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public SearchAccess(SqlBuilder _DBL, bool _AutoCommit):base(_AutoCommit) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.SrchTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		//Addメソッド
		public bool Add(SearchCriteria rc) {
			// Loads the column layout with an empty query when Table has no columns.
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.SrchTbl + " where 1=2";
				GetSQL(SQL);
			}
			// Reports message 31790 tagged TSrchData and shows message 31791 before adding.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSrchData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return Add(rc, true);
		}
		//追加済みメソッド
		public bool AddSumi(SearchCriteria rc) {
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.SrchTbl + " where 1=2";
				GetSQL(SQL);
			}
			return Add(rc, true);
		}
		//Putメソッド
		public bool Put(SearchCriteria rc) {
			return Add(rc, false);
		}
		//Insertメソッド
		public bool Insert(SearchCriteria rc) {
			FStr = "";
			VStr = "";
			// Only CODE, FLAG and USERID are written, with no input date or user stamp columns; a
			// UserID that isNull reports is replaced by the current user first.
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",FLAG"; VStr += "," + DbControl.QuoteValue(rc.Flag);
			if (TextExtensions.isNull(rc.UserID)) { rc.UserID = AppGlobals.MyUserID; }
			FStr += ",USERID"; VStr += "," + DbControl.QuoteValue(rc.UserID);
			// Cuts the leading commas, e.g. ",CODE,FLAG,USERID" becomes "CODE,FLAG,USERID".
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			string SQL = "insert into "+ tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			return DbControl.ExeSQLNoCheck(SQL) >= 1;
		}
		//プロパティ
		public SearchCriteria All {
			get { return GetAll(this, false); }
			set{
				Add(value,false);
				Post();
			}
		}
		public SearchCriteria AllOrg {
			get {
				return GetAll(this, true);
			}
		}
		//GetAllメソッド
		static public SearchCriteria GetAll(DataRowEditor ad, bool Org) {
			return new SearchCriteria {
				Code = ad.GetStr("CODE", Org),
				Flag = ad.GetStr("FLAG", Org),
				UserID = ad.GetStr("USERID", Org)
			};
		}
		private bool Add(SearchCriteria rc, bool _AddMode) {
			AddMode = _AddMode;
			Code = rc.Code;
			Flag = rc.Flag;
			// As in Insert, a UserID that isNull reports is filled with the current user before
			// the row is set.
			if (TextExtensions.isNull(rc.UserID)) {rc.UserID = AppGlobals.MyUserID;}
			UserID = rc.UserID;
			if (AutoCommit || _AddMode) {
				Post();
			}
			AddMode = false;
			return true;
		}
	}
}
