/*
 * Maps TBankRc records to and from rows of the AppStartup.BankTbl table through the DataRowEditor
 * base. Add, AddSumi, Put and the All setter copy a record into the current row and post it in add
 * mode or under AutoCommit, while GetAll reads a row back. Insert skips the row and runs one SQL
 * insert built from the record.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using static AlneNix.TextExtensions;

namespace AlneNix {
	public partial class BankAccess: DataRowEditor {
		//コンストラクタ
		public BankAccess() {
			tName = AppStartup.BankTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public BankAccess(SqlBuilder _DBL) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.BankTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public BankAccess(bool _AutoCommit):base(_AutoCommit) {
			tName = AppStartup.BankTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public BankAccess(SqlBuilder _DBL, bool _AutoCommit):base(_AutoCommit) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.BankTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		//Addメソッド
		public bool Add(TBankRc rc) {
			// A query matching no rows only loads the column layout, so an empty Table gets its
			// columns before a row is filled.
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.BankTbl + " where 1=2";
				GetSQL(SQL);
			}
			// Unlike AddSumi, this reports message 31790 with the record type and shows message
			// 31791 before adding.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TBankData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return Add(rc, true);
		}
		//追加済みメソッド
		public bool AddSumi(TBankRc rc) {
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.BankTbl + " where 1=2";
				GetSQL(SQL);
			}
			return Add(rc, true);
		}
		//Putメソッド
		public bool Put(TBankRc rc) {
			return Add(rc, false);
		}
		//Insertメソッド

		public bool Insert(TBankRc rc) {
			// Each column gets a leading comma that is cut afterwards, e.g. ",BANK,ANUM" becomes
			// "BANK,ANUM"; FStr and VStr must list columns in the same order.
			FStr = "";
			VStr = "";
			FStr += ",BANK"; VStr += "," + DbControl.QuoteValue(rc.Bank);
			FStr += ",ANUM"; VStr += "," + DbControl.QuoteValue(rc.ANum);
			FStr += ",GNAME"; VStr += "," + DbControl.QuoteValue(rc.GName);
			FStr += ",NNAME"; VStr += "," + DbControl.QuoteValue(rc.NName);
			FStr += ",GKUBU"; VStr += "," + DbControl.QuoteValue(rc.GKubu);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			Userfld_SQL_INSERT(false, rc);
			string SQL = "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			return DbControl.ExeSQLNoCheck(SQL) >= 1;
		}
		private void Userfld_SQL_INSERT(bool Flag, TBankRc rc) {
			// A scratch BankAccess with a fresh row filled from rc feeds UserFldInsertStr; the
			// user field list is built from it only while UserfldList is empty.
			BankAccess ad = new BankAccess();
			ad.GetNoData();
			ad.AddRow(true);
			ad.Put(rc);
			if(UserfldList.Count == 0) {
				MakeUserFldList(ad);
			}
			UserFldInsertStr(Flag, ad);
		}
		//GetAllメソッド
		static public TBankRc GetAll(DataRowEditor ad, bool Org) {
			return new TBankRc {
				Bank = ad.GetStr("BANK", Org),
				ANum = ad.GetStr("ANUM", Org),
				GName = ad.GetStr("GNAME", Org),
				NName = ad.GetStr("NNAME", Org),
				GKubu = ad.GetStr("GKUBU", Org),
				Note = ad.GetStr("NOTE", Org),
				SysNote = ad.GetStr("SYSNOTE", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org)
			};
		}
		//Addメソッド実
		private bool Add(TBankRc rc, bool _AddMode) {
			// InputDate and InputUser come from today and the current user, not from rc; AddMode
			// is cleared before returning true.
			AddMode = _AddMode;
			Bank = rc.Bank;
			ANum = rc.ANum;
			GName = rc.GName;
			NName = rc.NName;
			GroupDivision = rc.GKubu;
			Note = rc.Note;
			SysNote = rc.SysNote;
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			if (AutoCommit || _AddMode) {
				Post();
			}
			AddMode = false;
			return true;
		}
		//プロパティ
		public TBankRc All {
			get { return GetAll(this, false); }
			set{
				Add(value,false);
				Post();
			}
		}
		public TBankRc AllOrg {
			get {
				return GetAll(this, true);
			}
		}
	}
}
