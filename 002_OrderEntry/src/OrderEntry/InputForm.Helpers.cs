/*
 * Helpers for the input form that read and adjust the current detail data in MeiSubData against
 * the record being edited in InputingSActRc. The price and rate methods use shared state.
 * GetItemRc loads SqlHelper.HyoujiItemD before its LevelJ is read, and LoadExchangeRate writes
 * Rate and CRate back into MeiSubData. The nested classes work on toolbar MacroButtons, matching
 * them by the value GetAKubu returns so they can be hidden, unchecked, found or clicked.
 * RecordSaver copies a record into KoutDh and revalidates its masters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AlneNix;

namespace OrderEntry
{
	public partial class InputForm : DataEntryForm
	{
		public static System.Type formType = typeof(InputForm);

		//'##########################################################################################

		private decimal GetItemPrice()
		{
			decimal price;
			price = 0m;

			// GetItemRc fills SqlHelper.HyoujiItemD by ref, so the LevelJ read below reflects the
			// current Code and Bumo. LevelJ 1 gives UnitPrice, 0 gives OriginalUnitPrice, 2 gives
			// UiMessages.Small of the two, and any other value leaves 0.
			SqlHelper.GetItemRc(MeiSubData.Code, MeiSubData.Bumo, ref SqlHelper.HyoujiItemD, "", true);
			if (SqlHelper.HyoujiItemD.LevelJ == 1)
			{
				price = MeiSubData.UnitPrice;
			}
			else if (SqlHelper.HyoujiItemD.LevelJ == 0)
			{
				price = MeiSubData.OriginalUnitPrice;
			}
			else if (SqlHelper.HyoujiItemD.LevelJ == 2)
			{
				price = UiMessages.Small(MeiSubData.UnitPrice, MeiSubData.OriginalUnitPrice);
			}
			return price;
		}
		//'##########################################################################################

		private decimal GetStandardPrice()
		{
			decimal price;
			price = 0m;

			// Same lookup and LevelJ choice as GetItemPrice, so both return the same value for the
			// same MeiSubData; for example, LevelJ 3 returns 0.
			SqlHelper.GetItemRc(MeiSubData.Code, MeiSubData.Bumo, ref SqlHelper.HyoujiItemD, "", true);
			if (SqlHelper.HyoujiItemD.LevelJ == 1)
			{
				price = MeiSubData.UnitPrice;
			}
			else if (SqlHelper.HyoujiItemD.LevelJ == 0)
			{
				price = MeiSubData.OriginalUnitPrice;
			}
			else if (SqlHelper.HyoujiItemD.LevelJ == 2)
			{
				price = UiMessages.Small(MeiSubData.UnitPrice, MeiSubData.OriginalUnitPrice);
			}
			return price;
		}
		//'##########################################################################################

		private bool IsKeyChanged(TSActRc savedRc, DataRowEditor table)
		{
			bool changed = false;

			// With UseATAct on, the table is flagged through SetTAct and no key change is
			// reported, whatever the fields hold.
			if (SystemSettings.UseATAct)
			{
				table.SetTAct = 1;
				return changed;
			}

			// A different order number, branch or portion counts as a change. Failing that, a
			// different Vendor or Code does, checked in that order.
			if (savedRc.POrder != table.POrder || savedRc.PEda != table.ProcessBranch || savedRc.Bun != table.Portion)
			{
				changed = true;
				return changed;
			}
			if (savedRc.POrder == table.POrder && savedRc.PEda == table.ProcessBranch && savedRc.Bun == table.Portion)
			{
				if (savedRc.Vendor != table.Vendor)
				{
					changed = true;
					return changed;
				}
				if (savedRc.Code != table.Code)
				{
					changed = true;
					return changed;
				}
			}
			return changed;
		}
		//'----------------------------------------------------------------------------------------

		private void LoadExchangeRate()
		{
			decimal rate;

			string Vendor = MeiSubData.Vendor;
			if (Vendor.isNotNullBumo())
			{
				// Rates are reloaded only when vendor, code or FDate differ from the record being
				// edited, so an unchanged key keeps the rates already in MeiSubData.
				if (Vendor != InputingSActRc.Vendor || MeiSubData.Code != InputingSActRc.Code || MeiSubData.FDate != InputingSActRc.FDate)
				{
					// 通貨の設定
					MeiSubData.Rate = SqlHelper.GetDcm("Select RATE from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(Vendor));
					string semini = " and c2.TDATE<=" + SqlHelper.MojiIns(MeiSubData.FDate);
					// Without an FDate, the date cutoff falls back to TogetuEndDate.
					if (MeiSubData.FDate.isNull())
					{
						semini = " and c2.TDATE<=" + SqlHelper.MojiIns(SystemSettings.TogetuEndDate);
					}
					// Takes the vendor's currency row with the latest TDATE not after the cutoff.
					// When COPE is "/" the rate is negated, so CRATES 110 gives -110.
					rate = SqlHelper.GetDcm("Select " + SqlHelper.SQL.Case("c.COPE", new List<string> { "when " + SqlHelper.MojiIns("/") + " then -c.CRATES" }, "else c.CRATES end") + " from " + AppStartup.SectTbl + " s," + AppStartup.CurrTbl + " c where s.BUMO=" + SqlHelper.MojiIns(Vendor) + " and s.CURRE=c.CURRE and c.TDATE=(select max(c2.TDATE) from " + AppStartup.CurrTbl + " c2 where c.CURRE=c2.CURRE " + semini + ")");
					// A zero result becomes 1, so this branch never stores a CRate of 0.
					if (rate == 0m)
					{
						rate = 1;
					}
					MeiSubData.CRate = rate;
				}
			}
		}
		//'----------------------------------------------------------------------------------------

		private bool IsEditableRecord()
		{
			// && binds tighter than ||. The result is true either in Modi mode with matching
			// Vendor and VCode, or when AccountClass is outside SeikiKubuSet and Vendor, Code,
			// VCode and Jitu0 against OriginalUnitPrice all match.
			return SelectedDMode == TDMode.Modi && InputingSActRc.Vendor == MeiSubData.Vendor && InputingSActRc.VCode == MeiSubData.VCode || MeiSubData.AccountClass.NotIn(AppGlobals.SeikiKubuSet) && InputingSActRc.Vendor == MeiSubData.Vendor && InputingSActRc.Code == MeiSubData.Code && InputingSActRc.VCode == MeiSubData.VCode && InputingSActRc.Jitu0 == MeiSubData.OriginalUnitPrice;
		}
		//'##########################################################################################

		private void AddSubjectItem(MacroButton button)
		{
			if (!IsAKubuButton(button))
			{
				return;
			}
			// Only enabled kubu buttons are added to ModeSelector and to ssCanInputAKubu.
			if (button.Enabled)
			{
				string kubu = GetAKubu(button);
				ModeSelector.Items.Add(kubu);
				ssCanInputAKubu = ssCanInputAKubu.Concat(new string[]{kubu});
			}
		}

		public struct LastInputStru
		{
			public string POrder;
			public int PEda;
			public int KBan;
			public string Code;
			public string NDate;
			public string FDate;
			public void Clear()
			{
				POrder = "";
				PEda = 0;
				KBan = 0;
				Code = "";
				NDate = "";
				// FDate resets to AppGlobals.Today19S rather than to an empty string.
				FDate = AppGlobals.Today19S;
			}
		}

		private sealed class RecordSaver
		{
			public InputForm Form;
			public DataRowEditor targetRecord;
			public DataRowEditor sourceRecord;

			internal void SaveRecords(DataRowEditor record, bool renamePriceColumns)
			{
				// With renamePriceColumns set, PRICE, DTIME and STIME are written into APRICE,
				// ADTIME and ATIME of targetRecord.
				if (renamePriceColumns)
				{
					Form.SqlHelper.CopyDt2Dt(record, targetRecord, null, false, new Dictionary<string, string> { { "PRICE", "APRICE" }, { "DTIME", "ADTIME" }, { "STIME", "ATIME" } }, true, true);
				}
				else
				{
					Form.SqlHelper.CopyDt2Dt(record, targetRecord, null, false, null, true, true);
				}
				// Adds to the target table each source column it lacks, with the same type, before
				// both records go to SetKoutMotoFromLastKout.
				foreach (DataColumn column in sourceRecord.Table.Columns)
				{
					if (!targetRecord.Table.Columns.Contains(column.ColumnName))
					{
						targetRecord.Table.Columns.Add(column.ColumnName, column.DataType);
					}
				}
				Form.Context.SetKoutMotoFromLastKout(sourceRecord, targetRecord, Form.GetDMode());
				// A new row is added to KoutDh.Database and filled from targetRecord, then the
				// master check state is cleared and the masters are revalidated.
				Form.KoutDh.GetNoRecord();
				Form.KoutDh.Database.AddRow(true);
				Form.SqlHelper.CopyDt2Dt(targetRecord, Form.KoutDh.Database, null, false, null, true, true);
				Form.MasterChecker.Clear();
				Form.ValidateKoutMasters("");
			}
		}

		[Serializable]
		private sealed class HandlerCache
		{
			public static Action<MacroButton, bool> HideAction;
			public static Action<SingleButtonToolBar, object> UncheckAction;
			public static readonly HandlerCache Instance = new HandlerCache();

			internal void HideButton(MacroButton button, bool visible)
			{
				// Only hiding does anything; a call with visible true leaves the button unchanged.
				// A hidden button is also disabled, unchecked and removed from its owning
				// ToolStrip.
				if (!visible)
				{
					// 無い場合
					button.Visible = false;
					button.Tag = false;

					button.Enabled = false;
					button.Checked = false;
					button.CheckOnClick = false;

					//ToolStripに無くなったら削除
					if (button.Owner != null)
					{
						if (button.Owner.Items.Contains(button))
						{
							button.Owner.Items.Remove(button);
						}
					}
				}
			}

			internal void UncheckOthers(SingleButtonToolBar toolBar, object sender)
			{
				foreach (ToolStripItem item in toolBar.Items)
				{
					if (item is MacroButton)
					{
						if (item != sender)
						{
							// The sender and buttons whose name ends in BtnV keep their checked
							// state, while every other MacroButton is unchecked.
							if (item.Name.Substr(item.Name.Length - 4, 4) != "BtnV")
							{
								((MacroButton)item).Checked = false;
							}
						}
					}
				}
			}
		}

		private sealed class AKubuCheckState
		{
			public InputForm Form;
			public string inputKubu;
			public string exceptKubu;

			internal bool TryClickMatch(SingleButtonToolBar toolBar)
			{
				foreach (ToolStripItem item in toolBar.Items)
				{
					if (item is MacroButton)
					{
						MacroButton button = (MacroButton)item;
						if (button.Enabled)
						{
							if (Form.IsAKubuButton(button))
							{
								string Kubu = Form.GetAKubu(button);
								// In ainpt or kinpt mode, only kubus in SeikiKubuSet can match
								// inputKubu. In aexpt or kexpt mode, only kubus in ExceptKubuSet
								// can match exceptKubu, and mode none matches nothing. The first
								// match sets ModeSelector.Text, is clicked and returns true.
								if ((Form.InptMode == InptType.ainpt || Form.InptMode == InptType.kinpt) && Kubu.In(AppGlobals.SeikiKubuSet))
								{
									if (Kubu == inputKubu)
									{
										Form.ModeSelector.Text = Kubu;
										Form.ClickInvoker.Click(button, true);
										return true;
									}
								}
								else if ((Form.InptMode == InptType.aexpt || Form.InptMode == InptType.kexpt) && Kubu.In(AppGlobals.ExceptKubuSet))
								{
									if (Kubu == exceptKubu)
									{
										Form.ModeSelector.Text = Kubu;
										Form.ClickInvoker.Click(button, true);
										return true;
									}
								}
							}
						}
					}
				}

				return false;
			}
		}

		private sealed class ButtonFinder
		{
			public InputForm Form;
			public string targetKubu;

			internal MacroButton FindItem(SingleButtonToolBar toolBar)
			{
				foreach (ToolStripItem item in toolBar.Items)
				{
					if (item is MacroButton)
					{
						// Unlike TryClickMatch, this also compares disabled buttons and those
						// failing IsAKubuButton, returning the first match or null.
						string Kubu = Form.GetAKubu((MacroButton)item);
						if (targetKubu == Kubu)
						{
							return (MacroButton)item;
						}
					}
				}
				return null;
			}
		}

		public enum InptType
		{
			none,
			ainpt,
			aexpt,
			kinpt,
			kexpt
		}
	}
}
