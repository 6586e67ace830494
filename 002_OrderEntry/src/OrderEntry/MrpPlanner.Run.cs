/*
 * Runs one full planning pass with a static re-entry guard. It copies options into static fields
 * of MrpPlanner and AppGlobals, prunes old journal rows, fills missing stock rows and rewrites
 * HOKAN on Seik rows. It then clears plans and change groups and repeats a cycle of CalcRecover,
 * memory read, MainLoop and Seik write-back. MainLoop hands back Gyaku, which decides whether the
 * cycle clears Seik and reruns, finishes, asks the user and stops, or exits. The catch rolls back
 * all four named transactions together, and the finally releases the set-production arrays, the
 * FMRP licence flag and the guard. SeibanTenkaiFromSeik feeds HLEVEL=6 Seiban rows one by one into
 * a lazily created AllocationManager.
 */
using System;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
	public partial class MrpPlanner
	{
		/// <summary>
		/// FMRPFixLevel and StopItem are passed on unchanged to MainLoop, and ddOkureoMinai goes to
		/// CalcRecover. dDoSeikClear adds a SeikClear before the first pass. FromETeik only changes
		/// the text of the start log line. Gyaku reports MainLoop's result: 0 on a normal finish
		/// (99 is folded into 0), and 1 or 4 when the run stopped after the dialog.
		/// </summary>
		public void DoFMRP(int FMRPFixLevel, TItemMemoryRc StopItem, out int Gyaku, bool dDoSeikClear = false, bool FromETeik = false, bool ddOkureoMinai = true)
		{
			// An out parameter must be assigned before any return, and the early returns at the
			// guard, the licence check and DoingCancel come before MainLoop sets it.
			Gyaku = 0;
			string source;
			if (FromETeik)
			{
				source = "FromETeik";
			}
			else
			{
				source = "FromPSeik";
			}
			AppStartup.Log.Write(1, "Start DoFMRP " + source, true);
			// This return sits before the try, so the finally does not run and the flag stays set
			// for the call that is still running. Only the finally at the end clears it.
			if (MrpPlanner.isInitialized)
			{
				AppStartup.Log.Write(1, MessageTranslator.TransMsg(39142), true);
				return;
			}
			MrpPlanner.isInitialized = true;
			AppStartup.Counter.Count();
			bool found;
			string plantCond;
			string message;
			// isDoingOther is only called when a plant is selected, and it runs outside the try,
			// so the catch does not undo it.
			if (!TextExtensions.isNull(this.Options.PlantID))
			{
				this.Calendar.isDoingOther(AppGlobals.DoingType.dtFMRP);
			}
			try
			{
				// This return and the DoingCancel return still run the finally. NowFMRP is still
				// false here, so FreeOption is skipped, but isInitialized is reset so a later call
				// can start.
				if (!LicenseManager.ClientManager.CheckFMRP())
				{
					return;
				}
				LicenseManager.ClientManager.NowFMRP = true;
				this.database.SetNoLockCheck();
				if (this.Calendar.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtFMRP, false, false))
				{
					return;
				}
				// KigenHanei can only stay true when the Rireki option is on. DoSetSeisan gets the
				// same AND treatment with SetSeisan further down.
				this.Options.KigenHanei = (this.Options.KigenHanei && AppStartup.Opt.Rireki);
				MrpPlanner.ttDoMaxLPrn = this.Options.DoMaxLPrn;
				MrpPlanner.ttCaleCnt = this.Options.CaleCnt;
				MrpPlanner.ttFixFusokuPlan = this.Options.FixFusokuPlan;
				// FixKigen is normalised with SetDateFormat before it is turned into a calendar
				// index. With no FixKigen the index is -1.
				if (TextExtensions.isNotNull(this.Options.FixKigen))
				{
					this.Options.FixKigen = this.Calendar.SetDateFormat(this.Options.FixKigen);
					AppGlobals.FixKigenKikan = this.Calendar.CaleFindNr(this.Options.FixKigen, 0, out found);
				}
				else
				{
					AppGlobals.FixKigenKikan = -1;
				}
				MrpPlanner.ttFixNewData = this.Options.FixNewData;
				MrpPlanner.ttDoSearchOya = this.Options.DoSearchOya;
				MrpPlanner.ttWriteLogByEachBumo = this.Options.WriteLogByEachBumo;
				// The fragment starts with a space and matches rows of the chosen plant or of
				// plant "ALL". Without a plant it is empty, so it adds nothing when appended.
				if (TextExtensions.isNotNull(this.Options.PlantID))
				{
					MrpPlanner.PlantStr = " (PLANTID=" + this.database.QuoteValue(this.Options.PlantID) + " or PLANTID=" + this.database.QuoteValue("ALL") + ")";
				}
				else
				{
					MrpPlanner.PlantStr = "";
				}
				AppStartup.Counter.Count();
				MrpPlanner.EasyMRP = this.Options.EasyMRP;
				MrpPlanner.OptSetSeisan = AppStartup.Opt.SetSeisan;
				this.Options.DoSetSeisan = (this.Options.DoSetSeisan && AppStartup.Opt.SetSeisan);
				// These arrays exist only in this case. Each has nnSetSeisanMaxCount entries, so a
				// count of 5 gives five TSeikRc(0) in each record array and three decimal arrays
				// of length 5. The finally nulls them again whenever DoSetSeisan is set.
				if (!MrpPlanner.EasyMRP && this.Options.DoSetSeisan)
				{
					MrpPlanner.nnSetSeisanMaxCount = this.Options.SetSeisanMaxCount;
					MrpPlanner.nnSetSeisanKikan = this.Options.SetSeisanKikan;
					MrpPlanner.nnDoSetKikanMatome = this.Options.DoSetKikanMatome;
					MrpPlanner.SetGrpSeikRc = new TSeikRc[MrpPlanner.nnSetSeisanMaxCount];
					MrpPlanner.OrgSetGrpSeikRc = new TSeikRc[MrpPlanner.nnSetSeisanMaxCount];
					for (int i = 0; i < MrpPlanner.nnSetSeisanMaxCount; i++)
					{
						MrpPlanner.SetGrpSeikRc[i] = new TSeikRc(0);
						MrpPlanner.OrgSetGrpSeikRc[i] = new TSeikRc(0);
					}
					MrpPlanner.SetGrpRatioAry = new decimal[MrpPlanner.nnSetSeisanMaxCount];
					MrpPlanner.SetGrpLotSAry = new decimal[MrpPlanner.nnSetSeisanMaxCount];
					MrpPlanner.SetGrpLotKikan = new decimal[MrpPlanner.nnSetSeisanMaxCount];
				}
				MrpPlanner.OptHeijyun = AppStartup.Opt.Heijyun;
				MrpPlanner.OptMultiLocation = AppStartup.Opt.MultiLocation;
				MrpPlanner.OptRireki = AppStartup.Opt.Rireki;
				MrpPlanner.ttDoAllZeroCheck = this.Options.DoAllZeroCheck;
				MrpPlanner.ttDoFlatByLotSize = this.Options.DoFlatByLotSize;
				MrpPlanner.ttDoDivideIntoLotSize = this.Options.DoDivideIntoLotSize;
				MrpPlanner.ttWriteZaikMin = this.Options.WriteZaikMin;
				MrpPlanner.ttCheckOnlySTZaik0 = this.Options.CheckOnlySTZaik0;
				MrpPlanner.ttWriteKensuu = this.Options.WriteKensuu;
				MrpPlanner.ttDoFlatPar = this.Options.DoFlatPar;
				MrpPlanner.WeekCount = this.Options.Par_WeekSuu;
				MrpPlanner.ttStartYoubi = this.Options.Par_StartYoubi;
				MrpPlanner.ttWeekSaki = this.Options.Par_WeekSaki;
				MrpPlanner.ttMaxitemSuu = this.Options.Par_MaxItemSuu;
				MrpPlanner.ttDispCode = this.Options.DispCode;
				MrpPlanner.ttNoFlatFixed = this.Options.NoFlatFixed;
				MrpPlanner.ttFlatMaedumeAll = this.Options.FlatMaedumeAll;
				MrpPlanner.ttNoSeachDoKanri = this.Options.NoSeachDoKanri;
				MrpPlanner.ttSusumiKuriageFixed = this.Options.SusumiKuriageFixed;
				MrpPlanner.ttDoNNBHenkan = this.Options.DoNNBHenkan;
				AppGlobals.OutPutJournal = false;
				MrpPlanner.ttDoSaiLotMatome = this.Options.DoSaiLotMatome;
				// IsBusy and JournalBuffer are reset here so each run starts without state left
				// over from the previous one.
				this.IsBusy = false;
				this.JournalBuffer.Clear();
				if (this.Options.WriteJrnlToEditor)
				{
					this.DateUtil.FormCreate(JournalView.ViewType, null, AppStartup.FileLib.fcXJrnlVw, false);
				}
				MrpPlanner.MinasiZaikGosa = AppGlobals.MinasiGosa[this.Options.PeriodVol];
				AppStartup.Log.Write(1, MessageTranslator.TransMsg(29978), true);
				if (AppStartup.Network.DevelopMode)
				{
					AppStartup.Log.Write(1, "DevelopMode=true", true);
				}
				// Lets the window process pending messages so the log and counter are redrawn
				// before the long database phase.
				Application.DoEvents();
				AppStartup.Counter.Count();
				AppStartup.Counter.CMsg("Initializing...");
				// The run number is the highest JRNL PROCNUM plus one. With a highest value of 120
				// and MaxJrnlCount 30, fMRPCount becomes 121 and rows with PROCNUM up to 91 are
				// deleted, which keeps runs 92 to 120.
				AppGlobals.fMRPCount = this.database.GetInt("select Max(PROCNUM) from " + AppStartup.JrnlTbl + " where KUBU=" + this.database.QuoteValue("JRNL")) + 1;
				int oldestProcNum = AppGlobals.fMRPCount - this.Options.MaxJrnlCount;
				this.database.ExeSQL("delete from " + AppStartup.JrnlTbl + " where KUBU=" + this.database.QuoteValue("JRNL") + " and PROCNUM<=" + oldestProcNum.ToString());
				AppGlobals.JrnlKonkai = -1;
				if (AppStartup.Network.DebugMode)
				{
					// DebugMode takes precedence over ttWriteZaikMin. Neither update stamps an
					// input date.
					this.database.ExeSQLNoInputDate("Update " + AppStartup.ItemTbl + " Set TEMPZAIKMIN=999999999999999");
				}
				else if (MrpPlanner.ttWriteZaikMin)
				{
					this.database.ExeSQLNoInputDate("Update " + AppStartup.ItemTbl + " Set TEMPZAIKMIN=ZAIKMIN");
				}
				// Without the Heijyun option, flattening is switched off whatever the options say.
				// Every later DoFlat check sees false.
				if (!AppStartup.Opt.Heijyun)
				{
					this.Options.DoFlat = false;
				}
				// Level is set to the count of receipts dated today or later with KVOL above 0,
				// and only when the Jyuchuu option is on.
				if (AppStartup.Opt.Jyuchuu)
				{
					this.Level = AppStartup.LedgerDb.GetInt("Select Count(*) from " + AppStartup.ReceTbl + " where HDATE>=" + AppStartup.LedgerDb.QuoteValue(AppGlobals.Today19S) + " and KVOL>0");
				}
				if (this.Options.DoCalcStock)
				{
					AppStartup.Counter.CMsg(MessageTranslator.TransMsg(2152));
				}
				// This runs only when ZaikTbl has no used records. If the user agrees, the left
				// join with the z.CODE null test inserts one row per item CODE and HOKAN that has
				// no stock row, skipping NOKANRI 9. GENKA is the head's MAINBUMO when DOFUKUSUU is
				// 0, 1 or 2, otherwise the item's BUMO. Declining calls CancelProc.
				if (this.database.UsedRecs(AppStartup.ZaikTbl) == 0)
				{
					if (this.Calendar.MsgDlg(MessageTranslator.TransMsg(9791) + "\r\n" + MessageTranslator.TransMsg(13696) + "\r\n" + MessageTranslator.TransMsg(16761), null))
					{
						int inserted = 0;
						inserted = this.database.ExeSQL_for_InsertWithUserSql(string.Concat(new string[]
						{
							"Insert Into ",
							AppStartup.ZaikTbl,
							"(CODE,HOKAN,GENKA",
							this.database.DateUserStr(false),
							") Select i.CODE,i.HOKAN,(case when h.DOFUKUSUU in(0,1,2) then h.MAINBUMO else i.BUMO end) as GENKA",
							this.database.DateUserVal(false),
							" from ",
							AppStartup.ItemTbl,
							" i left join ",
							AppStartup.HeadTbl,
							" h on i.CODE=h.CODE left join ",
							AppStartup.ZaikTbl,
							" z on i.CODE=z.CODE and i.HOKAN=z.HOKAN where ",
							this.database.IsNull("z.CODE", false),
							"and ",
							AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9"),
							" Group by i.CODE,i.BUMO,i.HOKAN,h.CODE,h.MAINBUMO,h.DOFUKUSUU"
						}), true);
						AppStartup.Log.Write(1, inserted.ToString() + MessageTranslator.TransMsg(13697), true);
					}
					else
					{
						AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
					}
				}
				// MrpForm.Instance is created on first use and then reused to build Seik rows for
				// set production.
				if (AppStartup.Opt.SetSeisan && this.Options.DoSetSeisan && this.Options.AddSetSeisanItemSeikeiGyou)
				{
					if (MrpForm.Instance == null)
					{
						MrpForm.Instance = new MrpForm();
					}
					MrpForm.Instance.MakeSeikAll(true, null);
				}
				// TodayPoint is today's calendar index. FlatLastPoint is Small of CalcFlat +
				// TodayPoint - 1 and Maxb, so TodayPoint 10 with CalcFlat 30 gives 39 unless Maxb
				// is lower. The found flag from the CaleFindStartNr call is checked after both
				// values are set.
				MrpPlanner.TodayPoint = this.Calendar.CaleFindStartNr(AppGlobals.Today19S, 2, out found);
				MrpPlanner.FlatLastPoint = this.Calendar.Small(this.Options.CalcFlat + MrpPlanner.TodayPoint - 1, AppGlobals.Maxb);
				if (!found)
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(29979) + "\r\n" + MessageTranslator.TransMsg(29980) + AppGlobals.Today19S);
				}
				Gyaku = 0;
				MrpPlanner.__Continue = true;
				AppGlobals.OutPutJournal = false;
				AppGlobals.OutPutHeader = false;
				// All planning happens only when HikiTochuuAri(0) is false. Otherwise the method
				// goes straight to the finally.
				if (!this.PvMemory.HikiTochuuAri(0))
				{
					this.Calendar.DoingSet(AppGlobals.DoingType.dtFMRP, false);
					// The order of these updates matters. HOKAN is first blanked for DOFUKUSUU 3,
					// 4 and 5. For 4 and 5 it is then copied from the item matching CODE, BUMO and
					// NEXTBUMO. For 3 it is copied from the item matching CODE and BUMO.
					this.database.BeginTrans(MessageTranslator.TransMsg(44027), true);
					this.database.LockWithAllHead("DOFUKUSUU in (3,4,5) and Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE)", true, "", false);
					this.database.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=" + this.database.QuoteValue("") + this.database.SetInputDate(false) + " where CODE in (Select CODE from " + AppStartup.HeadTbl + " where DOFUKUSUU in (3,4,5))");
					this.database.ExeSQL(string.Concat(new string[]
					{
						"update ",
						AppStartup.SeikTbl,
						" set HOKAN=(Select i.HOKAN from ",
						AppStartup.ItemTbl,
						" i where ",
						AppStartup.SeikTbl,
						".CODE=i.CODE and ",
						AppStartup.SeikTbl,
						".BUMO=i.BUMO and ",
						AppStartup.SeikTbl,
						".NEXTBUMO=i.NEXTBUMO)",
						this.database.SetInputDate(false),
						" where CODE in (Select CODE from ",
						AppStartup.HeadTbl,
						" where DOFUKUSUU in (4,5))"
					}));
					// A scalar subquery with no matching item yields NULL. This step fills those
					// DOFUKUSUU 4 and 5 rows with NEXTBUMO instead.
					this.database.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=NEXTBUMO" + this.database.SetInputDate(false) + " where " + this.database.IsNull("HOKAN", false) + " and CODE in (Select CODE from " + AppStartup.HeadTbl + " where DOFUKUSUU in (4,5))");
					this.database.ExeSQL(string.Concat(new string[]
					{
						"update ",
						AppStartup.SeikTbl,
						" set HOKAN=(Select i.HOKAN from ",
						AppStartup.ItemTbl,
						" i where ",
						AppStartup.SeikTbl,
						".CODE=i.CODE and ",
						AppStartup.SeikTbl,
						".BUMO=i.BUMO)",
						this.database.SetInputDate(false),
						" where CODE in (Select CODE from ",
						AppStartup.HeadTbl,
						" where DOFUKUSUU=3)"
					}));
					this.database.EndTrans(MessageTranslator.TransMsg(44027));
					// AllOyaWrittenCode and CodeSQL start empty on every run.
					MrpPlanner.AllOyaWrittenCode = "";
					MrpPlanner.CodeSQL = "";
					this.RapTime.Lap(MessageTranslator.TransMsg(2573));
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(2575), true);
					// A failed SeikClear records the error state and exits. The cancel test that
					// follows recurs throughout: on Canceled or a false __Continue it clears
					// __Continue, resets the doing state and calls CancelProc.
					if (dDoSeikClear)
					{
						AppStartup.Counter.CMsg("Seik Clear");
						if (!this.SeikClear(false, true))
						{
							this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29981), false);
							AppStartup.Err.Exit(MessageTranslator.TransMsg(2576));
						}
						if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
						{
							MrpPlanner.__Continue = false;
							this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
							AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
						}
						this.RapTime.Lap("SeikClear");
					}
					else
					{
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(19560), true);
					}
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(2552), true);
					Application.DoEvents();
					AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(2552), false);
					// If OyakSetAllWithCheck fails, the error state is set and the method returns,
					// and the finally still cleans up.
					if (!this.PvMemory.OyakSetAllWithCheck())
					{
						this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29982), false);
						return;
					}
					else
					{
						AppStartup.Counter.Start("Preparing Calculation", 0, "", true);
						this.RapTime.Lap(MessageTranslator.TransMsg(2552));
						// TimeTbl is truncated only when flattening is on and ttDoFlatPar is off.
						// The same pair of conditions guards the truncate before a rerun.
						if (this.Options.DoFlat && !MrpPlanner.ttDoFlatPar)
						{
							AppStartup.Log.Write(1, MessageTranslator.TransMsg(10791), true);
							this.database.Ddl.Table.Truncate(AppStartup.TimeTbl);
							this.RapTime.Lap(MessageTranslator.TransMsg(10792));
						}
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(29983), true);
						PlanItem.DeleteAllPlan(false);
						// Customers qualify when DELNAIJIKIKAN is not -999 and they have receipts
						// with TJITU=0, RSTATUS above 0 and up to NaijiStatus, and MIHANEI=0. Each
						// customer gets its own transaction, and a failure rolls back only that
						// customer before rethrowing to the outer catch.
						if (AppStartup.Opt.Jyuchuu)
						{
							CustomerTable customers = new CustomerTable();
							if (customers.GetSQL("Select distinct c.CUST,c.CNAME,c.DELNAIJIKIKAN from " + AppStartup.CustTbl + " c," + AppStartup.ReceTbl + " r  where " + this.database.NotEqOrNull("c.DELNAIJIKIKAN", "-999") + " and c.CUST=r.CUST and r.TJITU=0 and (r.RSTATUS>0 and r.RSTATUS<=" + this.database.QuoteValue(this.Options.NaijiStatus.ToString()) + ") and r.MIHANEI=0", false, default(bool?)))
							{
								AppStartup.Counter.CMsg("Delete Naiji Data");
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(16014), true);
								do
								{
									AppStartup.Counter.CMsg2(customers.Cust + " " + customers.CName, false);
									try
									{
										this.database.BeginTrans(MessageTranslator.TransMsg(32756), true);
										this.PvMemory.DelNaiji(customers.DelNaijiKikan, "CUST=" + this.database.QuoteValue(customers.Cust), "", true);
										this.database.EndTrans(MessageTranslator.TransMsg(32756));
									}
									catch (Exception ex)
									{
										this.database.RBTransErr(MessageTranslator.TransMsg(32756), ex);
										throw;
									}
								}
								while (customers.Next());
							}
							// With NoUseRece set, receipt data comes from ReceTableName through
							// WriteReceOther, starting at TodayPoint.
							if (this.Options.NoUseRece)
							{
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(15107), true);
								AppStartup.Counter.CMsg("Read " + this.Options.ReceTableName);
								this.PvMemory.WriteReceOther(MrpPlanner.TodayPoint);
							}
						}
						// Inside one transaction, heads referenced by open change rows (FIXED<9)
						// through CODE or NEWCODE are locked. CDATE and FIXED are reset on change
						// rows that have a group. Parts in OLDGRP get EDATE 999999991, and parts
						// in NEWGRP get SDATE and EDATE 999999991.
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(37730), true);
						this.database.BeginTrans(MessageTranslator.TransMsg(37730), true);
						this.database.LockWithSQLStr("Exists(Select * From " + AppStartup.ChngTbl + " c Where (c.CODE=" + AppStartup.HeadTbl + ".CODE or c.NEWCODE=" + AppStartup.HeadTbl + ".CODE) and FIXED<9)", true);
						this.database.ExeSQL("update " + AppStartup.ChngTbl + " set CDATE=" + this.database.QuoteValue("") + ",FIXED=0 " + this.database.SetInputDate(false) + " where FIXED<9 and (" + this.database.IsNotNull("NEWGRP", false) + " or " + this.database.IsNotNull("OLDGRP", false) + ")");
						// Both update counts are added with +, so both updates always run. A
						// non-zero total records change times for XPRTS and XCHNG and turns on
						// ttUseKirikae.
						if (this.database.ExeSQL(string.Concat(new string[]
						{
							"update ",
							AppStartup.PrtsTbl,
							" set EDATE=",
							this.database.QuoteValue("999999991"),
							this.database.SetInputDate(false),
							" where CHGGRP in (select OLDGRP from ",
							AppStartup.ChngTbl,
							" where FIXED<9 and ",
							this.database.IsNotNull("OLDGRP", false),
							")"
						})) + this.database.ExeSQL(string.Concat(new string[]
						{
							"update ",
							AppStartup.PrtsTbl,
							" set SDATE=",
							this.database.QuoteValue("999999991"),
							",EDATE=",
							this.database.QuoteValue("999999991"),
							this.database.SetInputDate(false),
							" where CHGGRP in (select NEWGRP from ",
							AppStartup.ChngTbl,
							" where FIXED<9 and ",
							this.database.IsNotNull("NEWGRP", false),
							")"
						})) > 0)
						{
							this.CalcAccess.WriteValChangededTime("XPRTS", null);
							this.CalcAccess.WriteValChangededTime("XCHNG", null);
							MrpPlanner.ttUseKirikae = true;
						}
						else
						{
							MrpPlanner.ttUseKirikae = false;
						}
						this.database.EndTrans(MessageTranslator.TransMsg(37730));
						// IsReady and PendingItems are cleared before the first pass and again
						// before each rerun.
						this.IsReady = false;
						this.PendingItems.Clear();
						bool stopped = false;
						// The body runs once. Only a Gyaku of 987 goes back through continue, and
						// every other result ends at break.
						for (;;)
						{
							// plantCond is rebuilt on each pass and reused by the lock before the
							// Seik write-back.
							this.database.BeginTrans(MessageTranslator.TransMsg(29972), false);
							if (TextExtensions.isNull(this.Options.PlantID))
							{
								plantCond = "";
							}
							else
							{
								plantCond = " and (PLANTID=" + this.database.QuoteValue(this.Options.PlantID) + " or PLANTID=" + this.database.QuoteValue("ALL") + ")";
							}
							this.database.LockWithSQLStr("Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE)" + plantCond, true);
							// CalcRecover runs inside transaction 29972 while heads that have Seik
							// rows are locked.
							if (!CalcRecover(ddOkureoMinai))
							{
								this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29984), false);
								AppStartup.Err.Exit(MessageTranslator.TransMsg(29984));
							}
							this.RapTime.Lap(MessageTranslator.TransMsg(2579));
							if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
							}
							// Seiban expansion happens only when the OptSeiban option is bought
							// and DoSeibanTenkai is set.
							if (AppStartup.Sessions.Bought(AppStartup.FileLib.OptSeiban) && this.Options.DoSeibanTenkai)
							{
								this.SeibanTenkaiFromSeik();
							}
							this.SetHiki("", false);
							this.RapTime.Lap(MessageTranslator.TransMsg(15481));
							// __Continue is cleared before the exit, so any later cancel test in
							// this call also sees the run as stopped.
							if (!this.memoryStore.AllMemoryRead(true, true))
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29985), false);
								AppStartup.Err.Exit(MessageTranslator.TransMsg(35773));
							}
							AppStartup.Counter.CMsg("Main Loop");
							if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
							}
							// The transaction ends and lock checking is switched off before
							// MainLoop, so MainLoop runs outside it. OyaCache is emptied so every
							// pass starts with an empty cache.
							this.database.EndTrans(MessageTranslator.TransMsg(29972));
							this.database.SetNoLockCheck();
							this.OyaCache.Clear();
							MainLoop(FMRPFixLevel, StopItem, ref Gyaku, "");
							this.RapTime.Lap("Final");
							if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
							}
							AppStartup.Counter.CMsg("");
							AppStartup.Counter.CMsg2("", false);
							AppStartup.Counter.CMsg3("", false);
							AppStartup.Counter.CMsg("Write Seik");
							// Seik is written back in its own "OutputSeik" transaction before
							// Gyaku is examined. The write therefore happens for results 1 and 4
							// as well.
							this.database.BeginTrans("OutputSeik", true);
							this.database.LockWithSQLStr("Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE)" + plantCond, true);
							this.memoryStore.SeikMemory.WriteMemorySeik(this.memoryStore.OrgSeikMemory, MrpPlanner.TodayPoint);
							this.database.EndTrans("OutputSeik");
							int result = Gyaku;
							// 987 clears Seik, truncates TimeTbl under the same conditions as
							// before the loop, resets IsReady, PendingItems and Gyaku, and repeats
							// the whole pass.
							if (result == 987)
							{
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(2575), true);
								AppStartup.Counter.CMsg("Seik Clear");
								if (!this.SeikClear(false, true))
								{
									this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29981), false);
									AppStartup.Err.Exit(MessageTranslator.TransMsg(2576));
								}
								if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
								{
									MrpPlanner.__Continue = false;
									this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
									AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
								}
								this.RapTime.Lap("SeikClear");
								if (this.Options.DoFlat && !MrpPlanner.ttDoFlatPar)
								{
									AppStartup.Log.Write(1, MessageTranslator.TransMsg(10791), true);
									this.database.Ddl.Table.Truncate(AppStartup.TimeTbl);
									this.RapTime.Lap(MessageTranslator.TransMsg(10792));
								}
								this.IsReady = false;
								this.PendingItems.Clear();
								Gyaku = 0;
								continue;
							}
							// 99 is folded into 0, so the caller sees 0 for both.
							if (result == 0 || result == 99)
							{
								Gyaku = 0;
							}
							else if (result == 1)
							{
								if (this.Calendar.MsgDlg(MessageTranslator.TransMsg(25358) + "\r\n" + MessageTranslator.TransMsg(2583) + this.GyakutenRc.OyaCode + " " + this.Calendar.Kakko(this.GyakutenRc.OyaOyak) + " " + MessageTranslator.TransMsg(2584) + this.GyakutenRc.KoCode + " " + this.Calendar.Kakko(this.GyakutenRc.KoOyak) + "\r\n" + MessageTranslator.TransMsg(25359) + "\r\n\r\n" + MessageTranslator.TransMsg(25360) + "\r\n" + MessageTranslator.TransMsg(25361), null))
								{
									this.PvMemory.OyakSetAll();
									this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29986), false);
								}
								else
								{
									this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29986), false);
								}
								stopped = true;
							}
							else if (result == 4)
							{
								message = MessageTranslator.TransMsg(6734) + "\r\n" + MessageTranslator.TransMsg(2583) + this.GyakutenRc.OyaCode + " " + this.Calendar.Kakko(this.GyakutenRc.OyaOyak) + " " + MessageTranslator.TransMsg(2584) + this.GyakutenRc.KoCode + " " + this.Calendar.Kakko(this.GyakutenRc.KoOyak) + "\r\n" + MessageTranslator.TransMsg(6735) + "\r\n" + MessageTranslator.TransMsg(6736);
								if (this.Calendar.MsgDlg(message + "\r\n\r\n" + MessageTranslator.TransMsg(25360) + "\r\n" + MessageTranslator.TransMsg(25361), null))
								{
									this.PvMemory.OyakSetAll();
									this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29987), false);
								}
								else
								{
									this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29987), false);
								}
								stopped = true;
							}
							else
							{
								this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(1591), false);
								AppStartup.Err.Exit(MessageTranslator.TransMsg(1591) + "\r\n" + MessageTranslator.TransMsg(35775) + this.Calendar.Kakko(Gyaku));
							}
							break;
						}
						// The closing steps run only for results 0 and 99. ClearLoad4 runs when
						// flattening is on and FlatMaedume and ttDoFlatPar are off. Journal entry
						// 58 is written when flattening is on but AllFlatTaishouAri is false.
						// DoingReset then ends the doing state.
						if (!stopped)
						{
							if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
							}
							if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
							}
							if (this.Options.DoFlat && !this.Options.FlatMaedume && !MrpPlanner.ttDoFlatPar)
							{
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(10793), true);
								this.PvMemory.ClearLoad4();
							}
							if (AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
							{
								MrpPlanner.__Continue = false;
								this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
							}
							if (this.Options.DoFlat && !MrpPlanner.AllFlatTaishouAri)
							{
								this.WriteJrnl(true, 58, MessageTranslator.TransMsg(867), new string[0], 1);
							}
							this.Calendar.DoingReset(AppGlobals.DoingType.dtFMRP, false);
						}
					}
				}
			}
			catch (Exception err)
			{
				// The error state is set unless the exception comes from a cancel. All four named
				// transactions are then rolled back, since the failure may have happened inside
				// any of them.
				if (!AppStartup.Err.isCancel)
				{
					this.Calendar.DoingErrSet(AppGlobals.DoingType.dtFMRP, MessageTranslator.TransMsg(29988), false);
				}
				this.database.RBTransMulti(new string[]
				{
					MessageTranslator.TransMsg(29972),
					MessageTranslator.TransMsg(37730),
					MessageTranslator.TransMsg(44027),
					"OutputSeik"
				});
				AppStartup.Err.Show(MessageTranslator.TransMsg(29988), err, 0);
			}
			finally
			{
				// The set-production arrays are dropped whenever DoSetSeisan is set, even if
				// EasyMRP left them unallocated, and assigning null then changes nothing. The
				// licence option is freed only when a check time exists and NowFMRP was set.
				if (this.Options.DoSetSeisan)
				{
					MrpPlanner.SetGrpSeikRc = null;
					MrpPlanner.OrgSetGrpSeikRc = null;
					MrpPlanner.SetGrpRatioAry = null;
					MrpPlanner.SetGrpLotSAry = null;
					MrpPlanner.SetGrpLotKikan = null;
				}
				AppGlobals.TextReadWrite = AppGlobals.OrgTextReadwrite;
				AppStartup.Log.End(MessageTranslator.TransMsg(46341), false);
				if (LicenseManager.ClientManager.ClLastCheckDT.HasValue && LicenseManager.ClientManager.NowFMRP)
				{
					LicenseManager.ClientManager.FreeOption(OptCd.FMRP, LicenseManager.ClientManager.ClLastCheckDT.Value);
				}
				LicenseManager.ClientManager.NowFMRP = false;
				AppStartup.Counter.Stop();
				// FMRPDate is today's input date minus its Frac. The guard flag is cleared last,
				// so a new run can start only after all cleanup.
				this.Options.FMRPDate = this.database.TodayInputDate(false, false) - this.Calendar.Frac(this.database.TodayInputDate(false, false));
				this.database.UnderLockWith = "";
				MrpPlanner.isInitialized = false;
			}
			// Reached only when the try completes or the catch handles an exception. The returns
			// inside the try leave the method right after the finally and skip this call.
			SharedState.ErrF.Return(null);
		}
		/// <summary>
		/// Every HLEVEL=6 Seiban row is passed in order of NDATE, CODE, BUMO, SEIBAN and BEDA to
		/// RunState.SeibanTenkai. RunState is created from Options on first use and reused
		/// afterwards. tenkaiMsg goes by ref into every call, so each call receives what the
		/// previous one left. The tenkai mode is looked up from SeibTenkaiMode on each row.
		/// </summary>
		public void SeibanTenkaiFromSeik()
		{
			SeibanTable seibans = new SeibanTable();
			if (seibans.GetSQL("select * from " + AppStartup.SeibTbl + " where HLEVEL=6 order by NDATE,CODE,BUMO,SEIBAN,BEDA", false, default(bool?)))
			{
				seibans.First();
				if (this.RunState == null)
				{
					this.RunState = new AllocationManager(this.Options);
				}
				string tenkaiMsg = "";
				do
				{
					this.RunState.SeibanTenkai(seibans, "", ref tenkaiMsg, null, this.database.GetTenkaiMode(this.Options.SeibTenkaiMode));
				}
				while (seibans.Next());
			}
		}
	}
}
