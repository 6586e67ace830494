/*
 * Maps MonthlyStockBalance records to and from rows of the AppStartup.KanmTbl table through the
 * DataRowEditor base. Add, AddSumi, Put and the All setter load a record into the current row
 * through the private Add, which posts it in add mode or under AutoCommit; GetAll reads columns
 * back into a record. Insert writes a record directly with a built SQL statement.
 */
using System.Collections.Generic;


namespace AlneNix {
	public partial class LedgerAccess:DataRowEditor {
		//コンストラクタ
		public LedgerAccess() {
			tName = AppStartup.KanmTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public LedgerAccess(SqlBuilder _DBL) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.KanmTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public LedgerAccess(bool _AutoCommit):base(_AutoCommit) {
			tName = AppStartup.KanmTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public LedgerAccess(SqlBuilder _DBL, bool _AutoCommit):base(_AutoCommit) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.KanmTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		//Addメソッド
		public bool Add(MonthlyStockBalance rc) {
			// The where 1=2 query returns no rows, so an empty Table gets only its column layout
			// before a row is set.
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.KanmTbl + " where 1=2";
				GetSQL(SQL);
			}
			// Reports message 31790 tagged TKanmData and shows message 31791, then adds just as
			// AddSumi does.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TKanmData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return Add(rc, true);
		}
		//追加済みメソッド
		public bool AddSumi(MonthlyStockBalance rc) {
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.KanmTbl + " where 1=2";
				GetSQL(SQL);
			}
			return Add(rc, true);
		}
		//Putメソッド
		public bool Put(MonthlyStockBalance rc) {
			// Without add mode the row is posted only if AutoCommit is on.
			return Add(rc, false);
		}
		//Insertメソッド
		public bool Insert(MonthlyStockBalance rc) {
			FStr = "";
			VStr = "";
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
			// Numeric columns are appended with ToString and no quotes, while string columns go
			// through QuoteValue; INPUTDATE is wrapped in single quotes by hand.
			FStr += ",ZAIK"; VStr += "," + rc.Zaik.ToString();
			FStr += ",STZAIK"; VStr += "," + rc.StZaik.ToString();
			FStr += ",FURYOU"; VStr += "," + rc.Furyou.ToString();
			FStr += ",HZAN"; VStr += "," + rc.HZan.ToString();
			FStr += ",HIKI"; VStr += "," + rc.Hiki.ToString();
			FStr += ",HVOL"; VStr += "," + rc.HVol.ToString();
			FStr += ",SVOL"; VStr += "," + rc.SVol.ToString();
			FStr += ",KVOL"; VStr += "," + rc.KVol.ToString();
			FStr += ",NDATE"; VStr += "," + DbControl.QuoteValue(rc.NDate);
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			// Drops the leading comma from each list, e.g. ",CODE,BUMO" becomes "CODE,BUMO".
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			string SQL = "insert into "+ tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			// True when at least one row is reported as inserted.
			return DbControl.ExeSQLNoCheck(SQL) >= 1;
		}
		//プロパティ
		public MonthlyStockBalance All {
			get { return GetAll(this, false); }
			set{
				Add(value,false);
				Post();
			}
		}
		public MonthlyStockBalance AllOrg {
			get {
				return GetAll(this, true);
			}
		}
		//GetAllメソッド
		static public MonthlyStockBalance GetAll(DataRowEditor ad, bool Org) {
			return new MonthlyStockBalance {
				Code = ad.GetStr("CODE", Org),
				Bumo = ad.GetStr("BUMO", Org),
				Zaik = ad.GetDcm("ZAIK", Org),
				StZaik = ad.GetDcm("STZAIK", Org),
				Furyou = ad.GetDcm("FURYOU", Org),
				HZan = ad.GetDcm("HZAN", Org),
				Hiki = ad.GetDcm("HIKI", Org),
				HVol = ad.GetDcm("HVOL", Org),
				SVol = ad.GetDcm("SVOL", Org),
				KVol = ad.GetDcm("KVOL", Org),
				NDate = ad.GetStr("NDATE", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org)
			};
		}
		private bool Add(MonthlyStockBalance rc, bool _AddMode) {
			AddMode = _AddMode;
			Code = rc.Code;
			Bumo = rc.Bumo;
			// Zaik feeds StockQuantity2 and StZaik feeds StockQuantity, a pairing crossed against
			// the names; note it when editing.
			StockQuantity2 = rc.Zaik;
			StockQuantity = rc.StZaik;
			Furyou = rc.Furyou;
			HzanBalance = rc.HZan;
			Hiki = rc.Hiki;
			HVolume = rc.HVol;
			ShippedVolume = rc.SVol;
			KeyVolume = rc.KVol;
			NDate = rc.NDate;
			// The stamp fields ignore rc and take today's date and the current user.
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			if (AutoCommit || _AddMode) {
				Post();
			}
			AddMode = false;
			return true;
		}
	}
}
