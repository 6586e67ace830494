/*
 * Maps TerminalForecast records to and from rows of the table named by AppStartup.TmFcTbl through
 * the DataRowEditor base. Constructors set tName and call SetDefValInTeigi, optionally taking a
 * shared SqlBuilder or an AutoCommit flag. Add, AddSumi and Put funnel into Put1, which copies the
 * record onto row properties, stamps the input date and user, and posts in add mode or under
 * AutoCommit. Insert builds an INSERT from the record, first running SetInputRirekiData on a
 * separate TmFcTable that holds the same record. GetAll reads a full record back, with All and
 * AllOrg passing Org false and true.
 */
using System.Collections.Generic;

namespace AlneNix
{
	/// <summary>
	/// AppStartup.TmFcTbl のテーブルを更新するクラスです。
	/// </summary>
	public class TmFcTable : DataRowEditor
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public TmFcTable()
		{
			// tName is set before SetDefValInTeigi in every constructor, so that call sees this
			// table's name.
			tName = AppStartup.TmFcTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// ※ DbControlが共有される点に注意してください。必要ならば new SqlBuilder( AppStartup.ConnectS ) して引数として指定してください。
		/// </summary>
		/// <param name="_DBL">SqlBuilderのクラス。外部からもらう。</param>
		public TmFcTable(SqlBuilder _DBL)
		{
			// DbControl becomes the caller's SqlBuilder, so statements from this instance go
			// through the same object as every other user of it.
			DbControl = _DBL;
			tName = AppStartup.TmFcTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="_AutoCommit">Post直後にCommitモードにします。（Trueの場合）</param>
		public TmFcTable(bool _AutoCommit) : base(_AutoCommit)
		{
			// The AutoCommit flag is handed to the base; Put1 uses it to decide whether a non-add
			// write posts at once.
			tName = AppStartup.TmFcTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// ※ DbControlが共有される点に注意してください。必要ならば new SqlBuilder( AppStartup.ConnectS ) して引数として指定してください。
		/// </summary>
		/// <param name="_DBL">SqlBuilderのクラス。外部からもらう。</param>
		public TmFcTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.TmFcTbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// データセットに行を追加します。
		/// ※ 主キー値はセットされませんので、主キー値が１件で済むテーブルで使うのが良いと思います。
		/// ※ INSERT は行われません。
		/// </summary>
		/// <param name="rc">TerminalForecast というレコード構造体</param>
		/// <returns>OKならTrue</returns>
		public bool Add(TerminalForecast rc)
		{
			// The always-false condition 1=2 matches no rows, so this only loads the column set,
			// and only while Table has zero columns.
			if (Table.Columns.Count == 0)
			{
				GetSQL("select * from " + AppStartup.TmFcTbl + " where 1=2", false);
			}
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TTmFcData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			// In add mode Put1 posts immediately after setting the fields.
			return Put1(rc, true);
		}
		/// <summary>
		/// データセットに行を追加します。
		/// ※ 主キー値もセットします。複数キー値持つテーブルのために用意しています。
		/// ※ 挿入した内容は主キー権以外は設定されません。
		/// ※ SQLを実行し、データベースに直に書き込みます。
		/// ※ Insert は行われません。
		/// </summary>
		/// <param name="rc">TerminalForecast というレコード構造体</param>
		/// <returns>OKならTrue</returns>
		public bool AddSumi(TerminalForecast rc)
		{
			if (Table.Columns.Count == 0)
			{
				GetSQL("select * from " + AppStartup.TmFcTbl + " where 1=2", false);
			}
			// Like Add but without the two message calls: column check, then Put1 in add mode,
			// which posts right away.
			return Put1(rc, true);
		}
		/// <summary>
		/// カレント行を更新のために修正状態にします。登録は Post で行います。
		/// </summary>
		/// <param name="rc">更新する値。TerminalForecast という構造体。</param>
		/// <returns>OKならTrue</returns>
		public bool Put(TerminalForecast rc)
		{
			// With addMode false, Put1 posts only if AutoCommit is true; otherwise the caller must
			// run Post to store the values.
			return Put1(rc, false);
		}
		/// <summary>
		/// INSERT文を実行し、テーブルに登録します。
		/// </summary>
		/// <param name="rc">登録する値。TerminalForecast という構造体。</param>
		/// <returns>OKならTrue</returns>
		public bool Insert(TerminalForecast rc)
		{
			// FStr and VStr are inherited fields, cleared here; each step adds ",COLUMN" to FStr
			// and the matching ",value" to VStr, so the two lists stay in step.
			FStr = "";
			VStr = "";
			FStr += ",DSTATE"; VStr += "," + DbControl.QuoteValue(rc.DState);
			FStr += ",COMSTATE"; VStr += "," + DbControl.QuoteValue(rc.ComState);
			FStr += ",REFSTATE"; VStr += "," + DbControl.QuoteValue(rc.RefState);
			FStr += ",CMMD"; VStr += "," + DbControl.QuoteValue(rc.Cmmd);
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);

			// Numeric fields are appended with ToString and no quotes, unlike the string fields
			// that go through DbControl.QuoteValue.
			FStr += ",KVOL"; VStr += "," + rc.KVol.ToString();
			FStr += ",RCVOL"; VStr += "," + rc.RCVol.ToString();
			FStr += ",LASTRCVOL"; VStr += "," + rc.LastRCVol.ToString();
			FStr += ",RNDATE"; VStr += "," + DbControl.QuoteValue(rc.RNDate);
			FStr += ",LASTRNDATE"; VStr += "," + DbControl.QuoteValue(rc.LastRNDate);
			FStr += ",RDATETIME"; VStr += "," + rc.RDateTime.ToString();
			FStr += ",CUST"; VStr += "," + DbControl.QuoteValue(rc.Cust);
			FStr += ",CUSTNAME"; VStr += "," + DbControl.QuoteValue(rc.CustName);
			FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
			FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
			FStr += ",BUMONAME"; VStr += "," + DbControl.QuoteValue(rc.BumoName);
			FStr += ",RHITO"; VStr += "," + DbControl.QuoteValue(rc.RHito);
			FStr += ",NOUBA"; VStr += "," + DbControl.QuoteValue(rc.Nouba);
			FStr += ",NOUBANAME"; VStr += "," + DbControl.QuoteValue(rc.NoubaName);
			FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
			FStr += ",VENDORNAME"; VStr += "," + DbControl.QuoteValue(rc.VendorName);
			FStr += ",AHITO"; VStr += "," + DbControl.QuoteValue(rc.AHito);
			FStr += ",DDATE"; VStr += "," + DbControl.QuoteValue(rc.DDate);
			FStr += ",TRANFILE"; VStr += "," + DbControl.QuoteValue(rc.TranFile);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);

			// INPUTDATE and INPUTUSER come from LL_DBLib.TodayInputDate and AppGlobals.MyUserID,
			// not from the record, so rc.InputDate and rc.InputUser are never written by this
			// method.
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			
			// Both lists start with a comma; removing the first character turns
			// ",DSTATE,COMSTATE,..." into "DSTATE,COMSTATE,...".
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			
			// Runs after FStr and VStr are trimmed and before the INSERT text is built from them;
			// update is false for an insert.
			SetInputRirekiData(false, rc);
			// Returns true when ExeSQLNoCheck reports at least 1, false for 0.
			return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
		}
		private void SetInputRirekiData(bool update, TerminalForecast record)
		{
			// A separate TmFcTable from the default constructor holds the record: GetNoData, then
			// AddRow(true), then Put, so the record sits on a new row of its own table rather than
			// on this instance's row.
			TmFcTable work = new TmFcTable();
			work.GetNoData();
			work.AddRow(true);
			work.Put(record);
			// UserfldList is built from the work table only while empty, so later calls on the
			// same instance reuse the first list.
			if (UserfldList.Count == 0) MakeUserFldList(work);
			UserFldInsertStr(update, work);
		}
		/// <summary>
		/// プロパティで全項目を取得します。
		/// </summary>
		/// <param name="ad">任意のDataRowEditorクラスかその継承クラスのインスタンス</param>
		/// <returns>TerminalForecast という構造体</returns>
		public static TerminalForecast GetAll(DataRowEditor ad, bool Org)
		{
			// Each column uses the getter for its field type, and Org reaches every call, so all
			// values in the record are read with the same Org setting.
			TerminalForecast rc = new TerminalForecast
			{
				DState = ad.GetStr("DSTATE", Org),
				ComState = ad.GetStr("COMSTATE", Org),
				RefState = ad.GetStr("REFSTATE", Org),
				Cmmd = ad.GetStr("CMMD", Org),
				Code = ad.GetStr("CODE", Org),
				Name = ad.GetStr("NAME", Org),
				KVol = ad.GetDcm("KVOL", Org),

				RCVol = ad.GetDcm("RCVOL", Org),
				LastRCVol = ad.GetDcm("LASTRCVOL", Org),
				RNDate = ad.GetStr("RNDATE", Org),
				LastRNDate = ad.GetStr("LASTRNDATE", Org),
				RDateTime = ad.GetDcm("RDATETIME", Org),
				Cust = ad.GetStr("CUST", Org),
				CustName = ad.GetStr("CUSTNAME", Org),
				POrder = ad.GetStr("PORDER", Org),
				Bumo = ad.GetStr("BUMO", Org),
				BumoName = ad.GetStr("BUMONAME", Org),
				RHito = ad.GetStr("RHITO", Org),
				Nouba = ad.GetStr("NOUBA", Org),
				NoubaName = ad.GetStr("NOUBANAME", Org),
				Vendor = ad.GetStr("VENDOR", Org),
				VendorName = ad.GetStr("VENDORNAME", Org),
				AHito = ad.GetStr("AHITO", Org),
				DDate = ad.GetStr("DDATE", Org),
				TranFile = ad.GetStr("TRANFILE", Org),
				Note = ad.GetStr("NOTE", Org),
				SysNote = ad.GetStr("SYSNOTE", Org),
				InputDate = ad.GetDcm("INPUTDATE", Org),
				InputUser = ad.GetStr("INPUTUSER", Org),
			};
			return rc;
		}
		/// <summary>
		/// プロパティで全項目を設定します
		/// AddモードならInsert相当の書きこみ、通常はUpdate相当の書き込み
		/// </summary>
		/// <param name="rc">TerminalForecast という構造体</param>
		private bool Put1(TerminalForecast rc, bool addMode)
		{
			// AddMode is switched on for this write only and reset to false after the optional
			// Post.
			AddMode = addMode;

			DState = rc.DState;
			ComState = rc.ComState;
			RefState = rc.RefState;
			// Some properties have names that differ from their record fields: Cmmd goes to
			// Command, KVol to KeyVolume and RCVol to ReceivedVolume.
			Command = rc.Cmmd;
			Code = rc.Code;
			Name = rc.Name;
			KeyVolume = rc.KVol;

			ReceivedVolume = rc.RCVol;
			LastRCVol = rc.LastRCVol;
			RNDate = rc.RNDate;
			LastRNDate = rc.LastRNDate;
			RDateTime = rc.RDateTime;
			Cust = rc.Cust;
			CustName = rc.CustName;
			POrder = rc.POrder;
			Bumo = rc.Bumo;
			BumoName = rc.BumoName;
			RHito = rc.RHito;
			Nouba = rc.Nouba;
			NoubaName = rc.NoubaName;
			Vendor = rc.Vendor;
			VendorName = rc.VendorName;
			AHito = rc.AHito;
			DDate = rc.DDate;
			TranFile = rc.TranFile;
			Note = rc.Note;
			SysNote = rc.SysNote;

			// Input date and user are overwritten on each Put1 with today's value and
			// AppGlobals.MyUserID, whatever the record carried.
			InputDate = LL_DBLib.TodayInputDate(false, false);
			InputUser = AppGlobals.MyUserID;

			// Post runs when either AutoCommit or addMode is true; the method returns true without
			// checking whether Post ran or what it returned.
			if (AutoCommit | addMode) Post(true, false, true);//直後にコミット
			AddMode = false;
			return true;
		}
		/// <summary>
		/// TerminalForecast
		/// </summary>
		public TerminalForecast All
		{
			get
			{
				return TmFcTable.GetAll(this, false);
			}
			set
			{
				// Setting All always posts after Put1; when AutoCommit is true, Put1 has already
				// posted once before this call.
				Put1(value, false);
				Post(true, false, true);//直後にコミット
			}
		}
		/// <summary>
		/// TerminalForecast
		/// </summary>
		public TerminalForecast AllOrg
		{
			get
			{
				return TmFcTable.GetAll(this, true);
			}
		}
	}
}
