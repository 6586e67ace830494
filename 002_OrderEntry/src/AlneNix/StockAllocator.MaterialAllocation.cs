/*
 * Reserves stock for a requirement by walking lots from two activity tables, the S and P tables,
 * that still have free quantity (JITU0 greater than TUVOL+KARIUVOL), ordered by GDATE, FDATE and
 * FTIME. Each lot used gets the taken amount added to its KARIUVOL and produces one reservation
 * row. Hikiate_Genr works on a row of HikiTbl or HTmpTbl, and Hikiate_GenrJRire on a row of
 * RHikTbl. Both first search within one storage location, then retry across all locations, and
 * write any unallocated remainder as a row with no lot. GenrHikiateCancel turns an order's
 * reservations back into rows with no lot inside a transaction, and SetShortageStock picks a
 * MinasiZaik value from given quantities.
 */
using System;

namespace AlneNix {
public partial class StockAllocator {
	/// <summary>
	/// 引当てを作成する
	/// </summary>
	public void Hikiate_Genr(THikiRc HikiRc, bool HtmpMode, string dOyaFDate = "") {
		// Keta holds the quantity still to allocate, while MyKVol and MyKVol0 keep the starting
		// pair so every partial row's KVol0 is recomputed from the original values.
		decimal Keta, MyKVol, MyKVol0, wJitu0;
		string SqlWhere, tbl;
		bool OyaFlag;
		ActTable2 Qdb1;
		StockEntity Qdb2;
		HikiTable sRec;
		string SqlTop = "", SqlOnPla, SqlMLeft = "";

		// Nothing is written when the Rireki option is off or when DoSeiban is in
		// temp_fbs_SeibanSet.
		if (! AppStartup.Opt.Rireki) {
			return;
		} else if (TextExtensions.In(HikiRc.DoSeiban, AppGlobals.temp_fbs_SeibanSet)) {
			return;
		}
		// tbl is used both to reload the original row and to draw new IDs for the extra rows, so
		// both come from the same table.
		if (HtmpMode) {
			tbl = AppStartup.HTmpTbl;
			sRec = new TempData();
		} else {
			tbl = AppStartup.HikiTbl;
			sRec = new HikiTable();
		}
		Qdb1 = new ActTable2();
		Qdb2 = new StockEntity();
		try {
			// The first lot used overwrites this loaded row through Put and Post, and each further
			// lot adds a new row.
			sRec.GetSQLw("Select * from " + tbl + " where HID=" + HikiRc.HID.ToString());
			Keta = HikiRc.KVol;
			MyKVol = HikiRc.KVol;
			MyKVol0 = HikiRc.KVol0;
			OyaFlag = true;
			// When Hokan is set, the first pass only looks at lots in that location; an empty pass
			// or leftover quantity clears SqlWhere and repeats the loop once across all locations.
			if (TextExtensions.isNotNullBumo(HikiRc.Hokan)) {
				SqlWhere = " and HOKAN=" + Sql.QuoteValue(HikiRc.Hokan);
			} else {
				SqlWhere = "";
			}
			if (TextExtensions.isNull(dOyaFDate)) {
				dOyaFDate = HikiRc.NDate;
			}
			// Only lots with GDATE on or after dOyaFDate (or NDate when dOyaFDate is empty), or
			// with no GDATE, are candidates.
			SqlOnPla = " and ((GDATE>=" + Sql.QuoteValue(dOyaFDate) + ")or" + Sql.IsNull("GDATE", false) + ")";
			while (true) {
				// The P branch fills columns it lacks with constants (empty BUMO, zero times,
				// FTIME "000") so both branches line up for the union.
				SqlTop = Sql.MakeUnionSQLStr(
					"Union",
					new string[] {
						"(Select PORDER,PEDA,BUN,CODE,BUMO,HOKAN,JITU0,TUVOL,KARIUVOL,APRICE,ADTIME,ATIME,FDATE,FTIME," + Sql.MojiIns_Cast("S") + " as FROMPS," +
						Sql.NullFuncNumStrAs("GDATE", "999999999", "GDATE", false) + " From " + AppStartup.SActTbl + " Where CODE=" + Sql.QuoteValue(HikiRc.Code) + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 and KBAN=0 " +
						Sql.AndPlus(Sql.MakeKubu(Settings.SikaJituKubu, "")) +
						Sql.AndPlus(Sql.MakeNotKubuHojyo(Settings.SikaJituKubuHojyo, "")) +
						SqlWhere + SqlOnPla + SqlMLeft + ")",
						"(Select PORDER,PEDA,BUN,CODE," + Sql.MojiIns_Cast("") + " as BUMO,HOKAN,JITU0,TUVOL,KARIUVOL,HPRICE as APRICE,0 as ADTIME,0 as ATIME,FDATE," + Sql.MojiIns_Cast("000") + " as FTIME," + Sql.MojiIns_Cast("P") + " as FROMPS," +
						Sql.NullFuncNumStrAs("GDATE", "999999999", "GDATE", false) + " From " + AppStartup.PActTbl + " Where CODE=" + Sql.QuoteValue(HikiRc.Code) + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 " +
						SqlWhere + SqlOnPla + SqlMLeft + ")"
					},
					" Order by GDATE asc,FDATE asc,FTIME asc");
				if (Qdb1.GetSQL(SqlTop, false, null)) {
					do {
						// A lot rejected by FindZaikNotJYOGAI_R is skipped, and its lot fields are
						// cleared again below.
						if (Qdb2.FindZaikNotJYOGAI_R(Qdb1.Code, Qdb1.Hokan)) {
							HikiRc.iPOrder = Qdb1.POrder;
							HikiRc.iEda = Qdb1.ProcessBranch;
							HikiRc.iBun = Qdb1.Portion;
							HikiRc.fromPS = Qdb1.fromPS;
							// wJitu0 is OriginalUnitPrice minus TotalVolume minus KariUVol, and a
							// lot is used only when this exceeds Settings.Gosa.
							wJitu0 = Qdb1.OriginalUnitPrice - Qdb1.TotalVolume - Qdb1.KariUVol;
							if (wJitu0 > Settings.Gosa) {
								// Example: Keta 10 with a lot of 4 free writes a row with KVol 4
								// and leaves Keta 6. A next lot with 8 free keeps KVol 6 and
								// drives Keta to -2, which skips the return and ends both loops
								// through the Keta > 0 tests.
								if (Keta > wJitu0) {
									HikiRc.KVol = wJitu0;
									HikiRc.KVol0 = Sql.CalcNewKVol0_forHiki(MyKVol, MyKVol0, wJitu0);
								}
								Keta = Keta - wJitu0;
								// Kind 9 rows are recorded without adding to KARIUVOL, which is
								// why the cancel routine skips them too.
								if (HikiRc.HikiKu != 9) {
									if (Qdb1.fromPS == "S") {
										Sql.ExeSQL(
											"update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL+" + Sql.ParenthesizeNumber(HikiRc.KVol) + Sql.SetInputDate(false) +
											" where " + Sql.MakePOrderEKB1Str(Qdb1.POrder, Qdb1.ProcessBranch, 0, Qdb1.Portion, ""));
									} else {
										Sql.ExeSQL(
											"update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + Sql.ParenthesizeNumber(HikiRc.KVol) + Sql.SetInputDate(false) +
											" where " + Sql.MakePOrderECodeBStr(Qdb1.POrder, Qdb1.ProcessBranch, Qdb1.Code, Qdb1.Portion, ""));
									}
								}
								if (OyaFlag) {
									sRec.Put(HikiRc);
									sRec.Post(true, false, true);
									OyaFlag = false;
								} else {
									// Extra rows get a fresh ID from Code.GetMaxID(tbl) before
									// AddHiki inserts them.
									HikiRc.HID = Code.GetMaxID(tbl);
									Sql.AddHiki(sRec, ref HikiRc, true, false, false);
								}
								if (Keta == 0) {
									return;
								}
								// Prepares HikiRc for the remainder, so the next lot's row or the
								// final leftover row carries the unallocated quantity.
								HikiRc.KVol = Keta;
								HikiRc.KVol0 = Sql.CalcNewKVol0_forHiki(MyKVol, MyKVol0, Keta);
								// iPOrder and iEda are cleared only when DoSeiban is 0; otherwise
								// they keep the last lot's values.
								if (HikiRc.DoSeiban == 0) {
									HikiRc.iPOrder = "";
									HikiRc.iEda = 0;
								}
								HikiRc.iBun = 0;
								HikiRc.fromPS = "";
							}
							if (HikiRc.DoSeiban == 0) {
								HikiRc.iPOrder = "";
								HikiRc.iEda = 0;
							}
							HikiRc.iBun = 0;
							HikiRc.fromPS = "";
						}
					} while (Keta > 0 && Qdb1.Next());

					// The lots ran out with quantity left. The location-filtered pass retries
					// without its filter; otherwise the remainder becomes a lot-less row, added
					// only if some lot was already used, since the original row would otherwise
					// stay untouched.
					if (Keta > 0) {
						if (TextExtensions.isNotNull(SqlWhere)) {
							SqlWhere = "";
						} else {
							HikiRc.KVol = Keta;
							HikiRc.KVol0 = Sql.CalcNewKVol0_forHiki(MyKVol, MyKVol0, Keta);
							if (! OyaFlag) {
								HikiRc.HID = Code.GetMaxID(tbl);
								Sql.AddHiki(sRec, ref HikiRc, true, false, false);
							}
							return;
						}
					} else {
						break;
					}
				} else {
					// The query returned no lots, which is handled like running out of lots.
					if (TextExtensions.isNotNull(SqlWhere)) {
						SqlWhere = "";
					} else {
						HikiRc.KVol = Keta;
						HikiRc.KVol0 = Sql.CalcNewKVol0_forHiki(MyKVol, MyKVol0, Keta);
						if (! OyaFlag) {
							HikiRc.HID = Code.GetMaxID(tbl);
							Sql.AddHiki(sRec, ref HikiRc, true, false, false);
						}
						break;
					}
				}
			}
		} finally {
			// The cursors and the record object are released on every exit, including the early
			// returns.
			Qdb1.Free();
			Qdb2.Free();
			sRec.Free();
		}
	}

	/// <summary>
	/// 委託先用引当依頼トランに引当を作成する
	/// </summary>
	public void Hikiate_GenrJRire(RHikTable RHikData, string dOyaFDate) {
		// All holds the row values that are edited, posted back to the row loaded by REID, and
		// copied into new rows.
		RHikRecord All = RHikData.All;
		decimal Keta, wJitu0;
		string tbl, SqlWhere;
		bool OyaFlag;
		ActTable2 Qdb1;
		StockEntity Qdb2;
		RHikTable sRec;
		string SqlTop = "", SqlOnPla;
		string wSql = "";

		if (! AppStartup.Opt.Rireki) {
			return;
		} else if (TextExtensions.In(RHikData.DoSeiban, AppGlobals.temp_fbs_SeibanSet)) {
			// For DoSeiban values in the set, allocation goes ahead only when the row already
			// names an order with no BUN and no source. wSql then limits the lots to that order
			// and branch.
			if (TextExtensions.isNull(All.IPOrder) || All.IBun != 0 || TextExtensions.isNotNull(All.FromPS)) {
				return;
			}
			wSql = " and " + Sql.MakePOrderEStr(All.IPOrder, All.IEda, "");
		}

		tbl = AppStartup.RHikTbl;
		sRec = new RHikTable();
		Qdb1 = new ActTable2();
		Qdb2 = new StockEntity();
		try {
			sRec.GetSQLw("Select * from " + tbl + " where REID=" + All.REID.ToString());
			// Unlike Hikiate_Genr there is no KVol0 to recompute and no kind-9 check, so KARIUVOL
			// is raised for every lot used.
			Keta = All.KVol;
			OyaFlag = true;
			// Moto serves as the storage location filter for the first pass.
			if (TextExtensions.isNotNullBumo(All.Moto)) {
				SqlWhere = " and HOKAN=" + Sql.QuoteValue(All.Moto);
			} else {
				SqlWhere = "";
			}
			if (TextExtensions.isNull(dOyaFDate)) {
				dOyaFDate = RHikData.CDate;
			}
			SqlOnPla = " and ((GDATE>=" + Sql.QuoteValue(dOyaFDate) + ")or" + Sql.IsNull("GDATE", false) + ")";
			while (true) {
				SqlTop = Sql.MakeUnionSQLStr(
					"Union",
					new string[] {
						"(Select PORDER,PEDA,BUN,CODE,BUMO,HOKAN,JITU0,TUVOL,KARIUVOL,APRICE,ADTIME,ATIME,FDATE,FTIME," + Sql.MojiIns_Cast("S") + " as FROMPS," +
						Sql.NullFuncNumStrAs("GDATE", "999999999", "GDATE", false) + " From " + AppStartup.SActTbl + " Where CODE=" + Sql.QuoteValue(RHikData.Code) + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 and KBAN=0 " +
						Sql.AndPlus(Sql.MakeKubu(Settings.SikaJituKubu, "")) +
						Sql.AndPlus(Sql.MakeNotKubuHojyo(Settings.SikaJituKubuHojyo, "")) +
						SqlWhere + SqlOnPla + wSql + ")",
						"(Select PORDER,PEDA,BUN,CODE," + Sql.MojiIns_Cast("") + " as BUMO,HOKAN,JITU0,TUVOL,KARIUVOL,HPRICE as APRICE,0 as ADTIME,0 as ATIME,FDATE," + Sql.MojiIns_Cast("000") + " as FTIME," + Sql.MojiIns_Cast("P") + " as FROMPS," +
						Sql.NullFuncNumStrAs("GDATE", "999999999", "GDATE", false) + " From " + AppStartup.PActTbl + " Where CODE=" + Sql.QuoteValue(RHikData.Code) + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 " +
						SqlWhere + SqlOnPla + wSql + ")"
					},
					" Order by GDATE asc,FDATE asc,FTIME asc");
				if (Qdb1.GetSQL(SqlTop, false, null)) {
					do {
						if (Qdb2.FindZaikNotJYOGAI_R(Qdb1.Code, Qdb1.Hokan)) {
							All.IPOrder = Qdb1.POrder;
							All.IEda = Qdb1.ProcessBranch;
							All.IBun = Qdb1.Portion;
							All.FromPS = Qdb1.fromPS;
							wJitu0 = Qdb1.OriginalUnitPrice - Qdb1.TotalVolume - Qdb1.KariUVol;
							if (wJitu0 > Settings.Gosa) {
								if (Keta > wJitu0) {
									All.KVol = wJitu0;
								}
								// Keta may go negative when the lot has more than needed, and the
								// loop then ends through the Keta > 0 tests as in Hikiate_Genr.
								Keta = Keta - wJitu0;
								if (Qdb1.fromPS == "S") {
									Sql.ExeSQL(
										"update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL+" + Sql.ParenthesizeNumber(All.KVol) + Sql.SetInputDate(false) +
										" where " + Sql.MakePOrderEKB1Str(Qdb1.POrder, Qdb1.ProcessBranch, 0, Qdb1.Portion, ""));
								} else {
									Sql.ExeSQL(
										"update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + Sql.ParenthesizeNumber(All.KVol) + Sql.SetInputDate(false) +
										" where " + Sql.MakePOrderECodeBStr(Qdb1.POrder, Qdb1.ProcessBranch, Qdb1.Code, Qdb1.Portion, ""));
								}
								if (OyaFlag) {
									sRec.Put(All);
									sRec.Post(true, false, true);
									OyaFlag = false;
								} else {
									// New rows for further lots are numbered from RHikTbl and
									// inserted through AddRHik.
									All.REID = Code.GetMaxID(AppStartup.RHikTbl);
									Sql.AddRHik(sRec, ref All, true);
								}
								if (Keta == 0) {
									return;
								}
								All.KVol = Keta;
								if (RHikData.DoSeiban == 0) {
									All.IPOrder = "";
									All.IEda = 0;
								}
								All.IBun = 0;
								All.FromPS = "";
							}
							if (RHikData.DoSeiban == 0) {
								All.IPOrder = "";
								All.IEda = 0;
							}
							All.IBun = 0;
							All.FromPS = "";
						}
					} while (Keta > 0 && Qdb1.Next());

					// The retry and leftover logic matches Hikiate_Genr.
					if (Keta > 0) {
						if (TextExtensions.isNotNull(SqlWhere)) {
							SqlWhere = "";
						} else {
							All.KVol = Keta;
							if (! OyaFlag) {
								All.REID = Code.GetMaxID(AppStartup.RHikTbl);
								Sql.AddRHik(sRec, ref All, true);
							}
							return;
						}
					} else {
						break;
					}
				} else {
					if (TextExtensions.isNotNull(SqlWhere)) {
						SqlWhere = "";
					} else {
						All.KVol = Keta;
						if (! OyaFlag) {
							All.REID = Code.GetMaxID(AppStartup.RHikTbl);
							Sql.AddRHik(sRec, ref All, true);
						}
						break;
					}
				}
			}
		} finally {
			Qdb1.Free();
			Qdb2.Free();
			sRec.Free();
		}
	}

	/// <summary>
	/// Releases each lot reservation of the order: the lot's KARIUVOL is lowered by the row's KVol
	/// when the row added to it, a copy with no lot is added under a new ID, and the old row is deleted.
	/// </summary>
	public void GenrHikiateCancel(string dPOrder, int dEda, bool HtmpMode) {
		if (! AppStartup.Opt.Rireki) {
			return;
		}
		string tHikTbl;
		if (HtmpMode) {
			tHikTbl = AppStartup.HTmpTbl;
		} else {
			tHikTbl = AppStartup.HikiTbl;
		}
		HikiTable sHikRec = new HikiTable();
		HikiTable sHikRec1 = new HikiTable();
		sHikRec1.Open();
		string SqlWhWk;
		THikiRc HikiRc;
		try {
			// All changes run in one named transaction, and EndTrans in the finally block closes
			// it on every path.
			Sql.BeginTrans("GenrHikiateCancel", true);
			// When the order cannot be locked, the transaction is rolled back and no row is
			// touched.
			if (! Sql.LockWithHiki("", dPOrder, dEda)) {
				((SqlBuilder)Sql).RBTrans("GenrHikiateCancel", (System.Exception)null);
				return;
			}
			// Only rows that name a lot order (IPORDER not null) are processed.
			if (sHikRec.GetSQLw("Select * from " + tHikTbl + " where PORDER=" + Sql.QuoteValue(dPOrder) + " and PEDA=" + dEda.ToString() + " and " + Sql.IsNotNull("IPORDER", false))) {
				// The counter tracks progress over RecordCount rows and is stopped in the finally
				// block.
				AppStartup.Counter.Start("DenpGenryouHikiateCancel", sHikRec.RecordCount, "", true);
				do {
					if (sHikRec.HikiKu == 9 || TextExtensions.isNull(sHikRec.fromPS)) {
						// Kind 9 rows and rows with no lot never added to KARIUVOL.
					} else if (sHikRec.fromPS == "S") {
						SqlWhWk = " where " + Sql.MakePOrderEKB1Str(sHikRec.iPOrder, sHikRec.iEda, 0, sHikRec.iBun, "");
						// S lots are matched by order, branch and BUN, and P lots also by code.
						// The row's KeyVolume is subtracted from KARIUVOL.
						Sql.ExeSQLNoInputDate("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + Sql.ParenthesizeNumber(sHikRec.KeyVolume) + SqlWhWk);
					} else {
						SqlWhWk = " where " + Sql.MakePOrderECodeBStr(sHikRec.iPOrder, sHikRec.iEda, sHikRec.Code, sHikRec.iBun, "");
						Sql.ExeSQLNoInputDate("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + Sql.ParenthesizeNumber(sHikRec.KeyVolume) + SqlWhWk);
					}
					// The replacement keeps every value except the lot fields and gets a new ID.
					// The original is then deleted, so each reservation becomes an unallocated
					// row.
					HikiRc = sHikRec.All;
					HikiRc.iPOrder = "";
					HikiRc.iEda = 0;
					HikiRc.iBun = 0;
					HikiRc.fromPS = "";
					HikiRc.HID = Code.GetMaxID(tHikTbl);
					Sql.AddHiki(sHikRec1, ref HikiRc, true, false, false);
					sHikRec.Delete(true, false, true);
					AppStartup.Counter.Count();
				} while (sHikRec.NotEof);
			}
		} finally {
			Sql.EndTrans("GenrHikiateCancel");
			sHikRec.Free();
			sHikRec1.Free();
			AppStartup.Counter.Stop();
		}
	}

	/// <summary>
	/// Sets inn.MinasiZaik from the quantities, inv.HikiKu and mode inu; any path not matched
	/// leaves the field as passed in.
	/// </summary>
	void SetShortageStock(ref THActRc inn, decimal ino, decimal inp, decimal inq, decimal inr, decimal ins, int inu, HikiTable inv) {
		// For kind 1, a negative inr is used directly, and a positive inr goes through Util.Small
		// with the shortfall inp - inq when inq < inp. Example: inp 10 and inq 6 pass 4 and inr.
		if (inv.HikiKu == 1) {
			if (inr != 0) {
				if (inr < 0) {
					inn.MinasiZaik = inr;
					return;
				} else if (inq < inp) {
					inn.MinasiZaik = Util.Small(inp - inq, inr);
					return;
				}
			}
		} else {
			// When inv.ActualQuantity plus ins equals KeyVolume, inr is taken as is.
			if (inv.ActualQuantity + ins == inv.KeyVolume) {
				inn.MinasiZaik = inr;
				return;
			} else {
				// Otherwise the sign of ino - inp and inu decide the value. With ino 7, inp 5 and
				// inu 4 the result is 2. With inu 3 the value is Util.Small of 2 and inr. When ino
				// < inp, inu 5 uses Util.Large, and 4 or 6 use the plain difference.
				if (ino > inp) {
					if (TextExtensions.In(inu, new int[] { 3, 4, 6 })) {
						if (inu == 3) {
							inn.MinasiZaik = Util.Small(ino - inp, inr);
							return;
						} else {
							inn.MinasiZaik = ino - inp;
							return;
						}
					}
				} else if (ino < inp) {
					if (TextExtensions.In(inu, new int[] { 4, 5, 6 })) {
						if (inu == 5) {
							inn.MinasiZaik = Util.Large(ino - inp, inr);
							return;
						} else {
							inn.MinasiZaik = ino - inp;
							return;
						}
					}
				}
			}
		}
	}
}

}
