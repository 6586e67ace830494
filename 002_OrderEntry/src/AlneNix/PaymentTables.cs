/*
 * Maps three payment tables (payee master, payment schedule and actual payments) onto the row
 * editor base, and points a set of subclasses at other tables. Each of the three payment classes
 * copies a record struct into the editor's column properties through a private Add, which posts
 * the row when AutoCommit is on or a row is being added. It reads a record back through the static
 * GetAll, which passes the Org flag to each column getter. The Insert methods bypass the editor
 * row and build a literal SQL insert from the record, today's date and the current user, then run
 * it through the SqlBuilder. Actual-payment inserts can also write a mode-tagged copy to a log
 * table when a network setting allows it.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace AlneNix{
	/// <summary>
	/// Row editor bound to the table named by AppStartup.PayMTbl; TPayMRc is the record shape
	/// passed in and out.
	/// </summary>
	public class PayeeMasterTable:DataRowEditor{

		/// <summary>
		/// Every constructor sets tName and only then calls SetDefValInTeigi, so that call runs
		/// with this table's name in place.
		/// </summary>
		public PayeeMasterTable():base(){
			tName = AppStartup.PayMTbl	;
			SetDefValInTeigi();
		}
		/// <summary>
		/// The SqlBuilder passed in becomes DbControl before anything else runs, and Insert later
		/// sends its statement through it.
		/// </summary>
		public PayeeMasterTable(SqlBuilder _DBL):base(){
			DbControl = _DBL;
			tName = AppStartup.PayMTbl	;
			SetDefValInTeigi();
		}
		/// <summary>
		/// The flag is handed to the base constructor; Add and the All setter read AutoCommit to
		/// decide whether to post.
		/// </summary>
		public PayeeMasterTable(bool _AutoCommit):base(_AutoCommit){
			tName = AppStartup.PayMTbl	;
			SetDefValInTeigi();
		}
		public PayeeMasterTable(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){
			DbControl = _DBL;
			tName = AppStartup.PayMTbl	;
			SetDefValInTeigi();
		}
		public bool Add(TPayMRc rc){
			// When Table has no columns yet, a query whose condition can never hold loads the
			// column layout without any rows; once columns exist the query is skipped.
			if (Table.Columns.Count == 0){
				 GetSQL("select * from " + AppStartup.PayMTbl + " where 1=2");
			}
			AppStartup.Err.ExitEmg( MessageTranslator.TransMsg(31790) + " TPayMData") ; // 復帰不能エラー。データ追加
			AppStartup.Ui.MsgS( MessageTranslator.TransMsg(31791), null); // データを追加できません
			// Passing true marks the change as an addition, so Add posts it whether or not
			// AutoCommit is on.
			return Add( rc, true);
		}
		public bool AddSumi(TPayMRc rc){
			if (Table.Columns.Count == 0){
				 GetSQL("select * from " + AppStartup.PayMTbl + " where 1=2");
			}
			return Add( rc, true);
		}
		/// <summary>
		/// Put passes false, so the fields are written to the current row and posted only when
		/// AutoCommit is on.
		/// </summary>
		public bool Put(TPayMRc rc){
			return Add( rc, false);
		}
		/// <summary>
		/// Builds the insert text instead of going through the editor row: each column adds ",NAME"
		/// to FStr and ",value" to VStr. Text goes through QuoteValue and numbers go through
		/// ToString unquoted, so the two lists stay in the same order.
		/// </summary>
		public bool Insert(TPayMRc rc){

			FStr = "";
			VStr = "";
			FStr = FStr + ",PAYEECODE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayeeCode) ;
			FStr = FStr + ",PNAME" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PName) ;
			FStr = FStr + ",BANK" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Bank) ;
			FStr = FStr + ",ANUM" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.ANum) ;
			FStr = FStr + ",GNAME" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.GName) ;
			FStr = FStr + ",NNAME" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.NName) ;
			FStr = FStr + ",GKUBU" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.GKubu) ;
			FStr = FStr + ",PAYMENTTERMSM" ;
			VStr = VStr + "," + rc.PaymentTermsM.ToString() ;
			FStr = FStr + ",PAYMENTTERMSD" ;
			VStr = VStr + "," + rc.PaymentTermsD.ToString() ;
			FStr = FStr + ",PAYH" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayH) ;
			FStr = FStr + ",SIME" ;
			VStr = VStr + "," + rc.Sime.ToString() ;
			FStr = FStr + ",TAXH" ;
			VStr = VStr + "," + rc.TaxH.ToString() ;
			FStr = FStr + ",OVERPAY" ;
			VStr = VStr + "," + rc.OverPay.ToString() ;
			FStr = FStr + ",TAXRATE" ;
			VStr = VStr + "," + rc.TaxRate.ToString() ;
			FStr = FStr + ",CURRE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Curre) ;
			FStr = FStr + ",NOTE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Note) ;
			FStr = FStr + ",SYSNOTE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.SysNote) ;
			FStr = FStr + ",INPUTDATE" ;
			// INPUTDATE and INPUTUSER come from today's date and the current user, not from rc;
			// the date text is wrapped in single quotes here rather than passed through
			// QuoteValue.
			VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'" ;
			FStr = FStr + ",INPUTUSER" ;
			VStr = VStr + "," + DbControl.QuoteValue( AppGlobals.MyUserID) ;
			// Both lists start with a comma, so dropping the first character turns
			// ",PAYEECODE,PNAME,..." into "PAYEECODE,PNAME,..." and does the same to the values.
			FStr = FStr.Remove( 0,1);
			VStr = VStr.Remove( 0,1);
			// This runs after the leading commas are removed and before the statement is
			// assembled, so anything it adds to FStr or VStr ends up in the insert.
			UserFldInsertStr( false, rc);
			// The result is true when the statement reports at least one affected row; a count of
			// 0 gives false.
			return 1 <= DbControl.ExeSQLNoCheck( "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
		}
		/// <summary>
		/// Loads the record into a separate, empty editor of the same table (GetNoData, AddRow,
		/// then Put) and hands that editor to the base overload. The user field list is built from
		/// it only while UserfldList is still empty, so later calls reuse the first list.
		/// </summary>
		void UserFldInsertStr(bool isUpdate,TPayMRc record){
			PayeeMasterTable UBL = new PayeeMasterTable();
			UBL.GetNoData();
			UBL.AddRow(true);
			UBL.Put(record);
			if (UserfldList.Count == 0) {
				this.MakeUserFldList( UBL);
			}
			this.UserFldInsertStr(  isUpdate,  UBL);
		}
		/// <summary>
		/// Reads one record from any editor by column name, passing Org unchanged to every getter;
		/// All calls it with false and AllOrg with true. Integer columns use GetInt and money or
		/// date columns use GetDcm, matching the struct's field types.
		/// </summary>
		public static TPayMRc GetAll(DataRowEditor ad,bool Org){
			TPayMRc rc = new TPayMRc();
			rc.PayeeCode = ad.GetStr( "PAYEECODE", Org);
			rc.PName = ad.GetStr( "PNAME", Org);
			rc.Bank = ad.GetStr( "BANK", Org);
			rc.ANum = ad.GetStr( "ANUM", Org);
			rc.GName = ad.GetStr( "GNAME", Org);
			rc.NName = ad.GetStr( "NNAME", Org);
			rc.GKubu = ad.GetStr( "GKUBU", Org);
			rc.PaymentTermsM = ad.GetInt( "PAYMENTTERMSM", Org);
			rc.PaymentTermsD = ad.GetInt( "PAYMENTTERMSD", Org);
			rc.PayH = ad.GetStr( "PAYH", Org);
			rc.Sime = ad.GetInt( "SIME", Org);
			rc.TaxH = ad.GetInt( "TAXH", Org);
			rc.OverPay = ad.GetDcm( "OVERPAY", Org);
			rc.TaxRate = ad.GetDcm( "TAXRATE", Org);
			rc.Curre = ad.GetStr( "CURRE", Org);
			rc.Note = ad.GetStr( "NOTE", Org);
			rc.SysNote = ad.GetStr( "SYSNOTE", Org);
			rc.InputDate = ad.GetDcm( "INPUTDATE", Org);
			rc.InputUser = ad.GetStr( "INPUTUSER", Org);
			return rc;
		}

		/// <summary>
		/// Copies every record field into the editor's column properties; GKubu goes to
		/// GroupDivision and TaxH to TaxHeader, and the rest map by name. InputDate and InputUser
		/// are stamped with today and the current user, so the record's own values are ignored. The
		/// method always returns true.
		/// </summary>
		bool Add(TPayMRc record,bool addMode){
			AddMode = addMode;
			PayeeCode = record.PayeeCode;
			PName = record.PName;
			Bank = record.Bank;
			ANum = record.ANum;
			GName = record.GName;
			NName = record.NName;
			GroupDivision = record.GKubu;
			PaymentTermsM = record.PaymentTermsM;
			PaymentTermsD = record.PaymentTermsD;
			PayH = record.PayH;
			Sime = record.Sime;
			TaxHeader = record.TaxH;
			OverPay = record.OverPay;
			TaxRate = record.TaxRate;
			Curre = record.Curre;
			Note = record.Note;
			SysNote = record.SysNote;
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			// Posts when either flag is true: AutoCommit false with addMode true still posts,
			// while false with false leaves the change for a later Post.
			if (AutoCommit | addMode) { 
	 			Post(true,false);}

			// AddMode is cleared afterwards, so later edits on the same editor are not treated as
			// additions.
			AddMode = false;
			return true;
		}
		public TPayMRc All{
			get{return GetAll(this,false);}
			// The setter calls Post itself after Add, so assigning All writes the row even when
			// AutoCommit is off.
			set{Add( value, false);Post(true,false);}
		}
		public TPayMRc AllOrg{
			get{return GetAll(this,true);}
		}
	}
	/// <summary>
	/// Follows the payee pattern for the table named by AppStartup.PaySTbl with TPaySRc records;
	/// only the column list differs.
	/// </summary>
	public class PaymentScheduleTable:DataRowEditor{

		/// <summary>
		/// As with the payee constructors, tName is set before SetDefValInTeigi, and a passed
		/// SqlBuilder becomes DbControl first.
		/// </summary>
		public PaymentScheduleTable():base(){
			tName = AppStartup.PaySTbl	;
			SetDefValInTeigi();
		}
		public PaymentScheduleTable(SqlBuilder _DBL):base(){
			DbControl = _DBL;
			tName = AppStartup.PaySTbl	;
			SetDefValInTeigi();
		}
		public PaymentScheduleTable(bool _AutoCommit):base(_AutoCommit){
			tName = AppStartup.PaySTbl	;
			SetDefValInTeigi();
		}
		public PaymentScheduleTable(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){
			DbControl = _DBL;
			tName = AppStartup.PaySTbl	;
			SetDefValInTeigi();
		}
		public bool Add(TPaySRc rc){
			// This is the same schema-only load as the payee class, against the schedule table.
			if (Table.Columns.Count == 0){
				 GetSQL("select * from " + AppStartup.PaySTbl + " where 1=2");
			}
			AppStartup.Err.ExitEmg( MessageTranslator.TransMsg(31790) + " TPaySData") ; // 復帰不能エラー。データ追加
			AppStartup.Ui.MsgS( MessageTranslator.TransMsg(31791), null); // データを追加できません
			return Add( rc, true);
		}
		public bool AddSumi(TPaySRc rc){
			if (Table.Columns.Count == 0){
				 GetSQL("select * from " + AppStartup.PaySTbl + " where 1=2");
			}
			return Add( rc, true);
		}
		public bool Put(TPaySRc rc){
			return Add( rc, false);
		}
		/// <summary>
		/// Uses the same comma-prefixed list building as the payee insert. PMONTH, PAYORDER and the
		/// date columns are quoted text, while PAYEDA and the amount columns are written unquoted
		/// through ToString.
		/// </summary>
		public bool Insert(TPaySRc rc){

			FStr = "";
			VStr = "";
			FStr = FStr + ",PMONTH" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PMonth) ;
			FStr = FStr + ",PAYORDER" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayOrder) ;
			FStr = FStr + ",PAYEDA" ;
			VStr = VStr + "," + rc.PayEda.ToString() ;
			FStr = FStr + ",PAYEECODE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayeeCode) ;
			FStr = FStr + ",PAYH" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayH) ;
			FStr = FStr + ",SIMEDATE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.SimeDate) ;
			FStr = FStr + ",YOTEIDATE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.YoteiDate) ;
			FStr = FStr + ",YOTEIGAKU" ;
			VStr = VStr + "," + rc.YoteiGaku.ToString() ;
			FStr = FStr + ",TAX" ;
			VStr = VStr + "," + rc.Tax.ToString() ;
			FStr = FStr + ",DISCOUNT" ;
			VStr = VStr + "," + rc.Discount.ToString() ;
			FStr = FStr + ",CHOUSEIGAKU" ;
			VStr = VStr + "," + rc.ChouseiGaku.ToString() ;
			FStr = FStr + ",PAYSUMIGAKU" ;
			VStr = VStr + "," + rc.PaySumiGaku.ToString() ;
			FStr = FStr + ",HIKIATEGAKU" ;
			VStr = VStr + "," + rc.HikiateGaku.ToString() ;
			FStr = FStr + ",CURRE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Curre) ;
			FStr = FStr + ",BANK" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Bank) ;
			FStr = FStr + ",SNUM" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.SNum) ;
			FStr = FStr + ",APPROVEKEY" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.ApproveKey) ;
			FStr = FStr + ",APPROVER" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Approver) ;
			FStr = FStr + ",APPROVEDATE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.ApproveDate) ;
			FStr = FStr + ",NOTE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Note) ;
			FStr = FStr + ",SYSNOTE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.SysNote) ;
			FStr = FStr + ",INPUTDATE" ;
			VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'" ;
			FStr = FStr + ",INPUTUSER" ;
			VStr = VStr + "," + DbControl.QuoteValue( AppGlobals.MyUserID) ;
			FStr = FStr.Remove( 0,1);
			VStr = VStr.Remove( 0,1);
			// User fields are added to the lists here, after the leading commas are stripped and
			// before the statement text is built.
			UserFldInsertStr( false, rc);
			return 1 <= DbControl.ExeSQLNoCheck( "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
		}
		/// <summary>
		/// Loads the record into a scratch schedule editor and builds the user field list from it
		/// only on first use, as the payee version does.
		/// </summary>
		void UserFldInsertStr(bool isUpdate,TPaySRc record){
			PaymentScheduleTable UBL = new PaymentScheduleTable();
			UBL.GetNoData();
			UBL.AddRow(true);
			UBL.Put(record);
			if (UserfldList.Count == 0) {
				this.MakeUserFldList( UBL);
			}
			this.UserFldInsertStr(  isUpdate,  UBL);
		}
		/// <summary>
		/// Column names here must match the ones Insert writes, since both sides refer to the same
		/// table.
		/// </summary>
		public static TPaySRc GetAll(DataRowEditor ad,bool Org){
			TPaySRc rc = new TPaySRc();
			rc.PMonth = ad.GetStr( "PMONTH", Org);
			rc.PayOrder = ad.GetStr( "PAYORDER", Org);
			rc.PayEda = ad.GetInt( "PAYEDA", Org);
			rc.PayeeCode = ad.GetStr( "PAYEECODE", Org);
			rc.PayH = ad.GetStr( "PAYH", Org);
			rc.SimeDate = ad.GetStr( "SIMEDATE", Org);
			rc.YoteiDate = ad.GetStr( "YOTEIDATE", Org);
			rc.YoteiGaku = ad.GetDcm( "YOTEIGAKU", Org);
			rc.Tax = ad.GetDcm( "TAX", Org);
			rc.Discount = ad.GetDcm( "DISCOUNT", Org);
			rc.ChouseiGaku = ad.GetDcm( "CHOUSEIGAKU", Org);
			rc.PaySumiGaku = ad.GetDcm( "PAYSUMIGAKU", Org);
			rc.HikiateGaku = ad.GetDcm( "HIKIATEGAKU", Org);
			rc.Curre = ad.GetStr( "CURRE", Org);
			rc.Bank = ad.GetStr( "BANK", Org);
			rc.SNum = ad.GetStr( "SNUM", Org);
			rc.ApproveKey = ad.GetStr( "APPROVEKEY", Org);
			rc.Approver = ad.GetStr( "APPROVER", Org);
			rc.ApproveDate = ad.GetStr( "APPROVEDATE", Org);
			rc.Note = ad.GetStr( "NOTE", Org);
			rc.SysNote = ad.GetStr( "SYSNOTE", Org);
			rc.InputDate = ad.GetDcm( "INPUTDATE", Org);
			rc.InputUser = ad.GetStr( "INPUTUSER", Org);
			return rc;
		}

		/// <summary>
		/// Follows the payee copy-then-post rule: fields map by name, InputDate and InputUser are
		/// stamped fresh, and the row posts under AutoCommit or addMode.
		/// </summary>
		bool Add(TPaySRc record,bool addMode){
			AddMode = addMode;
			PMonth = record.PMonth;
			PayOrder = record.PayOrder;
			PayEda = record.PayEda;
			PayeeCode = record.PayeeCode;
			PayH = record.PayH;
			SimeDate = record.SimeDate;
			YoteiDate = record.YoteiDate;
			YoteiGaku = record.YoteiGaku;
			Tax = record.Tax;
			Discount = record.Discount;
			ChouseiGaku = record.ChouseiGaku;
			PaySumiGaku = record.PaySumiGaku;
			HikiateGaku = record.HikiateGaku;
			Curre = record.Curre;
			Bank = record.Bank;
			SNum = record.SNum;
			ApproveKey = record.ApproveKey;
			Approver = record.Approver;
			ApproveDate = record.ApproveDate;
			Note = record.Note;
			SysNote = record.SysNote;
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			if (AutoCommit | addMode) { 
	 			Post(true,false);}

			AddMode = false;
			return true;
		}
		/// <summary>
		/// As with the payee All, the setter always posts, and AllOrg reads through GetAll with Org
		/// set to true.
		/// </summary>
		public TPaySRc All{
			get{return GetAll(this,false);}
			set{Add( value, false);Post(true,false);}
		}
		public TPaySRc AllOrg{
			get{return GetAll(this,true);}
		}
	}
	/// <summary>
	/// Table named by AppStartup.PayATbl. Unlike the other two classes, its insert text can be sent
	/// to the log table LPyATbl with a mode tag, and its Insert can log itself.
	/// </summary>
	public class PaymentActualTable:DataRowEditor{

		public PaymentActualTable():base(){
			tName = AppStartup.PayATbl	;
			SetDefValInTeigi();
		}
		public PaymentActualTable(SqlBuilder _DBL):base(){
			DbControl = _DBL;
			tName = AppStartup.PayATbl	;
			SetDefValInTeigi();
		}
		public PaymentActualTable(bool _AutoCommit):base(_AutoCommit){
			tName = AppStartup.PayATbl	;
			SetDefValInTeigi();
		}
		public PaymentActualTable(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){
			DbControl = _DBL;
			tName = AppStartup.PayATbl	;
			SetDefValInTeigi();
		}
		public bool Add(TPayARc rc){
			if (Table.Columns.Count == 0){
				 GetSQL("select * from " + AppStartup.PayATbl + " where 1=2");
			}
			AppStartup.Err.ExitEmg( MessageTranslator.TransMsg(31790) + " TPayAData") ; // 復帰不能エラー。データ追加
			AppStartup.Ui.MsgS( MessageTranslator.TransMsg(31791), null); // データを追加できません
			return Add( rc, true);
		}
		public bool AddSumi(TPayARc rc){
			if (Table.Columns.Count == 0){
				 GetSQL("select * from " + AppStartup.PayATbl + " where 1=2");
			}
			return Add( rc, true);
		}
		public bool Put(TPayARc rc){
			return Add( rc, false);
		}
	/// <summary>組み込みSQL文 文字列</summary>
		public string InsertStr(TPayARc rc,string Kubu,string tName){

			// Returns the insert text without running it. When Kubu passes isNotNull, the text
			// gets MKUBU set to Kubu and ORGDATE set to TodayKousinDate, and the statement targets
			// AppStartup.LPyATbl; otherwise it targets this editor's tName.
			FStr = "";
			VStr = "";
			// Kubu is placed between single quotes as given, not through QuoteValue.
			if (Kubu.isNotNull() ) {
				FStr = FStr + ",MKUBU" ;
				VStr = VStr + ",'" +Kubu +"'";
				FStr = FStr + ",ORGDATE" ;
				VStr = VStr + ",'" +LL_DBLib.TodayKousinDate()    +"'";
			}
			FStr = FStr + ",PAYORDER" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayOrder) ;
			FStr = FStr + ",PAYEDA" ;
			VStr = VStr + "," + rc.PayEda.ToString() ;
			FStr = FStr + ",BUN" ;
			VStr = VStr + "," + rc.Bun.ToString() ;
			FStr = FStr + ",PMONTH" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PMonth) ;
			FStr = FStr + ",PAYEECODE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayeeCode) ;
			FStr = FStr + ",PAYH" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PayH) ;
			FStr = FStr + ",SIMEDATE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.SimeDate) ;
			FStr = FStr + ",PDATE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.PDate) ;
			FStr = FStr + ",YOTEIGAKU" ;
			VStr = VStr + "," + rc.YoteiGaku.ToString() ;
			FStr = FStr + ",TAX" ;
			VStr = VStr + "," + rc.Tax.ToString() ;
			FStr = FStr + ",PAYGAKU" ;
			VStr = VStr + "," + rc.PayGaku.ToString() ;
			FStr = FStr + ",CURRE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Curre) ;
			FStr = FStr + ",CHARGE" ;
			VStr = VStr + "," + rc.Charge.ToString() ;
			FStr = FStr + ",BILL" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Bill) ;
			FStr = FStr + ",BANK" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Bank) ;
			FStr = FStr + ",NOTE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.Note) ;
			FStr = FStr + ",SYSNOTE" ;
			VStr = VStr + "," + DbControl.QuoteValue( rc.SysNote) ;
			FStr = FStr + ",INPUTDATE" ;
			VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'" ;
			FStr = FStr + ",INPUTUSER" ;
			VStr = VStr + "," + DbControl.QuoteValue( AppGlobals.MyUserID) ;
			FStr = FStr.Remove( 0,1);
			VStr = VStr.Remove( 0,1);
			// User fields join the lists after the comma trim, as in the other inserts.
			UserFldInsertStr( false, rc);
			// The same Kubu test as above picks the target table, so MKUBU and ORGDATE only go
			// into statements for the log table.
			if (Kubu.isNotNull()) return "insert into " + AppStartup.LPyATbl  + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
				else return "insert into " + this.tName  + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
		}
		/// <summary>
		/// Builds the user field list from a scratch actual-payment editor on first use, as the
		/// other two classes do.
		/// </summary>
		void UserFldInsertStr(bool isUpdate,TPayARc record){
			PaymentActualTable UBL = new PaymentActualTable();
			UBL.GetNoData();
			UBL.AddRow(true);
			UBL.Put(record);
			if (UserfldList.Count == 0) {
				this.MakeUserFldList( UBL);
			}
			this.UserFldInsertStr(  isUpdate,  UBL);
		}
		/// <summary>
		/// Only IsLogTbl turns Kubu into text through MakeDModeStr; a plain call therefore inserts
		/// into tName, and a log call inserts into LPyATbl. When Kubu is not err and DoWriteLog is
		/// true, InsertLogATrn follows, and that path calls back with DoWriteLog false, so at most
		/// one log row is written per call.
		/// </summary>
		public bool Insert (TPayARc rc,TDMode Kubu=TDMode.err,bool DoWriteLog =true, bool IsLogTbl=false ) {
			string ttK="";
			if (IsLogTbl) { ttK = MakeDModeStr(Kubu) ;}
			var ret = DbControl.ExeSQLNoCheck( InsertStr (rc,ttK,tName) );
			// The log write happens after the main insert and whatever its outcome; the returned
			// value reflects only the main insert's row count.
			if (!(Kubu == TDMode.err) & DoWriteLog ) { InsertLogATrn(rc,rc,Kubu);}
			return 1 <= ret;
		}

		/// <summary> 対象 TPayARc log記録</summary>
		public	bool InsertLogATrn(TPayARc orgrc, TPayARc newrc , TDMode mode=TDMode.err, bool InDelAct = false ) {
			// Writes to the log only when Network.DoLogWritePaya is 1; otherwise it returns true
			// without touching the database. Modi and New log newrc, Del logs orgrc, and any other
			// mode returns true unchanged.
			bool ret =true;
			if (AppStartup.Network.DoLogWritePaya == 1) {if (mode.In( TDMode.Modi, TDMode.New)) { ret = Insert(newrc,mode,false,true);
				} else if (mode.In ( TDMode.Del)) { //Insert削除
					ret = Insert(orgrc,mode,false,true);
				}
			}
			return ret;
		}
	/// <summary>TPayARc データ取り出し</summary>
		public static TPayARc GetAll(DataRowEditor ad,bool Org){
			// Reads the same columns that InsertStr writes; MKUBU and ORGDATE are not read.
			TPayARc rc = new TPayARc();
			rc.PayOrder = ad.GetStr( "PAYORDER", Org);
			rc.PayEda = ad.GetInt( "PAYEDA", Org);
			rc.Bun = ad.GetInt( "BUN", Org);
			rc.PMonth = ad.GetStr( "PMONTH", Org);
			rc.PayeeCode = ad.GetStr( "PAYEECODE", Org);
			rc.PayH = ad.GetStr( "PAYH", Org);
			rc.SimeDate = ad.GetStr( "SIMEDATE", Org);
			rc.PDate = ad.GetStr( "PDATE", Org);
			rc.YoteiGaku = ad.GetDcm( "YOTEIGAKU", Org);
			rc.Tax = ad.GetDcm( "TAX", Org);
			rc.PayGaku = ad.GetDcm( "PAYGAKU", Org);
			rc.Curre = ad.GetStr( "CURRE", Org);
			rc.Charge = ad.GetDcm( "CHARGE", Org);
			rc.Bill = ad.GetStr( "BILL", Org);
			rc.Bank = ad.GetStr( "BANK", Org);
			rc.Note = ad.GetStr( "NOTE", Org);
			rc.SysNote = ad.GetStr( "SYSNOTE", Org);
			rc.InputDate = ad.GetDcm( "INPUTDATE", Org);
			rc.InputUser = ad.GetStr( "INPUTUSER", Org);
			return rc;
		}

		/// <summary>
		/// Bun is written to the Portion property; otherwise this follows the same copy, stamp and
		/// conditional post as the other Add methods.
		/// </summary>
		bool Add(TPayARc record,bool addMode){
			AddMode = addMode;
			PayOrder = record.PayOrder;
			PayEda = record.PayEda;
			Portion = record.Bun;
			PMonth = record.PMonth;
			PayeeCode = record.PayeeCode;
			PayH = record.PayH;
			SimeDate = record.SimeDate;
			PDate = record.PDate;
			YoteiGaku = record.YoteiGaku;
			Tax = record.Tax;
			PayGaku = record.PayGaku;
			Curre = record.Curre;
			Charge = record.Charge;
			Bill = record.Bill;
			Bank = record.Bank;
			Note = record.Note;
			SysNote = record.SysNote;
			InputDate = LL_DBLib.TodayInputDate();
			InputUser = AppGlobals.MyUserID;
			if (AutoCommit | addMode) { 
	 			Post(true,false);}

			AddMode = false;
			return true;
		}
		/// <summary>
		/// The setter always posts, as in the other classes; AllOrg passes Org set to true.
		/// </summary>
		public TPayARc All{
			get{return GetAll(this,false);}
			set{Add( value, false);Post(true,false);}
		}
		public TPayARc AllOrg{
			get{return GetAll(this,true);}
		}
	}
	/// <summary>
	/// The classes from here to the struct only change the table name. Each calls its base
	/// constructor, switches tName to a table named on AppStartup, and calls SetDefValInTeigi again
	/// with that name in place; reading and writing come from the base class.
	/// </summary>
	public class HeadRecordLogTable:HeadRecordTable{

		public HeadRecordLogTable():base(){
			tName = AppStartup.LHedTbl;
			SetDefValInTeigi();
		}
	}
	public class ItemTable2:ItemTable{

		public ItemTable2():base(){
			tName= AppStartup.LItmTbl;
			SetDefValInTeigi();
		}
	}
	public class DirectTable:ProcessTimeTable{

		public DirectTable():base(){
			tName=AppStartup.LJikTbl	;
			SetDefValInTeigi();
		}
	}
	public class StockLogEntity:StockEntity{

		public StockLogEntity():base(){
			tName=AppStartup.LZaiTbl	;
			SetDefValInTeigi();
		}
	}
	/// <summary>
	/// Targets the same table that InsertStr uses when a mode tag is given, so rows logged by
	/// PaymentActualTable can be read through this class.
	/// </summary>
	public class PaymentActualLogTable:PaymentActualTable{

		public PaymentActualLogTable():base(){
			tName=AppStartup.LPyATbl	;
			SetDefValInTeigi();
		}
	}
	/// <summary>
	/// Base construction runs first, then the table name is replaced, so anything the base set from
	/// its own name is redone by the second SetDefValInTeigi.
	/// </summary>
	public class ReceiptTable:ReceiptAccess{

		public ReceiptTable():base(){
			tName=AppStartup.LNykTbl	;
			SetDefValInTeigi();
		}
	}
	public class ShipmentTable:SkyuTable{

		public ShipmentTable():base(){
			tName=AppStartup.LSkyTbl	;
			SetDefValInTeigi();
		}
	}
	public class SectionTable2:SectionTable{

		public SectionTable2():base(){
			tName=AppStartup.LSctTbl	;
			SetDefValInTeigi();
		}
	}
	public class ManagerTable:WManTable{

		public ManagerTable():base(){
			tName=AppStartup.LManTbl	;
			SetDefValInTeigi();
		}
	}
	public class PrintTable:PrtsTable{

		public PrintTable():base(){
			tName=AppStartup.LPrtTbl	;
			SetDefValInTeigi();
		}
	}
	public class CurrencyTable:CurrBusiness{

		public CurrencyTable():base(){
			tName=AppStartup.LCurTbl	;
			SetDefValInTeigi();
		}
	}
	public class TankLogTable:TankTable{

		public TankLogTable():base(){
			tName=AppStartup.LTnkTbl	;
			SetDefValInTeigi();
		}
	}
	public class BankTable:BunkEntity{

		public BankTable():base(){
			tName=AppStartup.LBnkTbl	;
			SetDefValInTeigi();
		}
	}
	public class DiviLogTable:DiviEntity{

		public DiviLogTable():base(){
			tName=AppStartup.LDivTbl	;
			SetDefValInTeigi();
		}
	}
	public class ChangeTable:ChngTable{

		public ChangeTable():base(){
			tName=AppStartup.LChgTbl	;
			SetDefValInTeigi();
		}
	}
	public class OutputLogTable:OutputTable{

		public OutputLogTable():base(){
			tName=AppStartup.LKouTbl	;
			SetDefValInTeigi();
		}
	}
	public class CalcTable:CalendarTable{

		public CalcTable():base(){
			tName=AppStartup.LCalTbl	;
			SetDefValInTeigi();
		}
	}
	/// <summary>
	/// Only tName differs from CustomerTable; columns come from the base class.
	/// </summary>
	public class CostTable:CustomerTable{

		public CostTable():base(){
			tName=AppStartup.LCstTbl	;
			SetDefValInTeigi();
		}
	}
	public class SalesTable:BaikRecordTable{

		public SalesTable():base(){
			tName=AppStartup.LBaiTbl	;
			SetDefValInTeigi();
		}
	}
	public class ItemLedgerLogTable:ItemLedger{

		public ItemLedgerLogTable():base(){
			tName=AppStartup.LTekTbl	;
			SetDefValInTeigi();
		}
	}
	public class WorkTable2:WorkTable{

		public WorkTable2():base(){
			tName=AppStartup.LWrkTbl	;
			SetDefValInTeigi();
		}
	}
	public class PayableAccountTable:PActBusiness{

		public PayableAccountTable():base(){
			tName=AppStartup.LPAcTbl	;
			SetDefValInTeigi();
		}
	}
	public class ReceivableAccountTable:RActTable{

		public ReceivableAccountTable():base(){
			tName=AppStartup.LRAcTbl	;
			SetDefValInTeigi();
		}
	}
	public class RecordTable:ReceiptTableAccess{

		public RecordTable():base(){
			tName=AppStartup.LRecTbl	;
			SetDefValInTeigi();
		}
	}
	public class SubAccountTable:ActTable2{

		public SubAccountTable():base(){
			tName=AppStartup.LSAcTbl	;
			SetDefValInTeigi();
		}
	}
	public class SlipTable2:SlipTable{

		public SlipTable2():base(){
			tName=AppStartup.LSlpTbl	;
			SetDefValInTeigi();
		}
	}
	public class AdjustmentTable:HikiTable{

		public AdjustmentTable():base(){
			tName=AppStartup.LHikTbl	;
			SetDefValInTeigi();
		}
	}
	/// <summary>
	/// This class sets LHAcTbl as its table and keeps ActTable's behaviour otherwise.
	/// </summary>
	public class ActLogTable:ActTable{

		public ActLogTable():base(){
			tName=AppStartup.LHAcTbl	;
			SetDefValInTeigi();
		}
	}

	/// <summary>
	/// A value-type record, so each assignment or return gives an independent copy, and changing a
	/// copy leaves the original as it was.
	/// </summary>
	public struct THeadRc{	//部品
	public string Code ;
	public string Name ;
	public string MainBumo ;
	public int DoFukusuu ; //マクロ未登録部品＊
	public int DoSeiban; //工程チェックフォーム処理＊
	public int SeibHku; //指図採番単位（０：工程納期ごと　１：合計品数ごと）＊
	public int DoRirekiOya; //実績コードリスト検索＊
	public int DoRirekiKo; //実績コードリスト検索＊
	public int DoLot; //LOT管理を行う＊
	public string PlantID ;
	public int ProjOnly; // 誰でも編集（管理者以外）変更可能＊
	public string Tani1 ; //単位
	public int Oyak ; //可能単位数 マスキング対策フラグ
	public string Note ;
	public string SysNote ;
	public decimal InputDate;
	public string InputUser ;
		///<summary> すべてのフィールドを初期化 </summary>
		public void Clear(){
			// MainBumo takes the network default and Oyak starts at 2; every other field is
			// emptied or zeroed, including InputDate.
			Code="";
			Name="";
			MainBumo=AppStartup.Network.DefaultBumo;									//カスタム仕様
			DoFukusuu=0;												//カスタム仕様
			DoSeiban=0;													//カスタム仕様
			SeibHku=0;													//カスタム仕様
			DoRirekiOya=0;												//カスタム仕様
			DoRirekiKo=0;												//カスタム仕様
			DoLot=0;													//カスタム仕様
			PlantID="";
			ProjOnly = 0;
			Tani1="";													//カスタム仕様
			Oyak=2;														//カスタム仕様
			Note="";
			SysNote="";
			InputDate = 0;
			InputUser="";
		}
		public THeadRc All{
			// Returns this by value, which is a copy of the struct.
			get{return this;}
		}
	} ;

}
