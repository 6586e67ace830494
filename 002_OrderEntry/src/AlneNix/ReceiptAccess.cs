/*
 * Maps PaymentReceipt records to and from rows of the AppStartup.NyukTbl table through the
 * DataRowEditor base, and writes receipts with SQL inserts that can be copied to a log table. Add,
 * AddSumi, Put and the All setter fill the current row through the private Add, and GetAll reads a
 * row back. Insert runs the statement from InsertStr, then InsertLogATrn, which calls Insert again
 * with IsLogTbl set so InsertStr receives the mode string from MakeDModeStr.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using static AlneNix.TextExtensions;

namespace AlneNix {
	public partial class ReceiptAccess: DataRowEditor {
		//コンストラクタ
		public ReceiptAccess() {
			tName = AppStartup.NyukTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public ReceiptAccess(SqlBuilder _DBL) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.NyukTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public ReceiptAccess(bool _AutoCommit):base(_AutoCommit) {
			tName = AppStartup.NyukTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		public ReceiptAccess(SqlBuilder _DBL, bool _AutoCommit):base(_AutoCommit) {
			DbControl = _DBL;		//DBL指定の場合
			tName = AppStartup.NyukTbl;	//デフォルトのテーブル名
			SetDefValInTeigi();	//定義からデフォルト初期項目設定
		}
		//Addメソッド
		public bool Add(PaymentReceipt rc) {
			// The where 1=2 query returns no rows and only loads the column layout into an empty
			// Table.
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.NyukTbl + " where 1=2";
				GetSQL(SQL);
			}
			// Reports message 31790 tagged TNyukData and shows message 31791 before the add.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TNyukData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return Add(rc, true);
		}
		//追加済みメソッド
		public bool AddSumi(PaymentReceipt rc) {
			if(Table.Columns.Count == 0) {
				string SQL = "select * from " + AppStartup.NyukTbl + " where 1=2";
				GetSQL(SQL);
			}
			return Add(rc, true);
		}
		//Putメソッド
		public bool Put(PaymentReceipt rc) {
			return Add(rc, false);
		}
		//Insertメソッド

		public string InsertStr(PaymentReceipt rc, string Kubu, string tName) {
			FStr = "";
			VStr = "";
			// When isNotNull accepts Kubu the row is a log row: it gains the MKUBU mode column and
			// an ORGDATE stamp, and the statement targets AppStartup.LNykTbl instead of this
			// table.
			if(TextExtensions.isNotNull(Kubu)) {
				FStr += ",MKUBU"; VStr += ",'" + Kubu + "'";
				FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
			}
			FStr += ",NNUM"; VStr += "," + DbControl.QuoteValue(rc.NNum);
			FStr += ",NEDA"; VStr += "," + rc.NEda.ToString();
			FStr += ",SKYORDER"; VStr += "," + DbControl.QuoteValue(rc.SkyOrder);
			FStr += ",SKYEDA"; VStr += "," + rc.SkyEda.ToString();
			FStr += ",PDATE"; VStr += "," + DbControl.QuoteValue(rc.PDate);
			FStr += ",CUST"; VStr += "," + DbControl.QuoteValue(rc.Cust);
			FStr += ",HITO"; VStr += "," + DbControl.QuoteValue(rc.Hito);
			FStr += ",NKUBU"; VStr += "," + DbControl.QuoteValue(rc.NKubu);
			FStr += ",BANK"; VStr += "," + DbControl.QuoteValue(rc.Bank);
			FStr += ",BILL"; VStr += "," + DbControl.QuoteValue(rc.Bill);
			FStr += ",BDATE"; VStr += "," + DbControl.QuoteValue(rc.BDate);
			FStr += ",AMOUNT"; VStr += "," + rc.Amount.ToString();
			FStr += ",CHARGE"; VStr += "," + rc.Charge.ToString();
			FStr += ",SMONTH"; VStr += "," + DbControl.QuoteValue(rc.SMonth);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			// Runs after the leading commas are cut and before the statement text is assembled.
			Userfld_SQL_INSERT(false, rc);
			if(TextExtensions.isNotNull(Kubu)) {
				return "insert into " + AppStartup.LNykTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			} else {
				return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
		}
		private void Userfld_SQL_INSERT(bool Flag, PaymentReceipt rc) {
			// A scratch ReceiptAccess with a fresh row filled from rc feeds UserFldInsertStr; the
			// user field list is built only while UserfldList is empty.
			ReceiptAccess ad = new ReceiptAccess();
			ad.GetNoData();
			ad.AddRow(true);
			ad.Put(rc);
			if(UserfldList.Count == 0) {
				MakeUserFldList(ad);
			}
			UserFldInsertStr(Flag, ad);
		}
		public bool Insert(PaymentReceipt rc,TDMode Kubu=TDMode.err,bool DoWriteLog=true, bool IsLogTbl=false) {
			string SQLtName = "";
			// Only log-table inserts pass a mode string to InsertStr; otherwise it gets an empty
			// one and writes to this table.
			if(IsLogTbl) {
				SQLtName = MakeDModeStr(Kubu);
			}
			int ret = DbControl.ExeSQLNoCheck(InsertStr(rc, SQLtName, tName));
			// The main insert is done first, and the log result does not change the return value.
			// E.g. Insert(rc, TDMode.New) inserts into tName, then InsertLogATrn calls Insert(rc,
			// New, false, true), whose DoWriteLog of false stops further logging.
			if(Kubu != TDMode.err && DoWriteLog) {
				InsertLogATrn(rc, rc,Kubu);

			}
			return ret >= 1;
		}
		public bool InsertLogATrn(PaymentReceipt orgrc,PaymentReceipt newrc, TDMode mode=TDMode.err, bool InDelAct = false) {
			bool ret = true;
			// Logging happens only when DoLogWriteNyuk is 1; New and Modi log the new record, Del
			// logs the original, and any other mode or a disabled flag returns true.
			if(AppStartup.Network.DoLogWriteNyuk == 1) {
				if(TextExtensions.In(mode, TDMode.Modi, TDMode.New)) {
					ret = Insert(newrc, mode,false,true);
				} else if(TextExtensions.In(mode, TDMode.Del)) {
					ret = Insert(orgrc, mode, false, true);
				}
				if(ret == false) { return false; }
			} 
			return ret;
		}
		//プロパティ
		public PaymentReceipt All {
			get { return GetAll(this, false); }
			set{
				Add(value,false);
				Post();
			}
		}
		public PaymentReceipt AllOrg {
			get {
				return GetAll(this, true);
			}
		}
		//GetAllメソッド
		static public PaymentReceipt GetAll(DataRowEditor ad, bool Org) {
			return new PaymentReceipt {
				NNum = ad.GetStr("NNUM", Org),
				SkyOrder = ad.GetStr("SKYORDER", Org),
				SkyEda = ad.GetInt("SKYEDA", Org),
				NEda = ad.GetInt("NEDA", Org),
				PDate = ad.GetStr("PDATE", Org),
				Cust = ad.GetStr("CUST", Org),
				Hito = ad.GetStr("HITO", Org),
				NKubu = ad.GetStr("NKUBU", Org),
				Bank = ad.GetStr("BANK", Org),
				Bill = ad.GetStr("BILL", Org),
				BDate = ad.GetStr("BDATE", Org),
				Amount = ad.GetDcm("AMOUNT", Org),
				Charge = ad.GetDcm("CHARGE", Org),
				SMonth = ad.GetStr("SMONTH", Org),
				Note = ad.GetStr("NOTE", Org),
				SysNote = ad.GetStr("SYSNOTE", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org)
			};
		}
		//Addメソッド実
		private bool Add(PaymentReceipt rc, bool _AddMode) {
			// InputDate and InputUser take today and the current user rather than rc's values.
			AddMode = _AddMode;
			SkyOrder = rc.SkyOrder;
			SkyEdition = rc.SkyEda;
			NNum = rc.NNum;
			NBranchNumber = rc.NEda;
			PDate = rc.PDate;
			Cust = rc.Cust;
			Hito = rc.Hito;
			NoteClass = rc.NKubu;
			Bank = rc.Bank;
			Bill = rc.Bill;
			BDate = rc.BDate;
			Amount = rc.Amount;
			Charge = rc.Charge;
			SMonth = rc.SMonth;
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
	}
}
