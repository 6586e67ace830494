/*
 * Maps TKanpRc records to and from rows of the AppStartup.KanpTbl table through the DataRowEditor
 * base. The private Add copies a record into the current row, stamps today and the current user,
 * and posts in add mode or under AutoCommit; Add, AddSumi, Put and the All setter go through it.
 * GetAll reads a row back, and Insert writes a record with one built SQL statement.
 */
using System.Collections.Generic;


namespace AlneNix {
	public partial class StockAccess:DataRowEditor {
		//コンストラクタ
		public StockAccess() {
			tName = AppStartup.KanpTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public StockAccess(SqlBuilder _DBL) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.KanpTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public StockAccess(bool _AutoCommit):base(_AutoCommit) {
			tName = AppStartup.KanpTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public StockAccess(SqlBuilder _DBL, bool _AutoCommit):base(_AutoCommit) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.KanpTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		//Addメソッド
		public bool Add(TKanpRc rc) {
			// An empty Table first gets its column layout from a query that matches no rows.
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.KanpTbl + " where 1=2";
				GetSQL(SQL);
			}
			// Reports message 31790 tagged TKanpData and shows message 31791, then adds like
			// AddSumi.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TKanpData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return Add(rc, true);
		}
		//追加済みメソッド
		public bool AddSumi(TKanpRc rc) {
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.KanpTbl + " where 1=2";
				GetSQL(SQL);
			}
			return Add(rc, true);
		}
		//Putメソッド
		public bool Put(TKanpRc rc) {
			// Fills the row without add mode, so only AutoCommit causes a post.
			return Add(rc, false);
		}
		//Insertメソッド
		public bool Insert(TKanpRc rc) {
			FStr = "";
			VStr = "";
			// MID and the quantity columns are written unquoted via ToString; text columns go
			// through QuoteValue, and INPUTDATE is quoted by hand.
			FStr += ",MID"; VStr += "," + rc.MID.ToString();
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
			FStr += ",ZAIK"; VStr += "," + rc.Zaik.ToString();
			FStr += ",STZAIK"; VStr += "," + rc.StZaik.ToString();
			FStr += ",FURYOU"; VStr += "," + rc.Furyou.ToString();
			FStr += ",HZAN"; VStr += "," + rc.HZan.ToString();
			FStr += ",NEED"; VStr += "," + rc.Need.ToString();
			FStr += ",MIORIKOMI"; VStr += "," + rc.MiOrikomi.ToString();
			FStr += ",SVOL"; VStr += "," + rc.SVol.ToString();
			FStr += ",KVOL"; VStr += "," + rc.KVol.ToString();
			FStr += ",NDATE"; VStr += "," + DbControl.QuoteValue(rc.NDate);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			// Cuts the leading comma from both lists, e.g. ",MID,CODE" becomes "MID,CODE", keeping
			// column and value order aligned.
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			string SQL = "insert into "+ tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			// True when at least one row is reported as inserted.
			return DbControl.ExeSQLNoCheck(SQL) >= 1;
		}
		//プロパティ
		public TKanpRc All {
			get { return GetAll(this, false); }
			// Fills the row without add mode and then posts it explicitly.
			set {
				Add(value,false);
				Post();
			}
		}
		public TKanpRc AllOrg {
			get {
				return GetAll(this, true);
			}
		}
		//GetAllメソッド
		static public TKanpRc GetAll(DataRowEditor ad, bool Org) {
			return new TKanpRc {
				MID = ad.GetInt("MID", Org),
				Code = ad.GetStr("CODE", Org),
				Bumo = ad.GetStr("BUMO", Org),
				Zaik = ad.GetDcm("ZAIK", Org),
				StZaik = ad.GetDcm("STZAIK", Org),
				Furyou = ad.GetDcm("FURYOU", Org),
				HZan = ad.GetDcm("HZAN", Org),
				Need = ad.GetDcm("NEED", Org),
				MiOrikomi = ad.GetDcm("MIORIKOMI", Org),
				SVol = ad.GetDcm("SVOL", Org),
				KVol = ad.GetDcm("KVOL", Org),
				NDate = ad.GetStr("NDATE", Org),
				Note = ad.GetStr("NOTE", Org),
				SysNote = ad.GetStr("SYSNOTE", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org)
			};
		}
		private bool Add(TKanpRc rc, bool _AddMode) {
			AddMode = _AddMode;
			MID = rc.MID;
			Code = rc.Code;
			Bumo = rc.Bumo;
			// Zaik feeds StockQuantity2 and StZaik feeds StockQuantity, the same crossed pairing
			// LedgerAccess uses; note it when editing.
			StockQuantity2 = rc.Zaik;
			StockQuantity = rc.StZaik;
			Furyou = rc.Furyou;
			HzanBalance = rc.HZan;
			Need = rc.Need;
			MiOrikomi = rc.MiOrikomi;
			ShippedVolume = rc.SVol;
			KeyVolume = rc.KVol;
			NDate = rc.NDate;
			Note = rc.Note;
			SysNote = rc.SysNote;
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			if (AutoCommit || _AddMode) {
				Post();
			}
			// AddMode is reset to false and true is returned on every path.
			AddMode = false;
			return true;
		}
	}
}
