/*
 * Maps rows of the table named by AppStartup.BunkTbl to TBunkRc records through the DataRowEditor
 * base. BaInit copies a record into the current row and posts it, while Insert builds a literal
 * insert statement with InsertStr and runs it on DbControl. A mode other than TDMode.err makes
 * Insert call InsertLogATrn, which calls Insert again with IsLogTbl set, so the record can go to
 * the log table AppStartup.LBnkTbl. GetAll reads a row back into a record, from current or
 * original values depending on Org.
 */
using System.Windows.Forms;

namespace AlneNix
{
	public class BunkEntity : DataRowEditor
	{
		public BunkEntity()
		{
			tName	= AppStartup.BunkTbl;

			SetDefValInTeigi();
		}

		public BunkEntity(SqlBuilder _DBL)
		{
			DbControl	= _DBL;
			tName	= AppStartup.BunkTbl;

			SetDefValInTeigi();
		}

		public BunkEntity(bool _AutoCommit) : base(_AutoCommit)
		{
			tName	= AppStartup.BunkTbl;

			SetDefValInTeigi();
		}

		public BunkEntity(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl	= _DBL;
			tName	= AppStartup.BunkTbl;

			SetDefValInTeigi();
		}

		public bool Add(TBunkRc rc)
		{
			// An empty column set is filled by the where 1=2 query, which matches no row and so
			// loads only the table's column layout.
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.BunkTbl + " where 1=2");

			// Add passes messages 31790 and 31791 to ExitEmg and MsgS before copying the record.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TBunkData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));

			return  BaInit(rc, true);
		}

		/// <summary>
		/// '事前に行データの行作成が済んでいる時
		/// 誤りチェックとか一切なしのお飾りAdd
		/// </summary>
		/// <param name="rc">TBunkRc型の変数</param>
		public bool AddSumi(TBunkRc rc)
		{
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.BunkTbl + " where 1=2");

			return BaInit(rc, true);
		}

		public bool Put(TBunkRc rc)
		{
			bool ReturnValue = BaInit(rc, false);
			return  ReturnValue;
		}

		public string InsertStr(TBunkRc rc, string Kubu, string tName)
		{
			// FStr and VStr are shared instance fields, reset on each call. Each column and value
			// is prefixed with a comma and the first comma is cut further down, which keeps both
			// lists aligned. Text goes through QuoteValue, while numbers are written unquoted with
			// ToString.
			FStr	= "";
			VStr	= "";

			FStr	+= ",CODE";		VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr	+= ",BKUBU";	VStr += "," + rc.BKubu.ToString();
			FStr	+= ",SDATE";	VStr += "," + DbControl.QuoteValue(rc.SDate);
			FStr	+= ",EDATE";	VStr += "," + DbControl.QuoteValue(rc.EDate);
			FStr	+= ",TAISHOU";	VStr += "," + rc.Taishou.ToString();
			FStr	+= ",VENDOR";	VStr += "," + DbControl.QuoteValue(rc.Vendor);
			FStr	+= ",CJYUN";	VStr += "," + rc.CJyun.ToString();
			FStr	+= ",LOTS";		VStr += "," + rc.LotS.ToString();
			FStr	+= ",BMAX";		VStr += "," + rc.BMax.ToString();
			FStr	+= ",BRITU";	VStr += "," + rc.BRitu.ToString();
			FStr	+= ",NOTE";		VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr	+= ",SYSNOTE";	VStr += "," + DbControl.QuoteValue(rc.SysNote);

			FStr	+= ",INPUTDATE";	VStr	+= ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr	+= ",INPUTUSER";	VStr	+= "," + DbControl.QuoteValue(AppGlobals.MyUserID);

			// User fields are added while both lists still have their leading comma; MKUBU and
			// ORGDATE are appended only after the trim.
			BaUserFldIns(TextExtensions.isNotNull(Kubu), rc);

			FStr	= FStr.Remove(0, 1);
			VStr	= VStr.Remove(0, 1);
			// A non-empty Kubu marks a log row, which is written to AppStartup.LBnkTbl; otherwise
			// the statement targets this.tName.
			if (TextExtensions.isNotNull(Kubu))
			{
				FStr	+= ",MKUBU";	VStr += ",'" + Kubu + "'";
				FStr	+= ",ORGDATE";	VStr	+= ",'" + LL_DBLib.TodayKousinDate() + "'";

				return "insert into " + AppStartup.LBnkTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
			else
			{
				return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
		}

		void BaUserFldIns(bool Logadd, TBunkRc trc)
		{
			// The user-field helpers read from a fresh, empty entity with one new row filled from
			// trc via Put. UserfldList is built only while it is empty and is then reused.
			BunkEntity aBankB = new BunkEntity();
			aBankB.GetNoData();
			aBankB.AddRow();
			aBankB.Put(trc);

			if (UserfldList.Count == 0) MakeUserFldList(aBankB);

			UserFldInsertStr(Logadd, aBankB);
		}

		/// <summary>
		/// レコードを挿入する。
		/// AppStartup.Network.DoLogWriteBunk == 1 の場合は、ログテーブルにも書き込む
		/// </summary>
		/// <param name="rc">TBunkRc型の変数</param>
		/// <param name="Kubu">MKUBU = "M"(変更) "N"(新規)</param>
		/// <param name="DoWriteLog">ログテーブルに挿入データをログするかどうか </param>
		public bool Insert(TBunkRc rc, TDMode Kubu=TDMode.err, bool DoWriteLog=true, bool IsLogTbl=false)
		{
			string ModeStr = "";
			// Only log writes get a mode string, so an ordinary insert leaves ModeStr empty and
			// targets this.tName.
			if (IsLogTbl) ModeStr = MakeDModeStr(Kubu);

			int RCnt = DbControl.ExeSQLNoCheck(InsertStr(rc, ModeStr, tName));

			// The result of the log write does not affect the return value. Because it passes
			// DoWriteLog as false, the nested Insert does not log a second time.
			if ((Kubu != TDMode.err) && DoWriteLog) InsertLogATrn(rc, rc, Kubu);
			return 1<=RCnt;
		}


		/// <summary>
		/// レコードをログテーブルに挿入する。
		/// AppStartup.Network.DoLogWriteBunk == 1 の場合は、ログテーブルに書き込む
		/// </summary>
		/// <param name="orgrc">TBunkRc型の変数</param>
		/// <param name="newrc">TBunkRc型の変数</param>
		/// <param name="mode">MKUBU = "M"(変更) "N"(新規)</param>
		public bool InsertLogATrn(TBunkRc orgrc, TBunkRc newrc, TDMode mode=TDMode.err, bool InDelAct=false)
		{
			bool LogRet = true;

			// When logging is off, or the mode is not Modi, New or Del, nothing is written and
			// true is returned. Del logs orgrc; Modi and New log newrc.
			if (AppStartup.Network.DoLogWriteBunk == 1)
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

		public static TBunkRc GetAll(DataRowEditor ad, bool Org)
		{
			TBunkRc rc = new TBunkRc();

			// Org is passed to every getter: All passes false and AllOrg passes true.
			rc.Code			= ad.GetStr("CODE",		Org);
			rc.BKubu		= ad.GetInt("BKUBU",	Org);
			rc.SDate		= ad.GetStr("SDATE",	Org);
			rc.EDate		= ad.GetStr("EDATE",	Org);
			rc.Taishou		= ad.GetDcm("TAISHOU",	Org);
			rc.Vendor		= ad.GetStr("VENDOR",	Org);
			rc.CJyun		= ad.GetInt("CJYUN",	Org);
			rc.LotS			= ad.GetDcm("LOTS",		Org);
			rc.BMax			= ad.GetDcm("BMAX",		Org);
			rc.BRitu		= ad.GetDcm("BRITU",	Org);
			rc.Note			= ad.GetStr("NOTE",		Org);
			rc.SysNote		= ad.GetStr("SYSNOTE",	Org);
			rc.InputDate	= ad.GetDcm("INPUTDATE",Org);
			rc.InputUser	= ad.GetStr("INPUTUSER",Org);

			return rc;
		}

		bool BaInit(TBunkRc da, bool AddOrPut)
		{
			AddMode		= AddOrPut;

			Code		= da.Code;
			SegmentCode	= da.BKubu;
			SDate		= da.SDate;
			EDate		= da.EDate;
			Taishou		= da.Taishou;
			Vendor		= da.Vendor;
			SequenceNumber	= da.CJyun;
			LotS		= da.LotS;
			BMax		= da.BMax;
			BRitu		= da.BRitu;
			Note		= da.Note;
			SysNote		= da.SysNote;
			
			InputDate	= LL_DBLib.TodayInputDate();
			InputUser	= AppGlobals.MyUserID;

			// Adds always post, while updates post only when AutoCommit is set. AddMode is reset
			// afterwards so later writes are not treated as adds. The method returns true either
			// way.
			if (AutoCommit || AddOrPut)
			{
				Post(true, false, true);
			}
			AddMode		= false;
			return true;
		}

		public TBunkRc All
		{
		   get 
		   {
			return GetAll(this, false);
		  }
		  set 
		   {
				// Post follows BaInit unconditionally, so on an AutoCommit instance it runs twice.
				BaInit(value, false);
				Post(true, false, true);
		   }
		}

		public TBunkRc AllOrg
		{
			get 
			{
				return GetAll(this, true);
			}
		}

	}//BunkEntityクラス
}
