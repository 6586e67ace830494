/*
 * Maps rows of the AppStartup.DiviTbl table to TDiviRc records on top of DataRowEditor. Add,
 * AddSumi, Put and the All setter all route through BaInit, which fills the current row and posts
 * it. Insert instead runs an insert statement built by InsertStr through DbControl. Logging is
 * chained: a mode other than TDMode.err sends the record on to InsertLogATrn, which calls Insert
 * again with IsLogTbl set, and that call targets AppStartup.LDivTbl when the mode string is
 * non-empty.
 */
using System.Windows.Forms;

namespace AlneNix
{
	public class DiviEntity : DataRowEditor
	{
		/// <summary>
		/// Every constructor sets tName before calling SetDefValInTeigi; the SqlBuilder overloads
		/// also assign DbControl.
		/// </summary>
		public DiviEntity()
		{
			tName	= AppStartup.DiviTbl;

			SetDefValInTeigi();
		}

		public DiviEntity(SqlBuilder _DBL)
		{
			DbControl		= _DBL;
			tName	= AppStartup.DiviTbl;

			SetDefValInTeigi();
		}

		public DiviEntity(bool _AutoCommit) : base(_AutoCommit)
		{
			tName	= AppStartup.DiviTbl;

			SetDefValInTeigi();
		}

		public DiviEntity(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl		= _DBL;
			tName	= AppStartup.DiviTbl;

			SetDefValInTeigi();
		}

		public bool Add(TDiviRc rc) 
		{
			// The where 1=2 query matches no row, so it only loads the column layout when none is
			// present yet.
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.DiviTbl + " where 1=2");

			// Add reports messages 31790 and 31791 before copying the record; AddSumi skips them.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TDiviData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));

			return  BaInit(rc, true);
		}

		/// <summary>
		/// '事前に行データの行作成が済んでいる時
		/// 誤りチェックとか一切なしのお飾りAdd
		/// </summary>
		/// <param name="rc">TDiviRc型の変数</param>
		public bool AddSumi(TDiviRc rc)
		{
			if(Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.DiviTbl + " where 1=2");

			return BaInit(rc, true);
		}

		public bool Put(TDiviRc rc)
		{
			// Runs in update mode, so BaInit posts only when AutoCommit is set.
			bool ReturnValue = BaInit(rc, false);
			return  ReturnValue;
		}

		public string InsertStr(TDiviRc rc, string Kubu, string tName)
		{
			FStr	= "";
			VStr	= "";

			// Strings are quoted by DbControl.QuoteValue and numbers are appended with ToString.
			// The leading comma on each pair is removed once, below.
			FStr	+= ",CODE";		VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr	+= ",SDATE";	VStr += "," + DbControl.QuoteValue(rc.SDate);
			FStr	+= ",EDATE";	VStr += "," + DbControl.QuoteValue(rc.EDate);
			FStr	+= ",TAISHOU";	VStr += "," + rc.Taishou.ToString();
			FStr	+= ",BUMO";		VStr += "," + DbControl.QuoteValue(rc.Bumo);
			FStr	+= ",CJYUN";	VStr += "," + rc.CJyun.ToString();
			FStr	+= ",BMAX";		VStr += "," + rc.BMax.ToString();
			FStr	+= ",BRITU";	VStr += "," + rc.BRitu.ToString();
			FStr	+= ",NOTE";		VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr	+= ",SYSNOTE";	VStr += "," + DbControl.QuoteValue(rc.SysNote);

			FStr	+= ",INPUTDATE";	VStr	+= ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr	+= ",INPUTUSER";	VStr	+= "," + DbControl.QuoteValue(AppGlobals.MyUserID);

			FStr	= FStr.Remove(0, 1);
			VStr	= VStr.Remove(0, 1);
			// In this class MKUBU and ORGDATE are appended before the user fields are added, and
			// after the leading commas have already been cut.
			if (TextExtensions.isNotNull(Kubu))
			{
				FStr	+= ",MKUBU";	VStr += ",'" + Kubu + "'";
				FStr	+= ",ORGDATE";	VStr	+= ",'" + LL_DBLib.TodayKousinDate() + "'";
			}

			BaUserFldIns(TextExtensions.isNotNull(Kubu), rc);

			// A non-empty Kubu sends the row to AppStartup.LDivTbl; an empty one sends it to
			// this.tName.
			if (TextExtensions.isNotNull(Kubu))
			{
				return "insert into " + AppStartup.LDivTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
			else
			{
				return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
		}

		void BaUserFldIns(bool Logadd, TDiviRc trc)
		{
			// The user-field helpers read from a fresh entity with one new row filled from trc.
			// UserfldList is made once, on first use.
			DiviEntity aJiW = new DiviEntity();
			aJiW.GetNoData();
			aJiW.AddRow();
			aJiW.Put(trc);

			if (UserfldList.Count == 0) MakeUserFldList(aJiW);

			UserFldInsertStr(Logadd, aJiW);
		}
		
		/// <summary>
		/// レコードを挿入する。
		/// AppStartup.Network.DoLogWriteDivi == 1 の場合は、ログテーブルにも書き込む
		/// </summary>
		/// <param name="rc">TDiviRc型の変数</param>
		/// <param name="Kubu">MKUBU = "M"(変更) "N"(新規)</param>
		/// <param name="DoWriteLog">ログテーブルに挿入データをログするかどうか </param>
		public bool Insert(TDiviRc rc, TDMode Kubu=TDMode.err, bool DoWriteLog=true, bool IsLogTbl=false)
		{
			string ModeStr = "";
			if (IsLogTbl) ModeStr = MakeDModeStr(Kubu);

			// Returns true when the statement affected at least one row; the result of the later
			// log write is not included.
			int RCnt = DbControl.ExeSQLNoCheck(InsertStr(rc, ModeStr, tName));

			if ((Kubu != TDMode.err) && DoWriteLog) InsertLogATrn(rc, rc, Kubu);

			return 1<=RCnt;
		}


		/// <summary>
		/// レコードをログテーブルに挿入する。
		/// AppStartup.Network.DoLogWriteDivi == 1 の場合は、ログテーブルに書き込む
		/// </summary>
		/// <param name="orgrc">TDiviRc型の変数</param>
		/// <param name="newrc">TDiviRc型の変数</param>
		/// <param name="mode">MKUBU = "M"(変更) "N"(新規)</param>
		public bool InsertLogATrn(TDiviRc orgrc, TDiviRc newrc, TDMode mode=TDMode.err, bool InDelAct=false)
		{
			bool LogRet = true;

			// Modi and New log newrc, while Del logs orgrc. Any other mode, or a DoLogWriteDivi
			// value other than 1, writes nothing and returns true. The nested Insert passes
			// DoWriteLog as false, so logging stops after one level.
			if (AppStartup.Network.DoLogWriteDivi == 1)
			{
				if (TextExtensions.In((int)mode, (int)TDMode.Modi, (int)TDMode.New))
				{
					LogRet = Insert(newrc, mode, false, true);
				}
				else if(TextExtensions.In((int)mode, (int)TDMode.Del))
				{
					LogRet = Insert(orgrc, mode, false, true);
				}
			}

			return LogRet;
		}

		public static TDiviRc GetAll(DataRowEditor ad, bool Org)
		{
			TDiviRc rc = new TDiviRc();

			rc.Code			= ad.GetStr("CODE",		Org);
			rc.SDate		= ad.GetStr("SDATE",	Org);
			rc.EDate		= ad.GetStr("EDATE",	Org);
			rc.Taishou		= ad.GetDcm("TAISHOU",	Org);
			rc.Bumo			= ad.GetStr("BUMO",		Org);
			rc.CJyun		= ad.GetInt("CJYUN",	Org);
			rc.BMax			= ad.GetDcm("BMAX",		Org);
			rc.BRitu		= ad.GetDcm("BRITU",	Org);
			rc.Note			= ad.GetStr("NOTE",		Org);
			rc.SysNote		= ad.GetStr("SYSNOTE",	Org);
			rc.InputDate	= ad.GetDcm("INPUTDATE",Org);
			rc.InputUser	= ad.GetStr("INPUTUSER",Org);

			return rc;
		}

		bool BaInit(TDiviRc da, bool AddOrPut)
		{
			// AddMode is true only during the copy and post. The record's InputDate and InputUser
			// are replaced by today's date and the current user.
			AddMode		= AddOrPut;

			Code		= da.Code;
			SDate		= da.SDate;
			EDate		= da.EDate;
			Taishou		= da.Taishou;
			Bumo		= da.Bumo;
			SequenceNumber	= da.CJyun;
			BMax		= da.BMax;
			BRitu		= da.BRitu;
			Note		= da.Note;
			SysNote		= da.SysNote;
			
			InputDate	= LL_DBLib.TodayInputDate();
			InputUser	= AppGlobals.MyUserID;

			if (AutoCommit || AddOrPut)
			{
				Post(true, false, true);
			}
			AddMode		= false;
			return true;
		}

		public TDiviRc All
		{
		   get 
		   {
			return GetAll(this, false);
		  }
		  set 
		   {
				// Always posts after BaInit, so an AutoCommit instance posts twice.
				BaInit(value, false);
				Post(true, false, true);
		   }
		}

		public TDiviRc AllOrg
		{
			get 
			{
				return GetAll(this, true);
			}
		}
	}//DiviEntityクラス
}
