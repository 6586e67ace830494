/*
 * Keeps planner-wide static settings and scratch values, and resets or derives planning data.
 * Seik0Clear asks for confirmation, then runs one transaction: it zeroes the SeikTbl period
 * columns, empties the qualifying tables, zeroes running totals in several master tables, and
 * deletes rows tied to HeadTbl codes that pass both PROJONLY tests. It then resets ID sequences
 * and continuation values. CalcZaikFromSeik0 builds a per-period running ZAIK balance from a
 * starting quantity and several TSeikRc series. Each nested helper class works only on fields the
 * caller fills before calling its methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
using AlneNix;

namespace OrderEntry
{
	public partial class MrpPlanner
	{
		private static bool isInitialized = false;

		public static bool __Continue = false;

		public static string AllOyaWrittenCode = "";

		public static string CodeSQL = "";

		/// <summary>
		/// Lower bound of the backward walks in AllocationContext.BalanceShortages and
		/// CalcState.AccumulateDelayedPv.
		/// </summary>
		public static int TodayPoint = 0;

		public static int FixKikan = 0;

		public static bool UkemiFMRP = false;

		public static bool NotChange = false;

		public static decimal Furyou1 = default;

		public static decimal Furyou09 = default;

		/// <summary>
		/// Starting point for the backward step in CalcState.AccumulateDelayedPv.
		/// </summary>
		public static int EndLot = 0;

		public static bool SeikAri = false;

		public static bool AnySeikAri = false;

		public static bool Bunked = false;

		public static bool AllFlatTaishouAri = false;

		public static int FlatLastPoint = 0;

		public static int ItemCount = 0;

		public static string Bumos = "";

		public static bool EasyMRP = false;

		public static bool OptSetSeisan = false;

		public static bool OptHeijyun = false;

		public static bool OptMultiLocation = false;

		public static bool OptRireki = false;

		public static bool ttDoMaxLPrn = false;

		public static bool ttFixFusokuPlan = false;

		public static bool ttFixNewData = false;

		public static bool ttDoSearchOya = false;

		public static bool ttDoFlatByLotSize = false;

		public static bool ttDoDivideIntoLotSize = false;

		public static bool ttCheckOnlySTZaik0 = false;

		public static bool ttDoAllZeroCheck = false;

		public static bool ttFlatMaedumeAll = false;

		public static bool ttWriteZaikMin = false;

		public static bool ttDispCode = false;

		public static bool ttNoFlatFixed = false;

		public static bool ttNoSeachDoKanri = false;

		public static bool ttWriteLogByEachBumo = false;

		public static bool ttSusumiKuriageFixed = false;

		public static bool ttDoNNBHenkan = false;

		public static bool ttDoSaiLotMatome = false;

		public static bool ttDoFlatPar = false;

		public static bool ttUseKirikae = false;

		public static int ttCaleCnt = 0;

		public static int ttWriteKensuu = 0;

		public static int ttMaxitemSuu = 0;

		public static int WeekCount = 0;

		public static int ttStartYoubi = 0;

		public static int ttWeekSaki = 0;

		public static int nnSetSeisanMaxCount = 0;

		public static int nnSetSeisanKikan = 0;

		public static bool nnDoSetKikanMatome = false;

		public static string SetumeiTmp = "";

		public static string MessageTemp = "";

		public static decimal MinasiZaikGosa;

		/// <summary>
		/// Read once, when the type is initialized. Static initializers run in text order, so this
		/// value is already set when the three arrays below are sized from it.
		/// </summary>
		public static int MaxDivi = AppStartup.Network.MaxDiviCount;

		/// <summary>
		/// Length is MaxDivi + 1, so divisions can be addressed 1..MaxDivi directly. Index 0 is
		/// allocated but is outside that range.
		/// </summary>
		public static decimal[] TaishouArray = new decimal[MaxDivi + 1];

		public static decimal[] DiviMaxVol = new decimal[MaxDivi + 1];

		public static string[] DiviBumo = new string[MaxDivi + 1];

		/// <summary>
		/// Returns true only when every statement succeeds and the transaction is committed. A null
		/// Form skips both the permission check and the closing of other forms. Returns made before
		/// the try block never open a transaction.
		/// </summary>
		public bool Seik0Clear(System.Windows.Forms.Form Form)
		{
			bool flag = default;
			Func<TDBType, string, string, string, bool> resetSequence = ResetIdSequence;
			Func<TDBType, bool> resetContinuation = ResetContinuationValues;
			flag = false;
			if (Form != null && !AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSecretCommand))
			{
				return flag;
			}
			string setClause = null;
			// The dialog has three outcomes. Abort cancels, No also zeroes the ZAIK column further
			// down, and any other answer keeps ZAIK.
			DialogButton answer = Calendar.MsgDlg3(MessageTranslator.TransMsg(38893) + "\r\n" + MessageTranslator.TransMsg(29989) + "\r\n" + MessageTranslator.TransMsg(38265) + "\r\n" + MessageTranslator.TransMsg(29991) + "\r\n\r\n" + MessageTranslator.TransMsg(43644) + "\r\n" + MessageTranslator.TransMsg(43645), null, true);
			if (answer == DialogButton.Abort)
			{
				return flag;
			}
			bool clearStock = answer == DialogButton.No;
			// Other forms are closed before any data is touched. Failing to close them stops the
			// method before the transaction starts. DevelopMode or a null Form skips this step.
			if (Form != null && !Options.DevelopMode && !DateUtil.CloseAllFormEx(Form, true, true, true))
			{
				return flag;
			}
			try
			{
				// flag is true before BeginTrans runs, so an exception from BeginTrans is still
				// routed through the catch and sets flag back to false.
				flag = true;
				database.BeginTrans(MessageTranslator.TransMsg(34824), false);
				// The counter total is the table count. Count is called once here for SeikTbl and
				// once per table in the loop.
				AppStartup.Counter.Start("Doing...", AppStartup.Teigi.Tables.Count, "");
				AppStartup.Counter.Count();
				AppStartup.Counter.CMsg1(AppStartup.SeikTbl, false);
				// With Maxb = 3, the clause becomes " Set SKAKU=0,SDKAKU=0,RECOVER=0,PV1=0 ,PV2=0
				// ,PV3=0 ". Every period column up to Maxb is cleared in one statement.
				setClause = " Set SKAKU=0,SDKAKU=0,RECOVER=0";
				for (int i = 1; i <= AppGlobals.Maxb; i++)
				{
					setClause = setClause + ",PV" + Conversions.ToString(i) + "=0 ";
				}
				// Each statement below returns a count, and a negative count is treated as
				// failure. A failed step returns false at once, and the finally block rolls the
				// transaction back.
				flag = 0 <= database.ExeSQLNoInputDate("update " + AppStartup.SeikTbl + setClause + " where SKUBU>=0");
				if (!flag)
				{
					return flag;
				}
				PlanItem.DeleteAllPlan(false);
				foreach (TxTable table in AppStartup.Teigi.Tables)
				{
					AppStartup.Counter.Count();
					AppStartup.Counter.CMsg1(table.SchemaTable, false);
					// A table is emptied in three cases. Created tables of the listed transaction
					// and log kinds qualify, except SeibanControl. The TActTbl table always
					// qualifies, whatever its type, kind or created state. Shuukei tables qualify,
					// except TrceTbl.
					if ((table.TableType == TTableType.Table && TextExtensions.In(table.TableKind, TTableKind.Transaction, TTableKind.TransactionLog, TTableKind.KanriLog, TTableKind.MasterLog, TTableKind.HaisTran, TTableKind.HaisLog, TTableKind.SrvcTran, TTableKind.SrvcLog, TTableKind.MikanTran, TTableKind.MikanLog) && table.IsCreated && !(table is SeibanControl)) || TextExtensions.In(table.SchemaTable, AppStartup.TActTbl) || (table.TableType == TTableType.Table && TextExtensions.In(table.TableKind, TTableKind.Shuukei, TTableKind.ShuukeiLog) && table.SchemaTable != AppStartup.TrceTbl))
					{
						// MSSQL and DB2 use truncate; every other database uses delete. Both
						// branches return at once on failure.
						switch (database.DBType)
						{
						case TDBType.MSSQLType:
						case TDBType.DB2Type:
							flag = 0 <= database.ExeSQL("truncate table " + table.SchemaTable);
							if (!flag)
							{
								return flag;
							}
							break;
						default:
							flag = 0 <= database.ExeSQL("delete from " + table.SchemaTable);
							if (!flag)
							{
								return flag;
							}
							break;
						}
					}
				}
				PvMemory.LastNumOrder0Clear();
				// Both ZAIKMIN columns receive the same quoted literal instead of a zero.
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.ItemTbl + " Set ZAIKMIN=" + database.QuoteValue("999999999999999") + ",TEMPZAIKMIN=" + database.QuoteValue("999999999999999") + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.TankTbl + " Set SOUKINGAKU=0,SOUSUUIN=0" + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.JikaTbl + " Set DANSUU=0,DTSUM=0,SOUSUUIN=0,SOUTIME=0" + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.SectTbl + " Set COUNTORDER=0,COUNTOKURE=0,COUNTSUSUMI=0,LASTSIMEDATE=" + database.QuoteValue("") + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				setClause = "";
				// The ZAIK=0 assignment carries its own trailing comma. The SET list is therefore
				// valid whether or not it is included.
				if (clearStock)
				{
					setClause = "ZAIK=0,";
				}
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.ZaikTbl + " Set " + setClause + "ZAIKK=0,ZAIKM=0,TMIN=0,TMOUT=0,TMOIN=0,TMOOUT=0,TMHIKI=0,TMOHIKI=0,ZAIKTANA=0,SOUSUUOUT=0,MINASIZAIK=0,SIKAZAIK=0,CHAKUSHUZAIK=0,SOUSUUIN=ZAIK" + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.PayMTbl + " Set OVERPAY=0" + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("UpDate " + AppStartup.CustTbl + " Set OVERTAKE=0,LASTSIMEDATE=" + database.QuoteValue("") + database.SetInputDate());
				if (!flag)
				{
					return flag;
				}
				// The next deletes use HeadTbl as their subquery, so HeadTbl itself is deleted
				// last (after the ItemTbl delete). Deleting it earlier would leave the dependent
				// rows unmatched.
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.ZaikTbl + " where CODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.TankTbl + " where CODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.JikaTbl + " where CODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.BaikTbl + " where CODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.PrtsTbl + " where CODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				// PrtsTbl is cleared twice: once for rows whose CODE matches the subquery and once
				// for rows whose KCODE matches.
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.PrtsTbl + " where KCODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.ItemTbl + " where CODE in (select CODE from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2") + ")");
				if (!flag)
				{
					return flag;
				}
				flag = 0 <= database.ExeSQL("delete from " + AppStartup.HeadTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("PROJONLY", "2"));
				if (!flag)
				{
					return flag;
				}
				// A false result from a sequence reset is only logged. It does not change flag or
				// stop the commit.
				if (!resetSequence(AppStartup.LedgerDb.DBType, "XAACT_ZID_SEQ", database.SQL.Lib.GetTableNameOnly(AppStartup.AActTbl), "ZID"))
				{
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(2922) + AppStartup.AActTbl + MessageTranslator.TransMsg(24102), true);
				}
				if (!resetSequence(AppStartup.LedgerDb.DBType, "XATRN_ZID_SEQ", database.SQL.Lib.GetTableNameOnly(AppStartup.ATrnTbl), "ZID"))
				{
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(2922) + AppStartup.ATrnTbl + MessageTranslator.TransMsg(24102), true);
				}
				// The return value is ignored. The in-memory clears after it run only when every
				// database step before them succeeded.
				resetContinuation(AppStartup.LedgerDb.DBType);
				memoryStore.AllMemoryClose();
				Calendar.DoingAllClear();
			}
			catch (Exception projectError)
			{
				// Any exception marks the run as failed. RBTransErr receives the same message key
				// as BeginTrans together with the exception.
				flag = false;
				database.RBTransErr(MessageTranslator.TransMsg(34824), projectError);
			}
			finally
			{
				// Success commits. Early returns inside the try leave the transaction open, so the
				// else branch rolls it back. The InTrans check avoids a rollback when no
				// transaction is active.
				if (flag)
				{
					database.EndTrans(MessageTranslator.TransMsg(34824));
				}
				else if (database.InTrans())
				{
					((SqlBuilder)database).RBTrans(MessageTranslator.TransMsg(34824));
				}
				// Runs on every path that entered the try, including early returns and exceptions.
				AppStartup.Log.End(AppGlobals.EndLog);
				AppStartup.Counter.Stop();
			}
			return flag;
		}

		/// <summary>
		/// Writes a balance series into ZaikRc, starting at the point found for Today19S and
		/// running up to mx. The starting quantity depends on the Hokan settings. Each point then
		/// adds the period's SeikRc − SusumiRc + SubSeikRc and subtracts MotoRc, with SonotaRc
		/// added in.
		/// </summary>
		public void CalcZaikFromSeik0(bool KanouZaik, TSeikRc SeikRc, TSeikRc SubSeikRc, TSeikRc HikiRc, TSeikRc MotoRc, TSeikRc SonotaRc, TSeikRc NeedRc, TSeikRc SusumiRc, TSeikRc jSusumiRc, out TSeikRc ZaikRc, int mx, bool OkureMusiMode = false)
		{
			// A zero mx means the full horizon, AppGlobals.Maxb.
			if (mx == 0)
			{
				mx = AppGlobals.Maxb;
			}
			ZaikRc = new TSeikRc(mx);
			TItemMemoryRc item = default;
			database.GetItemRc(SeikRc.Code, SeikRc.Bumo, ref item, "", true);
			StockEntity stock = new StockEntity();
			stock.GetSQL("Select z.CODE,z.HOKAN,z.ZAIK as ZAIK,z.MINASIZAIK as MINASIZAIK,JYOGAI From " + AppStartup.ZaikTbl + " z where z.CODE=" + database.QuoteValue(SeikRc.Code) + " and z.HOKAN=" + database.QuoteValue(SeikRc.Hokan));
			decimal zaik = default;
			decimal yieldRate;
			// Furyou values of 0 and 100 both give a factor of 1. Furyou 5 gives 1 − 5/100 = 0.95.
			if (item.Furyou != 100.0m && item.Furyou != 0.0m)
			{
				yieldRate = 1.0m - item.Furyou / 100.0m;
			}
			else
			{
				yieldRate = 1.0m;
			}
			string hokan = "";
			// Recover from both supply series is scaled by the factor, then the HikiRc and NeedRc
			// recover amounts are subtracted. For example, (10 + 0) × 0.95 = 9.5 passes through
			// Zf45, then 2 is subtracted.
			decimal recover = Calendar.Zf45((SeikRc.Recover + SubSeikRc.Recover) * yieldRate) - HikiRc.Recover - NeedRc.Recover;
			if (OkureMusiMode)
			{
				recover = 0m;
			}
			// For DoMultiple values in MultiHikiSet, quantity comes from the row queried with
			// SeikRc.Hokan. MINASIZAIK is added only when MinasiKubu is between 3 and 6.
			if (TextExtensions.In(item.DoMultiple, AppGlobals.MultiHikiSet))
			{
				if (TextExtensions.isNotNullBumo(SeikRc.Hokan))
				{
					hokan = SeikRc.Hokan;
				}
				else
				{
					hokan = HikiRc.Hokan;
				}
				zaik = stock.StockQuantity2;
				if (item.MinasiKubu >= 3 && item.MinasiKubu <= 6)
				{
					zaik += Calendar.RoundVolume(stock.MinasiZaik);
				}
				// Stock at HikiRc.NextBumo is added only when hokan is a different location. This
				// keeps the same row from being counted twice.
				if (!TextExtensions.In(item.DoMultiple, AppGlobals.BunkHikiSet) && TextExtensions.In(item.PickKu, AppGlobals.PickKoSet) && hokan != HikiRc.NextBumo)
				{
					StockEntity nextStock = new StockEntity();
					nextStock.GetSQL("Select z.CODE,z.HOKAN,z.ZAIK as ZAIK,z.MINASIZAIK as MINASIZAIK,JYOGAI From " + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n where z.CODE=" + database.QuoteValue(SeikRc.Code) + " and z.HOKAN=" + database.QuoteValue(HikiRc.NextBumo) + " and z.CODE=n.CODE and " + WhereStrNoSeiban("n"));
					zaik += nextStock.StockQuantity2;
					if (item.MinasiKubu >= 3 && item.MinasiKubu <= 6)
					{
						zaik += Calendar.RoundVolume(nextStock.MinasiZaik);
					}
				}
				zaik += recover;
			}
			else if (TextExtensions.isNotNullBumo(SeikRc.Hokan))
			{
				zaik = stock.StockQuantity2 + recover;
				if (item.MinasiKubu >= 3 && item.MinasiKubu <= 6)
				{
					zaik += Calendar.RoundVolume(stock.MinasiZaik);
				}
			}
			else
			{
				// Without a specific Hokan, ZAIK is summed over every location row with JYOGAI =
				// 0, for heads whose DOFUKUSUU is 0, 1 or 2. When no row matches, only recover
				// remains.
				StockEntity totalStock = new StockEntity();
				if (totalStock.GetSQL("Select z.CODE,sum(z.ZAIK) as ZAIK,sum(z.MINASIZAIK) as MINASIZAIKSUM From " + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n where z.CODE=" + database.QuoteValue(SeikRc.Code) + " and z.CODE=n.CODE and n.DOFUKUSUU in (0,1,2) and z.JYOGAI=0 Group By z.CODE"))
				{
					zaik = Calendar.Zf45(totalStock.StockQuantity2) + recover;
				}
				else
				{
					zaik = recover;
				}
			}
			int startPoint = Calendar.CaleFindStartNr(AppGlobals.Today19S, 2, out _);
			// With KanouZaik set, Oiage fills MotoRc, and oiageRc is discarded. Otherwise each
			// point's demand is NeedRc + HikiRc − jSusumiRc, and zero-demand points keep MotoRc's
			// existing value.
			if (KanouZaik)
			{
				TSeikRc oiageRc = default;
				Oiage(item, SeikRc, out oiageRc, out MotoRc, NeedRc, HikiRc, jSusumiRc, SonotaRc, mx);
			}
			else
			{
				for (int point = startPoint; point <= mx; point++)
				{
					decimal demand = NeedRc.PV[point] + HikiRc.PV[point] - jSusumiRc.PV[point];
					if (demand != 0.0m)
					{
						MotoRc.PV[point] = demand;
					}
				}
			}
			ZaikRc.Code = SeikRc.Code;
			ZaikRc.Bumo = SeikRc.Bumo;
			ZaikRc.NextBumo = SeikRc.NextBumo;
			ZaikRc.SKubu = 9;
			decimal running = zaik;
			// Example trace: a start of 10, then seik 5, susumi 0, sub 0, moto 3 and sonota 0
			// gives 12. With CalcZaikWithoutFuryo, the yield factor is also applied to each
			// period's supply. Points before startPoint are never written.
			for (int i = startPoint; i <= mx; i++)
			{
				if (Options.CalcZaikWithoutFuryo)
				{
					running = running + Calendar.Zf45((SeikRc.PV[i] - SusumiRc.PV[i] + SubSeikRc.PV[i]) * yieldRate) - MotoRc.PV[i] + SonotaRc.PV[i];
				}
				else
				{
					running = running + Calendar.Zf45(SeikRc.PV[i] - SusumiRc.PV[i] + SubSeikRc.PV[i]) - MotoRc.PV[i] + SonotaRc.PV[i];
				}
				ZaikRc.PV[i] = running;
			}
		}

		/// <summary>
		/// Returns value unchanged when DoSetSeisanLotMatome is off or value is zero. Otherwise
		/// value is taken down to a whole lotSize multiple via Math.Floor of the Waru result. One
		/// more lotSize is added only when the remainder exceeds Options.Gosa, so a remainder
		/// within Gosa is dropped.
		/// </summary>
		private decimal RoundUpToLotMultiple(decimal value, decimal lotSize, decimal tolerance)
		{
			decimal result = default;
			if (!Options.DoSetSeisanLotMatome || value == 0.0m)
			{
				result = value;
			}
			else
			{
				decimal floored = Math.Floor(Calendar.Waru(value, lotSize)) * lotSize;
				if (value - floored > Options.Gosa)
				{
					result = floored + lotSize;
				}
				else
				{
					result = floored;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns true on every path. It acts only when AActTbl has a ZID column, whichever
		/// TableNm is passed in. MSSQL and other unlisted types issue nothing.
		/// </summary>
		private bool ResetIdSequence(TDBType DBType, string SeqName, string TableNm, string ColumnNm)
		{
			bool result = default;
			string schemaName = default;
			result = true;
			if (database.Ddl.Field.IsExist(AppStartup.AActTbl, "ZID"))
			{
				switch (DBType)
				{
					case TDBType.MSSQLType:
					default:
						break;
					case TDBType.DB2Type:
						// DB2 restarts the identity column of TableNm at 1.
						database.ExeSQL("ALTER TABLE " + TableNm + " ALTER " + ColumnNm + " RESTART WITH 1");
						break;
					case TDBType.PostgreSQLType:
					{
						// PostgreSQL's pg_get_serial_sequence looks up the sequence owned by
						// ATrnTbl's zid column. When that lookup yields null, the passed SeqName
						// is used, and the sequence restarts at 1.
						string str = database.GetStr("select * from pg_get_serial_sequence(" + database.QuoteValue(AppStartup.ATrnTbl) + "," + database.QuoteValue("zid") + ")") ?? SeqName;
						database.ExeSQL("alter sequence " + str + " restart 1");
						break;
					}
					case TDBType.OracleType:
						if (TextExtensions.isNull(database.Info.Schema))
						{
							schemaName = AppGlobals.SQLUserName.ToUpper();
						}
						else
						{
							schemaName = database.Info.Schema.ToUpper();
							schemaName = Calendar.Strip(".", schemaName);
						}
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Always returns true. HikiTbl and HTmpTbl are handled first. Then FLOATVAL is zeroed for
		/// every GENERAL section entry whose ENTRY ends in DENP_LASTID.
		/// </summary>
		private bool ResetContinuationValues(TDBType DBType)
		{
			bool result = true;
			CalcAccess.SetLastID_ToCont(AppStartup.HikiTbl);
			CalcAccess.SetLastID_ToCont(AppStartup.HTmpTbl);
			CalcAccess.ExeSQL("update " + AppStartup.ContTbl + " SET FLOATVAL=0 " + database.SetInputDate() + " where SECTION=" + database.QuoteValue("GENERAL".ToUpper()) + " AND ENTRY LIKE " + database.QuoteValue("%DENP_LASTID"));
			return result;
		}

		/// <summary>
		/// Joins Lines into one string, placing each name= line and its value on the same line.
		/// </summary>
		private sealed class JournalContext
		{
			public string[] Lines;

			/// <summary>
			/// Sets OutPutJournal even when Lines is empty; a null Lines throws. Separators depend
			/// on the kinds of adjacent lines: two spaces between pairs, nothing between a name=
			/// line and its value, and a newline plus indent before a kind 3 line.
			/// {"A=","1","B=","2","C"} gives "A=1  B=2", then a newline, the indent and "C". The
			/// last line gets no separator.
			/// </summary>
			internal string JoinLines(string indent)
			{
				string result = "";
				string separator = "";
				AppGlobals.OutPutJournal = true;
				if (Lines.Length == 0)
				{
					return result;
				}
				for (int index = 0; index < Lines.Length; index++)
				{
					int next = index + 1;
					if (next < Lines.Length)
					{
						int kind = GetSeparatorKind(index);
						int nextKind = GetSeparatorKind(next);
						switch (kind)
						{
							case 1:
								if (nextKind == 1)
								{
									separator = "  ";
								}
								else if (nextKind == 2)
								{
									separator = "";
								}
								else if (nextKind == 3)
								{
									separator = "\r\n" + indent;
								}
								break;
							case 2:
								if (nextKind == 1 || nextKind == 2)
								{
									separator = "  ";
								}
								else if (nextKind == 3)
								{
									separator = "\r\n" + indent;
								}
								break;
							case 3:
								if (nextKind >= 1 && nextKind <= 3)
								{
									separator = "\r\n" + indent;
								}
								break;
						}
					}
					else
					{
						separator = "";
					}
					result = result + Lines[index] + separator;
				}
				return result;
			}

			/// <summary>
			/// Kind 1 is a line ending in "=". Kind 2 is a line that follows such a line. Kind 3 is
			/// anything else, including a first line without "=". Empty Lines gives 0, and index
			/// must be in range.
			/// </summary>
			internal int GetSeparatorKind(int index)
			{
				int kind = 0;
				if (Lines.Length == 0)
				{
					return kind;
				}
				if (Lines[index].EndsWith("="))
				{
					kind = 1;
				}
				else
				{
					int previous = index - 1;
					if (previous < 0)
					{
						kind = 3;
					}
					else if (Lines[previous].EndsWith("="))
					{
						kind = 2;
					}
					else
					{
						kind = 3;
					}
				}
				return kind;
			}
		}

		/// <summary>
		/// Collects the parent codes of one code into Codes. Codes and ExcludeTest must be set
		/// before the call.
		/// </summary>
		private sealed class OyaSearch
		{
			public MrpPlanner Owner;

			public List<string> Codes;

			public Func<string, bool> ExcludeTest;

			/// <summary>
			/// Returns true when at least one parent record exists. A cached parent merges its
			/// cached list through Union, which builds a new distinct list and replaces the Codes
			/// reference. That path bypasses ExcludeTest and does not add the parent's own code. An
			/// uncached parent is added once, unless it is excluded.
			/// </summary>
			internal bool CollectParentParts(string code)
			{
				bool found = false;
				TPrtsMemoryRc parts;
				if (Owner.database.GetOyaPrtsRc(code, out parts))
				{
					do
					{
						found = true;
						if (Owner.OyaCache.ContainsKey(parts.Code))
						{
							Codes = Codes.Union(Owner.OyaCache[parts.Code]).ToList();
						}
						else if (!ExcludeTest(parts.Code) && !Codes.Contains(parts.Code))
						{
							Codes.Add(parts.Code);
						}
					}
					while (Owner.database.NextOyaPrtsRc(code, out parts));
				}
				return found;
			}
		}

		private sealed class OyaWriteContext
		{
			public string Threshold;

			public Func<string, bool> Filter;

			/// <summary>
			/// Uses string.CompareTo, which compares by current culture. A null Threshold counts as
			/// smaller than any string, so the result is true; a null code throws.
			/// </summary>
			internal bool IsAtOrAfterThreshold(string code)
			{
				return code.CompareTo(Threshold) >= 0;
			}
		}

		private sealed class AllocationContext
		{
			public TSeikRc Request;

			public TSeikRc Supply;

			public TSeikRc Target;

			public TPrtsMemoryRc Memory;

			public MrpPlanner Owner;

			public decimal Factor;

			public TSeikRc StockPv;

			public TSeikRc BackStock;

			/// <summary>
			/// Walks from Request.SKaku down to TodayPoint, carrying a negative running shortage.
			/// Example: a difference of −4 adds 4 to Target and sets the shortage to −4. A
			/// following +3 zeroes Target and leaves −1. A following +2 subtracts 2 from Target and
			/// clears the shortage.
			/// </summary>
			internal void BalanceShortages()
			{
				decimal difference;
				decimal shortage = 0m;
				for (int point = Request.SKaku; point >= MrpPlanner.TodayPoint; point--)
				{
					difference = Request.PV[point] - Supply.PV[point];
					if (difference < 0m)
					{
						shortage += difference;
						Target.PV[point] = Target.PV[point] - difference;
					}
					else if (difference > 0m && shortage < 0m)
					{
						if (Math.Abs(shortage) > Math.Abs(difference))
						{
							Target.PV[point] = 0m;
							shortage += difference;
						}
						else
						{
							Target.PV[point] = Target.PV[point] - difference;
							shortage = 0m;
						}
					}
				}
			}

			/// <summary>
			/// A negative volume with nonzero UsageFixed is split into two calls: plusVolume with
			/// count 1, and minusVolume negated with the number of SlipTbl rows for that code, date
			/// and Bumo. Any other volume is one call with count 1.
			/// </summary>
			internal decimal CalcSiyouVolume(decimal volume, decimal plusVolume, decimal minusVolume, string date)
			{
				decimal result = 0.0m;
				if (volume < 0.0m && Memory.UsageFixed != 0.0m)
				{
					int slipCount = Owner.database.GetInt("Select Count(*) from " + AppStartup.SlipTbl + " where CODE=" + Owner.database.QuoteValue(Request.Code) + " and NDATE=" + Owner.database.QuoteValue(date) + " and BUMO=" + Owner.database.QuoteValue(Request.Bumo));
					result = 0.0m;
					if (plusVolume > 0.0m)
					{
						result = Owner.database.SiyouVolFmrpMemory(plusVolume, Memory, Factor, 1);
					}
					result += Owner.database.SiyouVolFmrpMemory(-minusVolume, Memory, Factor, slipCount);
				}
				else
				{
					result = Owner.database.SiyouVolFmrpMemory(volume, Memory, Factor, 1);
				}
				return result;
			}

			/// <summary>
			/// A positive amount skips zero StockPv points from startPoint and draws from the first
			/// nonzero point only, and only if it is positive. For example, 5 against 3 leaves 0
			/// there and returns 2. A negative amount draws only from BackStock at startPoint. For
			/// example, −5 against 2 returns −3. Zero returns 0 with no change.
			/// </summary>
			internal decimal ConsumeStock(decimal amount, int startPoint)
			{
				int point = startPoint;
				if (amount > 0m)
				{
					while (point <= AppGlobals.Maxb && StockPv.PV[point] == 0m)
					{
						point++;
					}
					if (point <= AppGlobals.Maxb && StockPv.PV[point] > 0m)
					{
						decimal used;
						if (amount > StockPv.PV[point])
						{
							used = StockPv.PV[point];
							StockPv.PV[point] = 0m;
						}
						else
						{
							used = amount;
							StockPv.PV[point] = StockPv.PV[point] - amount;
						}
						amount -= used;
					}
				}
				else if (point <= AppGlobals.Maxb && BackStock.PV[point] > 0m)
				{
					amount = -amount;
					decimal used;
					if (amount > BackStock.PV[point])
					{
						used = BackStock.PV[point];
						BackStock.PV[point] = 0m;
					}
					else
					{
						used = amount;
						BackStock.PV[point] = BackStock.PV[point] - amount;
					}
					amount = -(amount - used);
				}
				return amount;
			}
		}

		private sealed class CalcState
		{
			public int LastLot;

			public decimal Remaining;

			public TItemMemoryRc Item;

			public MrpPlanner Owner;

			public TSeikRc Series;

			public decimal Total;

			/// <summary>
			/// Steps LastLot back from EndLot while the remaining lead covers that point's GetCDays
			/// value, without going past TodayPoint. Lead 3 with 1 per point moves 20 to 17. Total
			/// then adds the Series values from point+1 to LastLot. Total is not reset, so it
			/// accumulates across calls.
			/// </summary>
			internal void AccumulateDelayedPv(int point)
			{
				LastLot = MrpPlanner.EndLot;
				Remaining = Math.Abs(Item.Lead);
				while (Remaining >= Owner.Calendar.GetCDays(Owner.BumoCnRc.CaleN, LastLot) && LastLot > MrpPlanner.TodayPoint && LastLot < AppGlobals.Maxb)
				{
					Remaining -= Owner.Calendar.GetCDays(Owner.BumoCnRc.CaleN, LastLot);
					LastLot--;
				}
				for (int index = point + 1; index <= LastLot; index++)
				{
					if (Series.PV[index] != 0m)
					{
						Total += Series.PV[index];
					}
				}
			}
		}

		private sealed partial class BunkPlanState
		{
			public MrpPlanner Owner;

			public int DivisionCount;

			public TSeikRc Source;

			public decimal[,] Allocation;

			public SeikTable Source2;

			public TSeikRc Demand;

			public int Index;

			public TItemMemoryRc Item;

			public Action<int> Callback;

			/// <summary>
			/// Makes the divisions at point sum to Source.PV[point]. An excess is trimmed from the
			/// last division backward. A shortfall fills divisions up to their Allocation caps,
			/// where −1 means no cap. Anything still missing goes entirely to the last division,
			/// past its cap.
			/// </summary>
			internal void RebalanceDivisions(int point)
			{
				decimal total = 0m;
				decimal amount;
				for (int division = 1; division <= DivisionCount; division++)
				{
					total += Owner.DiviPV[point, division];
				}
				if (total > Source.PV[point])
				{
					for (int division = DivisionCount; division >= 1; division--)
					{
						if (Owner.DiviPV[point, division] != 0m)
						{
							amount = Owner.Calendar.Small(Owner.DiviPV[point, division], total - Source.PV[point]);
							total -= amount;
							Owner.DiviPV[point, division] = Owner.DiviPV[point, division] - amount;
							if (total == Source.PV[point])
							{
								return;
							}
						}
					}
					return;
				}
				for (int division = 1; division <= DivisionCount; division++)
				{
					// Example: Source 10, values {2,3} and caps {4,4}. The two divisions rise to 4
					// and 4, total 8. The remaining 2 then goes to division 2, giving 6.
					if (Owner.DiviPV[point, division] < Allocation[point, division] || Allocation[point, division] == -1m)
					{
						amount = Source.PV[point] - total;
						if (Allocation[point, division] != -1m && Owner.DiviPV[point, division] + amount > Allocation[point, division])
						{
							amount = Allocation[point, division] - Owner.DiviPV[point, division];
						}
						total += amount;
						Owner.DiviPV[point, division] = Owner.DiviPV[point, division] + amount;
						if (total == Source.PV[point])
						{
							break;
						}
					}
				}
				if (total < Source.PV[point])
				{
					for (int division = DivisionCount; division >= 1; division--)
					{
						amount = Source.PV[point] - total;
						total += amount;
						Owner.DiviPV[point, division] = Owner.DiviPV[point, division] + amount;
						if (Math.Abs(total - Source.PV[point]) < Owner.Options.Gosa)
						{
							break;
						}
					}
				}
			}
		}
	}
}
