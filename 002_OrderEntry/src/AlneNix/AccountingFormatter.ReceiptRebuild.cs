/*
 * Rebuilds the per-bucket summary rows of the Seik table from receipt rows, and checks those
 * summaries against slip totals. ReWriteSeikByRece runs in one transaction. It makes sure the
 * SKUBU 3 and 5 summary rows exist, zeroes their bucket columns and repairs some receipt dates. It
 * then walks the receipts ordered by CODE and HOKAN, adding volumes into the matching buckets.
 * CheckBillingType0 and CheckBillingType1 delete all SKUBU 11 rows, then write a new SKUBU 11 row
 * for each CODE/BUMO/NEXTBUMO key whose stored SKUBU 0 or 1 buckets disagree with slip volumes
 * summed by NDATE. All three methods build the same upper date bound from the bucket type of
 * AppGlobals.Maxb.
 */
using System;

namespace AlneNix
{
	public partial class AccountingFormatter
	{
		/// <summary>
		/// When dCode passes isNotNull, only that item code is rebuilt; otherwise the receipt date
		/// window picks the codes. SKUBU 3 rows collect KeyVolume by HDATE bucket, and SKUBU 5 rows
		/// collect CaseVolume by CDATE bucket when settings.WriteNouki is on. Along the way,
		/// receipts may have MIHANEI, SLEVEL, HDATE and NDATE rewritten.
		/// </summary>
		public void ReWriteSeikByRece(string dCode)
		{
			// tPoint is the bucket found for HDATE; sBaleP is the status that CaleFindNewNr
			// returns through its out parameter, and it is reused for the CDATE lookup in the
			// second step.
			int tPoint = 0;
			int sBaleP = 0;
			int sBaleP2 = 0;
			int cBaleP = 0;
			string oBumo;
			string oCode;
			bool fRetError;
			// SeikSum holds the current group's SKUBU 3 row and NoukiSum its SKUBU 5 row; each is
			// loaded at most once per CODE/HOKAN group and posted when the group changes or after
			// the loop.
			SeikTable SeikSum = new SeikTable();
			SeikTable NoukiSum = new SeikTable();
			TItemMemoryRc tItem;
			tItem = default(TItemMemoryRc);
			ReceiptTableAccess Rece = new ReceiptTableAccess();
			string hDate;
			string nDate;
			string tBumo;
			string tNextBumo;
			string WAndOwn = "";
			int tRetY;
			int yNu;
			bool fDateError;
			bool fOldSeik;
			bool fOldHest;
			// These keep the last HDATE and CDATE lookup statuses across records and are tested
			// again when volumes are added; the start value -1 fails the In(…,0,2) test until a
			// lookup sets them.
			int sumn = -1;
			int NouSumn = -1;
			SeikSum.Open();
			NoukiSum.Open();
			try
			{
				Database.BeginTrans(MessageTranslator.TransMsg(4975), false);
				Calendar.MouseH();
				fRetError = false;
				// true means the group's SKUBU 3 (fOldSeik) or SKUBU 5 (fOldHest) row still has to
				// be fetched; each is set false once loaded and back to true on every CODE/HOKAN
				// change.
				fOldSeik = true;
				fOldHest = true;
				string Seik_Code;
				string Rec_Code;
				// Seik_Code uses the i. alias for the joined statements and Rec_Code is
				// unqualified for single-table ones; both end in " and " so they can prefix
				// further conditions, or stay empty to leave the statements unfiltered.
				if (TextExtensions.isNotNull(dCode))
				{
					Seik_Code = " i.CODE=" + Database.QuoteValue(dCode) + " and ";
					Rec_Code = " CODE=" + Database.QuoteValue(dCode) + " and ";
				}
				else
				{
					Seik_Code = "";
					Rec_Code = "";
				}
				string RedCale = "";
				string WkYouCale = "";
				string AreaDate = "";
				// The upper bound follows the bucket type of the last bucket Maxb. A day bucket
				// includes its own date. A week, Season10 or Season15 bucket stops before bucket
				// Maxb+1, provided that bucket plus the SaCaleP offset lies inside WideCaleBucket.
				// Any other case uses the first six characters of the Maxb date plus a fixed
				// suffix as an inclusive bound.
				if (Calendar.GetCaleBucket(AppGlobals.Maxb) == Calendar.ConvD(AppUtilities.TBucketType.Day))
				{
					RedCale = "CDATE<=" + Database.QuoteValue(Calendar.GetDate(AppGlobals.Maxb));
					WkYouCale = "HDATE<=" + Database.QuoteValue(Calendar.GetDate(AppGlobals.Maxb));
				}
				else if (TextExtensions.In(Calendar.GetCaleBucket(AppGlobals.Maxb), Calendar.ConvD(AppUtilities.TBucketType.Week), Calendar.ConvD(AppUtilities.TBucketType.Season10), Calendar.ConvD(AppUtilities.TBucketType.Season15)) && (AppGlobals.Maxb + 1 + AppGlobals.SaCaleP < AppUtilities.WideCaleBucket.Length))
				{
					AreaDate = Calendar.GetDate(AppGlobals.Maxb + 1);
					RedCale = "CDATE<" + Database.QuoteValue(AreaDate);
					WkYouCale = "HDATE<" + Database.QuoteValue(AreaDate);
				}
				else
				{
					RedCale = "CDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
					WkYouCale = "HDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
				}
				string WkReceCode = "";
				if (TextExtensions.isNotNull(dCode))
				{
					WkReceCode = " CODE=" + Database.QuoteValue(dCode);
				}
				else
				{
					// Selects receipts touching the horizon: HDATE on or after bucket 1's date, or
					// CDATE and HDATE both between the first eight characters of that date and the
					// bounds above.
					string WkWhere = Rec_Code + "((HDATE>=" + Database.QuoteValue(Calendar.GetDate(1)) + ")or(CDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " and " + RedCale + " and HDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " and " + WkYouCale + "))";
					// Codes that already have SKUBU 3 or 5 rows are locked as well, because the
					// update below zeroes those rows even when no receipt for them remains.
					WkReceCode = " CODE in(select CODE from " + AppStartup.ReceTbl + " where " + WkWhere + ") or CODE in(select CODE from " + AppStartup.SeikTbl + " where SKUBU in(3,5))";
				}
				// The lock is taken before the inserts and updates that follow.
				Database.LockWithReWriteSeikByRece(WkReceCode);
				// The six inserts add any missing summary row, and the not Exists check stops
				// reruns from duplicating rows. SKUBU 3 rows are keyed by HDATE and require
				// HCTENKANRI=0; SKUBU 5 rows are keyed by CDATE without that limit. DOFUKUSUU 0–2
				// uses the header's MAINBUMO, 3 uses the item BUMO matched on HOKAN, and 4–5 also
				// store HOKAN and a NEXTBUMO that falls back to r.HOKAN.
				Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO" + Database.DateUserStr(false) + ") select Distinct r.CODE,3,h.MAINBUMO" + Database.DateUserVal(false) + " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where " + Seik_Code + "not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s where s.CODE=r.CODE and s.BUMO=h.MAINBUMO and s.SKUBU=3) and r.CODE=i.CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO and r.DOFUKUSUU in (0,1,2) and r." + WkYouCale + " and (r.HDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " or (r.KVOL-r.TJITU)>0) and i.HCTENKANRI=0", true);
				Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO" + Database.DateUserStr(false) + ") select Distinct r.CODE,5,h.MAINBUMO" + Database.DateUserVal(false) + " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where " + Seik_Code + "not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s where s.CODE=r.CODE and s.BUMO=h.MAINBUMO and s.SKUBU=5) and r.CODE=i.CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO and r.DOFUKUSUU in (0,1,2) and r." + RedCale + " and (r.CDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " or (r.KVOL-r.TJITU)>0 )", true);
				Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO" + Database.DateUserStr(false) + ") select Distinct r.CODE,3,i.BUMO" + Database.DateUserVal(false) + " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i where " + Seik_Code + "not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s where i.CODE=s.CODE and i.BUMO=s.BUMO and s.CODE=r.CODE and r.HOKAN=i.HOKAN and s.SKUBU=3) and r.CODE=i.CODE and i.HOKAN=r.HOKAN and r.DOFUKUSUU=3 and r." + WkYouCale + " and (r.HDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " or (r.KVOL-r.TJITU)>0) and i.HCTENKANRI=0", true);
				Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO" + Database.DateUserStr(false) + ") select Distinct r.CODE,5,i.BUMO" + Database.DateUserVal(false) + " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i where " + Seik_Code + "not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s where i.CODE=s.CODE and i.BUMO=s.BUMO and s.CODE=r.CODE and r.HOKAN=i.HOKAN and s.SKUBU=5) and r.CODE=i.CODE and i.HOKAN=r.HOKAN and r.DOFUKUSUU=3 and r." + RedCale + " and (r.CDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " or (r.KVOL-r.TJITU)>0 )", true);
				Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,HOKAN,NEXTBUMO" + Database.DateUserStr(false) + ") select Distinct r.CODE,3,i.BUMO,r.HOKAN," + Database.NullFuncDefStrField("i.NEXTBUMO", "r.HOKAN") + Database.DateUserVal(false) + " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i where " + Seik_Code + "not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s where s.CODE=r.CODE and s.SKUBU=3 and s.CODE=i.CODE and s.BUMO=i.BUMO and s.NEXTBUMO=i.NEXTBUMO) and r.CODE=i.CODE and r.HOKAN=i.HOKAN and r.DOFUKUSUU in (4,5) and r." + WkYouCale + " and (r.HDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " or (r.KVOL-r.TJITU)>0) and i.HCTENKANRI=0", true);
				Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,HOKAN,NEXTBUMO" + Database.DateUserStr(false) + ") select Distinct r.CODE,5,i.BUMO,r.HOKAN," + Database.NullFuncDefStrField("i.NEXTBUMO", "r.HOKAN") + Database.DateUserVal(false) + " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i where " + Seik_Code + "not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s where s.CODE=r.CODE and s.SKUBU=5 and s.CODE=i.CODE and s.BUMO=i.BUMO and s.NEXTBUMO=i.NEXTBUMO) and r.CODE=i.CODE and r.HOKAN=i.HOKAN and r.DOFUKUSUU in (4,5) and r." + RedCale + " and (r.CDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " or (r.KVOL-r.TJITU)>0)", true);
				// Sets every bucket column from 1 to Maxb to 0 on the SKUBU 3 and 5 rows in scope,
				// so the loop below accumulates from zero; rows that no receipt reaches stay at
				// zero.
				Database.ExeSQL_for_InsertWithUserSql("update " + AppStartup.SeikTbl + " Set " + Database.MakePVStr(1, AppGlobals.Maxb, "", ",", "=0") + Database.SetInputDate(false) + " where " + Rec_Code + "(SKUBU=3 or SKUBU=5)", true);
				// Date repair pass over receipts in the window that have MIHANEI>0.
				if (Rece.GetSQL("Select SORDER,SEDA,r.CODE,NOUBA,CDATE,HDATE,NDATE,YLEAD,CALEN,i.BUMO,LEAD,LEAD2,r.INPUTDATE,r.INPUTUSER from " + AppStartup.ReceTbl + " r," + AppStartup.CustTbl + " c," + AppStartup.ItemTbl + " i  where " + Seik_Code + "CDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " and " + RedCale + " and HDATE>=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(1), 0, 8)) + " and " + WkYouCale + "   and r.NOUBA=c.CUST and r.CODE=i.CODE and MIHANEI>0"))
				{
					AppStartup.Counter.Start("DateSet...", Rece.RecordCount, "", true);
					do
					{
						// tRetY is the bucket found for CDATE; the dates are recomputed only when
						// CaleFind reports fDateError.
						tRetY = Calendar.CaleFind(Rece.CDate, -1, out fDateError);
						if (fDateError)
						{
							// Applies the YLEAD adjustment on the calendar of the item's BUMO,
							// capped so it never passes tRetY; for example, if CaleOiageYLead
							// returns 9 and tRetY is 7, bucket 7 is used.
							yNu = Calendar.CaleOiageYLead(tRetY + Calendar.CaleFindIndex, Rece.YLead, Rece.CaleN, Database.GetCaleNo(Rece.Bumo));
							if (yNu > tRetY)
							{
								yNu = tRetY;
							}
							nDate = Calendar.GetDate(yNu);
							// The second date applies LEAD plus LEAD2 from the capped bucket.
							// nDate is written to HDATE and hDate to NDATE, on the row keyed by
							// SORDER and SEDA.
							yNu = Calendar.CaleOiage(yNu, Rece.Lead + Rece.Lead2, Database.GetCaleNo(Rece.Bumo), true, false, false);
							hDate = Calendar.GetDate(yNu);
							Database.ExeSQL("update " + AppStartup.ReceTbl + " set HDATE=" + Database.QuoteValue(nDate) + ",NDATE=" + Database.QuoteValue(hDate) + Database.SetInputDate(false) + " where SORDER=" + Database.QuoteValue(Rece.SOrder) + " and SEDA=" + Rece.SlipNumber.ToString());
						}
					}
					while (Rece.Next());
				}
				// oCode and oBumo hold the previous record's CODE and HOKAN; starting empty makes
				// the first record open a new group.
				oCode = "";
				oBumo = "";
				// Main pass. The CODE, HOKAN ordering is required because the summary rows are
				// loaded and posted only when this pair changes; field changes made on Rece are
				// written by Rece.Post after the loop.
				if (Rece.GetSQLw("select CODE,HOKAN,DOFUKUSUU,SEDA,HDATE,CDATE,MIHANEI,SLEVEL,SORDER,KVOL,CVOL, INPUTDATE, INPUTUSER from " + AppStartup.ReceTbl + " where" + Rec_Code + "(HDATE>=" + Database.QuoteValue(Calendar.GetDate(1)) + " or CDATE>=" + Database.QuoteValue(Calendar.GetDate(1)) + " ) and (" + WkYouCale + " or " + RedCale + " ) order by CODE,HOKAN"))
				{
					AppStartup.Counter.Start("Doing...", Rece.RecordCount, "", true);
					do
					{
						AppStartup.Counter.Count();
						AppStartup.Counter.CMsg2(Rece.Code, false);
						// Cancelling leaves the loop, but the accumulated sums and receipt changes
						// are still posted and the transaction is still ended.
						if (AppStartup.Counter.Canceled)
						{
							break;
						}
						// A new CODE/HOKAN group resets both fetch flags and resolves the
						// BUMO/NEXTBUMO pair that WAndOwn uses to pick the summary rows.
						if (Rece.Code != oCode || Rece.Hokan != oBumo)
						{
							fOldSeik = true;
							fOldHest = true;
							Database.GetBumoNextBumoFromHokan(Rece.Code, Rece.Hokan, Rece.DoMultiplicity, out tBumo, out tNextBumo);
							// fRetError is set only here, so after a failed item lookup every
							// record of that group is skipped until the next group change.
							fRetError = !Database.GetItemRc(Rece.Code, tBumo, ref tItem, "", true);
							if (fRetError)
							{
								AppStartup.Err.Pool(MessageTranslator.TransMsg(29813), MessageTranslator.TransMsg(395) + Rece.Code);
							}
							else
							{
								WAndOwn = " and BUMO=" + Database.QuoteValue(tBumo) + " and NEXTBUMO=" + Database.QuoteValue(tNextBumo);
								// Pending bucket changes of the previous group are posted before
								// this group's rows are loaded into the same table objects.
								if (SeikSum.DbState == System.Data.DataRowState.Modified)
								{
									SeikSum.Post(true, false, true);
								}
								if (NoukiSum.DbState == System.Data.DataRowState.Modified)
								{
									NoukiSum.Post(true, false, true);
								}
							}
						}
						if (!fRetError)
						{
							// SLevel 2 records are not counted; the branches below also set SLevel
							// to 2 on records they reject.
							if (Rece.SLevel != 2)
							{
								bool fSkip = false;
								// The HDATE step applies only to items with HcTenKanri 0 and
								// receipts with SLevel 0 or 3.
								if (tItem.HcTenKanri == 0 && TextExtensions.In(Rece.SLevel, 0, 3))
								{
									tPoint = Calendar.CaleFindNewNr(Rece.HDate, -1, out sBaleP);
									sumn = sBaleP;
									Calendar.CaleFindNewNr(Rece.CDate, -1, out sBaleP2);
									// HDATE status 1 with CDATE status 1 or -1 marks the receipt
									// MIHANEI=1 and skips it. Status 2 rejects it with SLevel 2
									// unless settings.UsePrevDay is set. Status 0 or 2 loads the
									// SKUBU 3 row on the first such record of the group.
									if (sBaleP == 1 && TextExtensions.In(sBaleP2, 1, -1))
									{
										Rece.Mihanei = 1;
										fSkip = true;
									}
									else
									{
										if (sBaleP == 2 && (!settings.UsePrevDay))
										{
											Rece.SLevel = 2;
											AppStartup.Err.Pool(MessageTranslator.TransMsg(29814), MessageTranslator.TransMsg(480) + Rece.SOrder + MessageTranslator.TransMsg(15392) + Rece.SlipNumber.ToString() + MessageTranslator.TransMsg(15393) + Rece.Code + MessageTranslator.TransMsg(15394) + Rece.HDate);
											fSkip = true;
										}
										else if (TextExtensions.In(sBaleP, 0, 2) & fOldSeik)
										{
											// A SeikSum that is still modified at this point is
											// only reported, not posted.
											if (SeikSum.DbState == System.Data.DataRowState.Modified)
											{
												AppStartup.Err.Pool(MessageTranslator.TransMsg(15395), MessageTranslator.TransMsg(480) + Rece.SOrder + MessageTranslator.TransMsg(15392) + Rece.SlipNumber.ToString() + MessageTranslator.TransMsg(15393) + Rece.Code + MessageTranslator.TransMsg(15394) + Rece.HDate);
											}
											// If no SKUBU 3 row is found, the error is pooled and
											// fOldSeik stays true, so each later record of the
											// group retries the lookup.
											if (SeikSum.GetSQLw("select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(Rece.Code) + WAndOwn + " and SKUBU=3"))
											{
												fOldSeik = false;
											}
											else
											{
												AppStartup.Err.Pool(MessageTranslator.TransMsg(8669), MessageTranslator.TransMsg(395) + Rece.Code + "\r\n" + MessageTranslator.TransMsg(47000));
												fSkip = true;
											}
										}
									}
								}
								// Runs only when the HDATE step did not skip, WriteNouki is on and
								// SLevel is 0 or 1. It mirrors the HDATE step on CDATE with the
								// SKUBU 5 row, except that status 1 alone sets MIHANEI=1.
								if (!fSkip && (settings.WriteNouki) && (TextExtensions.In(Rece.SLevel, 0, 1)))
								{
									cBaleP = Calendar.CaleFindNewNr(Rece.CDate, -1, out sBaleP);
									NouSumn = sBaleP;
									if (sBaleP == 1)
									{
										Rece.Mihanei = 1;
										fSkip = true;
									}
									else
									{
										if (sBaleP == 2 && (!settings.UsePrevDay))
										{
											Rece.SLevel = 2;
											AppStartup.Err.Pool(MessageTranslator.TransMsg(29815), MessageTranslator.TransMsg(480) + Rece.SOrder + MessageTranslator.TransMsg(16) + Rece.SlipNumber.ToString() + MessageTranslator.TransMsg(7) + Rece.Code + MessageTranslator.TransMsg(169) + Rece.CDate);
											fSkip = true;
										}
										else if (TextExtensions.In(sBaleP, 0, 2) && fOldHest)
										{
											if (NoukiSum.DbState == System.Data.DataRowState.Modified)
											{
												AppStartup.Err.Pool(MessageTranslator.TransMsg(15396), MessageTranslator.TransMsg(480) + Rece.SOrder + MessageTranslator.TransMsg(15392) + Rece.SlipNumber.ToString() + MessageTranslator.TransMsg(15393) + Rece.Code + MessageTranslator.TransMsg(15394) + Rece.HDate);
											}
											if (NoukiSum.GetSQLw("select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(Rece.Code) + WAndOwn + " and SKUBU=5"))
											{
												fOldHest = false;
											}
											else
											{
												AppStartup.Err.Pool(MessageTranslator.TransMsg(8670), MessageTranslator.TransMsg(395) + Rece.Code);
												fSkip = true;
											}
										}
									}
								}
								if (!fSkip)
								{
									// KeyVolume goes into SeikSum at tPoint and CaseVolume into
									// NoukiSum at cBaleP. For example, receipts of 5 and 3 in one
									// HDATE bucket leave 8 there, starting from the zeroed row.
									// The In(…,0,2) test excludes status 1 and the -1 start value.
									if ((tItem.HcTenKanri == 0 && (TextExtensions.In(Rece.SLevel, 0, 3) && ((TextExtensions.In(sumn, 0, 2) && (!fOldSeik))))))
									{
										SeikSum.SetPV(tPoint, Rece.KeyVolume + SeikSum.GetPV(tPoint));
									}
									if ((settings.WriteNouki) && (TextExtensions.In(Rece.SLevel, 0, 1) && ((TextExtensions.In(NouSumn, 0, 2) && (!fOldHest)))))
									{
										NoukiSum.SetPV(cBaleP, Rece.CaseVolume + NoukiSum.GetPV(cBaleP));
									}
									// A receipt that was counted has its MIHANEI cleared.
									if (Rece.Mihanei != 0)
									{
										Rece.Mihanei = 0;
									}
								}
							}
						}
						oCode = Rece.Code;
						oBumo = Rece.Hokan;
					}
					while (Rece.Next());
					// Writes the MIHANEI and SLEVEL changes on the receipt records, then the last
					// group's summaries, which no group change posted.
					Rece.Post(true, false, true);
					if (SeikSum.DbState == System.Data.DataRowState.Modified)
					{
						SeikSum.Post(true, false, true);
					}
					if (NoukiSum.DbState == System.Data.DataRowState.Modified)
					{
						NoukiSum.Post(true, false, true);
					}
				}
				// Pooled errors are handed to Err.Return before EndTrans is called.
				AppStartup.Err.Return();
				Database.EndTrans(MessageTranslator.TransMsg(4975));
				Calendar.MsgEnd(null, null, null);
			}
			catch (Exception E)
			{
				// Any exception goes to RBTransErr with the same message used for BeginTrans.
				Database.RBTransErr(MessageTranslator.TransMsg(4975), E);
			}
			finally
			{
				// Frees the three tables and stops the counter whether or not an exception
				// occurred.
				Rece.Free();
				SeikSum.Free();
				NoukiSum.Free();
				AppStartup.Counter.Max();
				AppStartup.Counter.Stop();
				Calendar.MouseD();
			}
		}
		public bool SetOtherDataBase(string dAlias, string dUserName, string dPassWord, ref string OtherDatabaseName, ref string OtherOwnerName, ref TDBType OtherDatabaseType)
		{
			return true;
		}
		public void WriteReceOther(int tPoint)
		{
		}
		public void SetZaikTbl()
		{
		}
		/// <summary>
		/// Returns true when at least one SKUBU 11 row was written, and false when everything
		/// matched or an exception occurred. It checks SKUBU 0 rows of items whose header DOSEIBAN
		/// is 2 or 4 against slips with KBAN=0, HAND=0 and DOSEIBAN 2 or 4, dated from Today19S up
		/// to the upper bound.
		/// </summary>
		public bool CheckBillingType0(bool MsgMode)
		{
			bool Result = true;
			Result = false;
			SeikTable SeikRepo = new SeikTable();
			SlipTable SeikSum;
			SeikTable UpdateQry = new SeikTable();
			TSeikRc TmpSeik = new TSeikRc(0);
			TSeikRc TmpNSeik = new TSeikRc(0);
			int Error_num = 0;
			string NendSql = "";
			string KCode = "";
			string KBumo = "";
			string KNBumo = "";
			string ErrMsg;
			// The lambda captures KCode, KBumo, KNBumo, SeikRepo and Error_num as variables. It
			// therefore records the key values current at each call and writes through the
			// SeikRepo assigned further down.
			System.Action ErrQuery = null;
			ErrQuery = new System.Action(() =>
			{
				SeikRepo.AddRow();
				SeikRepo.SetVal("CODE", KCode);
				SeikRepo.SetVal("SKUBU", 11);
				SeikRepo.SetVal("BUMO", KBumo);
				SeikRepo.SetVal("NEXTBUMO", KNBumo);
				SeikRepo.SetVal("INPUTDATE", TextExtensions.Now);
				SeikRepo.SetVal("INPUTUSER", AppGlobals.MyUserID);
				SeikRepo.Post(true, false, true);
				Error_num++;
			});
			bool fRetError = false;
			SeikSum = new SlipTable();
			SeikRepo = new SeikTable();
			KCode = "";
			KBumo = "";
			KNBumo = "";
			string StartCale = "";
			string HeadWhere = "";
			// Unless WriteSeikProjOnly is set, both queries are limited to headers with PROJONLY 0
			// or 2; NendSql adds the header table to the slip query's from list.
			if (!settings.WriteSeikProjOnly)
			{
				StartCale += " and s.CODE=h.CODE and h.PROJONLY in (0,2)";
				NendSql += "," + AppStartup.HeadTbl + " h ";
				HeadWhere += " and h.PROJONLY in (0,2)";
			}
			try
			{

				Database.BeginTrans(MessageTranslator.TransMsg(30952), true);

				Database.LockWithSQLStr("Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE and s.SKUBU=11)", true);
				// Every SKUBU 11 row is deleted first, so the rows left reflect this run only;
				// running CheckBillingType1 afterwards replaces these findings in the same way.
				Database.ExeSQL("delete From " + AppStartup.SeikTbl + " where SKUBU=11");
				string AreaDate = "";
				string wbuffAreaDate = "";
				if (Calendar.GetCaleBucket(AppGlobals.Maxb) == Calendar.ConvD(AppUtilities.TBucketType.Day))
				{
					AreaDate = "NDATE<=" + Database.QuoteValue(Calendar.GetDate(AppGlobals.Maxb));
				}
				else if (TextExtensions.In(Calendar.GetCaleBucket(AppGlobals.Maxb), Calendar.ConvD(AppUtilities.TBucketType.Week), Calendar.ConvD(AppUtilities.TBucketType.Season10), Calendar.ConvD(AppUtilities.TBucketType.Season15)) && (AppGlobals.Maxb + 1 + AppGlobals.SaCaleP < AppUtilities.WideCaleBucket.Length))
				{
					wbuffAreaDate = Calendar.GetDate(AppGlobals.Maxb + 1);
					AreaDate = "NDATE<" + Database.QuoteValue(wbuffAreaDate);
				}
				else
				{
					AreaDate = "NDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
				}

				string PVFld = "";
				// Sums the buckets from TodayPoint to Maxb; for example, TodayPoint 3 and Maxb 5
				// give "+PV3+PV4+PV5", and Substr(…,1) drops the leading plus sign.
				for (int BNo = AppGlobals.TodayPoint; BNo <= AppGlobals.Maxb; BNo++)
				{
					PVFld += "+PV" + BNo.ToString();
				}
				PVFld = TextExtensions.Substr(PVFld, 1);
				// Flags SKUBU 0 rows that still hold a positive volume in the horizon but have no
				// matching slip at all.
				if (
					UpdateQry.GetSQL("Select se.* from " + AppStartup.SeikTbl + " se, " + AppStartup.HeadTbl + " h where SKUBU=0 and se.CODE=h.CODE and h.DOSEIBAN in(2,4) " + HeadWhere + " and " + PVFld + ">0 and not EXISTS( select sl.* from " + AppStartup.SlipTbl + " sl where sl.CODE = se.CODE and sl.BUMO = se.BUMO and sl.NEXTBUMO = se.NEXTBUMO and sl.NDATE>=" + Database.QuoteValue(AppGlobals.Today19S) + " and sl." + AreaDate + " and sl.KBAN=0 and sl.HAND=0 and sl.DOSEIBAN in(2,4)  )")
				)
				{
					do
					{
						KCode = UpdateQry.Code;
						KBumo = UpdateQry.Bumo;
						KNBumo = UpdateQry.NextBumo;
						ErrQuery();
					}
					while (UpdateQry.Next());
				}

				KCode = "";
				KBumo = "";
				KNBumo = "";

				// Slip volumes are summed per key and NDATE, ordered by key, so each key's rows
				// arrive together.
				if (
					SeikSum.GetSQL("Select s.CODE,NDATE,s.BUMO,s.NEXTBUMO,Sum(s.KVOL) as KVOL from " + AppStartup.SlipTbl + " s," + AppStartup.ItemTbl + " i" + NendSql + " where NDATE>=" + Database.QuoteValue(AppGlobals.Today19S) + " and " + AreaDate + " and KBAN=0 and HAND=0 and s.CODE=i.CODE and s.BUMO=i.BUMO and NOKANRI in(0,2) and s.DOSEIBAN in(2,4) " + StartCale + " Group by s.CODE,NDATE,s.BUMO,s.NEXTBUMO Order by s.CODE,s.BUMO,s.NEXTBUMO")
				)
				{
					AppStartup.Counter.Start("Doing...", SeikSum.RecordCount, "", true);

					// true means no mismatch has been seen yet for the current key.
					bool fOldSeik = true;
					int tPoint;

					do
					{
						AppStartup.Counter.Count();


						// On a key change the previous key is settled first. KCode, KBumo and
						// KNBumo still hold that key because they are updated only at the end of
						// each iteration, so ErrQuery records the right one.
						if (KCode != SeikSum.Code || KBumo != SeikSum.Bumo || KNBumo != SeikSum.NextBumo)
						{
							for (int tP = AppGlobals.TodayPoint; tP <= AppGlobals.Maxb; tP++)
							{
								if (TmpNSeik.PV[tP] != TmpSeik.PV[tP])
								{
									fOldSeik = false;
								}
							}
							if (!fOldSeik)
							{
								ErrQuery();
								fOldSeik = true;
							}
							// Loads the stored SKUBU 0 buckets of the new key into TmpSeik, or
							// clears TmpSeik when no row exists; TmpNSeik restarts for the slip
							// totals.
							if (SeikRepo.FindSeik(SeikSum.Code, SeikSum.Bumo, SeikSum.NextBumo, 0))
							{
								TmpSeik = SeikRepo.All;
							}
							else
							{
								TmpSeik.Clear(0);
							}
							TmpNSeik.Clear(0);
						}
						// Several NDATEs can fall into one wider bucket, so the full per-bucket
						// comparison waits until the key changes. In a day bucket the single
						// grouped row is compared directly: a stored 10 against a slip total of 7
						// flags the key at once.
						tPoint = Calendar.CaleFind(SeikSum.NDate, -1, out fRetError);
						TmpNSeik.PV[tPoint] += SeikSum.KeyVolume;

						// チェック処理
						if (
							Calendar.GetCaleBucket(tPoint) == Calendar.ConvD(AppUtilities.TBucketType.Day) && SeikSum.KeyVolume != TmpSeik.PV[tPoint]
						)
						{
							fOldSeik = false;
						}
						KCode = SeikSum.Code;
						KBumo = SeikSum.Bumo;
						KNBumo = SeikSum.NextBumo;

					}
					while (SeikSum.Next());
					// The last key is never followed by a key change, so it is checked here after
					// the loop.
					for (int tP = AppGlobals.TodayPoint; tP <= AppGlobals.Maxb; tP++)
					{
						if (TmpNSeik.PV[tP] != TmpSeik.PV[tP])
						{
							fOldSeik = false;
						}
					}

					if (!fOldSeik)
					{
						ErrQuery();
					}
				}
				Database.EndTrans(MessageTranslator.TransMsg(30952));
				// With MsgMode false an extra line is added to the message; returning true tells
				// the caller that mismatches were recorded.
				if (Error_num != 0)
				{
					if (!MsgMode)
					{
						ErrMsg = "\r\n" + MessageTranslator.TransMsg(29816);
					}
					else
					{
						ErrMsg = "";
					}
					ErrMsg = MessageTranslator.TransMsg(29817) + "\r\n" + MessageTranslator.TransMsg(29818) + ErrMsg + "\r\n" + MessageTranslator.TransMsg(11950) + Error_num;
					Calendar.MsgSW(MsgMode, ErrMsg);
					Result = true;
				}
				else
				{
					Calendar.MsgS(MessageTranslator.TransMsg(1309));
				}
			}

			catch (Exception E)
			{
				// An exception is passed to RBTransErr and the method returns false.
				Database.RBTransErr(MessageTranslator.TransMsg(30952), E);
				Result = false;
			}
			finally
			{
				SeikRepo.Free();
				SeikSum.Free();
				AppStartup.Counter.Stop();

			}

			return Result;
		}

		/// <summary>
		/// Performs the same check as CheckBillingType0 for SKUBU 1 rows against slips with
		/// DOSEIBAN 0 or 1, without the header or PROJONLY filter; the SKUBU 11 rows it writes
		/// carry no INPUTUSER.
		/// </summary>
		public bool CheckBillingType1(bool MsgMode)
		{
			bool Result = true;
			Result = false;
			SeikTable SeikRepo = new SeikTable();
			SlipTable SeikSum;
			SeikTable UpdateQry = new SeikTable();
			TSeikRc TmpSeik = new TSeikRc(0);
			TSeikRc TmpNSeik = new TSeikRc(0);
			int Error_num = 0;
			string KCode = "";
			string KBumo = "";
			string KNBumo = "";

			bool fRetError;
			string ErrMsg;
			System.Action ErrQuery = null;
			ErrQuery = new System.Action(() =>
			{
				SeikRepo.AddRow();
				SeikRepo.SetVal("CODE", KCode);
				SeikRepo.SetVal("SKUBU", 11);
				SeikRepo.SetVal("BUMO", KBumo);
				SeikRepo.SetVal("NEXTBUMO", KNBumo);
				SeikRepo.SetVal("INPUTDATE", TextExtensions.Now);
				SeikRepo.Post(true, false, true);
				Error_num++;
			});
			fRetError = false;
			SeikSum = new SlipTable();
			SeikRepo = new SeikTable();
			try
			{
				Database.BeginTrans(MessageTranslator.TransMsg(30949), true);

				Database.LockWithSQLStr("Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE and s.SKUBU=11)", true);
				Database.ExeSQL("delete From " + AppStartup.SeikTbl + " where SKUBU=11");
				string AreaDate = "";
				string wbuffAreaDate = "";
				if (Calendar.GetCaleBucket(AppGlobals.Maxb) == Calendar.ConvD(AppUtilities.TBucketType.Day))
				{
					AreaDate = "NDATE<=" + Database.QuoteValue(Calendar.GetDate(AppGlobals.Maxb));
				}
				else if (TextExtensions.In(Calendar.GetCaleBucket(AppGlobals.Maxb), Calendar.ConvD(AppUtilities.TBucketType.Week), Calendar.ConvD(AppUtilities.TBucketType.Season10), Calendar.ConvD(AppUtilities.TBucketType.Season15)) && (AppGlobals.Maxb + 1 + AppGlobals.SaCaleP < AppUtilities.WideCaleBucket.Length))
				{
					wbuffAreaDate = Calendar.GetDate(AppGlobals.Maxb + 1);
					AreaDate = "NDATE<" + Database.QuoteValue(wbuffAreaDate);
				}
				else
				{
					AreaDate = "NDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
				}
				string PVFld = "";
				for (int BNo = AppGlobals.TodayPoint; BNo <= AppGlobals.Maxb; BNo++)
				{
					PVFld += "+PV" + BNo.ToString();
				}
				PVFld = TextExtensions.Substr(PVFld, 1);
				// Flags SKUBU 1 rows with positive horizon volume and no slip of DOSEIBAN 0 or 1
				// in the window.
				if (UpdateQry.GetSQL("Select se.* from " + AppStartup.SeikTbl + " se where SKUBU=1 and " + PVFld + ">0 and not EXISTS( select sl.* from " + AppStartup.SlipTbl + " sl where sl.CODE = se.CODE and sl.BUMO = se.BUMO and sl.NEXTBUMO = se.NEXTBUMO and sl.NDATE>=" + Database.QuoteValue(AppGlobals.Today19S) + " and sl." + AreaDate + " and sl.KBAN=0 and sl.HAND=0 and sl.DOSEIBAN in(0,1)  )"))
				{
					do
					{
						KCode = UpdateQry.Code;
						KBumo = UpdateQry.Bumo;
						KNBumo = UpdateQry.NextBumo;
						ErrQuery();
					}
					while (UpdateQry.Next());
				}

				KCode = "";
				KBumo = "";
				KNBumo = "";
				if (SeikSum.GetSQL("Select s.CODE,NDATE,s.BUMO,s.NEXTBUMO,Sum(s.KVOL) as KVOL from " + AppStartup.SlipTbl + " s," + AppStartup.ItemTbl + " i  where s.NDATE>=" + Database.QuoteValue(AppGlobals.Today19S) + " and s." + AreaDate + " and s.KBAN=0 and s.HAND=0 and s.CODE=i.CODE and s.BUMO=i.BUMO and i.NOKANRI in(0,2) and s.DOSEIBAN in(0,1)  Group by s.CODE,s.NDATE,s.BUMO,s.NEXTBUMO Order by s.CODE,s.BUMO,s.NEXTBUMO"))
				{
					AppStartup.Counter.Start("Doing...", SeikSum.RecordCount, "", true);

					bool fOldSeik = true;
					int tPoint;

					do
					{
						AppStartup.Counter.Count();


						if (KCode != SeikSum.Code || KBumo != SeikSum.Bumo || KNBumo != SeikSum.NextBumo)
						{
							// The previous key is bucket-compared only when all three of its
							// values pass isNotNull, which skips the empty starting key; the
							// day-bucket check further down still sets fOldSeik independently of
							// this.
							if (TextExtensions.isNotNull(KCode) && TextExtensions.isNotNull(KBumo) && TextExtensions.isNotNull(KNBumo))
							{
								for (int tP = AppGlobals.TodayPoint; tP <= AppGlobals.Maxb; tP++)
								{
									if (TmpNSeik.PV[tP] != TmpSeik.PV[tP])
									{
										fOldSeik = false;
									}
								}
							}
							if (!fOldSeik)
							{
								ErrQuery();
								fOldSeik = true;
							}
							// Loads the stored SKUBU 1 row for the new key, or clears TmpSeik when
							// none is found.
							if (!SeikRepo.GetSQLw("Select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(SeikSum.Code) + " and BUMO=" + Database.QuoteValue(SeikSum.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(SeikSum.NextBumo) + " and SKUBU=1"))
							{
								TmpSeik.Clear(0);
							}
							else
							{
								TmpSeik = SeikRepo.All;
							}

							TmpNSeik.Clear(0);
						}
						// Adds the slip total into its bucket; for a day bucket the single row
						// must match the stored value on its own.
						tPoint = Calendar.CaleFind(SeikSum.NDate, -1, out fRetError);
						TmpNSeik.PV[tPoint] += SeikSum.KeyVolume;

						// チェック処理
						if (
							Calendar.GetCaleBucket(tPoint) == Calendar.ConvD(AppUtilities.TBucketType.Day) && SeikSum.KeyVolume != TmpSeik.PV[tPoint]
						)
						{
							fOldSeik = false;
						}
						KCode = SeikSum.Code;
						KBumo = SeikSum.Bumo;
						KNBumo = SeikSum.NextBumo;

					}
					while (SeikSum.Next());
					// Final comparison for the last key, which no key change reaches.
					for (int tP = AppGlobals.TodayPoint; tP <= AppGlobals.Maxb; tP++)
					{
						if (TmpNSeik.PV[tP] != TmpSeik.PV[tP])
						{
							fOldSeik = false;
						}
					}

					if (!fOldSeik)
					{
						ErrQuery();
					}
				}
				Database.EndTrans(MessageTranslator.TransMsg(30949));
				if (Error_num != 0)
				{
					if (!MsgMode)
					{
						ErrMsg = "\r\n" + MessageTranslator.TransMsg(29816);
					}
					else
					{
						ErrMsg = "";
					}
					// MsgSW receives MsgMode, and Result becomes true whenever at least one SKUBU
					// 11 row was written.
					Calendar.MsgSW(MsgMode, MessageTranslator.TransMsg(29819) + ErrMsg + "\r\n" + MessageTranslator.TransMsg(11950) + Error_num);
					Result = true;
				}
				else
				{
					Calendar.MsgS(MessageTranslator.TransMsg(1309));
				}
			}

			catch (Exception E)
			{
				Database.RBTransErr(MessageTranslator.TransMsg(30949), E);
				Result = false;
			}
			finally
			{
				SeikRepo.Free();
				SeikSum.Free();
				AppStartup.Counter.Stop();
			}

			return Result;
		}
	}
}
