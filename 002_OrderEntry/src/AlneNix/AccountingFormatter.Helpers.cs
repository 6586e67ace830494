/*
 * Nested helper classes for AccountingFormatter build SQL against the seik and time tables,
 * compute per-bumo time records, and format text for output. Each helper is a state holder: the
 * caller fills its public fields first, then calls its methods, which read and overwrite those
 * same fields. SeikMerger inserts or updates SKUBU=9 rows, and the Billing/Rebuild contexts add
 * SKUBU=11 or 12 rows. FixedLoadState and FlatTimeCalculatorWithGroups carry a running "current
 * bumo" across ApplyVendorTimes calls, calling FlushAction before switching to another vendor.
 * FormatContext and DelegateCache pad, quote and check strings, pooling errors instead of
 * throwing.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlneNix {
	/// <summary>
	/// ﾃﾞｰﾀﾍﾞｰｽ操作・表示ｸﾗｽ
	/// </summary>
	public partial class AccountingFormatter {
		private sealed partial class SeikMerger {
			/// <summary>
			/// Builds an insert of a SKUBU=9 row. Only PV slots from StartIndex to Maxb whose value
			/// is nonzero become columns, so zeros are left out of the statement. Example: PV[3]=5
			/// and PV[4]=0 give columns ",PV3" and one value, KakkoF(5). Each fragment starts with
			/// a comma so it can follow the fixed NEXTBUMO column and value. HOKAN and NEXTBUMO
			/// come from the merger's own fields, not from seik.
			/// </summary>
			internal void InsertSeikRow(TSeikRc seik) {
				string columns = "";
				string values = "";

				for (int index = StartIndex; index <= AppGlobals.Maxb; index++) {
					if (seik.PV[index] != 0) {
						columns = columns + ",PV" + index;
						values = values + "," + Owner.Database.KakkoF(seik.PV[index]);
					}
				}
				//新規としてInsert  9：統合時間入力
				// must add HOKAN and NEXTBUMO
				string sql = "insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,HOKAN,NEXTBUMO" + columns + Owner.Database.DateUserStr(false) + ") Values (" + Owner.Database.MojiIns(seik.Code) + ",9," + Owner.Database.MojiIns(seik.Bumo) + "," + Owner.Database.MojiIns(Hokan) + "," + Owner.Database.MojiIns(NextBumo) + values + Owner.Database.DateUserVal(false) + ")";
				Owner.Database.ExeSQL_for_InsertWithUserSql(sql, true);
			}
			/// <summary>
			/// Emits an update with only the columns that differ. HOKAN and NEXTBUMO are compared
			/// against the merger's Hokan/NextBumo fields, while PV slots compare current with
			/// updated. When nothing differs, no statement runs.
			/// </summary>
			internal void UpdateSeikRow(TSeikRc current, TSeikRc updated) {
				string sets = "";

				if (current.Hokan != Hokan) sets += ",HOKAN=" + Owner.Database.MojiIns(Hokan);
				if (current.NextBumo != NextBumo) sets += ",NEXTBUMO=" + Owner.Database.MojiIns(NextBumo);

				for (int index = StartIndex; index <= AppGlobals.Maxb; index++){
					if (current.PV[index] != updated.PV[index]) sets += ",PV" + index + "=" + Owner.Database.KakkoF(updated.PV[index]);
				}

				if (TextExtensions.isNotNull(sets)) {
					// Every fragment begins with a comma, and starting at offset 1 drops the first
					// one. Example: ",HOKAN=x,PV3=y" becomes "HOKAN=x,PV3=y".
					sets = TextExtensions.Substr(sets, 1, 999999999);
					string sql = "update " + AppStartup.SeikTbl + " Set " + sets + " where CODE=" + Owner.Database.MojiIns(updated.Code)
						+ " and SKUBU=9 and BUMO=" + Owner.Database.MojiIns(updated.Bumo) + " and NEXTBUMO=" + Owner.Database.MojiIns(updated.NextBumo);
					Owner.Database.ExeSQLNoInputDate(sql);
				}
			}
		}
		/// <summary>
		/// Shared context for HokanRowMatcher: the engine whose Calendar converts row values, and
		/// the key row whose Hokan must be excluded.
		/// </summary>
		private sealed class CalcState {
			public AccountingFormatter Engine;
			public DataRowEditor SeikKey;
		}
		private sealed class HokanRowMatcher {
			public PActBusiness Target;
			public AccountingFormatter.CalcState Context;

			/// <summary>
			/// A row matches when its CODE equals Target.Code and its HOKAN equals Target.Hokan but
			/// not SeikKey.Hokan. If Target.Hokan equals SeikKey.Hokan, the two HOKAN tests
			/// contradict each other and no row can match.
			/// </summary>
			internal bool IsHokanMatch(DataRow row) {
				return Context.Engine.Calendar.ConvS(row["CODE"], false) == Target.Code && Context.Engine.Calendar.ConvS(row["HOKAN"], false) != Context.SeikKey.Hokan && Context.Engine.Calendar.ConvS(row["HOKAN"], false) == Target.Hokan;
			}
		}
		private sealed class BillingType0Context {
			public AccountingFormatter Engine;
			public string Code;
			public string Bumo;
			public string NextBumo;
			public TSeikRc Row;
			public SeikTable Repository;
			public int InsertedCount;

			/// <summary>
			/// Inserts a SKUBU=11 row only when none exists for this CODE/BUMO/NEXTBUMO. It stamps
			/// the key fields onto the shared Row, so Row keeps them after the call. InsertedCount
			/// grows only when AddSumi returns true.
			/// </summary>
			internal void InsertIfAbsentEleven() {
				if (!Engine.Database.ExistsSQL("select CODE from " + AppStartup.SeikTbl + " where CODE=" + Engine.Database.MojiIns(Code)
					+ " and BUMO= " + Engine.Database.MojiIns(Bumo) + " and NEXTBUMO=" + Engine.Database.MojiIns(NextBumo) + " and SKUBU=" + 11)) {
					Row.Code = Code;
					Row.Bumo = Bumo;
					Row.NextBumo = NextBumo;
					Row.SKubu = 11;
					if (Repository.AddSumi(Row)) InsertedCount++;
				}
			}
		}
		private sealed class BillingType1Context {
			public TSeikRc Row;
			public string Code;
			public string Bumo;
			public string NextBumo;
			public SeikTable Repository;
			public int InsertedCount;

			/// <summary>
			/// Unlike InsertIfAbsentEleven, this runs no existence check and uses Insert rather
			/// than AddSumi. Every call tries to add a SKUBU=11 row for the stamped key.
			/// </summary>
			internal void Save() {
				Row.Code = Code;
				Row.Bumo = Bumo;
				Row.NextBumo = NextBumo;
				Row.SKubu = 11;
				if (Repository.Insert(Row)) InsertedCount++;
			}
		}
		private sealed class RebuildState {
			public AccountingFormatter Engine;
			public string Code;
			public string Bumo;
			public string NextBumo;
			public TSeikRc Row;
			public SeikTable Repository;
			public int InsertedCount;

			/// <summary>
			/// Same pattern as InsertIfAbsentEleven, but for SKUBU=12 and through Insert. A row
			/// already present for the key leaves Row and InsertedCount untouched.
			/// </summary>
			internal void InsertIfAbsentTwelve() {
				if (!Engine.Database.ExistsSQL("select CODE from " + AppStartup.SeikTbl + " where CODE=" + Engine.Database.MojiIns(Code) + " and BUMO= " + Engine.Database.MojiIns(Bumo) + " and NEXTBUMO=" + Engine.Database.MojiIns(NextBumo) + " and SKUBU=" + 12)) {
					Row.Code = Code;
					Row.Bumo = Bumo;
					Row.NextBumo = NextBumo;
					Row.SKubu = 12;
					if (Repository.Insert(Row)) InsertedCount++;
				}
			}
		}
		/// <summary>
		/// BaseTime holds the TKUBU=0 time row of the bumo named in Bumo, and both change only
		/// inside ApplyVendorTimes. FromIndex..ToIndex bounds every TM and PV loop. Sect, Power and
		/// CaleN are refreshed from the memory cache or SectStore whenever a new vendor is loaded.
		/// </summary>
		private sealed class FixedLoadState {
			public TimeBusiness TimeRows;
			public TTimeRc BaseTime;
			public AccountingFormatter Engine;
			public string Bumo;
			public TTimeRc RateTime;
			public TTimeRc FlatTime;
			public TSectRc Sect;
			public TimeBusiness FlatRows;
			public int FromIndex;
			public int ToIndex;
			public ProcessTimeTable JikaRows;
			public Action FlushAction;
			public int MemoryMode;
			public SectionTable SectStore;
			public decimal Power;
			public int CaleN;
			public decimal STimeValue;
			public decimal DTimeValue;
			public TSeikRc Seik;
			public SeikTable SeikRows;

			/// <summary>
			/// Assigns BaseTime to TimeRows.All first, then reads TKUBU=1 into RateTime and TKUBU=2
			/// into FlatTime, with each GetSQLw replacing TimeRows.All. If either row is missing,
			/// nothing more happens.
			/// </summary>
			internal void CalculateTimes() {
				TTimeRc flatRec;
				flatRec = default;

				TimeRows.All = BaseTime; flatRec.Clear();
				if (TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl + " where BUMO=" + Engine.Database.MojiIns(Bumo) + " and TKUBU=" + "1")) {
					RateTime = TimeRows.All;
					if (TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl + " where BUMO=" + Engine.Database.MojiIns(Bumo) + " and TKUBU=" + "2")) {
						FlatTime = TimeRows.All;
						// The flat record must be built here, from FlatTime's TKUBU=2 values,
						// before the loop below overwrites FlatTime.TM with the load percentage.
						// Example: FlatTime.TM=50 and RateTime.TM=80 give a TKUBU=4 value of 40.
						if (Engine.settings.DoFlat && Sect.DoFlat > 0 && !Engine.settings.FlatMaedume) {    //ﾌﾗｯﾄﾃﾞｰﾀがあるか？ && ﾌﾗｯﾄ対象部材で計算実行されてるかどうか
							if (FlatRows.GetSQLw("select * from " + AppStartup.TimeTbl + " where BUMO=" + Engine.Database.MojiIns(Bumo) + " and TKUBU=" + "4")) {
								flatRec.Bumo = FlatTime.Bumo;
								flatRec.TKubu = 4;
								for (int index = FromIndex; index <= ToIndex; index++) {
									flatRec.TM[index] = FlatTime.TM[index] * RateTime.TM[index] / 100;
								}
								FlatRows.All = flatRec;
							} else {
								Engine.Calendar.MsgS(MessageTranslator.TransMsg(10790), null, null);
							}
						}

						for (int index = FromIndex; index <= ToIndex; index++) {
							// Stores the Waru0 result of base time against rate time, times 100
							// and rounded via OrgF45 with PeriodLoad, as the new TKUBU=2 values.
							// It then becomes TimeRows.All.
							FlatTime.TM[index] = Engine.Calendar.OrgF45(Engine.Calendar.Waru0(BaseTime.TM[index], RateTime.TM[index]) * 100, Engine.settings.PeriodLoad, 0);
						}
						//Write編纂
						TimeRows.All = FlatTime;
					}
				}
			}
			/// <summary>
			/// Reads STIME/DTIME for this code and vendor, with WCODE "NONE". If that row is
			/// absent, the call changes nothing. When the vendor differs from the current Bumo, the
			/// previous bumo is flushed first, and only if Bumo is set. The vendor's TKUBU=0 row
			/// then becomes BaseTime, or a fresh TKUBU 2/1/0 set is created from its section. After
			/// that, PV increases are turned into added time.
			/// </summary>
			internal void ApplyVendorTimes(TSeikRc source, string vendor) {
				AppStartup.Counter.CMsg2(source.Code, false);
				ProcessTimeTable jikaTable = JikaRows;
				string sql = "Select DTIME,STIME from " + AppStartup.JikaTbl + " " +
					"where CODE=" + Engine.Database.MojiIns(source.Code) + " and VENDOR=" + Engine.Database.MojiIns(vendor) + " and WCODE=" + Engine.Database.MojiIns("NONE");
				bool cacheFlag = false;
				bool found;
				System.Nullable<bool> option = default;
				if (jikaTable.GetSQL(sql, cacheFlag, option)) {
					if (this.Bumo != vendor) {
						// FlushAction has to run before BaseTime is replaced, because BaseTime
						// still holds the previous bumo's accumulated values.
						if (TextExtensions.isNotNullBumo(Bumo))
							FlushAction();
						if (TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl +
							" where BUMO=" + Engine.Database.MojiIns(vendor) + " and TKUBU=0")) {
							BaseTime = TimeRows.All;
							// With a TKUBU=0 row present, only Sect.DoFlat is refreshed, and only
							// when flat processing is on. CalculateTimes reads it later.
							if (Engine.settings.DoFlat && !Engine.settings.FlatMaedume) {
								if (MemoryMode == 1 && AppGlobals.GottenMemorySect) {
									Engine.memoryCache.SectMemory.GetSectMemory(vendor, out Sect);
								} else if (SectStore.FindBumo(vendor)) {
									Sect.DoFlat = SectStore.DoFlat;
								} else {
									Sect.Clear();
								}
							}
						} else {
							//作業時間ﾃﾞｰﾀ(TKUBU=0)がなかった場合，TKUBU=1の情報を基にbumoを作成する．
							if (MemoryMode == 1 && AppGlobals.GottenMemorySect) {
								found = Engine.memoryCache.SectMemory.GetSectMemory(vendor, out Sect);
							} else {
								found = SectStore.FindBumo(vendor);
								if (found) {
									Sect.Power = SectStore.Power;
									Sect.CaleN = SectStore.CaleN;
									Sect.CalePowerN = SectStore.CalePowerN;
									Sect.BunrS = SectStore.BunrS;
									Sect.DoFlat = SectStore.DoFlat;
								} else {
									Sect.Clear();
								}
							}
							// If the section is not found, no rows are written and BaseTime keeps
							// the previous bumo. Bumo is then set back to that bumo at the end of
							// the call.
							if (found) {
								Power = Sect.Power;
								CaleN = Sect.CaleN;
								//もし見つかったら
								BaseTime.Clear();
								BaseTime.Bumo = vendor;
								BaseTime.TKubu = 2;
								TimeRows.Insert(BaseTime);//開始日時 の書き込み
								BaseTime.Clear();
								BaseTime.Bumo = vendor;
								BaseTime.TKubu = 1;
								//最初と最後を計算
								int powerN;
								powerN = Sect.CalePowerN;
								// A CalePowerN of 0 is treated as 1, so GetPowerDays always gets a
								// nonzero table number.
								if (powerN == 0) powerN = 1;  //読み込めなくて，0だったら
								for (int index = FromIndex; index <= ToIndex; index++) {
									// Calendar values above 9000 have 9000 taken off before
									// multiplying. Example: 9000.5 with Power 8 gives 4, while 2
									// with Power 8 gives 16. UsePowerCalendar swaps the flat Power
									// for the per-index GetPowerDays value.
									if (Engine.Calendar.GetCDays(CaleN, index) > 9000.0m) {
										//最後の日には少し少なく
										if (!Engine.settings.UsePowerCalendar) BaseTime.TM[index] = (Engine.Calendar.GetCDays(CaleN, index) - 9000.0m) * Power;
										else BaseTime.TM[index] = (Engine.Calendar.GetCDays(CaleN, index) - 9000.0m) * Engine.Calendar.GetPowerDays(powerN, index);

									} else {
										if (!Engine.settings.UsePowerCalendar) BaseTime.TM[index] = Engine.Calendar.GetCDays(CaleN, index) * Power;
										else BaseTime.TM[index] = Engine.Calendar.GetCDays(CaleN, index) * Engine.Calendar.GetPowerDays(powerN, index);
									}
								}
								TimeRows.Insert(BaseTime);
								BaseTime.Clear();
								BaseTime.Bumo = vendor;
								BaseTime.TKubu = 0;//作業時間
								// After inserting TKUBU 2, 1 and an empty 0, BaseTime remains that
								// empty TKUBU=0 record for the vendor. The re-read below only
								// checks that the insert landed.
								TimeRows.Insert(BaseTime);
								//SQLで書き込まれたか
								if (!TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl +
										" where BUMO=" + Engine.Database.MojiIns(vendor) + " and TKUBU=0")) {
									Engine.Calendar.MsgS(MessageTranslator.TransMsg(15085), null, null);   // "積算時間データ のTKUBU=0がテーブルにありません．"
								}
							}
						}
					}
					//FLAT時間付加 の為にインスタンスを取得

					STimeValue = JikaRows.STime;
					DTimeValue = JikaRows.DTime;
					// For each nonzero PV slot, adds time to FukaOrgValList for source.Bumo. With
					// a SKUBU=2 row, only a positive increase counts: PV 10 against 6, STime 2 and
					// DTime 3 adds 4*2+3=11. A drop or no change adds nothing. Without such a row,
					// the full PV is used: 10*2+3=23. BaseTime.TM takes the running total, which
					// builds up across calls.
					for (int index = FromIndex; index <= ToIndex; index++) {
						if (source.PV[index] != 0) {
							if (MemoryMode == 1 && AppGlobals.GottenMemorySeik) {
								if (Engine.memoryCache.SeikMemory.GetSeikMemory0(source.Code, source.Bumo, source.NextBumo, 2, out Seik)) {
									if (source.PV[index] - Seik.PV[index] > 0) {
										Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + Engine.Calendar.Large(source.PV[index] - Seik.PV[index], 0) * STimeValue + DTimeValue;
										BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
									}
								} else {
									Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + source.PV[index] * STimeValue + DTimeValue;
									BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
								}
							} else {
								SeikTable seikTable = SeikRows;
								string seikSql = "select * from " + AppStartup.SeikTbl +
									" where CODE=" + Engine.Database.MojiIns(source.Code) +
									" and BUMO=" + Engine.Database.MojiIns(source.Bumo) +
									" and NEXTBUMO=" + Engine.Database.MojiIns(source.NextBumo) +
									" and SKUBU=2";
								bool seikFlag = false;
								option = default;
								if (seikTable.GetSQL(seikSql, seikFlag, option)) {
									Seik = SeikRows.All;
									if (source.PV[index] - Seik.PV[index] > 0) {
										Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + Engine.Calendar.Large(source.PV[index] - Seik.PV[index], 0) * STimeValue + DTimeValue;
										BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
									}
								} else {
									Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + source.PV[index] * STimeValue + DTimeValue;
									BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
								}
							}
						}
					}
					// Records which bumo BaseTime now belongs to, so a later call with the same
					// vendor skips the flush and reload.
					Bumo = BaseTime.Bumo;
					AppStartup.Counter.CMsg(this.Bumo);
				}
			}
		}
		/// <summary>
		/// Same flow as FixedLoadState with two differences. ProcessedBumos makes the TKUBU=4 flat
		/// record, or its missing-data message, happen once per bumo. A SkipCode of 999 turns off
		/// both that step and the Sect.DoFlat refresh.
		/// </summary>
		private sealed class FlatTimeCalculatorWithGroups {
			public TimeBusiness TimeRows;
			public TTimeRc BaseTime;
			public AccountingFormatter Engine;
			public string Bumo;
			public TTimeRc RateTime;
			public TTimeRc FlatTime;
			public List<string> ProcessedBumos;
			public int SkipCode;
			public TSectRc Sect;
			public TimeBusiness FlatRows;
			public int FromIndex;
			public int ToIndex;
			public ProcessTimeTable JikaRows;
			public Action FlushAction;
			public int MemoryMode;
			public SectionTable SectStore;
			public decimal Power;
			public int CaleN;
			public decimal STimeValue;
			public decimal DTimeValue;
			public TSeikRc Seik;
			public SeikTable SeikRows;

			internal void CalculateTimes() {
				TTimeRc flatRec;
				flatRec = default;

				TimeRows.All = BaseTime; flatRec.Clear();
				if (TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl + " where BUMO=" + Engine.Database.MojiIns(Bumo) + " and TKUBU=1")) {
					RateTime = TimeRows.All;
					if (TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl + " where BUMO=" + Engine.Database.MojiIns(Bumo) + " and TKUBU=2")) {
						FlatTime = TimeRows.All;
						// The bumo is added to ProcessedBumos even when the TKUBU=4 row is
						// missing, so message 10790 is shown at most once per bumo for the list's
						// lifetime.
						if (!ProcessedBumos.Contains(FlatTime.Bumo) && (SkipCode != 999) && Engine.settings.DoFlat && Sect.DoFlat > 0 && !Engine.settings.FlatMaedume) {  //ﾌﾗｯﾄﾃﾞｰﾀがあるか？ && ﾌﾗｯﾄ対象部材で計算実行されてるかどうか && 記録済みの部材はない
							if (FlatRows.GetSQLw("select * from " + AppStartup.TimeTbl + " where BUMO=" + Engine.Database.MojiIns(Bumo) + " and TKUBU=4")) {
								flatRec.Bumo = FlatTime.Bumo;
								flatRec.TKubu = 4;
								for (int index = FromIndex; index <= ToIndex; index++) {
									flatRec.TM[index] = FlatTime.TM[index] * RateTime.TM[index] / 100;
								}
								FlatRows.All = flatRec;
							} else {
								Engine.Calendar.MsgS(MessageTranslator.TransMsg(10790), null, null);
							}
							ProcessedBumos.Add(FlatTime.Bumo); //記録
						}

						//------------------------------加算した値のやつの処理
						for (int index = FromIndex; index <= ToIndex; index++) {
							FlatTime.TM[index] = Engine.Calendar.OrgF45((Engine.Calendar.Waru0(BaseTime.TM[index], RateTime.TM[index]) * 100), Engine.settings.PeriodLoad, 0);
						}
						//Write編纂
						TimeRows.All = FlatTime;
					}
				}
			}
			/// <summary>
			/// Same steps as FixedLoadState.ApplyVendorTimes, including the flush-before-switch
			/// order and the positive-increase rule. The one difference is that SkipCode 999 leaves
			/// Sect unrefreshed when a TKUBU=0 row exists.
			/// </summary>
			internal void ApplyVendorTimes(TSeikRc source, string vendor) {
				AppStartup.Counter.CMsg2(source.Code, false);
				ProcessTimeTable jikaTable = JikaRows;
				string sql = "Select DTIME,STIME from " + AppStartup.JikaTbl + " " +
							"where CODE=" + Engine.Database.MojiIns(source.Code) + " and VENDOR=" + Engine.Database.MojiIns(vendor) + " and WCODE=" + Engine.Database.MojiIns("NONE");
				bool cacheFlag = false;
				bool found;
				System.Nullable<bool> option;
				option = default(System.Nullable<bool>);
				if (jikaTable.GetSQL(sql, cacheFlag, option)) {
					if (this.Bumo != vendor) {
						if (TextExtensions.isNotNullBumo(this.Bumo))
							FlushAction();
						if (TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl +
							" where BUMO=" + Engine.Database.MojiIns(vendor) + " and TKUBU=0")) {
							BaseTime = TimeRows.All;
							// Skipping the refresh leaves Sect as it was for the previous vendor.
							// CalculateTimes ignores it anyway under SkipCode 999.
							if (SkipCode != 999 && Engine.settings.DoFlat && !Engine.settings.FlatMaedume) {
								if (MemoryMode == 1 && AppGlobals.GottenMemorySect) {
									Engine.memoryCache.SectMemory.GetSectMemory(vendor, out Sect);
								} else if (SectStore.FindBumo(vendor)) {
									Sect.DoFlat = SectStore.DoFlat;
								} else {
									Sect.Clear();
								}
							}
						} else {
							//作業時間ﾃﾞｰﾀ(TKUBU=0)がなかった場合，TKUBU=1の情報を基にbumoを作成する．
							if (MemoryMode == 1 && AppGlobals.GottenMemorySect) {
								found = Engine.memoryCache.SectMemory.GetSectMemory(vendor, out Sect);
							} else {
								found = SectStore.FindBumo(vendor);
								if (found) {
									Sect.Power = SectStore.Power;
									Sect.CaleN = SectStore.CaleN;
									Sect.CalePowerN = SectStore.CalePowerN;
									Sect.BunrS = SectStore.BunrS;
									Sect.DoFlat = SectStore.DoFlat;
								} else {
									Sect.Clear();
								}
							}
							if (found) {
								Power = Sect.Power;
								CaleN = Sect.CaleN;
								//もし見つかったら
								BaseTime.Clear();
								BaseTime.Bumo = vendor;
								BaseTime.TKubu = 2;
								TimeRows.Insert(BaseTime);//開始日時 の書き込み
								BaseTime.Clear();
								BaseTime.Bumo = vendor;
								BaseTime.TKubu = 1;
								//最初と最後を計算
								int powerN;
								powerN = Sect.CalePowerN;
								if (powerN == 0) powerN = 1;  //読み込めなくて，0だったら
								for (int index = FromIndex; index <= ToIndex; index++) {
									if (Engine.Calendar.GetCDays(CaleN, index) > 9000.0m) {
										//最後の日には少し少なく
										if (!Engine.settings.UsePowerCalendar) BaseTime.TM[index] = (Engine.Calendar.GetCDays(CaleN, index) - 9000.0m) * Power;
										else BaseTime.TM[index] = (Engine.Calendar.GetCDays(CaleN, index) - 9000.0m) * Engine.Calendar.GetPowerDays(powerN, index);

									} else {
										if (!Engine.settings.UsePowerCalendar) BaseTime.TM[index] = Engine.Calendar.GetCDays(CaleN, index) * Power;
										else BaseTime.TM[index] = Engine.Calendar.GetCDays(CaleN, index) * Engine.Calendar.GetPowerDays(powerN, index);
									}
								}
								TimeRows.Insert(BaseTime);
								BaseTime.Clear();
								BaseTime.Bumo = vendor;
								BaseTime.TKubu = 0;//作業時間
								TimeRows.Insert(BaseTime);
								//SQLで書き込まれたか
								if (!TimeRows.GetSQLw("select * from " + AppStartup.TimeTbl +
									" where BUMO=" + Engine.Database.MojiIns(vendor) + " and TKUBU=0")) {
									Engine.Calendar.MsgS(MessageTranslator.TransMsg(15085), null, null);   // "積算時間データ のTKUBU=0がテーブルにありません．"
								}
							}
						}
					}
					//FLAT時間付加 の為にインスタンスを取得

					STimeValue = JikaRows.STime;
					DTimeValue = JikaRows.DTime;
					for (int index = FromIndex; index <= ToIndex; index++) {
						if (source.PV[index] != 0) {
							if (MemoryMode == 1 && AppGlobals.GottenMemorySeik) {
								if (Engine.memoryCache.SeikMemory.GetSeikMemory0(source.Code, source.Bumo, source.NextBumo, 2, out Seik)) {
									if (source.PV[index] - Seik.PV[index] > 0) {
										//加算する
										Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + Engine.Calendar.Large(source.PV[index] - Seik.PV[index], 0) * STimeValue + DTimeValue;
										BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
									}
								} else {
									Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + source.PV[index] * STimeValue + DTimeValue;
									BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
								}
							} else {
								SeikTable seikTable = SeikRows;
								string seikSql = "select * from " + AppStartup.SeikTbl + " " +
									"where CODE=" + Engine.Database.MojiIns(source.Code) + " and BUMO=" + Engine.Database.MojiIns(source.Bumo) + " " +
									"and NEXTBUMO=" + Engine.Database.MojiIns(source.NextBumo) + " and SKUBU=" + 2;
								bool seikFlag = false;
								option = default;
								if (seikTable.GetSQL(seikSql, seikFlag, option)) {
									Seik = SeikRows.All;
									if (source.PV[index] - Seik.PV[index] > 0) {
										//加算する
										Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + Engine.Calendar.Large(source.PV[index] - Seik.PV[index], 0) * STimeValue + DTimeValue;
										BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
									}
								} else {
									Engine.FukaOrgValList[source.Bumo][index] = Engine.FukaOrgValList[source.Bumo][index] + source.PV[index] * STimeValue + DTimeValue;
									BaseTime.TM[index] = Engine.FukaOrgValList[source.Bumo][index];
								}
							}
						}
					}
					Bumo = BaseTime.Bumo;
					AppStartup.Counter.CMsg(this.Bumo);
				}
			}
		}
		/// <summary>
		/// Truncator and Quoter are supplied by the caller. PadRight and PadLeft go through
		/// Truncator, and EscapeQuote through Quoter, so their behaviour depends on what was
		/// assigned.
		/// </summary>
		private sealed class FormatContext {
			public AccountingFormatter Engine;
			public Func<string, int, string> Truncator;
			public JournalEntry FormatSettings;
			public Func<string, string> Quoter;
			/// <summary>
			/// Returns the CutStr result in every case. A text whose Length exceeds the limit also
			/// pools an error naming the original text, the cut text and the limit, so over-long
			/// input is reported but never rejected.
			/// </summary>
			internal string TruncateToLength(string text, int length) {
				string cut = Engine.Calendar.CutStr(text, length);
				if (text.Length > length) {
					AppStartup.Err.Pool(MessageTranslator.TransMsg(32497), MessageTranslator.TransMsg(34803) + text + MessageTranslator.TransMsg(34804) + cut + MessageTranslator.TransMsg(34805) + length);
				}
				return cut;
			}
			internal string PadRight(string text, int length) {
				text = Truncator(text, length);
				int textLength = text.Length;
				// Appends length minus the truncated length in spaces, taken from the fixed blank
				// string. Example: "AB" at length 5 gives "AB   ".
				return text + TextExtensions.Substr("                                                                                                                       ", 0, length - textLength);
			}
			internal string PadLeft(string text, int length) {
				text = Truncator(text, length);
				int textLength = text.Length;
				// Mirror of PadRight, with the spaces placed before the text. Example: "AB" at
				// length 5 gives "   AB".
				return TextExtensions.Substr("                                                                                                                       ", 0, length - textLength) + text;
			}
			internal string FormatDecimal(decimal value) {
				// The number of decimal places comes from FormatSettings.GakuDecimalPoint, so
				// FormatSettings must be set before the first call.
				return Engine.Calendar.FormatDbl(Engine.Calendar.MakeFormat(FormatSettings.GakuDecimalPoint), value);
			}
			internal string QuoteString(string text) {
				return Engine.Calendar.SurroundAddStr("\"", "\"", text, false);
			}
			internal string EscapeQuote(string text) {
				// Doubles each embedded double quote before quoting. Example: say "hi" becomes say
				// ""hi"". The result is then passed to Quoter.
				Engine.Calendar.ReplaseSearchStr(ref text, "\"", "\"\"", true, new TSQLSearchPosOptions[0]);
				return Quoter(text);
			}
		}
		// 数値だけかチェック
		[Serializable]
		private sealed class DelegateCache {
			/// <summary>
			/// Single shared instance, with SharedValidator as a static delegate slot next to it.
			/// </summary>
			public static readonly AccountingFormatter.DelegateCache Instance = new AccountingFormatter.DelegateCache();
			public static Func<string, string, string> SharedValidator;
			/// <summary>
			/// Blank or whitespace-only input returns "". Other input is checked with
			/// Convert.ToInt32, and a failure only pools an error, so the original untrimmed value
			/// is still returned. Example: "12a" pools an error and returns "12a", while " 12 "
			/// passes because ToInt32 accepts surrounding whitespace. A null value throws at Trim,
			/// so callers must pass a string.
			/// </summary>
			internal string ValidateInteger(string label, string value) {
				string result = "";
				if (TextExtensions.isNotNull(value.Trim())) {
					try {
						Convert.ToInt32(value);
					} catch (Exception) {
						AppStartup.Err.Pool(MessageTranslator.TransMsg(7744), MessageTranslator.TransMsg(32496) + label + " : " + value + MessageTranslator.TransMsg(20134));
					}
					result = value;
				}
				return result;
			}
		}
	}
}
