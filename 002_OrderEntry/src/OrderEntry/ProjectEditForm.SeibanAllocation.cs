/*
 * Walks the project rows of one SEIBAN/BEDA level by level and turns each row's change in KVOL
 * into changes to reservation rows in HikiTbl, to the KVOL or HVOL of SEIBAN rows, or to new
 * reservations and expanded slips. Each call reads the RBAN=0 rows whose NEXTEDA matches, may
 * first resync the SEIBAN header KVOL, then picks a path by DoSeiban (0/1, 4, or any other value)
 * and finally advances the row's PSTATUS. Per-call working values live in a fresh
 * AllocationContext. projCalculator with its MentRcList, pendingItems, affectedCount and the
 * AppGlobals counters are shared by all recursive calls. A parent row is finished before the call
 * for its children runs.
 */
using System;
using AlneNix;

namespace OrderEntry
{
	public partial class ProjectEditForm : DataEntryForm
	{
		/// <summary>
		/// Re-applies the change in KVOL of each top-level row (RBAN=0) under the given SEIBAN/BEDA
		/// whose NEXTEDA equals nextEda, then recurses with that row's JEDA as the new nextEda so
		/// child rows are handled after their parent. Returns false when seiban is null or no row
		/// matches, and true once at least one row was read.
		/// </summary>
		private bool AllocateFromSeiban(string seiban, string bEdaText, int nextEda)
		{
			// A new context is built on every call, so each recursion level keeps its own
			// remaining, allocated and condition values and cannot overwrite the parent level's.
			// Owner ties it back to this form.
			AllocationContext ctx = new AllocationContext();
			ctx.Owner = this;
			// A null seiban returns false before any helper object, query or progress display is
			// touched, so a caller can pass an empty value without side effects.
			if (TextExtensions.isNull(seiban))
			{
				return false;
			}
			// closer and projCalculator are form fields created on first need. Recursive calls
			// reuse the same instances, so MentRcList in projCalculator grows across the whole
			// tree walk rather than per level.
			if (closer == null)
			{
				closer = new AlneNix.SlipProcessor(SystemSettings);
			}
			if (projCalculator == null)
			{
				projCalculator = new AllocationManager(SystemSettings);
			}
			// Only the numeric BEDA goes into the SQL. The original text is passed unchanged to
			// every recursive call, so all levels filter on the same SEIBAN/BEDA.
			int bEda = UiMessages.ConvI(bEdaText);
			// The condition starts with " and " because it is appended to the end of a where
			// clause that already has other terms. For example, nextEda 0 selects the rows
			// directly under the header, and a row with JEDA 3 later yields NEXTEDA=3 for its
			// children.
			string condition = " and " + SqlHelper.MakeSeibEStr(seiban, bEda, "p.") + " and NEXTEDA=" + nextEda;
			// Every working field of the context is reset here. Each call therefore starts with
			// zero quantities and empty condition strings, and nothing left over from a previous
			// row's allocation carries into this level.
			ctx.PreviousKVol = 0;
			ctx.RemainingVol = 0;
			ctx.AllocatedVol = 0;
			ctx.OldKVol = 0;
			decimal seibKVol = 0;
			decimal projKVolSum = 0;
			ctx.NextOriginalSlip = default(TSlipRc);
			ctx.SlipRow = new SlipTable();
			ctx.NextSlipRow = new SlipTable();
			ctx.ProjectRow = new ProjectTable(); // メイン
			ctx.NextProjectRow = new ProjectTable();
			// otherProj is only used by the per-row branch when it excludes reservations that
			// belong to sibling rows with their own order.
			ProjectTable otherProj = new ProjectTable();
			ctx.SourceSlip = new HikiTable();
			TProjRc projRc = default(TProjRc);
			ctx.HikiRow = new HikiTable();
			int newStatus = 0;
			ctx.SlipEda = 0;
			ctx.PassCount = 0;
			ctx.ExtraCondition = "";
			ctx.SlipPOrder = "";
			ctx.TailCondition = "";
			ctx.KuSeibCondition = "";
			ctx.NeedsHvolRebalance = false;
			ctx.DeletedCount = 0;
			ctx.MaxVolKey = "";
			// linkRow, lowerSlip and seibRow serve the DoSeiban 4 path. seibRow is also used there
			// for the parent's own SEIBAN header, and later for the candidate SEIBANs that still
			// have free quantity.
			PurchaseLinkLedger linkRow = new PurchaseLinkLedger();
			SeibanTable seibRow = new SeibanTable();
			SlipTable lowerSlip = new SlipTable();
			string nDateCondition = "";
			string nDateOrder = "";
			THikiRc hikiRc = default(THikiRc);
			decimal availableVol = 0;
			ctx.MentSeibText = "";
			ctx.SkipSeibanRelease = false;
			ctx.ItemMemory = default(TItemMemoryRc);
			// The progress display is restarted only when it is already visible. Every recursive
			// call restarts it with the same label and maximum.
			if (AppStartup.Counter.Visible)
			{
				AppStartup.Counter.Start(recalcLabel.Text, ProgressCounterForm.DefMax, "", true);
			}
			TSeibRc oldSeib, newSeib;

			// Only RBAN=0 rows joined to their header by CODE are read, and ITEMKUBU 5 is excluded
			// through LedgerDb.NotEqOrNull. GetSQL returning false means no row matched, and the
			// method then returns false at the end. Only the listed columns are fetched, so later
			// code relies on just these fields of ctx.ProjectRow.
			if (ctx.ProjectRow.GetSQL("select p.SEIBAN,p.BEDA,p.JEDA,p.NEXTEDA,p.RBAN,h.NAME,h.SEIBHKU,p.PORDER,p.PEDA,p.PSTATUS,p.KVOL,p.TAX,p.DOSEIBAN,p.CODE,p.KAHI,PRICE,DTIME,STIME from " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h where p.CODE=h.CODE and p.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5") + condition, false))
			{
				do
				{
					// Count_CancelExit is called once per fetched row at every level, so progress
					// advances with the total number of rows visited in the tree.
					AppStartup.Counter.Count_CancelExit();
					if (ctx.ProjectRow.NextEda == 0)
					{
						// Only root rows (NEXTEDA=0) resync the header. For these statuses the
						// header KVOL is forced to the sum of all root rows, so after edits header
						// and rows agree. For example, rows of 3 and 4 set the header to 7.
						if (TextExtensions.In(ctx.ProjectRow.PStatus, 0, 2, 1, 12, 4, 42, 5, 52, 50, 502, 59, 592, 55, 552, 11, 112, 13) || TextExtensions.In(ctx.ProjectRow.PStatus, 6, 62, 77, 772, 88, 882) && ctx.ProjectRow.KeyVolume > 0)
						{
							// The row's own SEIBAN/BEDA is used here. It always equals the call's
							// arguments because of the filter in the query.
							seibKVol = SqlHelper.GetDcm("select KVOL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda));
							projKVolSum = SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda) + " and RBAN=0 and NEXTEDA=0");
							if (seibKVol != projKVolSum)
							{
								SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set KVOL=" + SqlHelper.KakkoF(projKVolSum) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeSeibEStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda));
							}
						}
					}
					// Only rows whose status is in statusFilterValues are reallocated. Other rows
					// still reach the recursive call below, so their children are visited.
					if (!TextExtensions.NotIn(ctx.ProjectRow.PStatus, statusFilterValues))
					{
						// projRc takes a snapshot of the row's key fields before any quantity
						// moves, and it is passed with the row itself to CheckOyaProjJissekiAri.
						projRc.PStatus = ctx.ProjectRow.PStatus;
						projRc.Seiban = ctx.ProjectRow.Seiban;
						projRc.BEda = ctx.ProjectRow.BEda;
						projRc.JEda = ctx.ProjectRow.JobBranch;
						projRc.Code = ctx.ProjectRow.Code;
						projRc.KVol = ctx.ProjectRow.KeyVolume;
						projCalculator.CheckOyaProjJissekiAri(ctx.ProjectRow, projRc, null, false, false, -999, null);
						AllocationManager.TMentRc mentRc;
						mentRc = default(AllocationManager.TMentRc);
						mentRc.Seiban = ctx.ProjectRow.Seiban;
						mentRc.BEda = ctx.ProjectRow.BEda;
						mentRc.JEda = ctx.ProjectRow.JobBranch;
						// Each SEIBAN/BEDA/JEDA goes into MentRcList at most once, so later
						// maintenance handles every affected row a single time.
						if (!projCalculator.MentRcList.Contains(mentRc))
						{
							projCalculator.MentRcList.Add(mentRc);
						}
						// The key joins SEIBAN, BEDA and JEDA with commas. For example, SEIBAN A,
						// BEDA 0 and JEDA 3 give "A,0,3". It is set before any Allocate call, so
						// the context holds the key of the row being processed.
						ctx.MaxVolKey = ctx.ProjectRow.Seiban + "," + ctx.ProjectRow.BEda.ToString() + "," + ctx.ProjectRow.JobBranch.ToString();
						// RemainingVol is the signed delta between the new and the stored KVOL.
						// Old 5 and new 8 gives +3 to place; old 8 and new 5 gives -3 to release.
						// Statuses 10/102 only consume a positive delta and 7/72/8/82 only a
						// negative one.
						ctx.RemainingVol = ctx.ProjectRow.KeyVolume - ctx.ProjectRow.GetOldDcm("KVOL");
						// nextStatus is only used by the common tail of the last branch. The
						// DoSeiban 0/1 and 4 branches use newStatus and leave through continue.
						int nextStatus;
						if (TextExtensions.In(ctx.ProjectRow.DoSeiban, 0, 1)) // 0:しない 1:する
						{
							// The row keyed by this row's SEIBAN, BEDA and NEXTEDA is read. Its
							// PORDER and PEDA name the slip whose reservations this row's delta is
							// applied to.
							if (ctx.NextProjectRow.GetSQL("select CODE,PORDER,PEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda, ctx.ProjectRow.NextEda, 0), false))
							{
								// An empty order or the multi-quantity marker cannot identify a
								// single slip, so either case falls through to the error report
								// further down.
								if (TextExtensions.isNotNull(ctx.NextProjectRow.POrder) && ctx.NextProjectRow.POrder != AppGlobals.cFukuSuuPOrder)
								{
									// 製造指図書
									if (!ctx.NextSlipRow.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(ctx.NextProjectRow.POrder, ctx.NextProjectRow.ProcessBranch), false))
									{
										// A parent order with no slip row is reported through
										// Err.Exit, with the SEIBAN, JEDA, both codes, the order
										// and its branch in the message.
										AppStartup.Err.Exit(MessageTranslator.TransMsg(34121) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(3390) + "=" + ctx.NextProjectRow.Code + ", " + MessageTranslator.TransMsg(44480) + "=" + ctx.NextProjectRow.POrder + ", " + MessageTranslator.TransMsg(44481) + "=" + ctx.NextProjectRow.ProcessBranch.ToString());
									}
									// NextOriginalSlip now holds the parent slip's values. POrder,
									// PEda and WCode from it key every reservation query and
									// delete below.
									ctx.NextOriginalSlip = ctx.NextSlipRow.All;
									// 指図数から引く
									if (TextExtensions.In(ctx.ProjectRow.PStatus, 10, 102))
									{
										// Reservations on the parent slip are tried in this order:
										// ones already tied to a purchase order (IPORDER), then
										// ones without a SEIBAN, and, among equals, the one whose
										// KVOL matches the old row quantity first.
										if (ctx.SourceSlip.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(ctx.NextOriginalSlip.POrder, ctx.NextOriginalSlip.PEda, ctx.ProjectRow.Code) + " and WCODE=" + SqlHelper.MojiIns(ctx.NextOriginalSlip.WCode) + " order by (case when " + SqlHelper.IsNotNull("IPORDER", false) + " then 0 else 1 END), IPORDER, IEDA, (case when " + SqlHelper.IsNull("SEIBAN", false) + " then 0 else 1 END), (case when KVOL=" + SqlHelper.KakkoF(ctx.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END)", false))
										{
											// Item data is read once from the first reservation.
											// Every row in the result shares the same CODE, and
											// ItemMemory.Furyou is then used for each
											// KeyVolumeOriginal recalculation.
											SqlHelper.GetItemRc(ctx.SourceSlip.Code, ctx.SourceSlip.Bumo, ref ctx.ItemMemory, "", true);
											do
											{
												// With DoSeiban 0, or when the reservation has
												// neither SEIBAN nor IPORDER, the whole delta is
												// absorbed by this one reservation and RemainingVol
												// drops to 0, which ends the loop.
												if (ctx.ProjectRow.DoSeiban == 0 || (TextExtensions.isNull(ctx.SourceSlip.Seiban) && TextExtensions.isNull(ctx.SourceSlip.iPOrder)))
												{
													// 製番なし引当分または工番不要の場合
													ctx.SourceSlip.KeyVolume = ctx.SourceSlip.KeyVolume + ctx.RemainingVol;
													// KeyVolumeOriginal is always rederived from the new
													// KeyVolume through FuryouNasiVol, so the two
													// columns never diverge after an edit.
													ctx.SourceSlip.KeyVolumeOriginal = UiMessages.FuryouNasiVol(ctx.SourceSlip.KeyVolume, ctx.ItemMemory.Furyou);
													ctx.RemainingVol = 0;
													AppGlobals.ProjTorikomiHikiModCount++;
													// In this branch each changed reservation is posted
													// at once, inside the loop.
													ctx.SourceSlip.Post(true, false, true);
												}
												else if (ctx.ProjectRow.DoSeiban == 1 && TextExtensions.isNotNull(ctx.SourceSlip.iPOrder))
												{
													// 非引当が製番あり引当の場合
													ctx.Allocate(mentRc);
												}
											} while (ctx.SourceSlip.Next() && ctx.RemainingVol > 0);

											// 引当情報が残ってたら足す
											if (ctx.SlipRow.PSumi == "Q" && TextExtensions.In(ctx.ProjectRow.PStatus, 10, 102) && ctx.RemainingVol > 0)
											{
												// NextOriginalSlip becomes the template for the
												// quantity no reservation took. KVol, KVol0 and HVol
												// are all set to that remainder; for example, 2 left
												// over gives 2, 2 and 2.
												ctx.NextOriginalSlip.KVol = ctx.RemainingVol;
												ctx.NextOriginalSlip.KVol0 = ctx.RemainingVol;
												ctx.NextOriginalSlip.HVol = ctx.RemainingVol;
												SlipTable newSlip = new SlipTable();
												HikiTable newHiki = new HikiTable();
												TPrtsMemoryRc partsRc;
												partsRc = default(TPrtsMemoryRc);
												// slipRc is the current slip with its order and
												// branch cleared, so the expansion below does not
												// reuse the existing slip's number.
												TSlipRc slipRc = ctx.SlipRow.All;
												slipRc.POrder = "";
												slipRc.PEda = 0;
												partsRc.Code = ctx.NextOriginalSlip.Code;
												partsRc.KCode = slipRc.Code;
												// With Usage 1 the expansion uses one unit of the
												// child per unit of the parent, so the expanded
												// quantity equals the remainder.
												partsRc.Usage = 1;
												ctx.MentSeibText = "";
												string pSumi = "";
												// Only a PSumi of "N" on the parent slip is passed
												// on. Any other value becomes an empty string.
												if (ctx.NextOriginalSlip.PSumi == "N")
												{
													pSumi = "N";
												}
												// affectedCount is passed by reference, so rows
												// written by the expansion add to the same count
												// that the status updates below increase.
												projCalculator.SeibanTenkaiSons(0, newSlip, newHiki, null, ctx.NextOriginalSlip.Seiban, ctx.NextOriginalSlip.BEda, ctx.NextOriginalSlip, partsRc, pSumi, ref affectedCount, slipRc, ref ctx.MentSeibText, null, false, TSeibanTenkaiMode.NormalSeibanTenkai, true, false, -1, true);
											}
											else if (ctx.ProjectRow.DoSeiban == 1 && ctx.RemainingVol > 0)
											{
												// 製番ありの非引当分
												hikiRc = ctx.SourceSlip.All;
												// The leftover becomes a new reservation modelled on
												// the current one. Its KVol is the remainder, and
												// KVol0 is derived from it through FuryouNasiVol in
												// the same way as edited rows.
												hikiRc.KVol = ctx.RemainingVol;
												hikiRc.KVol0 = UiMessages.FuryouNasiVol(hikiRc.KVol, ctx.ItemMemory.Furyou);
												// The new row gets its ID from CommonLib.GetMaxID on
												// HikiTbl before the insert.
												hikiRc.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
												hikiRc.PickVol = 0;
												// The SEIBAN, purchase link, pick and TJitu fields
												// are cleared, so the new reservation is attached to
												// no SEIBAN and no purchase order.
												hikiRc.Seiban = "";
												hikiRc.BEda = 0;
												hikiRc.TJitu = 0;
												hikiRc.iPOrder = "";
												hikiRc.iEda = 0;
												hikiRc.iBun = 0;
												hikiRc.IDate = "";
												ctx.SourceSlip.Insert(hikiRc, TDMode.New, true, false, false);
												ctx.RemainingVol = 0;
												AppGlobals.ProjTorikomiHikiAddCount++;
											}
										}
										else
										{
											// A parent slip with no reservation for this CODE and
											// WCODE is reported through Err.Exit. In that case no
											// status change is made for this row.
											AppStartup.Err.Exit(MessageTranslator.TransMsg(43009) + "\r\n" + MessageTranslator.TransMsg(6) + ctx.NextOriginalSlip.POrder + MessageTranslator.TransMsg(2) + ctx.NextOriginalSlip.PEda.ToString() + MessageTranslator.TransMsg(118) + ctx.ProjectRow.Code);
										}
									}
									else if (TextExtensions.In(ctx.ProjectRow.PStatus, 7, 72, 8, 82)) // 排出、貸
									{
										// For release statuses the order is reversed to last-in
										// first-out: reservations without SEIBAN first, then
										// newest IPORDER/IEDA, so the newest allocations are given
										// back first.
										if (ctx.SourceSlip.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(ctx.NextOriginalSlip.POrder, ctx.NextOriginalSlip.PEda, ctx.ProjectRow.Code) + " and WCODE=" + SqlHelper.MojiIns(ctx.NextOriginalSlip.WCode) + " order by (case when " + SqlHelper.IsNull("SEIBAN", false) + " then 0 else 1 END), (case when " + SqlHelper.IsNull("IPORDER", false) + " then 0 else 1 END), IPORDER desc, IEDA desc, (case when KVOL=" + SqlHelper.KakkoF(ctx.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END)", false))
										{
											SqlHelper.GetItemRc(ctx.SourceSlip.Code, ctx.SourceSlip.Bumo, ref ctx.ItemMemory, "", true);
											do
											{
												if (ctx.ProjectRow.DoSeiban == 0 || (TextExtensions.isNull(ctx.SourceSlip.Seiban) && TextExtensions.isNull(ctx.SourceSlip.iPOrder)))
												{
													// 製番なし引当分または工番不要の場合
													ctx.AllocatedVol = UiMessages.Large(ctx.RemainingVol, -ctx.SourceSlip.KeyVolume);
													ctx.RemainingVol = ctx.RemainingVol - ctx.AllocatedVol;
													ctx.SourceSlip.KeyVolume = ctx.SourceSlip.KeyVolume + ctx.AllocatedVol;
													ctx.SourceSlip.KeyVolumeOriginal = UiMessages.FuryouNasiVol(ctx.SourceSlip.KeyVolume, ctx.ItemMemory.Furyou);
													// Reservations brought to 0 are not counted as
													// modified here. They are removed by the delete
													// after Post and counted as deletions there.
													if (ctx.SourceSlip.KeyVolume != 0)
													{
														AppGlobals.ProjTorikomiHikiModCount++;
													}
												}
												else if (ctx.ProjectRow.DoSeiban == 1 && TextExtensions.isNotNull(ctx.SourceSlip.iPOrder))
												{
													// 非引当が製番あり引当の場合
													ctx.Allocate(mentRc);
												}
												// The loop stops when the rows run out even if some
												// release is still unplaced. In this branch a
												// leftover negative delta is not reported.
												if (!ctx.SourceSlip.Next())
												{
													break;
												}
											} while (ctx.RemainingVol < 0);
										}
										else
										{
											AppStartup.Err.Exit(MessageTranslator.TransMsg(43009) + "\r\n" + MessageTranslator.TransMsg(6) + ctx.NextOriginalSlip.POrder + MessageTranslator.TransMsg(2) + ctx.NextOriginalSlip.PEda.ToString() + MessageTranslator.TransMsg(118) + ctx.ProjectRow.Code);
										}
										// This branch posts once after the walk. The increase
										// branch posts each reservation as it changes.
										ctx.SourceSlip.Post(true, false, true);
										// Reservations reduced to zero are deleted only after
										// Post, so the zero quantities are written before the
										// delete runs.
										ctx.DeletedCount = SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(ctx.NextOriginalSlip.POrder, ctx.NextOriginalSlip.PEda, ctx.ProjectRow.Code) + " and WCODE=" + SqlHelper.MojiIns(ctx.NextOriginalSlip.WCode) + " and KVOL=0");
										// ExeSQL returns the number of affected rows, and only a
										// positive count is added to the deletion counter.
										if (ctx.DeletedCount > 0)
										{
											AppGlobals.ProjTorikomiHikiDelCount += ctx.DeletedCount;
										}
									}
								}
								else
								{
									// Reached when the parent row has no order or carries the
									// multi-quantity marker, so no slip can be chosen.
									AppStartup.Err.Exit(MessageTranslator.TransMsg(42244) + "\r\n" + MessageTranslator.TransMsg(2312) + ctx.ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ctx.ProjectRow.JobBranch.ToString() + MessageTranslator.TransMsg(118) + ctx.NextProjectRow.Code + MessageTranslator.TransMsg(6) + ctx.NextProjectRow.POrder + MessageTranslator.TransMsg(2) + ctx.NextProjectRow.ProcessBranch.ToString());
								}
							}
							else
							{
								// Reached when no row exists at the NEXTEDA this row points to.
								AppStartup.Err.Exit(MessageTranslator.TransMsg(44482) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code);
							}
							// Status is advanced the same way in every branch. A row whose
							// quantity becomes 0 also loses its POrder/PEda link, and continue
							// skips the common tail after the recursion for this row's children
							// has run.
							newStatus = projCalculator.NewPStatus(ctx.ProjectRow.PStatus, true);
							if (newStatus > 0)
							{
								ctx.ProjectRow.PStatus = newStatus;
								if (ctx.ProjectRow.KeyVolume == 0)
								{
									ctx.ProjectRow.POrder = "";
									ctx.ProjectRow.ProcessBranch = 0;
								}
								ctx.ProjectRow.Update(false, "", false, true);
								affectedCount++;
							}
							AllocateFromSeiban(seiban, bEdaText.ToString(), ctx.ProjectRow.JobBranch);
							continue;
						}
						else if (TextExtensions.In(ctx.ProjectRow.DoSeiban, 4)) // 4:下位で
						{
							// 下位で
							if (ctx.ProjectRow.NextEda == 0)
							{
								// これは、親なので、配下へ引いて行くだけでよい
								if (!seibRow.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda), false))
								{
									// A missing SEIBAN header row is reported through Err.Exit
									// before any quantity is compared.
									AppStartup.Err.Exit(MessageTranslator.TransMsg(43945) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code);
								}
								// For example, KVOL 10, HVOL 8 and a delta of -3 gives 7 < 8,
								// which is rejected because the reserved quantity would exceed the
								// ordered one.
								if (seibRow.KeyVolume + ctx.RemainingVol < seibRow.HVolume)
								{
									AppStartup.Err.Exit(MessageTranslator.TransMsg(44483) + "\r\n" + MessageTranslator.TransMsg(44484) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code);
								}
								// oldSeib keeps the values before the change and newSeib gets KVOL
								// plus the delta. For example, KVOL 10 and +3 give 13. Both are
								// passed to MentSeibAllSeib before Put, so it sees the old and the
								// new record side by side.
								ctx.MentSeibText = "";
								oldSeib = seibRow.All;
								newSeib = oldSeib;
								newSeib.KVol = newSeib.KVol + ctx.RemainingVol;
								projCalculator.MentSeibAllSeib(seibRow, oldSeib, newSeib, ref ctx.MentSeibText, true);
								seibRow.Put(newSeib);
								// Put replaces the row's values with newSeib, and Post writes
								// them. This header change is not reflected in seibKVol or
								// projKVolSum, which were read earlier.
								seibRow.Post(true, false, true);
							}
							else
							{
								// 親ではない
								if (ctx.NextProjectRow.GetSQL("select CODE,PORDER,PEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda, ctx.ProjectRow.NextEda, 0), false))
								{
									if (TextExtensions.isNotNull(ctx.NextProjectRow.POrder) && ctx.NextProjectRow.POrder != AppGlobals.cFukuSuuPOrder)
									{
										// 製造指図書
										if (!ctx.NextSlipRow.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(ctx.NextProjectRow.POrder, ctx.NextProjectRow.ProcessBranch), false))
										{
											AppStartup.Err.Exit(MessageTranslator.TransMsg(34121) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(3390) + "=" + ctx.NextProjectRow.Code + ", " + MessageTranslator.TransMsg(44480) + "=" + ctx.NextProjectRow.POrder + ", " + MessageTranslator.TransMsg(44481) + "=" + ctx.NextProjectRow.ProcessBranch.ToString());
										}
										ctx.NextOriginalSlip = ctx.NextSlipRow.All;
										if (TextExtensions.In(ctx.ProjectRow.PStatus, 10, 102))
										{
											// For increases, a reservation whose KVOL equals the
											// row's old KVOL comes first. The rest follow in
											// NDATE, then order and link order, so the oldest
											// reservations are filled first.
											if (ctx.SourceSlip.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(ctx.NextOriginalSlip.POrder, ctx.NextOriginalSlip.PEda, ctx.ProjectRow.Code) + " and WCODE=" + SqlHelper.MojiIns(ctx.NextOriginalSlip.WCode) + " order by (case when KVOL=" + SqlHelper.KakkoF(ctx.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END),NDATE,PORDER,PEDA,IPORDER,IEDA", false))
											{
												SqlHelper.GetItemRc(ctx.SourceSlip.Code, ctx.SourceSlip.Bumo, ref ctx.ItemMemory, "", true);
												do
												{
													// 下位買掛
													if (!linkRow.GetSQL("select * from " + AppStartup.LnkPTbl + " where PORDER=" + SqlHelper.MojiIns(ctx.SourceSlip.iPOrder) + " and PEDA=" + ctx.SourceSlip.iEda.ToString() + " order by INPUTDATE,SEIBAN,BEDA", false))
													{
														AppStartup.Err.Exit(MessageTranslator.TransMsg(43940) + "\r\n" + MessageTranslator.TransMsg(43941) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(43942) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43943) + "=" + ctx.SourceSlip.iPOrder + ", " + MessageTranslator.TransMsg(43944) + "=" + ctx.SourceSlip.iEda.ToString());
													}
													// Each reservation's IPORDER/IEDA is looked up in
													// the purchase link table, oldest INPUTDATE first.
													// The SEIBAN/BEDA and order of each link name a
													// lower SEIBAN and slip, and that SEIBAN's free
													// quantity is what the delta draws on.
													do // 下位の製番
													{
														if (!seibRow.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(linkRow.Seiban, linkRow.BEda), false))
														{
															AppStartup.Err.Exit(MessageTranslator.TransMsg(43945) + "\r\n" + MessageTranslator.TransMsg(43941) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(43942) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43946) + "=" + linkRow.Seiban + ", " + MessageTranslator.TransMsg(43947) + "=" + linkRow.BEda.ToString());
														}
														// The lower slip is needed for its
														// KeyVolumeOriginal, which caps how much all
														// reservations on that purchase link can hold
														// together.
														if (!lowerSlip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(linkRow.POrder, linkRow.ProcessBranch), false))
														{
															AppStartup.Err.Exit(MessageTranslator.TransMsg(43948) + "\r\n" + MessageTranslator.TransMsg(43941) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(43942) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43943) + "=" + linkRow.POrder + ", " + MessageTranslator.TransMsg(43944) + "=" + linkRow.ProcessBranch.ToString());
														}
														// 全体の元数を取得
														ctx.AllocatedVol = UiMessages.Small(ctx.RemainingVol, seibRow.KeyVolume - seibRow.HVolume);
														// The sum skips this reservation by its HID, so its
														// own KVOL is not subtracted twice from the slip's
														// KVOL0. The match on CODE, OYACODE, IPORDER, IEDA
														// and IBUN limits the sum to the same link.
														availableVol = lowerSlip.KeyVolumeOriginal - SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.HikiTbl + " where (" + SqlHelper.NotEqOrNull("HID", ctx.SourceSlip.HID.ToString()) + ") and CODE=" + SqlHelper.MojiIns(ctx.SourceSlip.Code) + " and OYACODE=" + SqlHelper.MojiIns(ctx.SourceSlip.OyaCode) + " and IPORDER=" + SqlHelper.MojiIns(ctx.SourceSlip.iPOrder) + " and IEDA=" + ctx.SourceSlip.iEda.ToString() + " and IBUN=" + ctx.SourceSlip.iBun.ToString());
														// For example, KVOL0 10 with 6 held elsewhere gives
														// 4 available; a reservation already at 3 can take
														// only 1 more, even when the SEIBAN cap allows more.
														if (ctx.SourceSlip.KeyVolume + ctx.AllocatedVol > availableVol)
														{
															ctx.AllocatedVol = availableVol - ctx.SourceSlip.KeyVolume;
														}
														// RemainingVol falls by whatever was actually
														// placed, after both caps. The next link, or the
														// next reservation, receives only the rest.
														ctx.RemainingVol = ctx.RemainingVol - ctx.AllocatedVol;
														ctx.SourceSlip.KeyVolume = ctx.SourceSlip.KeyVolume + ctx.AllocatedVol;
														ctx.SourceSlip.KeyVolumeOriginal = UiMessages.FuryouNasiVol(ctx.SourceSlip.KeyVolume, ctx.ItemMemory.Furyou);
														// A row is counted as modified only when it really
														// changed and did not end at 0.
														if (ctx.AllocatedVol != 0 && ctx.SourceSlip.KeyVolume != 0)
														{
															AppGlobals.ProjTorikomiHikiModCount++;
														}
														// The lower SEIBAN's HVOL moves by exactly the
														// amount placed, so its reserved total stays matched
														// to the reservations.
														seibRow.HVolume = seibRow.HVolume + ctx.AllocatedVol;
														// The lower SEIBAN is posted for every link it was
														// charged through, before the next link is read into
														// seibRow.
														seibRow.Post(true, false, true);
													} while (ctx.RemainingVol > 0 && linkRow.Next());
												} while (ctx.RemainingVol > 0 && ctx.SourceSlip.Next());
												if (ctx.RemainingVol > 0)
												{
													// What the existing links cannot take is looked for
													// in other SEIBANs of the same item that still have
													// free quantity. By default only those due on or
													// before the slip's date are used; the setting drops
													// that limit.
													nDateCondition = " NDATE<=" + SqlHelper.MojiIns(ctx.NextSlipRow.PDate); // 製造NDATE
													if (SystemSettings.HikiateAfterNDate)
													{
														nDateCondition = ""; // 製指分引いた後は日付考えない
													}
													// Unless the setting asks for ascending NDATE,
													// candidate SEIBANs are taken latest due date first.
													if (!SystemSettings.DoSeibHikiateOrderbyNDateAsc)
													{
														nDateOrder = " desc";
													}
													// Candidates are SEIBAN rows of the same CODE with
													// KVOL above HVOL, that is, with free quantity left.
													// AndPlus adds the date limit only when it is not
													// empty.
													if (seibRow.GetSQL("select * from " + AppStartup.SeibTbl + " where CODE=" + SqlHelper.MojiIns(ctx.ProjectRow.Code) + " and KVOL>HVOL " + SqlHelper.AndPlus(nDateCondition) + " order by NDATE " + nDateOrder + " ,SEIBAN,BEDA ", false))
													{
														do
														{
															// Purchase links with the placeholder order are
															// skipped, as are links already reserved against
															// this parent order, so no link is reserved twice
															// for the same parent.
															if (linkRow.GetSQL("select p.* from " + AppStartup.LnkPTbl + " p where " + SqlHelper.MakeSeibEStr(seibRow.Seiban, seibRow.BEda, "p") + " and " + SqlHelper.NotEqOrNull("UPPER(p.PORDER)", SqlHelper.MojiIns("Mihikiate".ToUpper())) + " and not exists(select h.HID from " + AppStartup.HikiTbl + " h where h.PORDER=" + SqlHelper.MojiIns(ctx.NextProjectRow.POrder) + " and h.IPORDER=p.PORDER and h.IEDA=p.PEDA) order by PORDER,PEDA ", false))
															{
																do
																{
																	// Each new reservation copies the current
																	// reservation row and then overwrites its quantity,
																	// ID, SEIBAN and link fields.
																	hikiRc = ctx.SourceSlip.All;
																	// Each new reservation takes the smaller of the
																	// link's HVOL and the SEIBAN's free quantity, and
																	// never more than what is still unplaced.
																	decimal linkVol = UiMessages.Small(linkRow.HVolume, seibRow.KeyVolume - seibRow.HVolume);
																	// For example, 5 unplaced with linkVol 3 creates a
																	// reservation of 3 and leaves 2 for the next link.
																	// With linkVol 7 only 5 is reserved and RemainingVol
																	// becomes 0, which ends both loops.
																	if (linkVol > ctx.RemainingVol)
																	{
																		hikiRc.KVol = ctx.RemainingVol;
																		hikiRc.KVol0 = UiMessages.FuryouNasiVol(hikiRc.KVol, ctx.ItemMemory.Furyou);
																		seibRow.HVolume = seibRow.HVolume + ctx.RemainingVol;
																		ctx.RemainingVol = 0;
																	}
																	else
																	{
																		hikiRc.KVol = linkVol;
																		hikiRc.KVol0 = UiMessages.FuryouNasiVol(hikiRc.KVol, ctx.ItemMemory.Furyou);
																		seibRow.HVolume = seibRow.HVolume + linkVol;
																		ctx.RemainingVol = ctx.RemainingVol - linkVol;
																	}
																	// A new ID is taken from HikiTbl for each inserted
																	// row.
																	hikiRc.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
																	hikiRc.PickVol = 0;
																	// The new reservation is charged to this row's
																	// SEIBAN/BEDA and linked to the purchase order of
																	// the candidate link. IBUN 0 and an empty IDATE mark
																	// it as not yet split or dated.
																	hikiRc.Seiban = ctx.ProjectRow.Seiban;
																	hikiRc.BEda = ctx.ProjectRow.BEda;
																	hikiRc.TJitu = 0;
																	hikiRc.iPOrder = linkRow.POrder;
																	hikiRc.iEda = linkRow.ProcessBranch;
																	hikiRc.iBun = 0;
																	hikiRc.IDate = "";
																	ctx.SourceSlip.Insert(hikiRc, TDMode.New, true, false, false);
																	AppGlobals.ProjTorikomiHikiAddCount++;
																} while (ctx.RemainingVol > 0 && linkRow.Next());
															}
														} while (ctx.RemainingVol > 0 && seibRow.Next());
													}
													// seibRow is posted once after the candidate walk,
													// so the HVOL increases made inside the loops are
													// written here.
													seibRow.Post(true, false, true);
												}
											}
											else
											{
												AppStartup.Err.Exit(MessageTranslator.TransMsg(43009) + "\r\n" + MessageTranslator.TransMsg(6) + ctx.NextOriginalSlip.POrder + MessageTranslator.TransMsg(2) + ctx.NextOriginalSlip.PEda.ToString() + MessageTranslator.TransMsg(118) + ctx.ProjectRow.Code);
											}
											if (ctx.RemainingVol > 0)
											{
												// Any increase still unplaced after all sources are
												// tried stops the run with the leftover quantity in
												// the message.
												AppStartup.Err.Exit(MessageTranslator.TransMsg(43949) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43950) + "=" + ctx.RemainingVol.ToString());
											}
											// The reservations changed by the link walk are
											// written only after the leftover check has passed.
											ctx.SourceSlip.Post(true, false, true);
										}
										else if (TextExtensions.In(ctx.ProjectRow.PStatus, 7, 72, 8, 82)) // 排出、貸
										{
											// For releases, the row matching the old KVOL still
											// comes first, and the rest are read newest first, the
											// reverse of the increase order.
											if (ctx.SourceSlip.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(ctx.NextOriginalSlip.POrder, ctx.NextOriginalSlip.PEda, ctx.ProjectRow.Code) + " and WCODE=" + SqlHelper.MojiIns(ctx.NextOriginalSlip.WCode) + " order by (case when KVOL=" + SqlHelper.KakkoF(ctx.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END),NDATE desc,PORDER desc,PEDA desc,IPORDER desc,IEDA desc", false))
											{
												SqlHelper.GetItemRc(ctx.SourceSlip.Code, ctx.SourceSlip.Bumo, ref ctx.ItemMemory, "", true);
												do
												{
													// 下位買掛
													if (!linkRow.GetSQL("select * from " + AppStartup.LnkPTbl + " where PORDER=" + SqlHelper.MojiIns(ctx.SourceSlip.iPOrder) + " and PEDA=" + ctx.SourceSlip.iEda.ToString() + " order by INPUTDATE desc,SEIBAN desc,BEDA desc", false))
													{
														AppStartup.Err.Exit(MessageTranslator.TransMsg(43940) + "\r\n" + MessageTranslator.TransMsg(43941) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(43942) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43943) + "=" + ctx.SourceSlip.iPOrder + ", " + MessageTranslator.TransMsg(43944) + "=" + ctx.SourceSlip.iEda.ToString());
													}
													// Links are also read newest first, so the most
													// recent lower SEIBAN reservation gives its quantity
													// back before older ones do.
													do // 下位の製番
													{
														// The lower SEIBAN must exist, because its HVOL is
														// the second cap on the release.
														if (!seibRow.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(linkRow.Seiban, linkRow.BEda), false))
														{
															AppStartup.Err.Exit(MessageTranslator.TransMsg(43945) + "\r\n" + MessageTranslator.TransMsg(43941) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(43942) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43946) + "=" + linkRow.Seiban + ", " + MessageTranslator.TransMsg(43947) + "=" + linkRow.BEda.ToString());
														}
														// Release is limited by both the reservation KVOL
														// and the lower SEIBAN's HVOL, so neither goes
														// negative. For example, a delta of -5 with KVOL 4
														// and HVOL 2 releases 2.
														ctx.AllocatedVol = UiMessages.Large(ctx.RemainingVol, UiMessages.Large(-ctx.SourceSlip.KeyVolume, -seibRow.HVolume));
														ctx.RemainingVol = ctx.RemainingVol - ctx.AllocatedVol;
														ctx.SourceSlip.KeyVolume = ctx.SourceSlip.KeyVolume + ctx.AllocatedVol;
														ctx.SourceSlip.KeyVolumeOriginal = UiMessages.FuryouNasiVol(ctx.SourceSlip.KeyVolume, ctx.ItemMemory.Furyou);
														if (ctx.AllocatedVol != 0 && ctx.SourceSlip.KeyVolume != 0)
														{
															AppGlobals.ProjTorikomiHikiModCount++;
														}
														// HVOL falls by the same amount the reservation
														// lost, since AllocatedVol is negative here. For
														// example, -2 takes HVOL from 2 to 0.
														seibRow.HVolume = seibRow.HVolume + ctx.AllocatedVol;
														seibRow.Post(true, false, true);
													} while (linkRow.Next() && ctx.RemainingVol < 0);
													// The outer loop ends when the reservations run out.
													// Any release still unplaced is then reported by the
													// check that follows.
													if (!ctx.SourceSlip.Next())
													{
														break;
													}
												} while (ctx.RemainingVol < 0);
											}
											else
											{
												AppStartup.Err.Exit(MessageTranslator.TransMsg(43009) + "\r\n" + MessageTranslator.TransMsg(6) + ctx.NextOriginalSlip.POrder + MessageTranslator.TransMsg(2) + ctx.NextOriginalSlip.PEda.ToString() + MessageTranslator.TransMsg(118) + ctx.ProjectRow.Code);
											}
											if (ctx.RemainingVol < 0)
											{
												// Any release that could not be placed stops the
												// run, reporting the positive amount that is still
												// owed.
												AppStartup.Err.Exit(MessageTranslator.TransMsg(43951) + "\r\n" + MessageTranslator.TransMsg(6) + ctx.NextOriginalSlip.POrder + MessageTranslator.TransMsg(2) + ctx.NextOriginalSlip.PEda.ToString() + MessageTranslator.TransMsg(118) + ctx.ProjectRow.Code + " " + MessageTranslator.TransMsg(43952) + "=" + (-ctx.RemainingVol).ToString());
											}
											// As in the other release branch, zero rows are
											// written by Post first and then removed by one delete
											// on the same slip, CODE and WCODE.
											ctx.SourceSlip.Post(true, false, true);
											ctx.DeletedCount = SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(ctx.NextOriginalSlip.POrder, ctx.NextOriginalSlip.PEda, ctx.ProjectRow.Code) + " and WCODE=" + SqlHelper.MojiIns(ctx.NextOriginalSlip.WCode) + " and KVOL=0");
											if (ctx.DeletedCount > 0)
											{
												AppGlobals.ProjTorikomiHikiDelCount += ctx.DeletedCount;
											}
										}
									}
									else
									{
										AppStartup.Err.Exit(MessageTranslator.TransMsg(42244) + "\r\n" + MessageTranslator.TransMsg(2312) + ctx.ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ctx.ProjectRow.JobBranch.ToString() + MessageTranslator.TransMsg(118) + ctx.NextProjectRow.Code + MessageTranslator.TransMsg(6) + ctx.NextProjectRow.POrder + MessageTranslator.TransMsg(2) + ctx.NextProjectRow.ProcessBranch.ToString());
									}
								}
								else
								{
									AppStartup.Err.Exit(MessageTranslator.TransMsg(44482) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code);
								}
							}
							newStatus = projCalculator.NewPStatus(ctx.ProjectRow.PStatus, true);
							if (newStatus > 0)
							{
								ctx.ProjectRow.PStatus = newStatus;
								if (ctx.ProjectRow.KeyVolume == 0)
								{
									ctx.ProjectRow.POrder = "";
									ctx.ProjectRow.ProcessBranch = 0;
								}
								ctx.ProjectRow.Update(false, "", false, true);
								affectedCount++;
							}
							// The recursive call and continue are shared with the DoSeiban 0/1
							// branch, so children are handled even when the status did not change.
							AllocateFromSeiban(seiban, bEdaText.ToString(), ctx.ProjectRow.JobBranch);
							continue;
						}
						else
						{
							// 各工番
							ctx.SourceSlip.Clear();
							// Rows with no order of their own, or with the multi-quantity marker,
							// locate their reservations through the next-level row. Release
							// statuses read them newest first, others oldest first.
							if (TextExtensions.isNull(ctx.ProjectRow.POrder) || ctx.ProjectRow.POrder == AppGlobals.cFukuSuuPOrder)
							{
								// 引当では、排出、貸を後入れ先出し
								if (TextExtensions.In(ctx.ProjectRow.PStatus, 7, 72, 8, 82))
								{
									// Both orderings put a reservation matching the old KVOL
									// first. Only the direction of NDATE and of the order keys
									// differs between release and increase.
									ctx.TailCondition = " order by (case when h.KVOL=" + SqlHelper.KakkoF(ctx.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END),s.NDATE desc,s.PORDER desc,s.PEDA desc";
								}
								else
								{
									ctx.TailCondition = " order by (case when h.KVOL=" + SqlHelper.KakkoF(ctx.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END),s.NDATE,s.PORDER,s.PEDA";
								}
								// The result of this lookup is not checked. The branches below act
								// on whatever PORDER the row holds after the call.
								ctx.NextProjectRow.GetSQL("select CODE,PORDER,PEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda, ctx.ProjectRow.NextEda, 0), false);
								// With an order on the parent, reservations are read by joining
								// HikiTbl to the slip they reserve from, on IPORDER/IEDA and CODE.
								// The parent's order and CODE restrict them to this row's item
								// under that parent.
								if (TextExtensions.isNotNull(ctx.NextProjectRow.POrder) && ctx.NextProjectRow.POrder != AppGlobals.cFukuSuuPOrder)
								{
									// 製造指図書
									if (!ctx.SourceSlip.GetSQL("select h.IPORDER,h.IEDA,h.KVOL from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s where h.PORDER=" + SqlHelper.MojiIns(ctx.NextProjectRow.POrder) + " and h.PEDA=" + ctx.NextProjectRow.ProcessBranch.ToString() + " and h.OYACODE=" + SqlHelper.MojiIns(ctx.NextProjectRow.Code) + " and h.CODE=" + SqlHelper.MojiIns(ctx.ProjectRow.Code) + " and h.IPORDER=s.PORDER and h.IEDA=s.PEDA and h.CODE=s.CODE" + ctx.TailCondition, false))
									{
										AppStartup.Err.Exit(MessageTranslator.TransMsg(42245) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43099) + "=" + ctx.NextProjectRow.Code + ", " + MessageTranslator.TransMsg(44480) + "=" + ctx.NextProjectRow.POrder + ", " + MessageTranslator.TransMsg(44481) + "=" + ctx.NextProjectRow.ProcessBranch.ToString());
									}
								}
								else if (SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(ctx.ProjectRow.Seiban) + " and BEDA=" + ctx.ProjectRow.BEda.ToString() + " and RBAN=0 and CODE=" + SqlHelper.MojiIns(ctx.NextProjectRow.Code) + " and PSTATUS in (1,12,10,102,11,112,55,552,6,62,7,72,77,772,-7,-72,8,82,88,882,-8,-82,9,92) and KVOL>0 and (" + SqlHelper.IsNull("PORDER", false) + " or (PORDER=" + SqlHelper.MojiIns(AppGlobals.cFukuSuuPOrder) + "))") > 1)
								{
									// もし製造指図書が無くて、工番に何品もあったら
									AppStartup.Err.Exit(MessageTranslator.TransMsg(42244) + "\r\n" + MessageTranslator.TransMsg(2312) + ctx.ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ctx.ProjectRow.JobBranch.ToString() + MessageTranslator.TransMsg(118) + ctx.NextProjectRow.Code + MessageTranslator.TransMsg(6) + ctx.NextProjectRow.POrder + MessageTranslator.TransMsg(2) + ctx.NextProjectRow.ProcessBranch.ToString());
								}
								else
								{
									// Reservations belonging to sibling rows that do have their
									// own order are excluded here, so only reservations reached
									// through the SEIBAN expansion (saiki) remain.
									if (otherProj.GetSQL("select PORDER,PEDA from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(ctx.ProjectRow.Seiban) + " and BEDA=" + ctx.ProjectRow.BEda.ToString() + " and RBAN=0 and CODE=" + SqlHelper.MojiIns(ctx.NextProjectRow.Code) + " and PSTATUS in (1,12,10,102,11,112,55,552,6,62,7,72,77,772,-7,-72,8,82,88,882,-8,-82,9,92) and KVOL>0 and " + SqlHelper.IsNotNull("PORDER", false) + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.MojiIns(AppGlobals.cFukuSuuPOrder)), false))
									{
										// PlusOr joins one term for each sibling order. For
										// example, siblings P1/1 and P2/0 give (h.PORDER='P1' and
										// h.PEDA=1) or (h.PORDER='P2' and h.PEDA=0).
										ctx.ExtraCondition = "";
										do
										{
											ctx.ExtraCondition = SqlHelper.PlusOr(ctx.ExtraCondition) + "(h.PORDER=" + SqlHelper.MojiIns(otherProj.POrder) + " and h.PEDA=" + otherProj.ProcessBranch.ToString() + ")";
										} while (otherProj.Next());
										if (TextExtensions.isNotNull(ctx.ExtraCondition))
										{
											// The joined terms are wrapped in a single not(...).
											// When no sibling was found, ExtraCondition stays
											// empty and nothing is excluded.
											ctx.ExtraCondition = " and (not(" + ctx.ExtraCondition + "))";
										}
									}
									// The text from MakeWithKuSeib is placed in front of the
									// select. It supplies the saiki source that the query joins on
									// koip, koed, SEIBAN and BEDA.
									ctx.KuSeibCondition = SqlHelper.MakeWithKuSeib(ctx.ProjectRow.Seiban, ctx.ProjectRow.BEda.ToString(), true);
									if (!ctx.SourceSlip.GetSQL(ctx.KuSeibCondition + "select h.IPORDER,h.IEDA,h.KVOL from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s,saiki " + " where h.PORDER=saiki.koip and h.PEDA=saiki.koed and h.SEIBAN=saiki.SEIBAN and h.BEDA=saiki.BEDA and h.CODE=" + SqlHelper.MojiIns(ctx.ProjectRow.Code) + " and h.OYACODE=" + SqlHelper.MojiIns(ctx.NextProjectRow.Code) + ctx.ExtraCondition + " and h.IPORDER=s.PORDER and h.IEDA=s.PEDA and h.CODE=s.CODE" + ctx.TailCondition, false))
									{
										AppStartup.Err.Exit(MessageTranslator.TransMsg(42245) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + ctx.ProjectRow.Seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + ctx.ProjectRow.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + ctx.ProjectRow.Code + ", " + MessageTranslator.TransMsg(43099) + "=" + ctx.NextProjectRow.Code + ", " + MessageTranslator.TransMsg(44480) + "=" + ctx.NextProjectRow.POrder + ", " + MessageTranslator.TransMsg(44481) + "=" + ctx.NextProjectRow.ProcessBranch.ToString());
									}
								}
							}
							// Allocate runs on each reservation in turn. The loop continues only
							// while an increase (10/102) stays positive or a release (7/72/8/82)
							// stays negative, and stops once the rows are exhausted.
							ctx.PassCount = 0;
							while (true)
							{
								// Allocate runs once before any check, so even a row whose delta
								// is 0, or whose status is outside 10/102/7/72/8/82, gets exactly
								// one call.
								ctx.Allocate(mentRc); // 引当調査
								if (!ctx.SourceSlip.Next())
								{
									break;
								}
								// While an increase still has quantity to place, the loop moves on
								// to the next reservation.
								if (TextExtensions.In(ctx.ProjectRow.PStatus, 10, 102) && ctx.RemainingVol > 0)
								{
									continue;
								}
								if (TextExtensions.In(ctx.ProjectRow.PStatus, 7, 72, 8, 82))
								{
									if (ctx.RemainingVol < 0)
									{
										continue;
									}
								}
								break;
							}
							// 引当情報が残ってたら足す
							if (ctx.SlipRow.PSumi == "Q" && TextExtensions.In(ctx.ProjectRow.PStatus, 10, 102) && ctx.RemainingVol > 0)
							{
								// The same leftover expansion as in the DoSeiban 0/1 branch: the
								// remainder is pushed into a new slip through SeibanTenkaiSons
								// with Usage 1.
								ctx.NextOriginalSlip.KVol = ctx.RemainingVol;
								ctx.NextOriginalSlip.KVol0 = ctx.RemainingVol;
								ctx.NextOriginalSlip.HVol = ctx.RemainingVol;
								SlipTable newSlip = new SlipTable();
								HikiTable newHiki = new HikiTable();
								TPrtsMemoryRc partsRc;
								partsRc = default(TPrtsMemoryRc);
								TSlipRc slipRc = ctx.SlipRow.All;
								slipRc.POrder = "";
								slipRc.PEda = 0;
								partsRc.Code = ctx.NextOriginalSlip.Code;
								partsRc.KCode = slipRc.Code;
								partsRc.Usage = 1;
								ctx.MentSeibText = "";
								string pSumi = "";
								if (ctx.NextOriginalSlip.PSumi == "N")
								{
									pSumi = "N";
								}
								projCalculator.SeibanTenkaiSons(0, newSlip, newHiki, null, ctx.NextOriginalSlip.Seiban, ctx.NextOriginalSlip.BEda, ctx.NextOriginalSlip, partsRc, pSumi, ref affectedCount, slipRc, ref ctx.MentSeibText, null, false, TSeibanTenkaiMode.NormalSeibanTenkai, true, false, -1, true);
							}
						}
						// The SEIBAN/BEDA, together with the target derived from the status, is
						// queued once for later processing.
						if (TextExtensions.isNotNull(ctx.ProjectRow.Seiban))
						{
							// pendingKey is a form field reused for every row. Its fields are
							// overwritten before the Contains check, and the target in Ban comes
							// from Taishou_from_PStatus.
							pendingKey.Seiban = ctx.ProjectRow.Seiban;
							pendingKey.Eda = ctx.ProjectRow.BEda;
							pendingKey.Ban = projCalculator.Taishou_from_PStatus(ctx.ProjectRow.PStatus);
							if (!pendingItems.Contains(pendingKey))
							{
								pendingItems.Add(pendingKey);
							}
						}
						// Only the last branch reaches this tail, because the DoSeiban 0/1 and 4
						// branches advance the status themselves and leave through continue.
						nextStatus = projCalculator.NewPStatus(ctx.ProjectRow.PStatus, true);
						if (nextStatus > 0)
						{
							ctx.ProjectRow.PStatus = nextStatus;
							if (ctx.ProjectRow.KeyVolume == 0)
							{
								ctx.ProjectRow.POrder = "";
								ctx.ProjectRow.ProcessBranch = 0;
							}
							ctx.ProjectRow.Update(false, "", false, true);
							affectedCount++;
						}
					}
					// Recursion walks the tree one level down per call: the current row's JEDA
					// becomes the NEXTEDA filter, so children are processed after their parent has
					// been posted. The call runs for every fetched row, including rows skipped by
					// the status filter, and its result is ignored.
					AllocateFromSeiban(seiban, bEdaText.ToString(), ctx.ProjectRow.JobBranch);
				} while (ctx.ProjectRow.Next());
				// true means at least one row was read at this level. Whether any child level
				// found rows does not change the result.
				return true;
			}
			// No matching row at this NEXTEDA is where the recursion stops. For example, a leaf
			// row's JEDA matches no NEXTEDA, so the call for its children returns false here.
			return false;
		}

	}
}
