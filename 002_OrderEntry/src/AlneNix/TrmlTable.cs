/*
 * Maps TerminalReceipt records to and from rows of the table named by AppStartup.TrmlTbl through
 * the DataRowEditor base. Constructors set tName and call SetDefValInTeigi, optionally reusing a
 * caller's SqlBuilder or passing an AutoCommit flag. Add, AddSumi and Put go through Put1, which
 * copies every record field to a row property, stamps the input date and user, and posts in add
 * mode or under AutoCommit. Insert assembles an INSERT from the record, writing decimals with the
 * invariant culture and first running SetInputRirekiData on a separate TrmlTable. GetAll reads a
 * record back; All and AllOrg call it with Org false and true.
 */
using System.Collections.Generic;
using System.Globalization;

namespace AlneNix
{
	/// <summary>
	/// AppStartup.TrmlTbl のテーブルを更新するクラスです。
	/// </summary>
	public class TrmlTable : DataRowEditor
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public TrmlTable()
		{
			// Every constructor assigns tName before SetDefValInTeigi, so the default setup runs
			// with the table name in place.
			tName = AppStartup.TrmlTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// ※ DbControlが共有される点に注意してください。必要ならば new SqlBuilder( AppStartup.ConnectS ) して引数として指定してください。
		/// </summary>
		/// <param name="_DBL">SqlBuilderのクラス。外部からもらう。</param>
		public TrmlTable(SqlBuilder _DBL)
		{
			// The passed SqlBuilder becomes DbControl, shared with whoever else holds it, so SQL
			// from both goes through one object.
			DbControl = _DBL;
			tName = AppStartup.TrmlTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="_AutoCommit">Post直後にCommitモードにします。（Trueの場合）</param>
		public TrmlTable(bool _AutoCommit) : base(_AutoCommit)
		{
			// The base receives the AutoCommit flag; Put1 checks it to decide whether an update
			// posts at once.
			tName = AppStartup.TrmlTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// ※ DbControlが共有される点に注意してください。必要ならば new SqlBuilder( AppStartup.ConnectS ) して引数として指定してください。
		/// </summary>
		/// <param name="_DBL">SqlBuilderのクラス。外部からもらう。</param>
		public TrmlTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.TrmlTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// データセットに行を追加します。
		/// ※ 主キー値はセットされませんので、主キー値が１件で済むテーブルで使うのが良いと思います。
		/// ※ INSERT は行われません。
		/// </summary>
		/// <param name="rc">TerminalReceipt というレコード構造体</param>
		/// <returns>OKならTrue</returns>
		public bool Add(TerminalReceipt rc)
		{
			// While Table has no columns, a query whose condition 1=2 is never true is run; it
			// returns no rows, so it only loads the column set before the row is added.
			if (Table.Columns.Count == 0)
			{
				GetSQL("select * from " + AppStartup.TrmlTbl + " where 1=2", false);
			}
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TTrmlData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			// Put1 in add mode posts straight after setting the fields, regardless of AutoCommit.
			return Put1(rc, true);
		}
		/// <summary>
		/// データセットに行を追加します。
		/// ※ 主キー値もセットします。複数キー値持つテーブルのために用意しています。
		/// ※ 挿入した内容は主キー権以外は設定されません。
		/// ※ SQLを実行し、データベースに直に書き込みます。
		/// ※ Insert は行われません。
		/// </summary>
		/// <param name="rc">TerminalReceipt というレコード構造体</param>
		/// <returns>OKならTrue</returns>
		public bool AddSumi(TerminalReceipt rc)
		{
			if (Table.Columns.Count == 0)
			{
				GetSQL("select * from " + AppStartup.TrmlTbl + " where 1=2", false);
			}
			// Same as Add minus the two message calls: load columns if needed, then Put1 in add
			// mode, which posts immediately.
			return Put1(rc, true);
		}
		/// <summary>
		/// カレント行を更新のために修正状態にします。登録は Post で行います。
		/// </summary>
		/// <param name="rc">更新する値。TerminalReceipt という構造体。</param>
		/// <returns>OKならTrue</returns>
		public bool Put(TerminalReceipt rc)
		{
			// Without add mode, Put1 posts only under AutoCommit; otherwise the caller has to Post
			// afterwards.
			return Put1(rc, false);
		}
		/// <summary>
		/// INSERT文を実行し、テーブルに登録します。
		/// </summary>
		/// <param name="rc">登録する値。TerminalReceipt という構造体。</param>
		/// <returns>OKならTrue</returns>
		public bool Insert(TerminalReceipt rc)
		{
			// FStr and VStr are inherited fields, emptied here; each later step appends a comma
			// plus a column name to FStr and a comma plus the value to VStr, keeping names and
			// values aligned by position.
			FStr = "";
			VStr = "";
			// String fields pass through DbControl.QuoteValue; the numeric ones further down are
			// appended bare.
			FStr += ",DSTATE"; VStr += "," + DbControl.QuoteValue(rc.DState);
			FStr += ",COMSTATE"; VStr += "," + DbControl.QuoteValue(rc.ComState);
			FStr += ",REFSTATE"; VStr += "," + DbControl.QuoteValue(rc.RefState);
			FStr += ",CMMD"; VStr += "," + DbControl.QuoteValue(rc.Cmmd);
			// Numeric columns are written with ToString and no quotes; decimal columns use the
			// invariant culture so their text does not follow the current culture's number format.
			FStr += ",RSTATUS"; VStr += "," + rc.RStatus.ToString();
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",CCODE"; VStr += "," + DbControl.QuoteValue(rc.CCode);
			FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);
			FStr += ",JCODE"; VStr += "," + DbControl.QuoteValue(rc.JCode);
			FStr += ",WCODE"; VStr += "," + DbControl.QuoteValue(rc.WCode);
			FStr += ",WNAME"; VStr += "," + DbControl.QuoteValue(rc.WName);
			// Volumes, prices, date-time numbers, TJITU, TJITUM and amounts use InvariantCulture,
			// so a decimal such as 1.5 is written "1.5" even where the current culture would use a
			// comma separator.
			FStr += ",RCVOL"; VStr += "," + rc.RCVol.ToString(CultureInfo.InvariantCulture);
			FStr += ",ACVOL"; VStr += "," + rc.ACVol.ToString(CultureInfo.InvariantCulture);
			FStr += ",RNDATE"; VStr += "," + DbControl.QuoteValue(rc.RNDate);
			FStr += ",ANDATE"; VStr += "," + DbControl.QuoteValue(rc.ANDate);
			FStr += ",APRICE"; VStr += "," + rc.APrice.ToString(CultureInfo.InvariantCulture);
			FStr += ",RDATETIME"; VStr += "," + rc.RDateTime.ToString(CultureInfo.InvariantCulture);
			FStr += ",ADATETIME"; VStr += "," + rc.ADateTime.ToString(CultureInfo.InvariantCulture);
			FStr += ",CUST"; VStr += "," + DbControl.QuoteValue(rc.Cust);
			FStr += ",CUSTNAME"; VStr += "," + DbControl.QuoteValue(rc.CustName);
			FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
			// Integer fields such as PEDA, KBAN, IBAN, WID, EMA and BEDA use plain ToString with
			// no culture argument.
			FStr += ",PEDA"; VStr += "," + rc.PEda.ToString();
			FStr += ",KBAN"; VStr += "," + rc.KBan.ToString();
			FStr += ",IBAN"; VStr += "," + rc.IBan.ToString();
			FStr += ",WID"; VStr += "," + rc.WID.ToString();
			
			FStr += ",ORGNUM"; VStr += "," + DbControl.QuoteValue(rc.OrgNum);
			FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
			FStr += ",BUMONAME"; VStr += "," + DbControl.QuoteValue(rc.BumoName);
			FStr += ",RHITO"; VStr += "," + DbControl.QuoteValue(rc.RHito);
			FStr += ",NOUBA"; VStr += "," + DbControl.QuoteValue(rc.Nouba);
			FStr += ",NOUBANAME"; VStr += "," + DbControl.QuoteValue(rc.NoubaName);
			FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
			FStr += ",VENDORNAME"; VStr += "," + DbControl.QuoteValue(rc.VendorName);
			FStr += ",AHITO"; VStr += "," + DbControl.QuoteValue(rc.AHito);
			FStr += ",EMA"; VStr += "," + rc.Ema.ToString();
			FStr += ",IDATE"; VStr += "," + DbControl.QuoteValue(rc.IDate);
			FStr += ",TJITU"; VStr += "," + rc.TJitu.ToString(CultureInfo.InvariantCulture);
			FStr += ",TJITUM"; VStr += "," + rc.TJituM.ToString(CultureInfo.InvariantCulture);
			FStr += ",YDATE"; VStr += "," + DbControl.QuoteValue(rc.YDate);
			FStr += ",REV"; VStr += "," + DbControl.QuoteValue(rc.Rev);
			FStr += ",OPT"; VStr += "," + DbControl.QuoteValue(rc.Opt);
			FStr += ",SEIBAN"; VStr += "," + DbControl.QuoteValue(rc.Seiban);
			FStr += ",BEDA"; VStr += "," + rc.BEda.ToString();
			FStr += ",PRICE"; VStr += "," + rc.Price.ToString(CultureInfo.InvariantCulture);
			FStr += ",HACHUUGAKU"; VStr += "," + rc.HachuuGaku.ToString(CultureInfo.InvariantCulture);
			FStr += ",CURRE"; VStr += "," + DbControl.QuoteValue(rc.Curre);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
			FStr += ",ANSERR"; VStr += "," + DbControl.QuoteValue(rc.AnsErr);
			FStr += ",ERRSTATE"; VStr += "," + DbControl.QuoteValue(rc.ErrState);
			FStr += ",ATTACHFILE"; VStr += "," + DbControl.QuoteValue(rc.AttachFile);
			FStr += ",TRANFILE"; VStr += "," + DbControl.QuoteValue(rc.TranFile);
			FStr += ",REQUESTAGAIN"; VStr += "," + DbControl.QuoteValue(rc.RequestAgain);

			// INPUTDATE and INPUTUSER are taken from LL_DBLib.TodayInputDate and
			// AppGlobals.MyUserID; the record's InputDate and InputUser are not used here.
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			
			// Dropping the first character of each list removes the leading comma, so
			// ",DSTATE,COMSTATE,..." becomes "DSTATE,COMSTATE,...".
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			
			// Runs once the lists are trimmed and before the INSERT text is built from them, with
			// update false for a new row.
			SetInputRirekiData(false, rc);
			// Returns true when ExeSQLNoCheck reports 1 or more, and false for 0.
			return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
		}
		private void SetInputRirekiData(bool update, TerminalReceipt record)
		{
			// The record is placed on a new row of a separate TrmlTable: GetNoData, AddRow(true),
			// then Put, leaving this instance's own row untouched.
			TrmlTable work = new TrmlTable();
			work.GetNoData();
			work.AddRow(true);
			work.Put(record);
			// UserfldList is filled from the work table only while it is empty, so the first
			// call's list is reused afterwards.
			if (UserfldList.Count == 0) MakeUserFldList(work);
			UserFldInsertStr(update, work);
		}
		/// <summary>
		/// プロパティで全項目を取得します。
		/// </summary>
		/// <param name="ad">任意のDataRowEditorクラスかその継承クラスのインスタンス</param>
		/// <returns>TerminalReceipt という構造体</returns>
		public static TerminalReceipt GetAll(DataRowEditor ad, bool Org)
		{
			// The getter for each column matches its field type (GetStr, GetDcm or GetInt), and
			// Org goes to every call, so the record is read wholly with one Org setting; INPUTDATE
			// and INPUTUSER are read back here even though Put1 and Insert set them from today's
			// date and the current user.
			TerminalReceipt rc = new TerminalReceipt
			{
				DState = ad.GetStr("DSTATE", Org),
				ComState = ad.GetStr("COMSTATE", Org),
				RefState = ad.GetStr("REFSTATE", Org),
				Cmmd = ad.GetStr("CMMD", Org),
				RStatus = ad.GetInt("RSTATUS", Org),
				Code = ad.GetStr("CODE", Org),
				CCode = ad.GetStr("CCODE", Org),
				Name = ad.GetStr("NAME", Org),
				JCode = ad.GetStr("JCODE", Org),
				WCode = ad.GetStr("WCODE", Org),
				WName = ad.GetStr("WNAME", Org),
				RCVol = ad.GetDcm("RCVOL", Org),
				ACVol = ad.GetDcm("ACVOL", Org),
				RNDate = ad.GetStr("RNDATE", Org),
				ANDate = ad.GetStr("ANDATE", Org),
				APrice = ad.GetDcm("APRICE", Org),
				RDateTime = ad.GetDcm("RDATETIME", Org),
				ADateTime = ad.GetDcm("ADATETIME", Org),
				Cust = ad.GetStr("CUST", Org),
				CustName = ad.GetStr("CUSTNAME", Org),
				POrder = ad.GetStr("PORDER", Org),
				PEda = ad.GetInt("PEDA", Org),
				KBan = ad.GetInt("KBAN", Org),
				IBan = ad.GetInt("IBAN", Org),
				WID = ad.GetInt("WID", Org),

				OrgNum = ad.GetStr("ORGNUM", Org),
				Bumo = ad.GetStr("BUMO", Org),
				BumoName = ad.GetStr("BUMONAME", Org),
				RHito = ad.GetStr("RHITO", Org),
				Nouba = ad.GetStr("NOUBA", Org),
				NoubaName = ad.GetStr("NOUBANAME", Org),
				Vendor = ad.GetStr("VENDOR", Org),
				VendorName = ad.GetStr("VENDORNAME", Org),
				AHito = ad.GetStr("AHITO", Org),
				Ema = ad.GetInt("EMA", Org),
				IDate = ad.GetStr("IDATE", Org),
				TJitu = ad.GetDcm("TJITU", Org),
				TJituM = ad.GetDcm("TJITUM", Org),
				YDate = ad.GetStr("YDATE", Org),
				Rev = ad.GetStr("REV", Org),
				Opt = ad.GetStr("OPT", Org),
				Seiban = ad.GetStr("SEIBAN", Org),
				BEda = ad.GetInt("BEDA", Org),
				Price = ad.GetDcm("PRICE", Org),
				HachuuGaku = ad.GetDcm("HACHUUGAKU", Org),
				Curre = ad.GetStr("CURRE", Org),
				Note = ad.GetStr("NOTE", Org),
				SysNote = ad.GetStr("SYSNOTE", Org),
				AnsErr = ad.GetStr("ANSERR", Org),
				ErrState = ad.GetStr("ERRSTATE", Org),
				AttachFile = ad.GetStr("ATTACHFILE", Org),
				TranFile = ad.GetStr("TRANFILE", Org),
				RequestAgain = ad.GetStr("REQUESTAGAIN", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org)
			};
			return rc;
		}
		/// <summary>
		/// プロパティで全項目を設定します
		/// AddモードならInsert相当の書きこみ、通常はUpdate相当の書き込み
		/// </summary>
		/// <param name="rc">TerminalReceipt という構造体</param>
		private bool Put1(TerminalReceipt rc, bool addMode)
		{
			// AddMode holds only for this write: set before the fields are copied, cleared after
			// the optional Post.
			AddMode = addMode;

			DState = rc.DState;
			ComState = rc.ComState;
			RefState = rc.RefState;
			// Several properties are named differently from the record fields they receive, for
			// example Cmmd to Command, RCVol to ReceivedVolume, ACVol to AcceptedVolume, IBan to
			// BankAccount, WID to WorkId, Ema to MovingAverage, TJitu to ActualQuantity and Rev to
			// Revision.
			Command = rc.Cmmd;
			RStatus = rc.RStatus;
			Code = rc.Code;
			CCode = rc.CCode;
			Name = rc.Name;
			JCode = rc.JCode;
			WCode = rc.WCode;
			WName = rc.WName;
			ReceivedVolume = rc.RCVol;
			AcceptedVolume = rc.ACVol;
			RNDate = rc.RNDate;
			ANDate = rc.ANDate;
			APrice = rc.APrice;
			RDateTime = rc.RDateTime;
			ADateTime = rc.ADateTime;
			Cust = rc.Cust;
			CustName = rc.CustName;
			POrder = rc.POrder;
			ProcessBranch = rc.PEda;
			BatchNumber = rc.KBan;
			BankAccount = rc.IBan;
			WorkId = rc.WID;

			OrgNum = rc.OrgNum;
			Bumo = rc.Bumo;
			BumoName = rc.BumoName;
			RHito = rc.RHito;
			Nouba = rc.Nouba;
			NoubaName = rc.NoubaName;
			Vendor = rc.Vendor;
			VendorName = rc.VendorName;
			AHito = rc.AHito;
			MovingAverage = rc.Ema;
			IDate = rc.IDate;
			ActualQuantity = rc.TJitu;
			ActualQuantityM = rc.TJituM;
			YDate = rc.YDate;
			Revision = rc.Rev;
			Opt = rc.Opt;
			Seiban = rc.Seiban;
			BEda = rc.BEda;
			Price = rc.Price;
			HachuuGaku = rc.HachuuGaku;
			Curre = rc.Curre;
			Note = rc.Note;
			SysNote = rc.SysNote;
			AnsErr = rc.AnsErr;
			ErrState = rc.ErrState;
			AttachFile = rc.AttachFile;
			TranFile = rc.TranFile;
			RequestAgain = rc.RequestAgain;

			// Each Put1 restamps the input date and user with today's value and
			// AppGlobals.MyUserID, replacing whatever the row held.
			InputDate = LL_DBLib.TodayInputDate(false, false);
			InputUser = AppGlobals.MyUserID;

			// Post runs when AutoCommit or addMode is true; true is returned either way, with no
			// check on Post.
			if (AutoCommit | addMode) Post(true, false, true);//直後にコミット
			AddMode = false;
			return true;
		}
		/// <summary>
		/// TerminalReceipt
		/// </summary>
		public TerminalReceipt All
		{
			get
			{
				return TrmlTable.GetAll(this, false);
			}
			set
			{
				// Assigning All always posts after Put1; with AutoCommit true, Put1 has already
				// posted once before this call.
				Put1(value, false);
				Post(true, false, true);//直後にコミット
			}
		}
		/// <summary>
		/// TerminalReceipt
		/// </summary>
		public TerminalReceipt AllOrg
		{
			get
			{
				return TrmlTable.GetAll(this, true);
			}
		}
	}
}
