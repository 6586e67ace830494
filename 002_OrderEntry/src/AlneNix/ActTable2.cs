/*
 * Moves TSActRc records in and out of the table named by AppStartup.SActTbl, built on
 * DataRowEditor. SetAll copies a record onto the editor's row properties and GetAll reads one
 * back. MakeInsertStr and Insert do not use the row; they run a literal INSERT, optionally into
 * AppStartup.LSAcTbl with a mode column. InsertLogATrn joins the write paths: it may write a log
 * row through Insert, then records a transaction through WriteATrn keyed by KBAN. MakeInsertStr
 * keeps its lists in the inherited FStr and VStr, so each call rebuilds them from empty.
 */
namespace AlneNix
{
	// 2002/11/05 Added for .NET
	public class ActTable2 : DataRowEditor
	{
		//=== constructor/destructor
		public	ActTable2()
		{
			// Every constructor sets tName before calling SetDefValInTeigi, and the SqlBuilder
			// overloads assign DbControl first, so both are in place when SetDefValInTeigi runs.
			tName = AppStartup.SActTbl;
			SetDefValInTeigi();
		}
		//2002/11/04 Added for .NET
		public	ActTable2(SqlBuilder	_DBL)
		{
			DbControl=_DBL;
			tName = AppStartup.SActTbl;
			SetDefValInTeigi();
		}
		//2002/11/04 Added for .NET		
		public	ActTable2(bool _AutoCommit):base(_AutoCommit)
		{
			tName = AppStartup.SActTbl;
			SetDefValInTeigi();
		}
		//2002/11/04 Added for .NET		
		public	ActTable2(SqlBuilder	_DBL,bool _AutoCommit):base(_AutoCommit)
		{
			DbControl=_DBL;
			tName = AppStartup.SActTbl;
			SetDefValInTeigi();
		}
		//=== public functions

		public bool Add(TSActRc rc)
		{
			// A table with no columns has no schema yet; the where 1=2 query returns no rows but
			// loads the column list, so SetAll has columns to write into.
			if(Table.Columns.Count == 0){	// for AlneNix 2001/05/16
				GetSQL("select * from "+AppStartup.SActTbl+" where 1=2");
			}
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TSActData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetAll(rc, true);
		}
		//=== public functions

		public bool AddSumi(TSActRc rc)
		{
			// Same schema load as in Add, without the messages, before the row is added and
			// posted.
			if(Table.Columns.Count == 0){	// for AlneNix 2001/05/16
				GetSQL("select * from "+AppStartup.SActTbl+" where 1=2");
			}
			return SetAll(rc, true);
		}

		public bool Put(TSActRc rc)
		{
			// Writes onto the current row without add mode; SetAll posts it only when AutoCommit
			// is on.
			return SetAll(rc, false);
		}
		//2012/07/10 ヒモ付けサイン,ヒモ付け削除にてINSERT分ループする問題対処
		public	string	MakeInsertStr(TSActRc rc, string Kubu="")
		{
			// FStr and VStr are fields shared with the rest of the editor, so they are cleared
			// here; every append adds a leading comma that is stripped after the last column.
			FStr="";
			VStr="";
			// A non-empty Kubu marks the log-table form: the mode text goes into MKUBU and today's
			// update date into ORGDATE, ahead of the normal columns.
			if(TextExtensions.isNotNull(Kubu)){
				FStr+=(",MKUBU");
				VStr+=(","+DbControl.QuoteValue(Kubu));
				//2015/09/01 仕入履歴にも日付を記録する
				FStr+=(",ORGDATE");
				VStr+=(",'"+LL_DBLib.TodayKousinDate()+"'");
			}
			FStr+=(",PORDER");
			VStr+=(","+DbControl.QuoteValue(rc.POrder));
			FStr+=(",PEDA");
			// Numeric members are written with ToString() unquoted, while text members go through
			// DbControl.QuoteValue.
			VStr+=(","+rc.PEda.ToString());
			FStr+=(",KBAN");
			VStr+=(","+rc.KBan.ToString());
			FStr+=(",BUN");
			VStr+=(","+rc.Bun.ToString());
			FStr+=(",CODE");
			VStr+=(","+DbControl.QuoteValue(rc.Code));
			FStr+=(",BUMO");
			VStr+=(","+DbControl.QuoteValue(rc.Bumo));
			FStr+=(",VENDOR");
			VStr+=(","+DbControl.QuoteValue(rc.Vendor));
			FStr+=(",WMAN");
			VStr+=(","+DbControl.QuoteValue(rc.WMan));
			FStr+=(",AKUBU");
			VStr+=(","+DbControl.QuoteValue(rc.AKubu));
			FStr+=(",AKUBU2");
			VStr+=(","+DbControl.QuoteValue(rc.AKubu2));
			FStr+=(",JITU");
			VStr+=(","+rc.Jitu.ToString());
			FStr+=(",JITU0");
			VStr+=(","+rc.Jitu0.ToString());
			FStr+=(",IDATE");
			VStr+=(","+DbControl.QuoteValue(rc.IDate));
			FStr+=(",BDATE");
			VStr+=(","+DbControl.QuoteValue(rc.BDate));
			FStr+=(",BTIME");
			VStr+=(","+DbControl.QuoteValue(rc.BTime));
			FStr+=(",FTIME");
			VStr+=(","+DbControl.QuoteValue(rc.FTime));
			FStr+=(",ADTIME");
			VStr+=(","+rc.ADTime.ToString());
			FStr+=(",ATIME");
			VStr+=(","+rc.ATime.ToString());
			FStr+=(",VMTIME");
			VStr+=(","+rc.VMTime.ToString());
			FStr+=(",SETTACT");
			VStr+=(","+rc.SetTAct.ToString());
			FStr+=(",TAX");
			VStr+=(","+rc.Tax.ToString());
			FStr+=(",RATE");
			VStr+=(","+rc.Rate.ToString());
			FStr+=(",CRATE");
			VStr+=(","+rc.CRate.ToString());
			FStr+=(",LOTNAME");
			VStr+=(","+DbControl.QuoteValue(rc.LotName));
			FStr+=(",NOTE");
			VStr+=(","+DbControl.QuoteValue(rc.Note));
			FStr+=(",SYSNOTE");
			VStr+=(","+DbControl.QuoteValue(rc.SysNote));
			FStr+=(",KEIRI");
			VStr+=(","+rc.Keiri.ToString());
			FStr+=(",APRICE");
			VStr+=(","+rc.APrice.ToString());
			FStr+=(",KOUNYUUGAKU");
			VStr+=(","+rc.KounyuuGaku.ToString());
			FStr+=(",WCODE");
			VStr+=(","+DbControl.QuoteValue(rc.WCode));
			FStr+=(",REV");
			VStr+=(","+DbControl.QuoteValue(rc.Rev));
			FStr+=(",VCODE");
			VStr+=(","+DbControl.QuoteValue(rc.VCode));
			FStr+=(",HOKAN");
			VStr+=(","+DbControl.QuoteValue(rc.Hokan));
			FStr+=(",MINASIZAIK");
			VStr+=(","+rc.MinasiZaik.ToString());
			FStr+=(",HVOL");
			VStr+=(","+rc.HVol.ToString());
			FStr+=(",TUVOL");
			VStr+=(","+rc.TUVol.ToString());
			FStr+=(",KARIUVOL");
			VStr+=(","+rc.KariUVol.ToString());
			FStr+=(",HAIKI");
			VStr+=(","+rc.Haiki.ToString());
			FStr+=(",FURYOUVOL");
			VStr+=(","+rc.FuryouVol.ToString());
			FStr+=(",DOSEIBAN");
			VStr+=(","+rc.DoSeiban.ToString());
			FStr+=(",DORIREKIOYA");
			VStr+=(","+rc.DoRirekiOya.ToString());
			FStr+=(",DORIREKIKO");
			VStr+=(","+rc.DoRirekiKo.ToString());
			FStr+=(",GDATE");
			VStr+=(","+DbControl.QuoteValue(rc.GDate));
			FStr+=(",WATRN");
			VStr+=(","+rc.WAtrn.ToString());
			FStr+=(",FDATE");
			VStr+=(","+DbControl.QuoteValue(rc.FDate));
			FStr+=(",PAYORDER");
			VStr+=(","+DbControl.QuoteValue(rc.PayOrder));
			FStr+=(",HIMOKU");
			VStr+=(","+rc.Himoku.ToString());
			FStr+=(",GDDATE");
			VStr+=(","+DbControl.QuoteValue(rc.GDDate));
			FStr+=(",INPUTDATE");
			// INPUTDATE and INPUTUSER come from today's input date and the current user, not from
			// rc.
			VStr+=(",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'");
			FStr+=(",INPUTUSER");
			VStr+=(","+DbControl.QuoteValue(AppGlobals.MyUserID));

			// User-defined columns are handled before the leading commas are removed; the flag
			// passes on whether this is the log-table form.
			AppendUserFieldInsertStr(TextExtensions.isNotNull(Kubu), rc);

			// Drops the first comma, so ",PORDER,PEDA" becomes "PORDER,PEDA", or with a Kubu
			// ",MKUBU,ORGDATE,..." becomes "MKUBU,ORGDATE,...".
			FStr = FStr.Remove(0,1);
			VStr = VStr.Remove(0,1);
			// The same Kubu test picks the target: LSAcTbl when a mode string was given, otherwise
			// this editor's tName.
			if(TextExtensions.isNotNull(Kubu)){
                return "insert into "+AppStartup.LSAcTbl+" ("+FStr+")\r\n"+
				" values \r\n"+
				"("+VStr+")";
			}else{
                return "insert into "+tName+" ("+FStr+")\r\n"+
				" values \r\n"+
				"("+VStr+")";
			}
		}

		//シリアル番号セット
		private void AppendUserFieldInsertStr(bool isLog, TSActRc rc)
		{
			// A separate ActTable2 loads an empty row set, adds one row and takes rc through Put,
			// so the user-field helpers get a filled row without this editor's own row being
			// touched.
			ActTable2 UP = new ActTable2();
			UP.GetNoData();
			UP.AddRow(true);
			UP.Put(rc);

			// The user-field list is built on the first call while UserfldList is empty and reused
			// afterwards.
			if(UserfldList.Count == 0){
				MakeUserFldList(UP);
			}
			UserFldInsertStr(isLog, UP);
		}

		//ロジ出荷完了シリアル番号対応
		public bool Insert(TSActRc rc, TDMode Kubu=TDMode.New, bool DoWriteAtrn=true, bool DoWriteLog=false, bool IsLogTbl=false)
		{
			// Only a log-table insert gets a mode string; with IsLogTbl false MKubu stays empty
			// and MakeInsertStr targets tName.
			string MKubu = "";
			if(IsLogTbl){
				MKubu = MakeDModeStr(Kubu);
			}

			int ret = DbControl.ExeSQLNoCheck(MakeInsertStr(rc, MKubu));
			// No transaction is written for TDMode.err or when DoWriteAtrn is false; InsertLogATrn
			// calls back into Insert with DoWriteAtrn false, which stops the two methods from
			// calling each other again.
			if(Kubu != TDMode.err && DoWriteAtrn){
				if(DoWriteLog){
					InsertLogATrn(rc, rc, Kubu);
				}else{
					WriteATrn(AppStartup.SActTbl, Kubu ,null,false, new System.Collections.Generic.Dictionary<string,string>(){{"KBAN",rc.KBan.ToString()}});
				}
			}

			// Success means the executed statement returned a count of 1 or more.
			return (1 <= ret);
		}

		/// <summary>
		/// Builds a record from the editor's columns, passing Org to every getter; All and AllOrg
		/// call it with false and true.
		/// </summary>
		public static TSActRc GetAll(DataRowEditor ad, bool Org, bool DoExistChk=true)
		{
			TSActRc rc = new TSActRc();
			rc.POrder 	= ad.GetStr("PORDER",Org);
			rc.PEda 	= ad.GetInt("PEDA",Org);
			rc.KBan		= ad.GetInt("KBAN",Org);
			rc.Bun		= ad.GetInt("BUN",Org);
			rc.Code		= ad.GetStr("CODE",Org);
			rc.Bumo		= ad.GetStr("BUMO",Org);
			rc.Vendor	= ad.GetStr("VENDOR",Org);
			rc.WMan		= ad.GetStr("WMAN",Org);
			rc.AKubu	= ad.GetStr("AKUBU",Org);
			rc.AKubu2	= ad.GetStr("AKUBU2",Org);
			rc.Jitu		= ad.GetDcm("JITU",Org);
			rc.Jitu0	= ad.GetDcm("JITU0",Org);
			rc.IDate	= ad.GetStr("IDATE",Org);
			rc.BDate	= ad.GetStr("BDATE",Org);
			rc.BTime	= ad.GetStr("BTIME",Org);
			rc.FDate	= ad.GetStr("FDATE",Org);
			rc.FTime	= ad.GetStr("FTIME",Org);
			rc.ADTime	= ad.GetDcm("ADTIME",Org);
			rc.ATime	= ad.GetDcm("ATIME",Org);
			rc.VMTime	= ad.GetDcm("VMTIME",Org);
			rc.SetTAct	= ad.GetInt("SetTAct",Org);
			rc.Tax		= ad.GetDcm("TAX",Org);
			rc.Rate		= ad.GetDcm("RATE",Org);
			rc.CRate	= ad.GetDcm("CRATE",Org);
			rc.LotName	= ad.GetStr("LOTNAME",Org);
			rc.Note		= ad.GetStr("NOTE",Org);
			rc.SysNote	= ad.GetStr("SYSNOTE",Org);
			// Columns tested with FieldExist may be absent; a missing one leaves the record's
			// default and shows a message only when DoExistChk is true, while WATRN, PAYORDER and
			// HIMOKU are skipped silently.
			if(ad.FieldExist("KEIRI")){	// for AlneNix 2001/05/16
				rc.Keiri = ad.GetInt("KEIRI",Org);
			}else{
				if(DoExistChk){
					AppStartup.Ui.MsgS(" AllData no nakade FieldExist(KEIRI) ga false ni narimasita");
				}
			}
			rc.APrice	= ad.GetDcm("APRICE",Org);
			rc.KounyuuGaku	= ad.GetDcm("KOUNYUUGAKU",Org);
			rc.WCode	= ad.GetStr("WCODE",Org);
			rc.Rev		= ad.GetStr("REV",Org);
			rc.VCode	= ad.GetStr("VCODE",Org);
			rc.Hokan	= ad.GetStr("HOKAN",Org);
			rc.MinasiZaik	= ad.GetDcm("MINASIZAIK",Org);
			rc.HVol		= ad.GetDcm("HVOL",Org);

			if(ad.FieldExist("TUVOL")){	///データーテーブルにその名前のフィールドが存在するか		// for AlneNix 2001/05/16
				rc.TUVol = ad.GetDcm("TUVOL",Org);
			}else{
				if(DoExistChk){
					AppStartup.Ui.MsgS(" AllData no nakade FieldExist(TUVOL) ga false ni narimasita");
				}
			}
			if(ad.FieldExist("KARIUVOL")){	///データーテーブルにその名前のフィールドが存在するか		// for AlneNix 2001/05/16
				rc.KariUVol = ad.GetDcm("KARIUVOL",Org);
			}else{
				if(DoExistChk){
					AppStartup.Ui.MsgS(" AllData no nakade FieldExist(KARIUVOL) ga false ni narimasita");
				}
			}

			rc.Haiki	= ad.GetDcm("HAIKI",Org);
			rc.FuryouVol	= ad.GetDcm("FURYOUVOL",Org);
			if(ad.FieldExist("DOSEIBAN")){	// for AlneNix 2001/05/16
				rc.DoSeiban = ad.GetInt("DOSEIBAN",Org);
			}else{
				if(DoExistChk){
					AppStartup.Ui.MsgS(" AllData no nakade FieldExist(DOSEIBAN) ga false ni narimasita");
				}
			}
			if(ad.FieldExist("DORIREKIOYA")){	// for AlneNix 2001/05/16
				rc.DoRirekiOya = ad.GetInt("DORIREKIOYA",Org);
			}else{
				if(DoExistChk){
					AppStartup.Ui.MsgS(" AllData no nakade FieldExist(DORIREKIOYA) ga false ni narimasita");
				}
			}
			if(ad.FieldExist("DORIREKIKO")){	// for AlneNix 2001/05/16
				rc.DoRirekiKo = ad.GetInt("DORIREKIKO",Org);
			}else{
				if(DoExistChk){
					AppStartup.Ui.MsgS(" AllData no nakade FieldExist(DORIREKIKO) ga false ni narimasita");
				}
			}

			rc.GDate		= ad.GetStr("GDATE",Org);
			if(ad.FieldExist("WATRN")){	// for AlneNix 2001/05/16
				rc.WAtrn = ad.GetInt("WATRN",Org);
			}
			if(ad.FieldExist("PAYORDER")){	// for AlneNix 2001/05/16
				rc.PayOrder = ad.GetStr("PAYORDER",Org);
			}
			if(ad.FieldExist("HIMOKU")){	// for AlneNix 2001/05/16
				rc.Himoku = ad.GetInt("HIMOKU",Org);
			}
			rc.GDDate		= ad.GetStr("GDDATE",Org);
			rc.InputDate	= ad.GetDcm("INPUTDATE",Org);
			rc.InputUser	= ad.GetStr("INPUTUSER",Org);

			return rc;

		}


		//=== private functions
		private bool SetAll(TSActRc rc, bool doAdd)
		{
			// AddMode is on only for the duration of this call and is reset to false before
			// returning true.
			AddMode=doAdd;

			POrder		= rc.POrder		;
			ProcessBranch	= rc.PEda		;
			BatchNumber	= rc.KBan		;
			Portion		= rc.Bun		;
			Code		= rc.Code		;
			Bumo		= rc.Bumo		;
			Vendor		= rc.Vendor		;
			WMan		= rc.WMan		;
			AccountClass	= rc.AKubu		;
			AccountClass2	= rc.AKubu2		;
			UnitPrice	= rc.Jitu		;
			OriginalUnitPrice	= rc.Jitu0		;
			IDate		= rc.IDate		;
			BDate		= rc.BDate		;
			BTime		= rc.BTime		;
			FDate		= rc.FDate		;
			FTime		= rc.FTime		;
			ADTime		= rc.ADTime		;
			ATime		= rc.ATime		;
			VMTime		= rc.VMTime		;
			SetTAct	    = rc.SetTAct	;
			Tax		    = rc.Tax		;
			Rate		= rc.Rate		;
			CRate		= rc.CRate		;
			LotName		= rc.LotName	;
			Note		= rc.Note		;
			SysNote		= rc.SysNote	;
			Keiri	    = rc.Keiri		;
			APrice		= rc.APrice		;
			KounyuuGaku = rc.KounyuuGaku;	
			WCode		= rc.WCode		;
			Revision	= rc.Rev		;
			VCode		= rc.VCode		;
			Hokan		= rc.Hokan		;
			MinasiZaik	= rc.MinasiZaik	;
			HVolume		= rc.HVol		;
			TotalVolume	= rc.TUVol		;
			KariUVol	= rc.KariUVol	;
			Haiki		= rc.Haiki		;
			FuryouVol	= rc.FuryouVol	;
			DoSeiban	= rc.DoSeiban	;
			DoRirekiOya	= rc.DoRirekiOya;	
			DoRirekiKo	= rc.DoRirekiKo	;
			GDate		= rc.GDate		;
			GDDate		= rc.GDDate		;
			WAtrn		= rc.WAtrn		;
			PayOrder	= rc.PayOrder	;
			Himoku	    = rc.Himoku		;
		    //2012/05/22 ロジ出荷完了シリアル番号対応
			InputDate = LL_DBLib.TodayInputDate(false);
			// The input stamp comes from today's date and the current user, replacing whatever the
			// record held.
			InputUser = AppGlobals.MyUserID;

			// Posts when AutoCommit is set or a row is being added; a Put with AutoCommit off
			// leaves the change unposted. The non-short-circuit | gives the same result as ||
			// here.
			if(AutoCommit | doAdd){
				this.Post();
			}
			AddMode=false;
			return true;
		}
		//2002/07/30
		//----------------------------------------------------------------------
		// プロパティ
		//----------------------------------------------------------------------
		public TSActRc All
		{
			get{
				return GetAll(this, false);
			}
			set{
				// The setter posts after SetAll whatever AutoCommit is.
				SetAll(value, false);
				Post();
			}
		}
		public TSActRc AllOrg
		{
			get{
				return GetAll(this, true);
			}
		}
		public TSActRc AllExist
		{
			get{
				// Same as All but with DoExistChk false, so absent optional columns produce no
				// message.
				return GetAll(this, false, false);
			}
		}

		//ロジ出荷完了シリアル番号対応
		public decimal GetHikiZan()
		{
			// Delegates to LL_DBLib with this editor as the source row.
			return LL_DBLib.GetHikiZan(this);
		}
	
		//ロジ出荷完了シリアル番号対応
		public bool InsertLogATrn(TSActRc orgrc, TSActRc newrc, TDMode mode=TDMode.err, bool InDelAct=false)
		{
			bool ret = true;
			// A log row is written only when DoLogWriteSAct is 1 and the mode is one of the four
			// listed; TDMode.err is not among them, so the default mode writes no log row.
			if(AppStartup.Network.DoLogWriteSAct == 1 && TextExtensions.In((object)mode, TDMode.New, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
			{
				// New, Modi and MinusJitu log the new values; Del logs the original record.
				if(TextExtensions.In((object)mode, TDMode.Modi, TDMode.New, TDMode.MinusJitu)){
					ret = Insert(newrc, mode, false, false, true);
				}else if(TextExtensions.In((object)mode, TDMode.Del)){
					ret = Insert(orgrc, mode, false, false, true);
				}
			}

			if(AppStartup.Network.WriteSAct)
			{
				// With no mode given it is inferred: an empty original POrder means New, else new
				// Jitu and Jitu0 both 0 means Del, so Jitu 0 and Jitu0 0 gives Del while Jitu 0
				// and Jitu0 5 gives Modi.
				if(mode == TDMode.err){
					if(TextExtensions.isNull(orgrc.POrder)){
						mode = TDMode.New;
					}else if(newrc.Jitu == 0 && newrc.Jitu0 == 0){
						mode = TDMode.Del;
					}else{
						mode = TDMode.Modi;
					}
				}
				//同じローカル変数で処理してるので救済処理　ロジ出荷品削除時に一時的に追設
				if(InDelAct && mode == TDMode.Modi){
					// During a delete with a Modi mode, tName is reset to the main table and no
					// transaction is written.
					tName = AppStartup.SActTbl;
					return ret;
				}

				// Del and VerUp build from the original record with a mode string, every other
				// mode from the new record; WriteATrn is keyed by that record's KBAN.
				if(TextExtensions.In((object)mode, TDMode.Del, TDMode.VerUp)){
					MakeInsertStr(orgrc, MakeDModeStr(mode));
					WriteATrn(AppStartup.SActTbl, mode ,null,false, new System.Collections.Generic.Dictionary<string, string>(){{"KBAN",orgrc.KBan.ToString()}});
				}else{
					MakeInsertStr(newrc, "");
					WriteATrn(AppStartup.SActTbl, mode ,null,false, new System.Collections.Generic.Dictionary<string, string>(){{"KBAN",newrc.KBan.ToString()}});
				}
			}
			return ret;
		}
	}
}
