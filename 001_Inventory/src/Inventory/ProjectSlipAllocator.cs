/*
 * Pushes a project row's quantity change onto its linked slip record and resets related project
 * rows. AllocationContext holds the state for one pass: the caller fills Owner, ProjectRow,
 * SourceSlip, Remaining, MentKey and the table objects, then calls TryAllocate once per TMentRc,
 * so CallCount and Remaining carry over and one quantity can be spread across several slips.
 * TryAllocate reads the slip matched by order and branch, copies project columns onto it, and
 * moves KVOL and HVOL according to PStatus. It then either rewrites hiki rows and the seib link
 * tables, or hands the slip to the Owner's mps routines. RBanProcessor zeroes matching RBAN=0
 * project rows and builds a text report.
 */
using System;
using System.Collections.Generic;

namespace Inventory
{
	public partial class ProjectSlipAllocator : Inventory.TemplatePage
	{
		/// <summary>
		/// Static and shared by every instance; it holds the runtime type of this page class.
		/// </summary>
		public static Type SelfType = typeof(Inventory.ProjectSlipAllocator);

		/// <summary>
		/// Adds no members of its own; its only constructor forwards to the parameterless
		/// SharedServices constructor.
		/// </summary>
		public class ProxyAllocator : Inventory.SharedServices
		{
			public ProxyAllocator() : base()
			{
			}
		}

		#region AllocationContext
		/// <summary>
		/// Fields are public and kept between calls: TryAllocate resets only ReceiptReleased and
		/// KVolChanged and increments CallCount. Remaining, Allocated, PreviousKVol and the table
		/// objects keep their values from earlier calls. Owner must be set before the first call,
		/// since every helper reaches the database through Owner.ConfigLookup and Owner.ec.
		/// </summary>
		private sealed class AllocationContext
		{
			public bool ReceiptReleased;
			/// <summary>
			/// Compared with SourceSlip.RecordCount in the 10/102 branch to tell whether this call
			/// handles the last source record.
			/// </summary>
			public int CallCount;
			public bool KVolChanged;
			public AlneNix.HikiTable SourceSlip;
			public string CurrentPOrder;
			public int CurrentPEda;
			/// <summary>
			/// The KVOL the slip is expected to hold before this change: the source's KeyVolume
			/// when it names an iPOrder, otherwise the project's old KVOL.
			/// </summary>
			public decimal OldKVol;
			public AlneNix.ProjectTable ProjectRow;
			public AlneNix.SlipTable TargetSlip;
			public ProjectSlipAllocator Owner;
			/// <summary>
			/// Taken as soon as the slip is read and before any project columns are copied; later
			/// steps measure and count changes against it, and may restore from it.
			/// </summary>
			public AlneNix.TSlipRc OriginalSlip;
			public decimal PreviousKVol;
			public decimal Allocated;
			/// <summary>
			/// Quantity still to place; it shrinks across calls as each slip takes its share.
			/// </summary>
			public decimal Remaining;
			/// <summary>
			/// Key into ec.MentRcListMaxHVol; only the first KeyVolume recorded under a key is
			/// kept.
			/// </summary>
			public string MentKey;
			public AlneNix.ProjectTable NextProject;
			public AlneNix.SlipTable NextSlips;
			public string WithClause;
			public string ExtraFilter;
			public string TrailingFilter;
			public AlneNix.TSlipRc NextSlip;
			public AlneNix.HikiTable HikiRecord;
			public AlneNix.TItemMemoryRc ItemMemory;
			public int DeletedCount;
			public AlneNix.TSlipRc NewSlip;
			public string SeibAllPOrder;

			/// <summary>
			/// Error text made of the translated message for messageId, followed by the project's
			/// seiban, branch and name and the current order and branch.
			/// </summary>
			private string BuildSlipMessage(int messageId)
			{
				return AlneNix.MessageTranslator.TransMsg(messageId) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2312) + this.ProjectRow.Seiban + AlneNix.MessageTranslator.TransMsg(2) + this.ProjectRow.JobBranch.ToString() + AlneNix.MessageTranslator.TransMsg(149) + this.ProjectRow.Name + AlneNix.MessageTranslator.TransMsg(6) + this.CurrentPOrder + AlneNix.MessageTranslator.TransMsg(2) + this.CurrentPEda.ToString() + " ";
			}

			private string BuildSeibanMessage()
			{
				return AlneNix.MessageTranslator.TransMsg(2277) + "=" + this.ProjectRow.Seiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + this.ProjectRow.BEda.ToString();
			}

			private string BuildHikiMessage()
			{
				return AlneNix.MessageTranslator.TransMsg(43632) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43633) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2312) + this.ProjectRow.Seiban + AlneNix.MessageTranslator.TransMsg(2) + this.ProjectRow.JobBranch.ToString() + AlneNix.MessageTranslator.TransMsg(149) + this.ProjectRow.Name + " HID=" + this.HikiRecord.HID.ToString() + " " + AlneNix.MessageTranslator.TransMsg(3227) + "=" + this.ProjectRow.KeyVolume.ToString() + " " + AlneNix.MessageTranslator.TransMsg(3248) + "=" + this.HikiRecord.ActualQuantity.ToString();
			}

			/// <summary>
			/// Combines the next slip's order and branch, plus the target's WCode, with the
			/// target's order, branch and code. The select and the delete both use this same
			/// condition, so the delete only reaches rows the select could have loaded.
			/// </summary>
			private string HikiWhere()
			{
				return this.Owner.ConfigLookup.MakePOrderEWStr(this.NextSlip.POrder, this.NextSlip.PEda, this.TargetSlip.WCode, "") + " and " + this.Owner.ConfigLookup.MakeIPOrderECodeStr(this.TargetSlip.POrder, this.TargetSlip.ProcessBranch, this.TargetSlip.Code, "");
			}

			private string HikiSelectSql()
			{
				// Rows whose KVOL equals the project's old KVOL sort first, so the loops below
				// draw from that row before any other.
				return "select * from " + AlneNix.AppGlobals.HikiTbl + " where " + this.HikiWhere() + " order by (case when KVOL=" + this.Owner.ConfigLookup.KakkoF(this.ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END)";
			}

			private string HikiDeleteSql()
			{
				// Run after the loop has posted, so it removes only the rows the loop brought down
				// to zero.
				return "delete from " + AlneNix.AppGlobals.HikiTbl + " where " + this.HikiWhere() + " and KVOL=0";
			}

			/// <summary>
			/// Adds to the list shared through Owner.ec; the Contains check keeps out duplicates
			/// when several calls exclude the same record.
			/// </summary>
			private void ExcludeMentRc(AlneNix.AllocationManager.TMentRc mentRc)
			{
				if (!this.Owner.ec.MentRcJogaiList.Contains(mentRc))
				{
					this.Owner.ec.MentRcJogaiList.Add(mentRc);
				}
			}

			private void UpdateSeibKVol()
			{
				// Writes the project's KeyVolume as KVOL on the seib row for this seiban and BEDA,
				// along with the input-date columns from SetInputDate.
				this.Owner.ConfigLookup.ExeSQL("update " + AlneNix.AppGlobals.SeibTbl + " set KVOL=" + this.Owner.ConfigLookup.KakkoF(this.ProjectRow.KeyVolume) + this.Owner.ConfigLookup.SetInputDate(false) + " where SEIBAN=" + this.Owner.ConfigLookup.MojiIns(this.ProjectRow.Seiban) + " and BEDA=" + this.ProjectRow.BEda.ToString());
			}

			/// <summary>
			/// Returns false in two cases: the slip is missing, PStatus is in 5/52/50/502/59/592,
			/// and no RBAN=0 row points at this branch through NEXTEDA; or the DoSeiban==1 path has
			/// no room left. Other failures go through Err.Exit or Err.CancelProc, and every other
			/// path returns true.
			/// </summary>
			internal bool TryAllocate(AlneNix.AllocationManager.TMentRc mentRc)
			{
				this.ReceiptReleased = false;
				this.CallCount++;
				this.KVolChanged = false;
				// A source row that names its own iPOrder takes precedence over the order stored
				// on the project row.
				if (AlneNix.TextExtensions.isNotNull(this.SourceSlip.iPOrder))
				{
					this.CurrentPOrder = this.SourceSlip.iPOrder;
					this.CurrentPEda = this.SourceSlip.iEda;
					this.OldKVol = this.SourceSlip.KeyVolume;
				}
				else
				{
					this.CurrentPOrder = this.ProjectRow.POrder;
					this.CurrentPEda = this.ProjectRow.ProcessBranch;
					this.OldKVol = this.ProjectRow.GetOldDcm("KVOL");
				}
				if (!this.TargetSlip.GetSQL("select s.* from " + AlneNix.AppGlobals.SlipTbl + " s where " + this.Owner.ConfigLookup.MakePOrderEKStr(this.CurrentPOrder, this.CurrentPEda, 0, "s"), false, default(Nullable<bool>)))
				{
					// A missing slip is skipped quietly only for these statuses when no RBAN=0 row
					// still points at this branch; every other missing slip ends in Err.Exit.
					if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 5, 52, 50, 502, 59, 592 }))
					{
						if (this.Owner.ConfigLookup.GetInt("select count(SEIBAN) from " + AlneNix.AppGlobals.ProjTbl + " where SEIBAN=" + this.Owner.ConfigLookup.MojiIns(this.ProjectRow.Seiban) + " and NEXTEDA=" + this.ProjectRow.JobBranch.ToString() + " and RBAN=0") == 0)
						{
							return false;
						}
					}
					AlneNix.AppGlobals.Err.Exit(this.BuildSlipMessage(34119));
				}
				this.OriginalSlip = this.TargetSlip.All;
				// && binds tighter than ||, so this reads: (10/102 with an order) or (8/82 with an
				// order and KVOL unchanged). Those cases copy only KVOL and the order keys; all
				// other cases also copy price, tax and the two times.
				if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 10, 102 }) && AlneNix.TextExtensions.isNotNull(this.ProjectRow.POrder) || AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 8, 82 }) && AlneNix.TextExtensions.isNotNull(this.ProjectRow.POrder) && this.TargetSlip.KeyVolume == this.OldKVol)
				{
					this.Owner.ConfigLookup.CopyDt2Dt(this.ProjectRow, this.TargetSlip, new List<string>
					{
						"KVOL",
						"PORDER",
						"PEDA"
					}, false, null, true, true);
				}
				else
				{
					this.Owner.ConfigLookup.CopyDt2Dt(this.ProjectRow, this.TargetSlip, new List<string>
					{
						"KVOL",
						"PORDER",
						"PEDA",
						"PRICE",
						"TAX",
						"DTIME",
						"STIME"
					}, false, null, true, true);
				}
				// Set only for these statuses; for others PreviousKVol keeps whatever an earlier
				// call left, and it is compared with KeyVolume further down.
				if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 7, 72, 8, 82 }))
				{
					this.PreviousKVol = this.ProjectRow.GetOldDcm("KVOL");
				}
				if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 8, 82 }))
				{
					// For 8/82, a KVOL that differs from OldKVol only raises KVolChanged, which
					// routes into the hiki/seib branch below. An unchanged KVOL instead adds this
					// call's share of Remaining to KeyVolume.
					if (this.TargetSlip.KeyVolume != this.OldKVol)
					{
						this.KVolChanged = true;
					}
					else
					{
						this.Allocated = this.Owner.Utility.Large(this.Remaining, -this.TargetSlip.HVolume);
						this.Remaining -= this.Allocated;
						this.TargetSlip.KeyVolume = this.TargetSlip.KeyVolume + this.Allocated;
					}
				}
				if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 10, 102 }))
				{
					// With several source records, every call except the last one takes only what
					// fits in KeyVolume - HVolume; a slip marked "Q" always does. For example,
					// with RecordCount 3, calls 1 and 2 land here and call 3 falls to the branches
					// below.
					if (this.SourceSlip.RecordCount > 1 && this.SourceSlip.RecordCount != this.CallCount || this.TargetSlip.PSumi == "Q")
					{
						this.Allocated = this.Owner.Utility.Small(this.Remaining, this.TargetSlip.KeyVolume - this.TargetSlip.HVolume);
						this.Remaining -= this.Allocated;
						this.TargetSlip.HVolume = this.TargetSlip.HVolume + this.Allocated;
						if (this.Remaining <= decimal.Zero)
						{
							this.ExcludeMentRc(mentRc);
						}
					}
					else if (this.ProjectRow.DoSeiban == 1)
					{
						// No free room under KeyVolumeOriginal means nothing is written and the
						// call reports false.
						if (this.TargetSlip.KeyVolumeOriginal - this.TargetSlip.HVolume <= decimal.Zero)
						{
							return false;
						}
						this.Allocated = this.Owner.Utility.Small(this.Remaining, this.TargetSlip.KeyVolumeOriginal - this.TargetSlip.HVolume);
						this.Remaining -= this.Allocated;
						this.TargetSlip.HVolume = this.TargetSlip.HVolume + this.Allocated;
						this.ExcludeMentRc(mentRc);
					}
					else
					{
						// The last call places all of Remaining. Example: KeyVolumeOriginal 10,
						// HVolume 8, Remaining 5 gives 10 < 13, so KeyVolume grows by 3 and
						// HVolume stays 8. With Remaining 2 it would not exceed 10, so HVolume
						// becomes 10. Remaining is zeroed either way.
						if (this.TargetSlip.KeyVolumeOriginal < this.TargetSlip.HVolume + this.Remaining)
						{
							if (!this.Owner.ec.MentRcListMaxHVol.ContainsKey(this.MentKey))
							{
								this.Owner.ec.MentRcListMaxHVol.Add(this.MentKey, this.TargetSlip.KeyVolume);
							}
							this.TargetSlip.KeyVolume = this.TargetSlip.KeyVolume + (this.TargetSlip.HVolume + this.Remaining - this.TargetSlip.KeyVolumeOriginal);
						}
						else
						{
							this.TargetSlip.HVolume = this.TargetSlip.HVolume + this.Remaining;
							this.ExcludeMentRc(mentRc);
						}
						this.Remaining = default(decimal);
					}
				}
				// Shifts KeyVolumeOriginal by the same amount KeyVolume moved from
				// OriginalSlip.KVol; for example, 10 to 13 on KVOL lifts a KeyVolumeOriginal of 10
				// to 13.
				this.TargetSlip.KeyVolumeOriginal = this.TargetSlip.KeyVolumeOriginal + (this.TargetSlip.KeyVolume - this.OriginalSlip.KVol);
				if (this.OriginalSlip.TJitu > this.TargetSlip.KeyVolume)
				{
					AlneNix.AppGlobals.Err.Exit(this.BuildSlipMessage(34120));
				}
				// Finds the slip of the next project row. When that row has a real order, the slip
				// is read directly; otherwise it is found through hiki rows and the saiki WITH
				// clause. ExtraFilter sits right before " and h.IPORDER", so it must be empty or
				// begin with its own connector.
				if (this.ProjectRow.NextEda != 0)
				{
					this.NextProject.GetSQL("select CODE,PORDER,PEDA from " + AlneNix.AppGlobals.ProjTbl + " where " + this.Owner.ConfigLookup.MakeProjStr(this.ProjectRow.Seiban, this.ProjectRow.BEda, this.ProjectRow.NextEda, 0, ""), false, default(Nullable<bool>));
					if (AlneNix.TextExtensions.isNotNull(this.NextProject.POrder) && this.NextProject.POrder != AlneNix.AppGlobals.cFukuSuuPOrder)
					{
						if (!this.NextSlips.GetSQL("select * from " + AlneNix.AppGlobals.SlipTbl + " where " + this.Owner.ConfigLookup.MakePOrderEKStr(this.NextProject.POrder, this.NextProject.ProcessBranch, 0, ""), false, default(Nullable<bool>)))
						{
							AlneNix.AppGlobals.Err.Exit(AlneNix.MessageTranslator.TransMsg(34121) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2277) + "=" + this.ProjectRow.Seiban + ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + this.ProjectRow.JobBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + this.ProjectRow.Code + ", " + AlneNix.MessageTranslator.TransMsg(3390) + "=" + this.NextSlips.Code + ", " + AlneNix.MessageTranslator.TransMsg(44480) + "=" + this.NextSlips.POrder + ", " + AlneNix.MessageTranslator.TransMsg(44481) + "=" + this.NextSlips.ProcessBranch.ToString());
						}
					}
					else
					{
						this.WithClause = this.Owner.ConfigLookup.MakeWithKuSeib(this.ProjectRow.Seiban, this.ProjectRow.BEda.ToString(), true);
						this.NextSlips.GetSQL(this.WithClause + "select s.* from " + AlneNix.AppGlobals.HikiTbl + " h," + AlneNix.AppGlobals.SlipTbl + " s,saiki  where s.PORDER=saiki.koip and s.PEDA=saiki.koed and s.SEIBAN=saiki.SEIBAN and s.BEDA=saiki.BEDA and s.CODE=" + this.Owner.ConfigLookup.MojiIns(this.NextProject.Code) + " and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.SEIBAN=h.SEIBAN and s.BEDA=h.BEDA and s.CODE=h.OYACODE and h.CODE=" + this.Owner.ConfigLookup.MojiIns(this.ProjectRow.Code) + this.ExtraFilter + " and h.IPORDER=" + this.Owner.ConfigLookup.MojiIns(this.CurrentPOrder) + " and h.IEDA=" + this.CurrentPEda.ToString() + this.TrailingFilter, false, default(Nullable<bool>));
					}
					this.NextSlip = this.NextSlips.All;
				}
				else
				{
					// Cleared so that the isNotNull(NextSlip.POrder) check below skips the hiki
					// step.
					this.NextSlip.Clear();
				}
				if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 7, 72 }) | this.KVolChanged)
				{
					// A null result takes the Err.Exit path in the else below. A project KeyVolume
					// below the seib HVOL is only allowed when it is zero: the user must confirm,
					// and ReceiptReleased is set so receipts are released after the slip update.
					Nullable<decimal> seibHVol = this.Owner.ConfigLookup.GetDcmEx("select HVOL from " + AlneNix.AppGlobals.SeibTbl + " where " + this.Owner.ConfigLookup.MakeSeibEStr(this.ProjectRow.Seiban, new Nullable<int>(this.ProjectRow.BEda), ""));
					if (AlneNix.TextExtensions.isNotNull((object)seibHVol))
					{
						if (seibHVol.HasValue && this.ProjectRow.KeyVolume < seibHVol.Value)
						{
							if (this.ProjectRow.KeyVolume == decimal.Zero)
							{
								if (!this.Owner.Utility.MsgDlgSW(!AlneNix.AppGlobals.TextReadWrite, AlneNix.MessageTranslator.TransMsg(46440) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46441) + "\r\n" + this.Owner.ConfigLookup.MakeSeibEMsg(this.ProjectRow.Seiban, this.ProjectRow.BEda), null))
								{
									AlneNix.AppGlobals.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(29786));
								}
								this.ReceiptReleased = true;
							}
							else
							{
								AlneNix.AppGlobals.Err.Exit(AlneNix.MessageTranslator.TransMsg(39156) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39157) + "\r\n" + this.BuildSeibanMessage());
							}
						}
					}
					else
					{
						AlneNix.AppGlobals.Err.Exit(AlneNix.MessageTranslator.TransMsg(35173) + "\r\n" + this.BuildSeibanMessage());
					}
					// KVOL back at its previous value, or zero, releases the slip. With no next
					// branch, the slip's HVOL and seiban are cleared and KaijyoAll runs on the
					// seib row; otherwise KaijyoSons runs on the slip's order.
					if (this.ProjectRow.KeyVolume == this.PreviousKVol || this.ProjectRow.KeyVolume == decimal.Zero)
					{
						if (this.ProjectRow.NextEda == 0)
						{
							this.TargetSlip.HVolume = decimal.Zero;
							this.TargetSlip.Seiban = "";
							this.TargetSlip.BEda = 0;
							AlneNix.SeibanTable seibRow = new AlneNix.SeibanTable();
							if (seibRow.GetSQL("select SEIBAN,BEDA,HVOL,DOSEIBAN from " + AlneNix.AppGlobals.SeibTbl + " where " + this.Owner.ConfigLookup.MakeSeibEStr(this.ProjectRow.Seiban, new Nullable<int>(this.ProjectRow.BEda), ""), false, default(Nullable<bool>)))
							{
								this.Owner.ec.KaijyoAll(seibRow, 1, true);
							}
							else
							{
								AlneNix.AppGlobals.Err.Exit(AlneNix.MessageTranslator.TransMsg(35173));
							}
						}
						else
						{
							this.Owner.ec.KaijyoSons(this.TargetSlip.POrder, this.TargetSlip.ProcessBranch, this.NextSlip.DoSeiban, this.ProjectRow.Seiban, this.ProjectRow.BEda, true, true);
						}
						if (AlneNix.TextExtensions.isNotNull(this.NextSlip.POrder))
						{
							// Each row takes step from Remaining and adds it to both the row and
							// the slip's HVolume. The loop goes on only while Remaining is below
							// zero, so a non-negative Remaining ends after the first row. A row
							// whose ActualQuantity magnitude exceeds its new KVOL magnitude by
							// more than Gosa stops with Err.Exit.
							if (this.HikiRecord.GetSQL(this.HikiSelectSql(), false, default(Nullable<bool>)))
							{
								decimal step = default(decimal);
								this.Owner.ConfigLookup.GetItemRc(this.HikiRecord.Code, this.HikiRecord.Bumo, ref this.ItemMemory, "", true);
								do
								{
									step = this.Owner.Utility.Large(this.Remaining, -this.HikiRecord.KeyVolume);
									if (Math.Abs(this.HikiRecord.ActualQuantity) - Math.Abs(this.HikiRecord.KeyVolume + step) > this.Owner.Query.Gosa)
									{
										AlneNix.AppGlobals.Err.Exit(this.BuildHikiMessage());
									}
									this.HikiRecord.KeyVolume = this.HikiRecord.KeyVolume + step;
									this.HikiRecord.KeyVolumeOriginal = this.Owner.Utility.FuryouNasiVol(this.HikiRecord.KeyVolume, this.ItemMemory.Furyou);
									this.Remaining -= step;
									this.TargetSlip.HVolume = this.TargetSlip.HVolume + step;
									if (this.HikiRecord.KeyVolume != decimal.Zero)
									{
										AlneNix.AppGlobals.ProjTorikomiHikiModCount++;
									}
								}
								while (this.HikiRecord.Next() && this.Remaining < decimal.Zero);
								this.HikiRecord.Post(true, false, true);
								// The returned row count feeds the shared deletion counter; the
								// modification counter above rises for each row left with non-zero
								// KVOL.
								this.DeletedCount = this.Owner.ConfigLookup.ExeSQL(this.HikiDeleteSql());
								if (this.DeletedCount > 0)
								{
									AlneNix.AppGlobals.ProjTorikomiHikiDelCount += this.DeletedCount;
								}
								if (this.TargetSlip.HVolume == decimal.Zero)
								{
									this.TargetSlip.Seiban = "";
									this.TargetSlip.BEda = 0;
								}
							}
						}
					}
					else
					{
						// Partial change: HVolume is adjusted first, and then the same share, held
						// in Allocated, is drained from the hiki rows. Unlike the release loop,
						// this loop leaves TargetSlip.HVolume alone because it was already moved
						// here.
						this.Allocated = this.Owner.Utility.Large(this.Remaining, -this.TargetSlip.HVolume);
						this.Remaining -= this.Allocated;
						this.TargetSlip.HVolume = this.TargetSlip.HVolume + this.Allocated;
						if (this.TargetSlip.HVolume == decimal.Zero)
						{
							this.TargetSlip.Seiban = "";
							this.TargetSlip.BEda = 0;
						}
						if (this.HikiRecord.GetSQL(this.HikiSelectSql(), false, default(Nullable<bool>)))
						{
							decimal step = default(decimal);
							this.Owner.ConfigLookup.GetItemRc(this.HikiRecord.Code, this.HikiRecord.Bumo, ref this.ItemMemory, "", true);
							do
							{
								step = this.Owner.Utility.Large(this.Allocated, -this.HikiRecord.KeyVolume);
								if (Math.Abs(this.HikiRecord.ActualQuantity) - Math.Abs(this.HikiRecord.KeyVolume + step) > this.Owner.Query.Gosa)
								{
									AlneNix.AppGlobals.Err.Exit(this.BuildHikiMessage());
								}
								this.HikiRecord.KeyVolume = this.HikiRecord.KeyVolume + step;
								this.HikiRecord.KeyVolumeOriginal = this.Owner.Utility.FuryouNasiVol(this.HikiRecord.KeyVolume, this.ItemMemory.Furyou);
								this.Allocated -= step;
								if (this.HikiRecord.KeyVolume != decimal.Zero)
								{
									AlneNix.AppGlobals.ProjTorikomiHikiModCount++;
								}
							}
							while (this.HikiRecord.Next() && this.Allocated < decimal.Zero);
							this.HikiRecord.Post(true, false, true);
							this.DeletedCount = this.Owner.ConfigLookup.ExeSQL(this.HikiDeleteSql());
							if (this.DeletedCount > 0)
							{
								AlneNix.AppGlobals.ProjTorikomiHikiDelCount += this.DeletedCount;
							}
						}
						// Only KVOL-changed calls that used up Remaining stop the record from
						// being offered again.
						if (this.KVolChanged && this.Remaining <= decimal.Zero)
						{
							this.ExcludeMentRc(mentRc);
						}
					}
					// At the last branch, the seib KVOL and the link-table HVOL are rewritten both
					// for the current order and for the fixed "Mihikiate" order with branch 0.
					if (this.ProjectRow.NextEda == 0 && AlneNix.TextExtensions.In(this.TargetSlip.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet))
					{
						this.UpdateSeibKVol();
						this.Owner.ConfigLookup.ExeSQL("update " + AlneNix.AppGlobals.LnkPTbl + " set HVOL=" + this.Owner.ConfigLookup.KakkoF(this.ProjectRow.KeyVolume) + this.Owner.ConfigLookup.SetInputDate(false) + " where ((" + this.Owner.ConfigLookup.MakePOrderEStr(this.CurrentPOrder, this.CurrentPEda, "") + ") or (" + this.Owner.ConfigLookup.MakePOrderEStr("Mihikiate", 0, "") + ")) and " + this.Owner.ConfigLookup.MakeSeibEStr(this.ProjectRow.Seiban, new Nullable<int>(this.ProjectRow.BEda), ""));
					}
					// The change is counted against OriginalSlip before Update writes the slip;
					// receipts are released only after the slip has been saved.
					this.Owner.ec.CountHenkouSlipForProjTorikomi(this.OriginalSlip, this.TargetSlip.All, false);
					this.TargetSlip.Update(false, "", false, true);
					if (this.ReceiptReleased)
					{
						this.Owner.ec.KaijoReceFromSeib(this.ProjectRow.Seiban, this.ProjectRow.BEda, false);
					}
				}
				else
				{
					// Statuses outside 7/72 and without a KVOL change take this path. NewSlip
					// starts from the current slip, and the mps routines may replace it.
					this.NewSlip = this.TargetSlip.All;
					if (this.TargetSlip.KeyVolume == decimal.Zero)
					{
						// A zero KVOL closes the slip through CloseShori. The exception is 8/82
						// with HAct rows: after confirmation, every copied column is put back from
						// OriginalSlip, HVOL and seiban are cleared, and the slip is saved instead
						// of closed.
						if (AlneNix.TextExtensions.isNotNull(this.OriginalSlip.POrder))
						{
							if (AlneNix.TextExtensions.In(this.ProjectRow.PStatus, new int[] { 8, 82 }) && this.Owner.ConfigLookup.GetInt("select count(*) from " + AlneNix.AppGlobals.HActTbl + " where " + this.Owner.ConfigLookup.MakePOrderEStr(this.OriginalSlip.POrder, this.OriginalSlip.PEda, "")) > 0)
							{
								if (!this.Owner.Utility.MsgDlg(AlneNix.MessageTranslator.TransMsg(55142) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47143) + "\r\n" + AlneNix.MessageTranslator.TransMsg(55143) + "\r\n" + AlneNix.MessageTranslator.TransMsg(55144) + "\r\n\r\n" + this.Owner.ConfigLookup.MakeCodePOrderEMsg(this.OriginalSlip.Code, this.OriginalSlip.POrder, this.OriginalSlip.PEda), (System.Drawing.Icon)null))
								{
									AlneNix.AppGlobals.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(29786) + "\r\n\r\n" + this.Owner.ConfigLookup.MakeCodePOrderEMsg(this.OriginalSlip.Code, this.OriginalSlip.POrder, this.OriginalSlip.PEda));
								}
								this.TargetSlip.KeyVolume = this.OriginalSlip.KVol;
								this.TargetSlip.KeyVolumeOriginal = this.OriginalSlip.KVol0;
								this.TargetSlip.POrder = this.OriginalSlip.POrder;
								this.TargetSlip.ProcessBranch = this.OriginalSlip.PEda;
								this.TargetSlip.Price = this.OriginalSlip.Price;
								this.TargetSlip.Tax = this.OriginalSlip.Tax;
								this.TargetSlip.DTime = this.OriginalSlip.DTime;
								this.TargetSlip.STime = this.OriginalSlip.STime;
								this.TargetSlip.HVolume = decimal.Zero;
								this.TargetSlip.ClearSeib();
								this.NewSlip = this.TargetSlip.All;
								this.Owner.ec.CountHenkouSlipForProjTorikomi(this.OriginalSlip, this.TargetSlip.All, false);
								this.TargetSlip.Update(false, "", false, true);
								// Clears the seiban and BEDA on the hiki rows of the restored
								// order so they no longer point at the seib row.
								this.Owner.ConfigLookup.ExeSQL("update " + AlneNix.AppGlobals.HikiTbl + " Set SEIBAN=" + this.Owner.ConfigLookup.MojiIns("") + ",BEDA=0" + this.Owner.ConfigLookup.SetInputDate(false) + " where " + this.Owner.ConfigLookup.MakePOrderEStr(this.TargetSlip.POrder, this.TargetSlip.ProcessBranch, ""));
							}
							else
							{
								this.Owner.mps.CloseShori(this.OriginalSlip, true, true, true, true, default(AlneNix.TSlipRc), false, false, false, false, false);
							}
						}
					}
					else
					{
						// A non-zero KVOL goes through MentSlip, which receives NewSlip and the
						// Owner's ru by reference; the slip is then counted and saved.
						this.Owner.mps.MentSlip(this.TargetSlip, null, this.OriginalSlip, ref this.NewSlip, ref this.Owner.ru, AlneNix.TMentHost.Yes, true, false, false, false, true, true, false, false, true, true, null, false, false);
						this.Owner.ec.CountHenkouSlipForProjTorikomi(this.OriginalSlip, this.TargetSlip.All, false);
						this.TargetSlip.Update(false, "", false, true);
					}
					// For seib-linked slips, MentSeibAllPOrder updates NewSlip. At the last branch
					// it also gets the project KeyVolume as HVOL, and only the current order's
					// link row is updated. NewSlip is then put back onto TargetSlip and saved a
					// second time.
					if (AlneNix.TextExtensions.In(this.TargetSlip.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet))
					{
						this.SeibAllPOrder = "";
						this.Owner.ec.MentSeibAllPOrder(this.OriginalSlip, this.NewSlip, null, ref this.SeibAllPOrder, true, true, false, false, true, false);
						if (this.ProjectRow.NextEda == 0)
						{
							this.NewSlip.HVol = this.ProjectRow.KeyVolume;
							this.UpdateSeibKVol();
							this.Owner.ConfigLookup.ExeSQL("update " + AlneNix.AppGlobals.LnkPTbl + " set HVOL=" + this.Owner.ConfigLookup.KakkoF(this.ProjectRow.KeyVolume) + this.Owner.ConfigLookup.SetInputDate(false) + " where " + this.Owner.ConfigLookup.MakePOrderEStr(this.CurrentPOrder, this.CurrentPEda, "") + " and " + this.Owner.ConfigLookup.MakeSeibEStr(this.ProjectRow.Seiban, new Nullable<int>(this.ProjectRow.BEda), ""));
						}
						this.TargetSlip.Put(this.NewSlip);
						this.Owner.ec.CountHenkouSlipForProjTorikomi(this.OriginalSlip, this.TargetSlip.All, false);
						this.TargetSlip.Update(false, "", false, true);
					}
				}
				return true;
			}
		}
		#endregion AllocationContext
		#region RBanProcessor
		/// <summary>
		/// Parent must be set before use. Report keeps growing across calls, and OnRecordProcessed
		/// is called once for each row handled.
		/// </summary>
		private sealed class RBanProcessor
		{
			public ProjectSlipAllocator Parent;
			public string Report;
			public Action<string, int, int> OnRecordProcessed;

			internal void ProcessRBans(string seiban, int bEda, int nextEda)
			{
				AlneNix.ProjectTable project = new AlneNix.ProjectTable();
				// Loads RBAN=0 rows under this seiban and BEDA whose NEXTEDA equals nextEda. A row
				// qualifies when its status is in the first list, or its status is in
				// 77/772/88/882 with KVOL above zero; with none found, only Free runs.
				if (project.GetSQLw("select SEIBAN,BEDA,JEDA,RBAN,PSTATUS,JEDA,PORDER,PEDA,KVOL,CODE,INPUTDATE,INPUTUSER from " + AlneNix.AppGlobals.ProjTbl + " where " + this.Parent.ConfigLookup.MakeSeibEStr(seiban, new Nullable<int>(bEda), "") + " and NEXTEDA=" + nextEda.ToString() + " and RBAN=0 and ((PSTATUS in (0,2,4,42,1,12,10,102,11,112,13,132,6,62,5,52,50,502,59,592)) or (PSTATUS in (77,772,88,882) and KVOL>0))"))
				{
					do
					{
						// MentRBan sees each row before its status and KVOL are changed.
						this.Parent.ec.MentRBan(project);
						if (AlneNix.TextExtensions.In(project.PStatus, new int[] { 5, 52, 50, 502, 59, 592 }))
						{
							this.Parent.ConfigLookup.ExeSQL("update " + AlneNix.AppGlobals.IraiTbl + " set ISTATUS=9" + this.Parent.ConfigLookup.SetInputDate(false) + " where " + this.Parent.ConfigLookup.MakePOrderEStr(project.POrder, project.ProcessBranch, ""));
						}
						// These statuses become 88 directly; all others go through NewDelePStatus.
						// KVOL is zeroed in both cases, and every change is posted in one go after
						// the loop.
						if (AlneNix.TextExtensions.In(project.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
						{
							project.PStatus = 88;
							project.KeyVolume = decimal.Zero;
						}
						else
						{
							// The AllocationManager is created only on first need.
							if (this.Parent.ec == null)
							{
								this.Parent.ec = new AlneNix.AllocationManager(this.Parent.Query);
							}
							project.PStatus = this.Parent.ec.NewDelePStatus(project.PStatus);
							project.KeyVolume = decimal.Zero;
						}
						this.Report = this.Report + AlneNix.MessageTranslator.TransMsg(2277) + "=" + project.Seiban + ", " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + project.BEda.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + project.JobBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + project.Code + "\r\n";
						// The handler gets the row's JobBranch; in TryAllocate, NEXTEDA is matched
						// against JobBranch the same way.
						this.OnRecordProcessed(seiban, bEda, project.JobBranch);
					}
					while (project.Next());
					project.Post(true, false, true);
				}
				// Runs whether or not any rows were found.
				project.Free();
			}
		}
		#endregion RBanProcessor
		#region SeibanKey
		/// <summary>
		/// Plain value grouping with no behavior; being a struct, each assignment copies all three
		/// fields.
		/// </summary>
		private struct SeibanKey
		{
			public string Seiban;
			public int BEda;
			public int JEda;
		}
		#endregion SeibanKey
		#region ProjectRecord
		/// <summary>
		/// Plain value grouping of project columns with no behavior; copies are independent of each
		/// other.
		/// </summary>
		private struct ProjectRecord
		{
			public string Seiban;
			public string Code;
			public string POrder;
			public string Name;
			public string Memo;
			public string Text;
			public int BEda;
			public int JEda;
			public int PEda;
			public decimal KVol;
		}
		#endregion ProjectRecord
	}
}
