/*
 * Maps rows of AppStartup.ZaikTbl to InventoryRecord values through the DataRowEditor base. SetAll
 * copies a record into the current row, choosing add or update by an integer mode, and posts it
 * when adding or when AutoCommit is set. Add, AddSumi, Put and the All setter all go through
 * SetAll. Insert runs an insert statement built by InsertStr on DbControl; for a mode other than
 * TDMode.err it then calls InsertLogATrn, which re-enters Insert with IsLogTbl set so the row can
 * go to AppStartup.LZaiTbl. GetAll reads a row back into a record, using current or original
 * values depending on Org.
 */
using System.Windows.Forms;

namespace AlneNix
{
	public class StockEntity : DataRowEditor
	{
		/// <summary>
		/// Each constructor assigns tName before calling SetDefValInTeigi. The overloads with a
		/// SqlBuilder set DbControl first, and the bool overloads pass AutoCommit to the base.
		/// </summary>
		public StockEntity()
		{
			tName	= AppStartup.ZaikTbl;

			SetDefValInTeigi();
		}

		public StockEntity(SqlBuilder _DBL)
		{
			DbControl		= _DBL;
			tName	= AppStartup.ZaikTbl;

			SetDefValInTeigi();
		}

		public StockEntity(bool _AutoCommit) : base(_AutoCommit)
		{
			tName	= AppStartup.ZaikTbl;

			SetDefValInTeigi();
		}

		public StockEntity(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
		{
			DbControl		= _DBL;
			tName	= AppStartup.ZaikTbl;

			SetDefValInTeigi();
		}

		public bool Add(InventoryRecord rc)
		{
			// The where 1=2 query returns no rows and is used only to load the column layout when
			// the table has none.
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.ZaikTbl + " where 1=2");

			// Add passes messages 31790 and 31791 to ExitEmg and MsgS before calling SetAll.
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TZaikData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));

			// Mode 1 is a plain add: AddMode becomes true and Post receives true as its first
			// argument.
			return  SetAll(rc, 1);
		}

		/// <summary>
		/// '事前に行データの行作成が済んでいる時
		/// 誤りチェックとか一切なしのお飾りAdd
		/// </summary>
		/// <param name="rc">InventoryRecord型の変数</param>
		public bool AddSumi(InventoryRecord rc)
		{
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.ZaikTbl + " where 1=2");

			return SetAll(rc, 1);
		}

		public bool Put(InventoryRecord rc)
		{
			// Mode 0 is update: SetAll posts only if AutoCommit is set, and otherwise the values
			// wait in the row.
			bool ReturnValue = SetAll(rc, 0);
			return  ReturnValue;
		}

		public string InsertStr(InventoryRecord rc, string Kubu, string tName)
		{
			// FStr and VStr are shared instance fields rebuilt on each call. Every pair gets a
			// leading comma, trimmed once below, so column and value positions match.
			FStr	= "";
			VStr	= "";
			
			// Text columns, including the date strings, go through DbControl.QuoteValue; numeric
			// ones are appended with ToString and no quotes.
			FStr	+= ",CODE";			VStr += ","	+ DbControl.QuoteValue(rc.Code);
			FStr	+= ",REV";			VStr += ","	+ DbControl.QuoteValue(rc.Rev);
			FStr	+= ",JYOGAI";		VStr += ","	+ rc.Jyogai.ToString();
			FStr	+= ",HOKAN";		VStr+= ","	+ DbControl.QuoteValue(rc.Hokan);
			FStr	+= ",ZAIK";			VStr+= "," + rc.Zaik.ToString();
			FStr	+= ",ZAIKK";		VStr+= "," + rc.ZaikK.ToString();
			FStr	+= ",ZAIKM";		VStr+= "," + rc.ZaikM.ToString();
			FStr	+= ",MINASIZAIK";	VStr+= "," + rc.MinasiZaik.ToString();
			FStr	+= ",TMIN";			VStr+= "," + rc.TMIn.ToString();
			FStr	+= ",TMOUT";		VStr+= "," + rc.TMOut.ToString();
			FStr	+= ",TMOIN";		VStr+= "," + rc.TMOIn.ToString();
			FStr	+= ",TMOOUT";		VStr+= "," + rc.TMOOut.ToString(); 
			FStr	+= ",TMHIKI";		VStr+= "," + rc.TMHiki.ToString();
			FStr	+= ",TMOHIKI";		VStr+= "," + rc.TMOHiki.ToString();
			FStr	+= ",TMKIGENOUT";	VStr+= "," + rc.TMKigenOut.ToString();
			FStr	+= ",CHAKUSHUZAIK";	VStr+= "," + rc.ChakushuZaik.ToString();
			FStr	+= ",SIKAZAIK";		VStr+= "," + rc.SikaZaik.ToString();
			FStr	+= ",TANAZEN";		VStr+= "," + rc.TanaZen.ToString();
			FStr	+= ",ZAIKTANA";		VStr+= "," + rc.ZaikTana.ToString();
			FStr	+= ",SOUSUUIN";		VStr+= "," + rc.SousuuIn.ToString();
			FStr	+= ",SOUSUUOUT";	VStr+= "," + rc.SousuuOut.ToString();
			FStr	+= ",ASUMPRICE";	VStr+= "," + rc.ASumPrice.ToString();
			FStr	+= ",ATUMIPRICE";	VStr+= "," + rc.ATumiPrice.ToString();
			FStr	+= ",TEIKASACT";	VStr+= "," + rc.TeikaSAct.ToString();
			FStr	+= ",TEIKATANK";	VStr+= "," + rc.TeikaTank.ToString();
			FStr	+= ",TEIKAJIKA";	VStr+= "," + rc.TeikaJika.ToString();
			FStr	+= ",TEIKABAIK";	VStr+= "," + rc.TeikaBaik.ToString();
			FStr	+= ",TEIKARACT";	VStr+= "," + rc.TeikaRAct.ToString();
			FStr	+= ",TEIKA";		VStr+= "," + rc.Teika.ToString();
			FStr	+= ",TEIKAFROM";	VStr+= "," + DbControl.QuoteValue(rc.TeikaFrom);
			FStr	+= ",TEIKATUMI";	VStr+= "," + rc.TeikaTumi.ToString();
			FStr	+= ",SOUKINGAKU";	VStr+= "," + rc.SouKingaku.ToString();
			FStr	+= ",SOUTUMIKINGAKU";	VStr+= "," + rc.SouTumiKingaku.ToString();
			FStr	+= ",SOUOUTKINGAKU";	VStr+= "," + rc.SouOutKinGaku.ToString();
			FStr	+= ",SAIGO";		VStr+= "," + DbControl.QuoteValue(rc.Saigo);
			FStr	+= ",GENKA";		VStr+= "," + DbControl.QuoteValue(rc.Genka);
			FStr	+= ",FINALINDATE";	VStr += "," + DbControl.QuoteValue(rc.FinalInDate);
			FStr	+= ",FINALOUTDATE";	VStr += "," + DbControl.QuoteValue(rc.FinalOutDate);
			FStr	+= ",TANASDATE";	VStr += "," + DbControl.QuoteValue(rc.TanaSDate);
			FStr	+= ",ZENTANADATE";	VStr += "," + DbControl.QuoteValue(rc.ZenTanaDate);
			FStr	+= ",NOTE";			VStr+= "," + DbControl.QuoteValue(rc.Note);
			FStr	+= ",SYSNOTE";		VStr+= "," + DbControl.QuoteValue(rc.SysNote);

			// INPUTDATE and INPUTUSER always take today's input date and the current user, not the
			// record's values. The date is quoted by hand.
			FStr	+= ",INPUTDATE";	VStr	+= ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
			FStr	+= ",INPUTUSER";	VStr	+= "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			
			FStr	= FStr.Remove(0, 1);
			VStr	= VStr.Remove(0, 1);

			// For log rows, MKUBU holds Kubu in single quotes and ORGDATE holds the update date.
			// Both are appended after the trim and ahead of the user fields.
			if (TextExtensions.isNotNull(Kubu))
			{
				FStr	+= ",MKUBU";	VStr += ",'" + Kubu + "'";
				FStr	+= ",ORGDATE";	VStr	+= ",'" + LL_DBLib.TodayKousinDate() + "'";
			}

			BaUserFldIns(TextExtensions.isNotNull(Kubu), rc);

			// Example: an empty Kubu targets this.tName, while a non-empty Kubu from a log write
			// targets AppStartup.LZaiTbl.
			if (TextExtensions.isNotNull(Kubu))
			{
				return "insert into " + AppStartup.LZaiTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
			else
			{
				return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
			}
		}

		void BaUserFldIns(bool Logadd, InventoryRecord trc)
		{
			// The user-field helpers work on a separate, empty StockEntity holding one new row
			// filled from trc via Put. UserfldList is built from it only while the list is empty,
			// so later inserts on this instance reuse it.
			StockEntity aZaik = new StockEntity();
			aZaik.GetNoData();
			aZaik.AddRow();
			aZaik.Put(trc);

			if (UserfldList.Count == 0) MakeUserFldList(aZaik);

			UserFldInsertStr(Logadd, aZaik);
		}

		/// <summary>
		/// 在庫情報を挿入する。
		/// AppStartup.Network.DoLogWriteZaik == 1 の場合は、ログテーブルにも書き込む
		/// </summary>
		/// <param name="rc">InventoryRecord型の変数</param>
		/// <param name="Kubu">MKUBU = "M"(変更) "N"(新規)</param>
		/// <param name="DoWriteLog">ログテーブルに挿入データをログするかどうか </param>
		public bool Insert(InventoryRecord rc, TDMode Kubu=TDMode.err, bool DoWriteLog=true, bool IsLogTbl=false)
		{
			string ModeStr = "";
			// ModeStr is filled only for log-table writes. An ordinary insert leaves it empty, so
			// InsertStr targets this.tName.
			if (IsLogTbl) ModeStr = MakeDModeStr(Kubu);

			int RCnt = DbControl.ExeSQLNoCheck(InsertStr(rc, ModeStr, tName));

			// After the main insert, any mode except TDMode.err hands the record to InsertLogATrn.
			// Example: Insert(rc, TDMode.Modi) with DoLogWriteZaik set to 1 runs Insert(rc, Modi,
			// false, true). DoWriteLog false stops further logging, and that result is not part of
			// the value returned here.
			if ((Kubu != TDMode.err) && DoWriteLog) InsertLogATrn(rc, rc, Kubu);
			// True when at least one row was affected.
			return 1<=RCnt;
		}


		/// <summary>
		/// 在庫情報をログテーブルに挿入する。
		/// AppStartup.Network.DoLogWriteZaik == 1 の場合は、ログテーブルに書き込む
		/// </summary>
		/// <param name="orgrc">InventoryRecord型の変数</param>
		/// <param name="newrc">InventoryRecord型の変数</param>
		/// <param name="mode">MKUBU = "M"(変更) "N"(新規)</param>
		public bool InsertLogATrn(InventoryRecord orgrc, InventoryRecord newrc, TDMode mode=TDMode.err, bool InDelAct=false)
		{
			bool LogRet = true;

			// Nothing is written, and true is returned, when DoLogWriteZaik is not 1 or the mode
			// is not Modi, New or Del. Del logs orgrc; Modi and New log newrc.
			if (AppStartup.Network.DoLogWriteZaik == 1)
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

		public static InventoryRecord GetAll(DataRowEditor ad, bool Org)
		{
			InventoryRecord rc = new InventoryRecord();

			// Org is passed to every getter: All passes false and AllOrg passes true. Numeric
			// columns are read with GetDcm, except JYOGAI, which uses GetInt.
			rc.Code			= ad.GetStr("CODE",		Org);
			rc.Rev			= ad.GetStr("REV",		Org);
			rc.Jyogai		= ad.GetInt("JYOGAI",	Org);
			rc.Hokan		= ad.GetStr("HOKAN",	Org);
			rc.Zaik			= ad.GetDcm("ZAIK",		Org);
			rc.ZaikK		= ad.GetDcm("ZAIKK",	Org);
			rc.ZaikM		= ad.GetDcm("ZAIKM",	Org);
			rc.MinasiZaik	= ad.GetDcm("MINASIZAIK", Org);
			rc.TMIn			= ad.GetDcm("TMIN",		Org);
			rc.TMOut		= ad.GetDcm("TMOUT",	Org);
			rc.TMOIn		= ad.GetDcm("TMOIN",	Org);
			rc.TMOOut		= ad.GetDcm("TMOOUT",	Org);
			rc.TMHiki		= ad.GetDcm("TMHIKI",	Org);
			rc.TMOHiki		= ad.GetDcm("TMOHIKI",	Org);
			rc.TMKigenOut	= ad.GetDcm("TMKIGENOUT",Org);
			rc.ChakushuZaik	= ad.GetDcm("CHAKUSHUZAIK",Org);
			rc.SikaZaik		= ad.GetDcm("SIKAZAIK",	Org);
			rc.TanaZen		= ad.GetDcm("TANAZEN",	Org);
			rc.ZaikTana		= ad.GetDcm("ZAIKTANA",	Org);
			rc.SousuuIn		= ad.GetDcm("SOUSUUIN",	Org);
			rc.SousuuOut	= ad.GetDcm("SOUSUUOUT",Org);
			rc.ASumPrice	= ad.GetDcm("ASUMPRICE",Org);
			rc.ATumiPrice	= ad.GetDcm("ATUMIPRICE",Org);
			rc.TeikaSAct	= ad.GetDcm("TEIKASACT",Org);
			rc.TeikaTank	= ad.GetDcm("TEIKATANK",Org);
			rc.TeikaJika	= ad.GetDcm("TEIKAJIKA",Org);
			rc.TeikaBaik	= ad.GetDcm("TEIKABAIK",Org);
			rc.TeikaRAct	= ad.GetDcm("TEIKARACT",Org);
			rc.Teika		= ad.GetDcm("TEIKA",	Org);
			rc.TeikaFrom	= ad.GetStr("TEIKAFROM",Org);
			rc.TeikaTumi	= ad.GetDcm("TEIKATUMI",Org);
			rc.SouKingaku	= ad.GetDcm("SOUKINGAKU",Org);
			rc.SouTumiKingaku= ad.GetDcm("SOUTUMIKINGAKU",Org);
			rc.SouOutKinGaku= ad.GetDcm("SOUOUTKINGAKU",Org);
			rc.Saigo		= ad.GetStr("SAIGO",	Org);
			rc.Genka		= ad.GetStr("GENKA",	Org);
			rc.FinalInDate	= ad.GetStr("FINALINDATE",Org);
			rc.FinalOutDate	= ad.GetStr("FINALOUTDATE",Org);
			rc.TanaSDate	= ad.GetStr("TANASDATE",Org);
			rc.ZenTanaDate	= ad.GetStr("ZENTANADATE",Org);
			rc.Note			= ad.GetStr("NOTE",		Org);
			rc.SysNote		= ad.GetStr("SYSNOTE",	Org);
			rc.InputDate	= ad.GetDcm("INPUTDATE",Org);
			rc.InputUser	= ad.GetStr("INPUTUSER",Org);

			return rc;
		}

		/// <summary>
		/// _AddMode 1 追加モード
		/// 　　　　 2 Org,Newを変更したモード
		/// 　　　　 0 更新モード
		/// </summary>
		public bool SetAll(InventoryRecord rc, int _AddMode)
		{
			// Modes 1 and 2 both set AddMode; 0 or any other value means update.
			AddMode		= TextExtensions.In(_AddMode, 1, 2);

			// Record fields are copied to row properties whose names can differ from the record's,
			// for example Rev into Revision and Zaik into StockQuantity2.
			Code		= rc.Code;
			Revision	= rc.Rev;
			ExclusionFlag	= rc.Jyogai;
			Hokan		= rc.Hokan;
			StockQuantity2	= rc.Zaik;
			StockStartQuantity	= rc.ZaikK;
			StockEndQuantity	= rc.ZaikM;
			MinasiZaik	= rc.MinasiZaik;
			TimeIn		= rc.TMIn;
			TMOut		= rc.TMOut;
			TimeOfficeIn	= rc.TMOIn;
			TMOOut		= rc.TMOOut;
			TimeDeduction	= rc.TMHiki;
			TMOHiki		= rc.TMOHiki;
			TMKigenOut	= rc.TMKigenOut;
			ChakushuZaik= rc.ChakushuZaik;
			SikaZaik	= rc.SikaZaik;
			TanaZen		= rc.TanaZen;
			ZaikTana	= rc.ZaikTana;
			SousuuIn	= rc.SousuuIn;
			SousuuOut	= rc.SousuuOut;
			ASumPrice	= rc.ASumPrice;
			ATumiPrice	= rc.ATumiPrice;
			TeikaSAct	= rc.TeikaSAct;
			TeikaTank	= rc.TeikaTank;
			ListPriceSpot	= rc.TeikaJika;
			TeikaBaik	= rc.TeikaBaik;
			TeikaRAct	= rc.TeikaRAct;
			Teika		= rc.Teika;
			TeikaFrom	= rc.TeikaFrom;
			TeikaTumi	= rc.TeikaTumi;
			SouKingaku	= rc.SouKingaku;
			SouTumiKingaku	= rc.SouTumiKingaku;
			SouOutKinGaku	= rc.SouOutKinGaku;
			Saigo		= rc.Saigo;
			Genka		= rc.Genka;
			FinalInDate	= rc.FinalInDate;
			FinalOutDate= rc.FinalOutDate;
			TanaSDate	= rc.TanaSDate;
			ZenTanaDate	= rc.ZenTanaDate;
			Note		= rc.Note;
			SysNote		= rc.SysNote;
			
			// The record's InputDate and InputUser are replaced by today's input date and the
			// current user.
			InputDate	= LL_DBLib.TodayInputDate();
			InputUser	= AppGlobals.MyUserID;

			// Trace: mode 1 posts with first argument true, and mode 2 posts with false. Mode 0
			// posts with false only when AutoCommit is set. AddMode is reset afterwards, and true
			// is returned in every case.
			if (AutoCommit || AddMode)
			{
				Post(_AddMode == 1, false, true);
			}
			AddMode		= false;
			return true;
		}

		public InventoryRecord All
		{
		   get 
		   {
			return GetAll(this, false);
		  }
		  set 
		   {
				// The setter posts after SetAll in every case, so an AutoCommit instance posts
				// twice, the second time with first argument true.
				SetAll(value, 0);
				Post(true, false, true);
		   }
		}

		public InventoryRecord AllOrg
		{
			get 
			{
				return GetAll(this, true);
			}
		}
	}//StockEntityクラス
}
