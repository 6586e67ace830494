/*
 * Moves TDenpRc records in and out of the table named by AppStartup.DenpTbl, built on
 * DataRowEditor. SetAll copies a record onto the current row's properties and GetAll reads one
 * back with an Org flag passed to every getter. Insert skips the row and runs a literal INSERT
 * through DbControl. Both write paths fill a missing UserID from the current user and stamp the
 * input date and user.
 */
namespace AlneNix
{
	// 2002/08/31 Added for .NET
	public class DenpyoTable : DataRowEditor
	{
		//=== constructor/destructor
		public	DenpyoTable()
		{
			// Every constructor sets tName to DenpTbl before SetDefValInTeigi; the SqlBuilder
			// overloads set DbControl first.
			tName = AppStartup.DenpTbl;
			SetDefValInTeigi();
		}
		//2002/11/04 Added for .NET
		public	DenpyoTable(SqlBuilder	_DBL)
		{
			DbControl=_DBL;
			tName = AppStartup.DenpTbl;
			SetDefValInTeigi();
		}
		//2002/11/04 Added for .NET		
		public	DenpyoTable(bool _AutoCommit):base(_AutoCommit)
		{
			tName = AppStartup.DenpTbl;
			SetDefValInTeigi();
		}
		//2002/11/04 Added for .NET		
		public	DenpyoTable(SqlBuilder	_DBL,bool _AutoCommit):base(_AutoCommit)
		{
			DbControl=_DBL;
			tName = AppStartup.DenpTbl;
			SetDefValInTeigi();
		}
		//== public functions
		public bool Add(TDenpRc rc)
		{
			// An empty column collection means no schema is loaded; the where 1=2 query returns no
			// rows but fills the columns for SetAll.
			if(Table.Columns.Count == 0){	// for AlneNix 2001/05/16
				GetSQL("select * from "+AppStartup.DenpTbl+" where 1=2");
			}
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TDenpData");
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
			return SetAll(rc, true);
		}
		//=== public functions
		public bool AddSumi(TDenpRc rc)
		{
			// Same schema load as Add, without the messages, then the row is added and posted.
			if(Table.Columns.Count == 0){	// for AlneNix 2001/05/16
				GetSQL("select * from "+AppStartup.DenpTbl+" where 1=2");
			}
			return SetAll(rc, true);
		}

		public bool Put(TDenpRc rc)
		{
			// Updates the current row; SetAll posts only when AutoCommit is on.
			return SetAll(rc, false);
		}

		/// <summary>
		/// Builds and runs an INSERT from rc without the editor's row, so AddMode and Post play no
		/// part; it succeeds when the executed statement returns 1 or more.
		/// </summary>
		public bool Insert(TDenpRc rc)
		{
			// FStr and VStr are inherited fields and are reset here; every column is appended with
			// a leading comma.
			FStr="";
			VStr="";
			FStr+=(",DID");
			// Numbers go in through ToString() unquoted, text through DbControl.QuoteValue.
			VStr+=(","+rc.DID.ToString());
			FStr+=(",BUMO");
			VStr+=(","+DbControl.QuoteValue(rc.Bumo));
			FStr+=(",VENDOR");
			VStr+=(","+DbControl.QuoteValue(rc.Vendor));
			FStr+=(",DESNAME");
			VStr+=(","+DbControl.QuoteValue(rc.DesName));
			FStr+=(",CODE");
			VStr+=(","+DbControl.QuoteValue(rc.Code));
			FStr+=(",PORDER");
			VStr+=(","+DbControl.QuoteValue(rc.POrder));
			FStr+=(",PEDA");
			VStr+=(","+rc.PEda.ToString());
			FStr+=(",KBAN");
			VStr+=(","+rc.KBan.ToString());
			FStr+=(",KVOL");
			VStr+=(","+rc.KVol.ToString());
			FStr+=(",NDATE");
			VStr+=(","+DbControl.QuoteValue(rc.NDate));
			FStr+=(",EMA");
			VStr+=(","+rc.Ema.ToString());
			FStr+=(",OPT");
			VStr+=(","+DbControl.QuoteValue(rc.Opt));
			FStr+=(",SEIBAN");
			VStr+=(","+DbControl.QuoteValue(rc.Seiban));
			FStr+=(",BEDA");
			VStr+=(","+rc.BEda.ToString());
			FStr+=(",HVOL");
			VStr+=(","+rc.HVol.ToString());
			FStr+=(",DTIME");
			VStr+=(","+rc.DTime.ToString());
			FStr+=(",STIME");
			VStr+=(","+rc.STime.ToString());
			FStr+=(",RATE");
			VStr+=(","+rc.Rate.ToString());
			FStr+=(",CRATE");
			VStr+=(","+rc.CRate.ToString());
			FStr+=(",VCODE");
			VStr+=(","+DbControl.QuoteValue(rc.VCode));
			FStr+=(",TID");
			VStr+=(","+rc.TID.ToString());
			FStr+=(",PRICE");
			VStr+=(","+rc.Price.ToString());
			FStr+=(",TAX");
			VStr+=(","+rc.Tax.ToString());
			FStr+=(",HOKAN");
			VStr+=(","+DbControl.QuoteValue(rc.Hokan));
			FStr+=(",JCODE");
			VStr+=(","+DbControl.QuoteValue(rc.JCode));
			FStr+=(",WCODE");
			VStr+=(","+DbControl.QuoteValue(rc.WCode));
			FStr+=(",NEXTBUMO");
			VStr+=(","+DbControl.QuoteValue(rc.NextBumo));
			FStr+=(",CVOL");
			VStr+=(","+rc.CVol.ToString());
			FStr+=(",REV");
			VStr+=(","+DbControl.QuoteValue(rc.Rev));
			FStr+=(",DOFUKUSUU");
			VStr+=(","+rc.DoFukusuu.ToString());
			FStr+=(",DOSEIBAN");
			VStr+=(","+rc.DoSeiban.ToString());
			FStr+=(",DORIREKIOYA");
			VStr+=(","+rc.DoRirekiOya.ToString());
			FStr+=(",DORIREKIKO");
			VStr+=(","+rc.DoRirekiKo.ToString());
			FStr+=(",PICKKU");
			VStr+=(","+rc.PickKu.ToString());
			FStr+=(",CJYUN");
			VStr+=(","+rc.CJyun.ToString());
			FStr+=(",HAND");
			VStr+=(","+rc.Hand.ToString());
			FStr+=(",KOUTHIKI");
			VStr+=(","+rc.KoutHiki.ToString());
			FStr+=(",NOTE");
			VStr+=(","+DbControl.QuoteValue(rc.Note));
			FStr+=(",SYSNOTE");	// 2004/01/23
			VStr+=(","+DbControl.QuoteValue(rc.SysNote));	
			FStr+=(",PDATE");
			VStr+=(","+DbControl.QuoteValue(rc.PDate));
			FStr+=(",YDATE");
			VStr+=(","+DbControl.QuoteValue(rc.YDate));
			FStr+=(",PSUMI");
			VStr+=(","+DbControl.QuoteValue(rc.PSumi));
			FStr+=(",GSUMI");
			VStr+=(","+DbControl.QuoteValue(rc.GSumi));
			FStr+=(",APPROVEKEY");
			VStr+=(","+DbControl.QuoteValue(rc.ApproveKey));
			FStr+=(",APPROVER");
			VStr+=(","+DbControl.QuoteValue(rc.Approver));
			FStr+=(",APPROVEDATE");
			VStr+=(","+DbControl.QuoteValue(rc.ApproveDate));
			FStr+=(",HIMOKU");
			VStr+=(","+rc.Himoku.ToString());
			// An empty UserID is replaced on rc with the current user before it is written.
			if(TextExtensions.isNull(rc.UserID)){
				rc.UserID = AppGlobals.MyUserID;
			}
			FStr+=(",USERID");
			VStr+=(","+DbControl.QuoteValue(rc.UserID));
			// INPUTDATE and INPUTUSER come from today's input date and the current user, not from
			// rc.
			FStr+=(",INPUTDATE");
			VStr+=(",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'");
			FStr+=(",INPUTUSER");
			VStr+=(","+DbControl.QuoteValue(AppGlobals.MyUserID));

//=============================================================
//'クエリ文の先頭","を取る
			FStr = FStr.Remove(0,1);
			// Strips the leading comma from the values as is done for the fields, so ",12,5"
			// becomes "12,5".
			VStr = VStr.Remove(0,1);
//=============================================================
			return (1 <= DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n"+
				" values \r\n"+
				"("+VStr+")"));

		}

		//=== static functions
		public static TDenpRc GetAll(DataRowEditor ad, bool Org)
		{
			// Every column is read directly with the same Org flag; there is no FieldExist check
			// here.
			TDenpRc rc = new TDenpRc();
			rc.DID 			= ad.GetInt("DID",Org);
			rc.Bumo 		= ad.GetStr("BUMO",Org);
			rc.Vendor 		= ad.GetStr("VENDOR",Org);
			rc.DesName 		= ad.GetStr("DESNAME",Org);
			rc.Code 		= ad.GetStr("CODE",Org);
			rc.POrder 		= ad.GetStr("PORDER",Org);
			rc.PEda 		= ad.GetInt("PEDA",Org);
			rc.KBan 		= ad.GetInt("KBAN",Org);
			rc.KVol 		= ad.GetDcm("KVOL",Org);
			rc.NDate 		= ad.GetStr("NDATE",Org);
			rc.Ema 			= ad.GetInt("EMA",Org);
			rc.Opt 			= ad.GetStr("OPT",Org);
			rc.Seiban 		= ad.GetStr("SEIBAN",Org);
			rc.BEda 		= ad.GetInt("BEDA",Org);
			rc.HVol 		= ad.GetDcm("HVOL",Org);
			rc.DTime 		= ad.GetDcm("DTIME",Org);
			rc.STime 		= ad.GetDcm("STIME",Org);
			rc.Rate 		= ad.GetDcm("RATE",Org);
			rc.CRate 		= ad.GetDcm("CRATE",Org);
			rc.VCode 		= ad.GetStr("VCODE",Org);
			rc.TID 			= ad.GetInt("TID",Org);
			rc.Price 		= ad.GetDcm("PRICE",Org);
			rc.Tax	 		= ad.GetDcm("TAX",Org);
			rc.Hokan	 	= ad.GetStr("HOKAN",Org);
			rc.JCode	 	= ad.GetStr("JCODE",Org);
			rc.WCode	 	= ad.GetStr("WCODE",Org);
			rc.NextBumo	 	= ad.GetStr("NEXTBUMO",Org);
			rc.CVol	 		= ad.GetDcm("CVOL",Org);
			rc.Rev	 		= ad.GetStr("REV",Org);
			rc.DoFukusuu 	= ad.GetInt("DOFUKUSUU",Org);
			rc.DoSeiban 	= ad.GetInt("DOSEIBAN",Org);
			rc.DoRirekiOya 	= ad.GetInt("DORIREKIOYA",Org);
			rc.DoRirekiKo 	= ad.GetInt("DORIREKIKO",Org);
			rc.PickKu 		= ad.GetInt("PICKKU",Org);
			rc.CJyun	 	= ad.GetInt("CJYUN",Org);
			rc.Hand	 		= ad.GetInt("HAND",Org);
			rc.KoutHiki	 	= ad.GetInt("KOUTHIKI",Org);
			rc.Note	 		= ad.GetStr("NOTE",Org);
			rc.SysNote 		= ad.GetStr("SYSNOTE",Org);	//2004/01/07 
			rc.PDate 		= ad.GetStr("PDATE",Org);
			rc.YDate 		= ad.GetStr("YDATE",Org);
			rc.PSumi 		= ad.GetStr("PSUMI",Org);
			rc.GSumi 		= ad.GetStr("GSUMI",Org);
			rc.ApproveKey 	= ad.GetStr("APPROVEKEY",Org);
			rc.Approver 	= ad.GetStr("APPROVER",Org);
			rc.ApproveDate 	= ad.GetStr("APPROVEDATE",Org);
			rc.Himoku 		= ad.GetInt("HIMOKU",Org);
			rc.UserID 		= ad.GetStr("USERID",Org);
			rc.InputDate	= ad.GetDcm("INPUTDATE",Org);
			rc.InputUser	= ad.GetStr("INPUTUSER",Org);
			return rc;
		}
		//=== private functions
		//2002/08/03
		private bool SetAll(TDenpRc rc, bool doAdd)
		{
			// AddMode holds only for this call and is cleared before returning true.
			AddMode=doAdd;	

			DetailId		= rc.DID			;
			Bumo			= rc.Bumo			;
			Vendor			= rc.Vendor			;
			DesName			= rc.DesName		;
			Code			= rc.Code			;
			POrder			= rc.POrder			;
			ProcessBranch	= rc.PEda			;
			BatchNumber		= rc.KBan			;
			KeyVolume		= rc.KVol			;
			NDate			= rc.NDate			;
			MovingAverage	= rc.Ema			;
			Opt				= rc.Opt			;
			Seiban			= rc.Seiban			;
			BEda			= rc.BEda			;
			HVolume			= rc.HVol			;
			DTime			= rc.DTime			;
			STime			= rc.STime			;
			Rate			= rc.Rate			;
			CRate			= rc.CRate			;
			VCode			= rc.VCode			;
			TradeId			= rc.TID			;
			Price			= rc.Price			;
			Tax				= rc.Tax			;
			Hokan			= rc.Hokan			;
			JCode			= rc.JCode			;
			WCode			= rc.WCode			;
			NextBumo		= rc.NextBumo		;
			CaseVolume		= rc.CVol			;
			Revision		= rc.Rev			;
			DoMultiplicity	= rc.DoFukusuu		;
			DoSeiban		= rc.DoSeiban		;
			DoRirekiOya		= rc.DoRirekiOya	;
			DoRirekiKo		= rc.DoRirekiKo		;
			PickKu			= rc.PickKu			;
			SequenceNumber	= rc.CJyun			;
			Hand			= rc.Hand			;
			KoutHiki		= rc.KoutHiki		;
			Note			= rc.Note			;
			SysNote			= rc.SysNote		;
			PDate			= rc.PDate			;
			YDate			= rc.YDate			;
			PSumi			= rc.PSumi			;
			GSumi			= rc.GSumi			;
			ApproveKey		= rc.ApproveKey		;
			Approver		= rc.Approver		;
			ApproveDate		= rc.ApproveDate	;
			Himoku			= rc.Himoku			;

			// A missing UserID falls back to the current user and is written back into rc as well
			// as the row.
			if(TextExtensions.isNull(rc.UserID)) rc.UserID = AppGlobals.MyUserID;
			UserID			= rc.UserID;

		    //2012/05/22 ロジ出荷完了シリアル番号対応
			InputDate = LL_DBLib.TodayInputDate(false);
			// The input stamp uses today's date and the current user, replacing the record's own
			// values.
			InputUser = AppGlobals.MyUserID;

			// Posts when AutoCommit is set or a row is being added; otherwise the change stays
			// unposted on the row.
			if(AutoCommit | doAdd){
				this.Post();
			}
			//---------------------------------------
			AddMode=false;
			return true;
		}
		//2002/08/03
		//----------------------------------------------------------------------
		// プロパティ
		//----------------------------------------------------------------------
		public TDenpRc All
		{
			get{
				return GetAll(this, false);
			}
			set{
				// The setter posts explicitly after SetAll, regardless of AutoCommit.
				SetAll(value, false);
				this.Post();
			}
		}
		public TDenpRc AllOrg
		{
			get{
				return GetAll(this, true);
			}
		}
		/// <summary>
		/// Write-only counterpart of All that leaves posting to SetAll, which posts only under
		/// AutoCommit.
		/// </summary>
		public TDenpRc All_SetOnly
		{
			set{
				SetAll(value, false);
			}
		}

	}
}
