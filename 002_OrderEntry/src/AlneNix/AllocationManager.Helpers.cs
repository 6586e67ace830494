/*
 * Helpers for AllocationManager that change slip, action and hiki records, mostly through SQL
 * built from AppStartup table names and Database key helpers. ApplySlipChange works on a slip in
 * memory and reports back through ref parameters, while the other members write straight to the
 * database. The two JoinHiki overloads fold one hiki row's volumes into an existing matching row.
 * JoinHikiAll goes the other way, pulling every matching row into the given row. The CountHenkou
 * methods read through the shared slipQuery and map fields, so each call moves those cursors.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
	public partial class AllocationManager
	{
		/// <summary>
		/// Adds volume to KARIUVOL in the S table, keyed without code, or in the P table, keyed
		/// with code. Any other actKind writes nothing, and a negative volume lowers the total.
		/// </summary>
		private void AddKariuVolume(decimal volume, string code, string pOrder, int pEda, int kBan, string actKind)
		{
			if (actKind == "S")
			{
				Database.ExeSQL(string.Concat(new string[]
				{
					"Update ",
					AppStartup.SActTbl,
					" set KARIUVOL=KARIUVOL+",
					Database.ParenthesizeNumber(volume),
					Database.SetInputDate(false),
					" where ",
					AppStartup.LedgerDb.MakePOrderEKBStr(pOrder, pEda, 0, kBan, "")
				}));
				return;
			}
			if (actKind == "P")
			{
				Database.ExeSQL(string.Concat(new string[]
				{
					"Update ",
					AppStartup.PActTbl,
					" set KARIUVOL=KARIUVOL+",
					Database.ParenthesizeNumber(volume),
					Database.SetInputDate(false),
					" where ",
					AppStartup.LedgerDb.MakePOrderECodeBStr(pOrder, pEda, code, kBan, "")
				}));
			}
		}

		/// <summary>
		/// Works from orgSlip's volumes plus the two diffs and writes the result into slip, changed
		/// and seibanText. When both diffs are zero it only clears the seiban on kaijyo, runs the
		/// delegate and returns.
		/// </summary>
		private void ApplySlipChange(string seiban, int bEda, ref TSlipRc slip, TSlipRc orgSlip, HikiTable hiki, ref string seibanText, ref bool changed, bool isDelete, bool isKaijyo, decimal kVolDiff, decimal hVolDiff)
		{
			SlipApplyContext context = new SlipApplyContext();
			context.maw = hiki;
			context.b = this;
			// The delegate is bound to a context holding hiki and this manager, and it is called
			// at most once per path.
			Func<TSlipRc, TSlipRc> applyHiki = new Func<TSlipRc, TSlipRc>(context.a);
			if (hVolDiff == 0m && kVolDiff == 0m)
			{
				if (isKaijyo)
				{
					slip.ClearSeib();
					seibanText = AllocationManager.cNull;
				}
				slip = applyHiki(slip);
				changed = true;
				return;
			}
			// Example: orgSlip.HVol 10 with hVolDiff -4 gives newHVol 6, while a diff of -12 gives
			// -2 and reaches the Err.Exit below.
			decimal newHVol = orgSlip.HVol + hVolDiff;
			decimal newKVol = orgSlip.KVol + kVolDiff;
			// excess is computed only when KVol shrinks and otherwise stays zero, so the clearing
			// check near the end then depends only on isDelete or isKaijyo.
			decimal excess = default(decimal);
			if (kVolDiff < 0m)
			{
				excess = GetExcessVolume(slip, context.maw);
			}
			if (newHVol < 0m)
			{
				AppStartup.Err.Exit(MessageTranslator.TransMsg(36227) + "\r\n" + MessageTranslator.TransMsg(36228) + "\r\n" + MessageTranslator.TransMsg(36229) + "\r\n" + Database.MakeCodePOrderEKMsg(slip.Code, slip.POrder, slip.PEda, slip.KBan) + "\r\n" + MessageTranslator.TransMsg(36270) + orgSlip.HVol.ToString() + MessageTranslator.TransMsg(36271) + hVolDiff.ToString());
			}
			// Volumes are left unchanged only for a kaijyo against a hiki whose ActualQuantity is
			// nonzero.
			if (context.maw.ActualQuantity == 0m || !isKaijyo)
			{
				slip.HVol = Util.Large(newHVol, excess);
				changed = true;
				// Lot rounding runs only for a plain change, not a delete or kaijyo, when
				// ChangeOtherSeiban is set and the slip carries a different seiban or branch than
				// the hiki.
				if (!(isDelete | isKaijyo) && ConfigSettings.ChangeOtherSeiban && (slip.Seiban != context.maw.Seiban || slip.BEda != context.maw.BEda))
				{
					if (kVolDiff > 0m)
					{
						// When KVol grows, only DoSeiban 2 slips whose HVol exceeds KVol0 are
						// rounded. For example, KVol0 100 and HVol 130 send an overVol of 30
						// through Furyou and lot rounding, and the net part goes back to KVol0.
						if (slip.DoSeiban == 2 && slip.HVol > orgSlip.KVol0)
						{
							decimal overVol = slip.HVol - orgSlip.KVol0;
							TItemMemoryRc itemRc = default(TItemMemoryRc);
							Database.GetItemRc(orgSlip.Code, orgSlip.Bumo, ref itemRc, "", true);
							decimal lotVol = Database.LotMatome(Util.FuryouKomiVol(overVol, itemRc.Furyou), itemRc.LotCount, itemRc.LotSize, itemRc.LotSize2, false, true);
							slip.KVol0 = orgSlip.KVol0 + Util.FuryouNasiVol(lotVol, itemRc.Furyou);
							slip.KVol = orgSlip.KVol + lotVol;
						}
					}
					else if (kVolDiff < 0m)
					{
						// When KVol shrinks, KVol is rebuilt from the whole HVol after lot
						// rounding and combined with TJitu and TJituM. KVol0 then moves by the net
						// of the change from orgSlip.KVol.
						TItemMemoryRc itemRc2 = default(TItemMemoryRc);
						Database.GetItemRc(orgSlip.Code, orgSlip.Bumo, ref itemRc2, "", true);
						decimal lotVol2 = Database.LotMatome(Util.FuryouKomiVol(slip.HVol, itemRc2.Furyou), itemRc2.LotCount, itemRc2.LotSize, itemRc2.LotSize2, false, true);
						lotVol2 = Util.Large(lotVol2, Util.Large(slip.TJitu, slip.TJituM));
						slip.KVol0 = orgSlip.KVol0 + Util.FuryouNasiVol(lotVol2 - orgSlip.KVol, itemRc2.Furyou);
						slip.KVol = lotVol2;
					}
				}
				if (kVolDiff < 0m)
				{
					slip = applyHiki(slip);
				}
			}
			// The seiban is cleared only while the slip still matches the caller's seiban and
			// branch. Comparison is plain string equality, so null and empty differ.
			if (MatchesSlip(seiban, bEda, slip))
			{
				// A total at or below zero always clears the seiban. The return skips the excess
				// check below.
				if (newKVol <= 0m)
				{
					slip.ClearSeib();
					if ((TextExtensions.In(slip.DoSeiban, new int[]
					{
						2
					}) && slip.PSumi != "Q") & isDelete)
					{
						slip.KVol = 0m;
					}
					seibanText = AllocationManager.cNull;
					return;
				}
				// A delete or kaijyo clears the seiban only when no excess remains.
				if ((isDelete || isKaijyo) && excess <= 0m)
				{
					slip.ClearSeib();
					seibanText = AllocationManager.cNull;
				}
			}
		}

		/// <summary>
		/// The seiban is always cleared. IP fields are cleared in memory and in HActTbl only when
		/// the hiki is not both issued and confirmed and has no actual quantity.
		/// </summary>
		private void ClearIPOrder(ref HikiTable hiki, bool isIssued, bool isConfirmed)
		{
			hiki.ClearSeib(false);
			if (!isIssued || !isConfirmed)
			{
				if (hiki.ActualQuantity == 0m)
				{
					hiki.ClearIP();
					Database.ExeSQL("update " + AppStartup.HActTbl + " set IPORDER='',IEDA=0,IBUN=0" + Database.SetInputDate(false) + " where HID=" + hiki.HID.ToString());
				}
			}
		}

		private void SplitHiki(HikiTable hiki, ref System.Collections.Generic.List<THikiRc> hikiList, decimal newKVol)
		{
			// The new row starts as a copy of hiki's current record. KVol0 is recalculated from
			// the old KVol and KVol0 before KVol is replaced, because the calculation needs the
			// old values.
			THikiRc newHiki = hiki.All;
			newHiki.DontCopy();
			newHiki.KVol0 = Database.CalcNewKVol0_forHiki(newHiki.KVol, newHiki.KVol0, newKVol);
			newHiki.KVol = newKVol;
			newHiki.ClearSeib();
			// The HID comes from IdCounter.GetMaxID. The caller's hiki record is not resized here.
			newHiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
			HikiTable table = new HikiTable();
			table.Insert(newHiki, TDMode.New, true, false, false);
			hikiList.Add(newHiki);
		}

		/// <summary>引当テーブルを統合する</summary>
		public void JoinHiki(ref THikiRc hrc)
		{
			// Finds another row, different HID and null FROMPS, with the same order, branch, code,
			// WCODE, seiban, IP order and HOKAN, plus KEDA when MakeHikiByEachPrtsData is set. Its
			// volumes absorb hrc's, and hrc's are zeroed but the row is not deleted. Rows whose
			// fromPS is in cFromPSSet are skipped.
			HikiTable hiki = new HikiTable();
			if (TextExtensions.In(hrc.fromPS, AppGlobals.cFromPSSet))
			{
				return;
			}
			string kedaCond = "";
			if (ConfigSettings.MakeHikiByEachPrtsData)
			{
				kedaCond = " and KEDA=" + Util.ConvS(hrc.KEda, false);
			}
			if (hiki.GetSQL("select HID,KVOL,KVOL0 from " + AppStartup.HikiTbl + " where " + Database.MakePOrderECodeStr(hrc.POrder, hrc.PEda, hrc.Code, "") + " and WCODE=" + Database.QuoteValue(hrc.WCode) + kedaCond + " and " + Database.MakeSeibEStr(hrc.Seiban, new int?(hrc.BEda), "") + " and " + Database.MakeIPOrderEBStr(hrc.iPOrder, hrc.iEda, hrc.iBun, "") + " and HOKAN=" + Database.QuoteValue(hrc.Hokan) + " and " + Database.IsNull("FROMPS", false) + " and " + AppStartup.LedgerDb.NotEqOrNull("HID", hrc.HID.ToString()), false, null))
			{
				// Only the first matching row receives the volume.
				hiki.KeyVolume += hrc.KVol;
				hiki.KeyVolumeOriginal += hrc.KVol0;
				hiki.Post(true, false, true);
				hrc.KVol = 0m;
				hrc.KVol0 = 0m;
			}
		}

		public void JoinHiki(ref HikiTable kohd)
		{
			// Same merge for a HikiTable source. The FROMPS check runs only when that field
			// exists, and the zeroed volumes stay on kohd.
			HikiTable hiki = new HikiTable();
			if (kohd.FieldExist("FROMPS") && TextExtensions.In(kohd.fromPS, AppGlobals.cFromPSSet))
			{
				return;
			}
			string kedaCond = "";
			if (ConfigSettings.MakeHikiByEachPrtsData)
			{
				kedaCond = " and KEDA=" + Util.ConvS(kohd.KBranchNumber, false);
			}
			if (hiki.GetSQL("select HID,KVOL,KVOL0,INPUTDATE,INPUTUSER from " + AppStartup.HikiTbl + " where " + Database.MakePOrderECodeStr(kohd.POrder, kohd.ProcessBranch, kohd.Code, "") + " and WCODE=" + Database.QuoteValue(kohd.WCode) + kedaCond + " and " + Database.MakeSeibEStr(kohd.Seiban, new int?(kohd.BEda), "") + " and " + Database.MakeIPOrderEBStr(kohd.iPOrder, kohd.iEda, kohd.iBun, "") + " and HOKAN=" + Database.QuoteValue(kohd.Hokan) + " and " + Database.IsNull("FROMPS", false) + " and " + AppStartup.LedgerDb.NotEqOrNull("HID", kohd.HID.ToString()), false, null))
			{
				hiki.KeyVolume += kohd.KeyVolume;
				hiki.KeyVolumeOriginal += kohd.KeyVolumeOriginal;
				hiki.Post(true, false, true);
				kohd.KeyVolume = 0m;
				kohd.KeyVolumeOriginal = 0m;
			}
		}

		/// <summary>引当テーブルを統合する（払出取消し用）</summary>
		public void JoinHikiAll(THikiRc hrc)
		{
			// The direction is reversed: every other matching row is added into hrc's row and
			// deleted. Nothing happens if hrc's own row no longer exists.
			HikiTable hiki = new HikiTable();
			if (TextExtensions.In(hrc.fromPS, AppGlobals.cFromPSSet))
			{
				return;
			}
			if (!Database.ExistsSQL(" select HID from " + AppStartup.HikiTbl + " where HID= " + hrc.HID.ToString()))
			{
				return;
			}
			// An empty seiban or IP order switches to Database.IsNull conditions, because an
			// equality test would not match those rows.
			string seibanCond = "SEIBAN=" + Database.QuoteValue(hrc.Seiban);
			if (TextExtensions.isNull(hrc.Seiban))
			{
				seibanCond = Database.IsNull("SEIBAN", false);
			}
			string iPOrderCond = "IPORDER=" + Database.QuoteValue(hrc.iPOrder);
			if (TextExtensions.isNull(hrc.iPOrder))
			{
				iPOrderCond = Database.IsNull("IPORDER", false);
			}
			string kedaCond = "";
			if (ConfigSettings.MakeHikiByEachPrtsData)
			{
				kedaCond = " and KEDA=" + Util.ConvS(hrc.KEda, false);
			}
			if (hiki.GetSQL("select HID,KVOL,KVOL0 from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(hrc.POrder, hrc.PEda, "") + " and CODE=" + Database.QuoteValue(hrc.Code) + " and WCODE=" + Database.QuoteValue(hrc.WCode) + kedaCond + " and " + seibanCond + " and BEDA=" + hrc.BEda.ToString() + " and " + iPOrderCond + " and IEDA=" + hrc.iEda.ToString() + " and IBUN=" + hrc.iBun.ToString() + " and HOKAN=" + Database.QuoteValue(hrc.Hokan) + " and " + Database.IsNull("FROMPS", false) + " and " + AppStartup.LedgerDb.NotEqOrNull("HID", hrc.HID.ToString()), false, null))
			{
				// GetSQL has already positioned on the first row, so a do-while handles it before
				// Next.
				do
				{
					hrc.KVol += hiki.KeyVolume;
					hrc.KVol0 += hiki.KeyVolumeOriginal;
					Database.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + hiki.HID.ToString());
				}
				while (hiki.Next());
				// Runs only after at least one row was absorbed, and it writes the totals without
				// touching the input date.
				Database.ExeSQLNoInputDate(string.Concat(new string[]
				{
					"update ",
					AppStartup.HikiTbl,
					" set KVOL=",
					Database.ParenthesizeNumber(hrc.KVol),
					",KVOL0=",
					Database.ParenthesizeNumber(hrc.KVol0),
					" where HID=",
					hrc.HID.ToString()
				}));
			}
		}

		private bool MatchesSlip(string seiban, int bEda, TSlipRc slip)
		{
			return seiban == slip.Seiban && bEda == slip.BEda;
		}

		private bool MatchesSlipRecord(string seiban, int bEda, DataRowEditor record)
		{
			return seiban == record.Seiban && bEda == record.BEda;
		}

		/// <summary>
		/// None2 is never a target, Full2 matches only DoSeiban 1 and S matches only 4. Both
		/// matches any value in fbs_SeibanSet, and any other mode gives false.
		/// </summary>
		private bool IsKaijyoTarget(AllocationManager.TKaijyoMode mode, int doSeiban)
		{
			if (mode == AllocationManager.TKaijyoMode.None2)
			{
				return false;
			}
			if (mode == AllocationManager.TKaijyoMode.Full2 && TextExtensions.In(doSeiban, new int[]
			{
				1
			}))
			{
				return true;
			}
			if (mode == AllocationManager.TKaijyoMode.S && TextExtensions.In(doSeiban, new int[]
			{
				4
			}))
			{
				return true;
			}
			return mode == AllocationManager.TKaijyoMode.Both && TextExtensions.In(doSeiban, AppGlobals.fbs_SeibanSet);
		}

		public static string MakeClearedSlipKey(string POrder, int PEda)
		{
			// Example: ("A100", 3) gives "A100##3".
			return POrder + "##" + PEda.ToString();
		}

		public bool CountHenkouSlipForProjTorikomi(TSlipRc OrgSlipRc, TSlipRc NewSlipRc, bool ChkOnly = false)
		{
			// Returns true only when the stored row still equals OrgSlipRc in seiban, branch, KVol
			// and HVol and differs from NewSlipRc in one of them. A missing row or a row changed
			// since Org gives false, and ChkOnly skips the count.
			bool result = false;
			if (slipQuery.GetSQL("select SEIBAN,BEDA,KVOL,HVOL from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(NewSlipRc.POrder, NewSlipRc.PEda, NewSlipRc.KBan, ""), false, null))
			{
				if (slipQuery.Seiban != OrgSlipRc.Seiban || slipQuery.BEda != OrgSlipRc.BEda || slipQuery.KeyVolume != OrgSlipRc.KVol || slipQuery.HVolume != OrgSlipRc.HVol)
				{
					return false;
				}
				if (slipQuery.Seiban != NewSlipRc.Seiban || slipQuery.BEda != NewSlipRc.BEda || slipQuery.KeyVolume != NewSlipRc.KVol || slipQuery.HVolume != NewSlipRc.HVol)
				{
					if (!ChkOnly)
					{
						AppGlobals.ProjTorikomiSlipModCount++;
					}
					return true;
				}
			}
			return result;
		}

		public bool CountHenkouHikiForProjTorikomi(THikiRc OrgHikiRc, THikiRc NewHikiRc)
		{
			// Same test for a hiki row by HID over KVol, seiban, branch and IP fields. When the
			// change is detected, the count is always incremented.
			if (map.GetSQL("select KVOL,SEIBAN,BEDA,IPORDER,IEDA,IBUN from " + AppStartup.HikiTbl + " where HID=" + NewHikiRc.HID.ToString(), false, null))
			{
				if (map.KeyVolume != OrgHikiRc.KVol || map.Seiban != OrgHikiRc.Seiban || map.BEda != OrgHikiRc.BEda || map.iPOrder != OrgHikiRc.iPOrder || map.iEda != OrgHikiRc.iEda || map.iBun != OrgHikiRc.iBun)
				{
					return false;
				}
				if (map.KeyVolume != NewHikiRc.KVol || map.Seiban != NewHikiRc.Seiban || map.BEda != NewHikiRc.BEda || map.iPOrder != NewHikiRc.iPOrder || map.iEda != NewHikiRc.iEda || map.iBun != NewHikiRc.iBun)
				{
					AppGlobals.ProjTorikomiHikiModCount++;
					return true;
				}
			}
			return false;
		}
	}
}
