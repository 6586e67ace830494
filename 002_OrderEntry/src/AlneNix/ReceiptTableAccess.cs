/*
 * Maps TReceRc records to and from rows of the table named by AppStartup.ReceTbl, and writes
 * copies to the log table named by AppStartup.LRecTbl. GetAll and SetAll copy between a record and
 * the editor's current row, and SetAll's integer mode decides whether it posts and in which mode.
 * MakeInsertStr builds an insert statement in the shared FStr/VStr fields. Insert runs that
 * statement and may follow it with InsertLogATrn or WriteATrn. InsertLogATrn resolves the write
 * mode and writes log rows, depending on two AppStartup.Network settings.
 */
namespace AlneNix{
	// 実行テーブルのテーブルサブセット
	public class ReceiptTableAccess : DataRowEditor {

		/// <summary>
		/// The constructors follow the same pattern as the cost tables: they set tName to ReceTbl
		/// and apply defaults, optionally with a given SqlBuilder and AutoCommit flag.
		/// </summary>
		public ReceiptTableAccess() {
			tName = AppStartup.ReceTbl;
			SetDefValInTeigi();
		}
		public ReceiptTableAccess(SqlBuilder _DBL) {
			DbControl = _DBL;
			tName = AppStartup.ReceTbl;
			SetDefValInTeigi();
		}
		public ReceiptTableAccess(bool _AutoCommit) : base(_AutoCommit) {
			tName = AppStartup.ReceTbl;
			SetDefValInTeigi();
		}
		public ReceiptTableAccess(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
			DbControl = _DBL;
			tName = AppStartup.ReceTbl;
			SetDefValInTeigi();
		}


		/// <summary>
		/// R実行テーブル へ新規データ挿入
		/// </summary>
		public bool Add(TReceRc rc) {
			// The 1=2 query loads only the column schema so that SetAll has columns to fill.
			if(Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.ReceTbl + " where 1=2"); }	// 非バインド時に対応
			AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TReceData");		// 追加モードになっていません。
			AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));					// データ追加処理は注意して行ってください。
			// Mode 1 both sets AddMode and passes true as Post's first argument.
			return SetAll(rc,1);
		}

		/// <summary>
		/// 仕入一式専用の追加処理。通常の受注と違い追加前に追加モードにしておく必要がない
		/// </summary>
		public bool AddSumi(TReceRc rc) {
			if(Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.ReceTbl + " where 1=2"); }	// 非バインド時に対応
			return SetAll(rc,1);
		}

		/// <summary>
		/// R実行テーブル へ変更用データ挿入
		/// </summary>
		public bool Put(TReceRc rc) {
			// Mode 0 leaves AddMode false, so the row posts only under AutoCommit.
			return SetAll(rc,0);
		}

		/// <summary>
		/// 実行テーブルのインサートを作成して返す
		/// </summary>
		/// <param name="Kubu">"" or 実行区分(U/V/D)</param>
		public string MakeInsertStr(TReceRc rc,string Kubu = "") {
			FStr="";
			VStr="";
			// A non-empty Kubu marks a log-table row: it adds the mode column and today's update
			// date, and switches the target table below.
			if(TextExtensions.isNotNull(Kubu)) {
				FStr += ",MKUBU"	; VStr += "," + DbControl.QuoteValue(Kubu);
				FStr += ",ORGDATE"	; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
			}
			FStr += ",SORDER"	; VStr += "," + DbControl.QuoteValue(rc.SOrder);
			FStr += ",SEDA"		; VStr += "," + rc.SEda			.ToString();
			FStr += ",CODE"		; VStr += "," + DbControl.QuoteValue(rc.Code);
			FStr += ",CCODE"	; VStr += "," + DbControl.QuoteValue(rc.CCode);
			FStr += ",CUST"		; VStr += "," + DbControl.QuoteValue(rc.Cust);
			FStr += ",RSTATUS"	; VStr += "," + rc.RStatus		.ToString();
			FStr += ",SLEVEL"	; VStr += "," + rc.SLevel		.ToString();
			FStr += ",CDATE"	; VStr += "," + DbControl.QuoteValue(rc.CDate);
			FStr += ",HDATE"	; VStr += "," + DbControl.QuoteValue(rc.HDate);
			FStr += ",NDATE"	; VStr += "," + DbControl.QuoteValue(rc.NDate);
			FStr += ",CVOL"		; VStr += "," + rc.CVol			.ToString();
			FStr += ",KVOL"		; VStr += "," + rc.KVol			.ToString();
			FStr += ",OPT"		; VStr += "," + DbControl.QuoteValue(rc.Opt);
			FStr += ",PRICE"	; VStr += "," + rc.Price		.ToString();
			FStr += ",CRATE"	; VStr += "," + rc.CRate		.ToString();
			FStr += ",TAX"		; VStr += "," + rc.Tax			.ToString();
			FStr += ",NOUBA"	; VStr += "," + DbControl.QuoteValue(rc.Nouba);
			FStr += ",KARIVOL"	; VStr += "," + rc.KariVol		.ToString();
			FStr += ",TJITU"	; VStr += "," + rc.TJitu		.ToString();
			FStr += ",TJITUM"	; VStr += "," + rc.TJituM		.ToString();
			FStr += ",HOKAN"	; VStr += "," + DbControl.QuoteValue(rc.Hokan);
			FStr += ",EIGYOU"	; VStr += "," + DbControl.QuoteValue(rc.Eigyou);
			FStr += ",MIHANEI"	; VStr += "," + rc.Mihanei		.ToString();
			FStr += ",DOFUKUSUU"; VStr += "," + rc.DoFukusuu	.ToString();
			FStr += ",DOSEIBAN"	; VStr += "," + rc.DoSeiban		.ToString();
			FStr += ",LINKSLIP"	; VStr += "," + rc.LinkSlip		.ToString();
			FStr += ",SPICKKU"	; VStr += "," + rc.SPickKu		.ToString();
			FStr += ",HVOL"		; VStr += "," + rc.HVol			.ToString();
			FStr += ",PSUMI"	; VStr += "," + DbControl.QuoteValue(rc.PSumi);
			FStr += ",BID"		; VStr += "," + rc.BID			.ToString();
			FStr += ",NOTE"		; VStr += "," + DbControl.QuoteValue(rc.Note);
			FStr += ",SYSNOTE"	; VStr += "," + DbControl.QuoteValue(rc.SysNote);
			// An empty JDate is replaced through GetTodayIfDateIsNull before quoting.
			FStr += ",JDATE"	; VStr += "," + DbControl.QuoteValue(AppStartup.Ui.GetTodayIfDateIsNull(rc.JDate));
			FStr += ",WATRN"	; VStr += "," + rc.WAtrn		.ToString();
			FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
			FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
			// This runs before the leading commas are stripped, and passes true only for log-table
			// statements.
			WriteLogBak(TextExtensions.isNotNull(Kubu),rc);

			// Drops the leading comma from both lists, so ",SORDER,SEDA" becomes "SORDER,SEDA".
			FStr = FStr.Remove(0,1);
			VStr = VStr.Remove(0,1);
			if(TextExtensions.isNotNull(Kubu)) {
				return("insert into " + AppStartup.LRecTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
			} else {
				return("insert into " + tName     + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
			}
		}
		/// <summary>
		/// 実行テーブルのバックアップへデータを挿入
		/// </summary>
		private void WriteLogBak(bool forInsert, TReceRc rc) {
			ReceiptTableAccess b = new ReceiptTableAccess();
			b.GetNoData();
			b.AddRow();
			b.Put(rc);
			if(UserfldList.Count == 0) {
				MakeUserFldList(b);
			}
			UserFldInsertStr(forInsert,b);
		}

		/// <summary>
		/// 実行テーブル(IsLogTbl時はログテーブル)へインサートし、必要なら実行Oデータを書き込む
		/// </summary>
		/// <param name="Kubu">書込みモード</param>
		/// <param name="DoWriteAtrn">実行Oデータを書き込むかどうか</param>
		/// <param name="DoWriteLog">InsertLogATrnで書き込むかどうか</param>
		/// <param name="IsLogTbl">W実行LOGテーブルかどうか</param>
		public bool Insert(TReceRc rc,TDMode Kubu=TDMode.New,bool DoWriteAtrn=true,bool DoWriteLog=false,bool IsLogTbl = false) {

			string s = "";
			// For a log-table write, the mode enum is turned into a string, and that string sends
			// MakeInsertStr to LRecTbl; otherwise s stays empty and the target is tName.
			if(IsLogTbl) { s = MakeDModeStr(Kubu); }
			int i = DbControl.ExeSQLNoCheck(MakeInsertStr(rc,s));

			// err suppresses any follow-up write; both sides of the non-short-circuit & are
			// evaluated.
			if(Kubu != TDMode.err & DoWriteAtrn) {
				// InsertLogATrn is given rc as both old and new record, so its Del and Modi/New
				// branches log the same values.
				if(DoWriteLog) {
					InsertLogATrn(rc,rc,Kubu);
				} else {
					WriteATrn(AppStartup.ReceTbl,Kubu);
				}
			}

			// The result reflects only the main insert: true when at least one row was inserted,
			// whatever the follow-up writes do.
			return(1 <= i);
		}

		/// <summary>
		/// dt(受注)から受注データを抜き出し
		/// </summary>
		public static TReceRc GetAll(DataRowEditor ad, bool Org, bool AActMode = false) {
			TReceRc r = new TReceRc();
			// In AActMode the order number and branch come from PORDER/PEDA instead of
			// SORDER/SEDA.
			if(AActMode) {
               r.SOrder		= ad.GetStr("PORDER"		,Org);
               r.SEda		= ad.GetInt("PEDA"			,Org);
			} else {
               r.SOrder		= ad.GetStr("SORDER"		,Org);
               r.SEda		= ad.GetInt("SEDA"			,Org);
			}
               r.Code		= ad.GetStr("CODE"			,Org);
               r.CCode		= ad.GetStr("CCODE"			,Org);
               r.Cust		= ad.GetStr("CUST"			,Org);
               r.RStatus	= ad.GetInt("RSTATUS"		,Org);
               r.SLevel		= ad.GetInt("SLEVEL"		,Org);
               r.CDate		= ad.GetStr("CDATE"			,Org);
               r.HDate		= ad.GetStr("HDATE"			,Org);
               r.NDate		= ad.GetStr("NDATE"			,Org);
               r.CVol		= ad.GetDcm("CVOL"			,Org);
               r.KVol		= ad.GetDcm("KVOL"			,Org);
               r.Opt		= ad.GetStr("OPT"			,Org);
               r.Price		= ad.GetDcm("PRICE"			,Org);
               r.CRate		= ad.GetDcm("CRATE"			,Org);
               r.Tax		= ad.GetDcm("TAX"			,Org);
               r.Nouba		= ad.GetStr("NOUBA"			,Org);
               r.JDate		= ad.GetStr("JDATE"			,Org);
			   // WATRN is read only if the row has that column; otherwise WAtrn keeps the default
			   // of a new TReceRc.
			   if(ad.FieldExist("WATRN")) {
               	r.WAtrn		= ad.GetInt("WATRN"			,Org);
			   }
			// In AActMode the quantity and status columns are not read and are set to zero or an
			// empty string.
			if(AActMode) {
               r.KariVol	= 0;
               r.TJitu		= 0;
               r.TJituM		= 0;
               r.Mihanei	= 0;
               r.PSumi		= "";
			} else {
               r.KariVol	= ad.GetDcm("KARIVOL"		,Org);
               r.TJitu		= ad.GetDcm("TJITU"			,Org);
               r.TJituM		= ad.GetDcm("TJITUM"		,Org);
               r.Mihanei	= ad.GetInt("MIHANEI"		,Org);
               r.PSumi		= ad.GetStr("PSUMI"			,Org);
			}
               r.Hokan		= ad.GetStr("HOKAN"			,Org);
               r.Eigyou		= ad.GetStr("EIGYOU"		,Org);
               r.DoFukusuu	= ad.GetInt("DOFUKUSUU"		,Org);
               r.DoSeiban	= ad.GetInt("DOSEIBAN"		,Org);
               r.LinkSlip	= ad.GetInt("LINKSLIP"		,Org);
               r.SPickKu	= ad.GetInt("SPICKKU"		,Org);
               r.HVol		= ad.GetDcm("HVOL"			,Org);
               r.BID		= ad.GetInt("BID"			,Org);
               r.Note		= ad.GetStr("NOTE"			,Org);
               r.SysNote	= ad.GetStr("SYSNOTE"		,Org);
               r.InputDate	= ad.GetDcm("INPUTDATE"		,Org);
               r.InputUser	= ad.GetStr("INPUTUSER"		,Org);

			return r;
		}

		public bool SetAll(TReceRc rc,int _AddMode) {
			// Modes 1 and 2 both count as add mode; any other value, such as 0 from Put, does not.
			AddMode = TextExtensions.In(_AddMode , new int[] {1,2});
            SOrder		= rc.SOrder		;
            SlipNumber	= rc.SEda		;
            Code		= rc.Code		;
            CCode		= rc.CCode		;
            Cust		= rc.Cust		;
            RStatus		= rc.RStatus	;
            SLevel		= rc.SLevel		;
            CDate		= rc.CDate		;
            HDate		= rc.HDate		;
            NDate		= rc.NDate		;
            CaseVolume	= rc.CVol		;
            KeyVolume	= rc.KVol		;
            Opt			= rc.Opt		;
            Price		= rc.Price		;
            CRate		= rc.CRate		;
            Tax			= rc.Tax		;
            Nouba		= rc.Nouba		;
            JDate		= rc.JDate		;
            KariVol		= rc.KariVol	;
            ActualQuantity	= rc.TJitu		;
            ActualQuantityM	= rc.TJituM		;
            Hokan		= rc.Hokan		;
            SalesOffice	= rc.Eigyou		;
            Mihanei		= rc.Mihanei	;
            DoMultiplicity	= rc.DoFukusuu	;
            DoSeiban	= rc.DoSeiban	;
            LinkSlip	= rc.LinkSlip	;
            SPickKu		= rc.SPickKu	;
            HVolume		= rc.HVol		;
            PSumi		= rc.PSumi		;
            BuyerId			= rc.BID		;
            Note		= rc.Note		;
            SysNote		= rc.SysNote	;
            WAtrn		= rc.WAtrn		;
            InputDate	= LL_DBLib.TodayInputDate(false);
            InputUser	= AppGlobals.MyUserID	;
			// Post's first argument is true only for mode 1, so mode 2 posts under add mode with
			// false. With mode 0 and AutoCommit off, nothing posts.
			if(AutoCommit || AddMode) { Post(_AddMode == 1,false,true); }
			AddMode = false;
			return true;
		}

		/// <summary>
		/// dt(受注)を全体取り込み
		/// </summary>
		public TReceRc All {
			get { return GetAll(this,false); }
			// The setter uses mode 0 and then always posts explicitly with true.
			set { SetAll(value,0); Post(true,false,true); }
		}
		/// <summary>書込み前の状態を取得</summary>
		public TReceRc AllOrg{ get { return GetAll(this,true); } }

		/// <summary>
		/// 実行O-Wテーブル(ログテーブル、アトリビュート修正用)へインサート
		/// </summary>
		/// <param name="orgrc"		>旧データrc	→ 削除orVerUp時への書込み用</param>
		/// <param name="newrc"		>新データrc	→ 挿入 or 毎日のDel&Insert時への書込み用</param>
		/// <param name="mode"		>書込みモード(err時は自動判定)</param>
		/// <param name="InDelAct"	>receのDel&Insert中は書込みを行わない
		///							</param>
		public bool InsertLogATrn(TReceRc orgrc,TReceRc newrc,TDMode mode=TDMode.err, bool InDelAct = false) {
			bool rtn = true;
			// These log rows are inserted with DoWriteAtrn false, so Insert does not call back
			// into this method. VerUp and err write nothing in this block.
			if(AppStartup.Network.DoLogWriteRece == 1) {
				if(TextExtensions.In( mode , TDMode.Modi , TDMode.New)) {
					rtn = Insert(newrc,mode,false,false,true);
				} else if(TextExtensions.In( mode , TDMode.Del)) {
					rtn = Insert(orgrc,mode,false,false,true);
				}
			}
			// The second block runs independently of the first, so one call can write both a log
			// row and the WriteATrn output.
			if(AppStartup.Network.WriteRece) {
				// When the mode is err, it is inferred. If orgrc has an empty SOrder, the mode is
				// New. If newrc has CVol 0 and KVol 0, the mode is Del. Otherwise, for example
				// CVol 5 and KVol 0, the mode is Modi.
				if(mode == TDMode.err) {
					if(TextExtensions.isNull(orgrc.SOrder)) {
						mode = TDMode.New;
					} else {
						if(newrc.CVol == 0 && newrc.KVol == 0) {
							mode = TDMode.Del;
						} else {
							mode = TDMode.Modi;
						}
					}
				}
				// During a delete-and-insert pass a Modi write is skipped. tName is reset to
				// ReceTbl and only the first block's result is returned.
				if(InDelAct & mode == TDMode.Modi) {
					tName = AppStartup.ReceTbl;
					return rtn;
				}
				// Del and VerUp take their values from the old record tagged with the mode string;
				// other modes take them from the new record with no tag. The returned string is
				// not kept, but the call leaves FStr and VStr set and runs WriteLogBak before
				// WriteATrn.
				if(TextExtensions.In( mode , TDMode.Del , TDMode.VerUp)) {
					MakeInsertStr(orgrc,MakeDModeStr(mode));
				} else {
					MakeInsertStr(newrc);
				}
				WriteATrn(AppStartup.ReceTbl,mode);
			}
			// rtn stays true unless a log insert in the first block inserted no rows; WriteATrn's
			// outcome does not affect it.
			return rtn;
		}

	}

}
