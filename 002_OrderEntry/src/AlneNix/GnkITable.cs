/*
 * Maps ProductionCostItem records to and from rows of the table named by AppStartup.GnkITbl, on
 * top of the DataRowEditor base. Each constructor sets tName and calls SetDefValInTeigi,
 * optionally sharing a caller's SqlBuilder or passing an AutoCommit flag to the base. Add, AddSumi
 * and Put all go through Put1, which copies each record field onto a row property and posts in add
 * mode or under AutoCommit. Insert skips the row properties and builds and runs an INSERT
 * statement from the record. GetAll reads a record back from any DataRowEditor, and All and AllOrg
 * call it with Org false and true.
 */
using System.Collections.Generic;

namespace AlneNix
{
	/// <summary>
	/// AppStartup.GnkITbl のテーブルを更新するクラスです。
	/// </summary>
	public class GnkITable : DataRowEditor
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public GnkITable()
		{
			// Every constructor sets tName before calling SetDefValInTeigi, so the table name is
			// already in place when that call runs.
			tName = AppStartup.GnkITbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// ※ DbControlが共有される点に注意してください。必要ならば new SqlBuilder( AppStartup.ConnectS ) して引数として指定してください。
		/// </summary>
		/// <param name="_DBL">SqlBuilderのクラス。外部からもらう。</param>
		public GnkITable(SqlBuilder _DBL)
		{
			// The given SqlBuilder replaces DbControl, so this instance and any other holder of
			// the same SqlBuilder send their SQL through one object.
			DbControl = _DBL;
			tName = AppStartup.GnkITbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="_AutoCommit">Post直後にCommitモードにします。（Trueの場合）</param>
		public GnkITable(bool _AutoCommit) : base(_AutoCommit)
		{
			// The flag goes to the base constructor, and Put1 later reads AutoCommit to decide
			// whether a plain update posts at once.
			tName = AppStartup.GnkITbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// コンストラクタです。
		/// ※ DbControlが共有される点に注意してください。必要ならば new SqlBuilder( AppStartup.ConnectS ) して引数として指定してください。
		/// </summary>
		/// <param name="_DBL">SqlBuilderのクラス。外部からもらう。</param>
		public GnkITable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl = _DBL;
			tName = AppStartup.GnkITbl;
			SetDefValInTeigi();
		}
		/// <summary>
		/// データセットに行を追加します。
		/// ※ 主キー値はセットされませんので、主キー値が１件で済むテーブルで使うのが良いと思います。
		/// ※ INSERT は行われません。
		/// </summary>
		/// <param name="rc">ProductionCostItem というレコード構造体</param>
		/// <returns>OKならTrue</returns>
		public bool Add(ProductionCostItem rc)
		{
			// Only when Table has no columns yet, a query with the always-false condition 1=2 is
			// run; it matches no rows, so only the column set is loaded before the new row is
			// filled.
			if (Table.Columns.Count == 0)
			{
				GetSQL("select * from " + AppStartup.GnkITbl + " where 1=2", false);
			}
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TGnkIData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			// Add mode makes Put1 post right after writing the fields, whatever AutoCommit is.
			return Put1(rc, true);
		}
		/// <summary>
		/// データセットに行を追加します。
		/// ※ 主キー値もセットします。複数キー値持つテーブルのために用意しています。
		/// ※ 挿入した内容は主キー権以外は設定されません。
		/// ※ SQLを実行し、データベースに直に書き込みます。
		/// ※ Insert は行われません。
		/// </summary>
		/// <param name="rc">ProductionCostItem というレコード構造体</param>
		/// <returns>OKならTrue</returns>
		public bool AddSumi(ProductionCostItem rc)
		{
			if (Table.Columns.Count == 0)
			{
				GetSQL("select * from " + AppStartup.GnkITbl + " where 1=2", false);
			}
			// Same path as Add without the two message calls: the column check, then Put1 in add
			// mode, which posts immediately.
			return Put1(rc, true);
		}
		/// <summary>
		/// カレント行を更新のために修正状態にします。登録は Post で行います。
		/// </summary>
		/// <param name="rc">更新する値。ProductionCostItem という構造体。</param>
		/// <returns>OKならTrue</returns>
		public bool Put(ProductionCostItem rc)
		{
			// With addMode false, Put1 posts only when AutoCommit is true; otherwise the values
			// stay on the current row until the caller runs Post.
			return Put1(rc, false);
		}
		/// <summary>
		/// INSERT文を実行し、テーブルに登録します。
		/// </summary>
		/// <param name="rc">登録する値。ProductionCostItem という構造体。</param>
		/// <returns>OKならTrue</returns>
		public bool Insert(ProductionCostItem rc)
		{
			// FStr and VStr are inherited fields, reset so nothing from an earlier call leaks in;
			// each step appends a comma and a column name to FStr and the matching value to VStr,
			// keeping both lists in the same order.
			FStr = "";
			VStr = "";
			// String fields go through DbControl.QuoteValue, while numeric fields are turned to
			// text with ToString and wrapped in single quotes.
			FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",KANSEI"; VStr += ",'" + rc.Kansei.ToString() + "'";
			FStr += ",KAKOUHI"; VStr += ",'" + rc.Kakouhi.ToString() + "'";
			FStr += ",HIKI"; VStr += ",'" + rc.Hiki.ToString() + "'";
			FStr += ",HIKIGAKU"; VStr += ",'" + rc.HikiGaku.ToString() + "'";
			FStr += ",APRICE"; VStr += ",'" + rc.APrice.ToString() + "'";
			FStr += ",STPRICE"; VStr += ",'" + rc.STPrice.ToString() + "'";
			FStr += ",SAPRICE"; VStr += ",'" + rc.SAPrice.ToString() + "'";
			FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
			FStr += ",PEDA"; VStr += ",'" + rc.PEda.ToString() + "'";
			FStr += ",KBAN"; VStr += ",'" + rc.KBan.ToString() + "'";
			FStr += ",HIMOKU"; VStr += ",'" + rc.Himoku.ToString() + "'";
			FStr += ",ACTVENDOR"; VStr += "," + DbControl.QuoteValue(rc.ActVendor);
			FStr += ",PLNVENDOR"; VStr += "," + DbControl.QuoteValue(rc.PlnVendor);
			FStr += ",KCODE"; VStr += "," + DbControl.QuoteValue(rc.KCode);
			FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
			FStr += ",AKUBU"; VStr += "," + DbControl.QuoteValue(rc.AKubu);
			FStr += ",AKUBU2"; VStr += "," + DbControl.QuoteValue(rc.AKubu2);
			FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",FDATE"; VStr += "," + DbControl.QuoteValue(rc.FDate);
			// Both lists begin with a comma, so dropping the first character turns
			// ",CODE,KANSEI,..." into "CODE,KANSEI,...".
			FStr = FStr.Remove(0, 1);
			VStr = VStr.Remove(0, 1);
			
			// Returns true only when ExeSQLNoCheck reports 1 or more; a result of 0 gives false.
			return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
		}
		/// <summary>
		/// プロパティで全項目を取得します。
		/// </summary>
		/// <param name="ad">任意のDataRowEditorクラスかその継承クラスのインスタンス</param>
		/// <returns>ProductionCostItem という構造体</returns>
		public static ProductionCostItem GetAll(DataRowEditor ad, bool Org)
		{
			// Each column is read with the getter that matches the field's type (GetStr, GetDcm or
			// GetInt), and the same Org goes to every call, so one record never mixes values read
			// with different Org settings.
			ProductionCostItem rc = new ProductionCostItem
			{
				Code = ad.GetStr("CODE", Org),
				Kansei = ad.GetDcm("KANSEI", Org),
				Kakouhi = ad.GetDcm("KAKOUHI", Org),
				Hiki = ad.GetDcm("HIKI", Org),
				HikiGaku = ad.GetDcm("HIKIGAKU", Org),
				APrice = ad.GetDcm("APRICE", Org),
				STPrice = ad.GetDcm("STPRICE", Org),
				SAPrice = ad.GetDcm("SAPRICE", Org),
				POrder = ad.GetStr("PORDER", Org),
				PEda = ad.GetInt("PEDA", Org),
				KBan = ad.GetInt("KBAN", Org),
				Himoku = ad.GetInt("HIMOKU", Org),
				ActVendor = ad.GetStr("ACTVENDOR", Org),
				PlnVendor = ad.GetStr("PLNVENDOR", Org),
				KCode = ad.GetStr("KCODE", Org),
				Hokan = ad.GetStr("HOKAN", Org),
				AKubu = ad.GetStr("AKUBU", Org),
				AKubu2 = ad.GetStr("AKUBU2", Org),
				Note = ad.GetStr("NOTE", Org),
				FDate = ad.GetStr("FDATE", Org)
			};
			return rc;
		}
		/// <summary>
		/// プロパティで全項目を設定します
		/// AddモードならInsert相当の書きこみ、通常はUpdate相当の書き込み
		/// </summary>
		/// <param name="rc">ProductionCostItem という構造体</param>
		private bool Put1(ProductionCostItem rc, bool addMode)
		{
			// AddMode is set before the properties are assigned and cleared after the optional
			// Post, so it only governs this one write.
			AddMode = addMode;

			Code = rc.Code;
			Kansei = rc.Kansei;
			// Some property names differ from the record field they take: Kakouhi goes to
			// ProcessingCost, PEda to ProcessBranch and KBan to BatchNumber.
			ProcessingCost = rc.Kakouhi;
			Hiki = rc.Hiki;
			HikiGaku = rc.HikiGaku;
			APrice = rc.APrice;
			STPrice = rc.STPrice;
			SAPrice = rc.SAPrice;
			POrder = rc.POrder;
			ProcessBranch = rc.PEda;
			BatchNumber = rc.KBan;
			Himoku = rc.Himoku;
			ActVendor = rc.ActVendor;
			PlnVendor = rc.PlnVendor;
			KCode = rc.KCode;
			Hokan = rc.Hokan;
			AccountClass = rc.AKubu;
			AccountClass2 = rc.AKubu2;
			Note = rc.Note;
			FDate = rc.FDate;
			// Post runs when either flag is true, so AutoCommit false with addMode true still
			// posts; the method returns true whether or not Post ran.
			if (AutoCommit | addMode) Post(true, false, true);//直後にコミット
			AddMode = false;
			return true;
		}
		/// <summary>
		/// ProductionCostItem
		/// </summary>
		public ProductionCostItem All
		{
			get
			{
				return GnkITable.GetAll(this, false);
			}
			set
			{
				// Assigning All always posts after Put1, even with AutoCommit false; with
				// AutoCommit true, Put1 has already posted once before this Post.
				Put1(value, false);
				Post(true, false, true);//直後にコミット
			}
		}
		/// <summary>
		/// ProductionCostItem
		/// </summary>
		public ProductionCostItem AllOrg
		{
			get
			{
				return GnkITable.GetAll(this, true);
			}
		}
	}
}
