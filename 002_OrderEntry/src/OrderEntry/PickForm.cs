/*
 * Runs a Windows Forms screen over PickTbl rows with FROMHR 'H'. It generates those rows from
 * HikiTbl, lets users edit and delete them, and prints them through CSV files. Generation takes
 * two steps: TBtnMakeClick clears old rows in a transaction and opens the date panel, then
 * SBtnPickSakuseiClick stores the cutoff in the static PickSakuseiDate and calls MakePick and
 * MakeRirekiPick in one transaction; these use PickHikiate and PickHikiateGenr to split HikiTbl
 * rows and insert pick rows. Printing moves PSUMI through 'Z' while files are written, then to 'P'
 * or back to its earlier value. Grid hooks switch fields between editable and read-only by each
 * row's DOSEIBAN and DORIREKIKO, and the slipProcessor field is created on first use and shared by
 * the delete, generation and KARIUVOL paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// The overrides below plug pick-specific rules into the base form's load, add, validate,
	/// update, delete, filter and grid hooks.
	/// </summary>
	public class PickForm : DataEntryForm
	{
		/// <summary>
		/// MakePickData builds its query only when the form passed to it is the one held here; for
		/// any other form it returns null.
		/// </summary>
		public static PickForm Instance;
		public DefaultFormBaseLibrary FrmLib;
		public const string PickKoStrGassan23 = "PICKKU in (2,3)";
		public const string PickKuInTwelveThirteen = "PICKKU in (12,13)";
		public static Type FormType = typeof(PickForm);
		/// <summary>
		/// Cutoff date in the format SetDateFormat returns. SBtnPickSakuseiClick sets it before
		/// generation, and the MakePick queries and both SQL_MakeRirekiPick properties keep only
		/// HikiTbl rows with PDATE on or before it. Being static, it is shared by every instance.
		/// </summary>
		public static string PickSakuseiDate = "";
		public static bool PickPrinting = false;

		/// <summary>
		/// Created in Each_Load. It is used only when the Seiban option and the HikiateKoSlip
		/// setting are both on, to extend the lock clause and to run HikiateKoSlip before MakePick.
		/// </summary>
		private AllocationManager allocationManager;
		/// <summary>
		/// Menu entry added in Each_Load; its handler resets every 'Z' PSUMI to empty.
		/// </summary>
		private MacroMenuItem PrintStatusClear;
		/// <summary>
		/// Each use site creates it if it is still null, so the delete hook, TBtnMakeClick,
		/// PickHikiate and PickHikiateGenr share one instance after first use.
		/// </summary>
		private AlneNix.SlipProcessor slipProcessor;
		private IContainer components;
		public StatefulToolStrip TBarMake;
		public MacroButton TBtnMake;
		public MacroButton TBtnPrintPick;
		private StatefulToolStrip TBarMode;
		private MacroButton TBtnNew;
		private MacroButton TBtnModi;
		private MacroButton TBtnDel;
		public TransactionPanel DblPanelPickSakusei;
		private Label label12;
		private MacroButton2 SBtnPickSakusei;
		private TextBoxWithLabel EtPickSakuseiDate;
		private SingleButtonToolBar BarSonota;
		private MacroButton BtnPrinted;
		private MacroButton BtnBunnou;
		private MacroButton BtnMiChakushu;
		private MacroButton BtnSaihakkou;
		private StatefulToolStrip BarYoteiSuuZero;
		public MacroButton BtnZero;
		/// <summary>
		/// Rows loaded by PickHikiate from SActTbl and PActTbl. Each call reloads it with GetSQL
		/// and walks it with Next, so nothing in it is carried from one call to the next.
		/// </summary>
		private ActTable2 sActData = new ActTable2();
		/// <summary>
		/// These four placeholders are replaced in Each_Load by the editors FindEditDb returns. The
		/// MOTO and HOKAN combo boxes are refilled from ZaikTbl whenever CODE is validated or a
		/// main-grid row is entered.
		/// </summary>
		private EditDbControl DbMoto = new EditDbControl();
		private EditDbControl DbPOrder = new EditDbControl();
		private EditDbControl DbHokan = new EditDbControl();
		private EditDbControl DbPickDate = new EditDbControl();

		/// <summary>
		/// Uses only the main detail area and a tree view; the sub data house, tab control, left,
		/// right and sub-detail panels are turned off before the designer code builds the controls.
		/// </summary>
		public PickForm()
		{
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = false;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = true;
			InitializeComponent();
			FrmLib = new DefaultFormBaseLibrary();
			this.Lib = FrmLib;
		}

		/// <summary>
		/// Binds the editors found by name in ActiveDh to the fields above, attaches the close, add
		/// and menu handlers, sets hints, and adds the print-status menu entry.
		/// </summary>
		public override void Each_Load(object sender, System.EventArgs e)
		{
			// Both the close button and the header title hide the date panel and re-enable
			// TBtnMake.
			DblPanelPickSakusei.BtnClose.Click += new System.EventHandler(this.PickSakusei_BtnClose_Click);
			DblPanelPickSakusei.Header.BtnTitle.Click += new System.EventHandler(this.PickSakusei_BtnClose_Click);
			// Whenever the data house raises its required-colour event, SetEditableState
			// re-applies the read-only rules for the current row.
			MainDh.On_SetRequiredColor += new DataHouseControl.SetRequiredColorEvent(SetEditableState);

			DbMoto = ActiveDh.FindEditDb("MOTO", true);
			// MOTO is edited through its combo box, whose items are the HOKAN values ZaikTbl holds
			// for the current CODE.
			DbMoto.EditDbEdt0.Visible = false;
			DbMoto.EditDbCmb0.Visible = true;

			DbHokan = ActiveDh.FindEditDb("HOKAN", true);
			DbPickDate = ActiveDh.FindEditDb("PICKDATE", true);

			#region ヘッダーの編集設定
			DbPOrder = ActiveDh.FindEditDb("PORDER", true);
			DbPOrder._ReadOnly = false;
			DbPOrder._UseSearchBtn = true;
			DbPOrder.EditDbBtn0.Click -= new System.EventHandler(DbPOrder.On_btn0_Click);
			DbPOrder.EditDbBtn0.Click -= new System.EventHandler(DbPOrder.On_btn0_Click);
			// After this swap the PORDER button does not run its default search; it starts a new
			// record through DbPOrderBtn0_Click, which also fills in a fresh PORDER.
			DbPOrder.EditDbBtn0.Click += new System.EventHandler(this.DbPOrderBtn0_Click);
			DbPOrder.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
			DbPOrder._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
			SetHint(DbPOrder.EditDbBtn0, MessageTranslator.TransMsg(36943));//オーダー番号作成ボタン
			// Applies the PORDER, CODE and HOKAN lock state once at load, before any
			// required-colour event has fired.
			SetEditableState(true);
			#endregion

			SystemSettings.SetHint(TBtnMake, SystemSettings.KeyMainBtn);
			SetHint(SBtnPickSakusei, MessageTranslator.TransMsg(4127));//作成開始
			SystemSettings.SetHint(Hint00, SBtnPickSakusei, SystemSettings.KeyMainBtn);
			SystemSettings.SetHint(TBtnPrintPick, SystemSettings.KeySubBtn);
			allocationManager = new AllocationManager(SystemSettings);
			// Text and tooltip come from message numbers. The item goes in just above the last
			// entry of MenuDataKanri: with five entries it is inserted at index 4.
			PrintStatusClear = new MacroMenuItem(MessageTranslator.TransMsg(41459));// ピックの印刷状態の強制削除
			MenuDataKanri.DropDownItems.Insert(MenuDataKanri.DropDownItems.Count-1, PrintStatusClear);
			PrintStatusClear.Click += new System.EventHandler(this.PrintStatusClear_Click);
			PermissionChecker.SetObjFunc("MenuPrintClear", Fields.fcPPick);
			PrintStatusClear.ToolTipText = MessageTranslator.TransMsg(41460);
			PrintStatusClear.Name = "PrintStatusClear";
			BarSonota.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

			// Runs only when the KARIVOL grid column exists and is visible. The same extra line is
			// appended to the tooltips of the KARIVOL editor, its caption and its grid column, and
			// the loop stops at the first column named KARIVOL.
			if (ActiveDh.Grid.GridExist("KARIVOL") && ActiveDh.Grid.Columns["KARIVOL"].Visible)
			{
				string add = "\r\n"+ MessageTranslator.TransMsg(42151);
				Hint00.SetToolTip(ActiveDh.FindEditDb("KARIVOL", true).EditDbEdt0, ActiveDh.FindEditDb("KARIVOL", true).captionLabel.Text + add);
				Hint00.SetToolTip(ActiveDh.FindEditDb("KARIVOL", true).captionLabel, "KARIVOL" + add);
				foreach (DataGridViewColumn col in ActiveDh.Grid.Columns)
				{
					if (col.Name == "KARIVOL")
					{
						col.ToolTipText = "KARIVOL"+ add;
						break;
					}
				}
			}

			// These three fields start read-only. On_g_RowEnter and On_CalcFields reopen them per
			// row only when DORIREKIKO is 2 and DOSEIBAN is outside fbs_SeibanSet.
			MainDh.SetReadOnlyAndColor("IPORDER", true);
			MainDh.SetReadOnlyAndColor("IEDA", true);
			MainDh.SetReadOnlyAndColor("IBUN", true);
		}

		/// <summary>
		/// Passes the navigator's add button as sender, so the add runs as if that button had been
		/// pressed.
		/// </summary>
		private void DbPOrderBtn0_Click(object sender, System.EventArgs e)
		{
			Dh_Add_Click(MainDh.nvAdd, null);
		}

		/// <summary>
		/// If the current row is already a new (Added) row, the base add is skipped. Pressing the
		/// PORDER button again therefore replaces PORDER and PICKDATE on that row instead of adding
		/// a second row.
		/// </summary>
		public override void Dh_Add_Click(object sender, System.EventArgs e)
		{
			if (MainData.DbState != DataRowState.Added)
			{
				base.Dh_Add_Click(sender, e);
			}
			// GetSetLastOrder is called with 17 and MultiSetHandOrder, the same call MakeOrderPick
			// uses for generated rows; PICKDATE defaults to today.
			DbPOrder.SetStrVal(UiMessages.GetSetLastOrder(17, SystemSettings.MultiSetHandOrder));
			DbPickDate.SetStrVal(UiMessages.ShowDateFormat(AppGlobals.Today19S));
			// FROMHR is set to 'H' only when the table has that column; every generated row and
			// every PickTbl query in this form uses FROMHR 'H'.
			if (MainData.FieldExist("FROMHR"))
			{
				MainData.SetStr("FROMHR", "H");
			}
			// CODE gets focus first. Then focus is requested for the field named in the control
			// table's EDITFOCUS entry for this form's upper-cased name.
			MainDh.MeisaiFocus("CODE");
			string focusField = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.QuoteValue(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.QuoteValue("EDITFOCUS"));
			MainDh.MeisaiFocus(focusField);
		}

		/// <summary>
		/// When CaleOpened is false nothing changes; otherwise the three buttons that MakeFilter
		/// reads (BtnPrinted, BtnBunnou, BtnMiChakushu) start unchecked.
		/// </summary>
		public override void Each_Shown(object sender, System.EventArgs e)
		{
			if (!CaleOpened) return;
			BtnPrinted.Checked = false;
			BtnBunnou.Checked = false;
			BtnMiChakushu.Checked = false;
		}

		/// <summary>
		/// readOnly is true for every row that is not newly Added. PORDER, PEDA, CODE and HOKAN can
		/// therefore be typed only on new rows.
		/// </summary>
		private void SetEditableState(bool apply = true)
		{
			EditDbControl editDb;
			bool readOnly = !(MainData.DbState == DataRowState.Added);
			editDb = MainDh.FindEditDb("PORDER", true);
			if (editDb != null)
			{
				editDb._ReadOnly = readOnly;
			}
			editDb = MainDh.FindEditDb("PEDA", true);
			if (editDb != null)
			{
				editDb._ReadOnly = readOnly;
			}
			editDb = MainDh.FindEditDb("CODE", true);
			// CODE also loses its search button on existing rows; SetBx refreshes the editor after
			// both flags change.
			if (editDb != null)
			{
				editDb._ReadOnly = readOnly;
				editDb._UseSearchBtn = !readOnly;
				editDb.SetBx();
			}
			editDb = MainDh.FindEditDb("HOKAN", true);
			if (editDb != null)
			{
				editDb._ReadOnly = readOnly;
			}
			MainDh.SetReadOnlyAndColor(true, readOnly, false, false, "HOKAN");
			// For existing rows whose DoSeiban is nonzero or DoRirekiKo is 1, the fourth argument
			// is true for MOTO, KVOL, KARIVOL, PICKDATE and LOTNAME; new rows and other rows pass
			// false. EachCheckUpdateRecord refuses changes to exactly these five fields for such
			// rows.
			if (readOnly && (MainDh.Database.DoSeiban != 0 || MainDh.Database.DoRirekiKo == 1))
			{
				MainDh.SetReadOnlyAndColor(false, false, true, true, "MOTO");
				MainDh.SetReadOnlyAndColor(false, false, true, true, "KVOL");
				MainDh.SetReadOnlyAndColor(false, false, true, true, "KARIVOL");
				MainDh.SetReadOnlyAndColor(false, false, true, true, "PICKDATE");
				MainDh.SetReadOnlyAndColor(false, false, true, true, "LOTNAME");
			}
			else
			{
				MainDh.SetReadOnlyAndColor(false, false, true, false, "MOTO");
				MainDh.SetReadOnlyAndColor(false, false, true, false, "KVOL");
				MainDh.SetReadOnlyAndColor(false, false, true, false, "KARIVOL");
				MainDh.SetReadOnlyAndColor(false, false, true, false, "PICKDATE");
				MainDh.SetReadOnlyAndColor(false, false, true, false, "LOTNAME");
			}
		}

		/// <summary>
		/// EachFrmGeneralBarList is emptied before the base builds the function list.
		/// </summary>
		protected override void MakeObjFuncList()
		{
			EachFrmGeneralBarList.Clear();
			base.MakeObjFuncList();
		}

		/// <summary>
		/// Returns false after a message when the configured PORDER length leaves no digits after
		/// the pick prefix. For example, LengthOrder 10 with a 3-character HeadOrderPick gives
		/// LengthNumPick 7, while a 10-character prefix gives 0 and fails. It also copies
		/// LastNumOrderPick into AppGlobals; MakePick copies the global value back to
		/// SystemSettings after its loop.
		/// </summary>
		public bool GetLastNumFromCont()
		{
			bool result = true;
			AppGlobals.LengthNumPick = SystemSettings.LengthOrder - SystemSettings.HeadOrderPick.Length;
			AppGlobals.LastNumOrderPick = SystemSettings.LastNumOrderPick;
			if (AppGlobals.LengthNumPick <= 0)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(12995) + "\r\n" + SystemSettings.HeadOrderPick + ":" + UiMessages.Kakko(AppGlobals.LengthNumPick), null, null);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Builds the PORDER, PEDA and CODE text that MakeRirekiPick and PickHikiateGenr append to
		/// their log entries.
		/// </summary>
		public string ErrInfo(TPickRc Rc)
		{
			return MessageTranslator.TransMsg(13014) + Rc.POrder + MessageTranslator.TransMsg(2) + Rc.PEda.ToString() + MessageTranslator.TransMsg(118) + Rc.Code;
		}

		/// <summary>
		/// Runs on save. WAtrn is zeroed before the base check, and afterwards Need is set from
		/// KeyVolume.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
		{
			Dh.Database.WAtrn = 0;
			base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
			HeadRecordTable head = new HeadRecordTable();
			Dh.Database.Need = Dh.Database.KeyVolume;
			// Reads the HeadTbl row for this CODE. If it has DOSEIBAN nonzero or DORIREKIKO 1, an
			// existing row may not change MOTO, KVOL, KARIVOL, PICKDATE or LOTNAME, and changing
			// any of them pools an error. New rows are not checked here.
			head.GetSQL("select DOSEIBAN,DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(Dh.Database.Code));
			if (head.DoSeiban != 0 || head.DoRirekiKo == 1)
			{
				if (!NewRecord)
				{
					if (Dh.Database.Changed("MOTO") || Dh.Database.Changed("KVOL") || Dh.Database.Changed("KARIVOL") || Dh.Database.Changed("PICKDATE") || Dh.Database.Changed("LOTNAME"))
					{
						AppStartup.Err.Pool(MessageTranslator.TransMsg(45279));
					}
				}
			}
			// A row whose MOTO equals its HOKAN is always refused, new or not. Generation skips
			// such pairs as well.
			if (Dh.Database.Moto == Dh.Database.Hokan)
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(36944));
			}
		}

		/// <summary>
		/// Field validation. Returning false rejects the value and puts the text in ErrStr;
		/// returning null gives no verdict from this form.
		/// </summary>
		public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			// The HeadTbl check runs unless IsLogicNasiTextRead is set, and DoUpdateCheck forces
			// it even then. It only applies to CODE on a new row.
			if (!AppGlobals.IsLogicNasiTextRead || SystemSettings.DoUpdateCheck)
			{
				if (AllData.DbState == DataRowState.Added && FName == "CODE")
				{
					HeadRecordTable head = new HeadRecordTable();
					if (head.GetSQL("select DOSEIBAN,DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(AllData.Code)))
					{
						// Unlike SetEditableState, any nonzero DORIREKIKO rejects here. For
						// example, a HeadTbl row with DORIREKIKO 2 and DOSEIBAN 0 cannot be
						// entered on a new row.
						if (head.DoSeiban != 0 || head.DoRirekiKo != 0)
						{
							ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(45280));
							return false;
						}
					}
				}
			}
			// Outside TextReadWrite mode, a CODE change refills both combo boxes with every HOKAN
			// that ZaikTbl holds for the active row's CODE, sorted. The do/while reads the first
			// row before calling Next, so it relies on GetSQL returning true only when a row was
			// found.
			if (!AppGlobals.TextReadWrite && FName == "CODE")
			{
				PullDownListClear(0);
				StockEntity stock = new StockEntity();
				if (stock.GetSQL("select HOKAN from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveData.Code) + " Order by HOKAN"))
				{
					do
					{
						DbMoto.EditDbCmb0.Items.Add(stock.Hokan);
						DbHokan.EditDbCmb0.Items.Add(stock.Hokan);
					} while (stock.Next());
				}
			}
			return null;
		}

		/// <summary>
		/// Delete hook; only rows of the main data house are handled.
		/// </summary>
		public override void EachCheckDeleteRecord(DataHouseControl Dh)
		{
			if (Dh == MainDh)
			{
				// For rows with DORIREKIKO 1 or DOSEIBAN in fbs_SeibanSet that have a PORDER, the
				// delete goes ahead only if the PActTbl rows for this PORDER, PEDA, CODE, HID and
				// FROMHR with KUBU 'H' sum to zero JITU0. In that case PickHikiateCancel runs;
				// otherwise Err.Exit reports the refusal.
				if (Dh.Database.DoRirekiKo == 1 || TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbs_SeibanSet))
				{
					if (TextExtensions.isNotNull(Dh.Database.POrder))
					{
						if (SqlHelper.GetDcm("select Sum(JITU0) from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(Dh.Database.POrder, Dh.Database.ProcessBranch, Dh.Database.Code, Dh.Database.HID, Dh.Database.fromHR, "") + " and KUBU=" + SqlHelper.QuoteValue("H")) == 0)
						{
							if (slipProcessor == null)
							{
								slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
							}
							slipProcessor.PickHikiateCancel(Dh.Database, null);
						}
						else
						{
							AppStartup.Err.Exit(MessageTranslator.TransMsg(36827));
						}
					}
				}
				// For PICKKU 12 and 13, HikiTbl PICKVOL is adjusted. If no JITU0 is recorded for
				// the HID, PICKVOL is reset to 0 and nothing else happens.
				if (TextExtensions.In(Dh.Database.PickKu, new int[] { 12, 13 }))
				{
					if (SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + Dh.Database.HID.ToString() + " and FROMHR=" + SqlHelper.QuoteValue("H") + " group by HID") == 0)
					{
						SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=0" + SqlHelper.SetInputDate(false) + " where HID=" + Dh.Database.HID.ToString());
						return;
					}
					// Otherwise only the unpicked part is taken off: Need 10 with PActVol 4 lowers
					// PICKVOL by 6, and when Need does not exceed PActVol, PICKVOL is left alone.
					// The matching PActTbl rows with KUBU 'H' are then re-marked with
					// PickDeletedKubu.
					if (Dh.Database.Need > Dh.Database.PActVol)
					{
						SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=PICKVOL-" + SqlHelper.ParenthesizeNumber(Dh.Database.Need - Dh.Database.PActVol) + SqlHelper.SetInputDate(false) + " where HID=" + Dh.Database.HID.ToString());
					}
					SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KUBU=" + SqlHelper.QuoteValue(AppGlobals.PickDeletedKubu) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(Dh.Database.POrder, Dh.Database.ProcessBranch, Dh.Database.Code, Dh.Database.HID, Dh.Database.fromHR, "") + " and KUBU=" + SqlHelper.QuoteValue("H"));
				}
			}
		}

		/// <summary>
		/// Only sw 0 clears both combo lists; any other value does nothing.
		/// </summary>
		public void PullDownListClear(int sw)
		{
			if (sw == 0)
			{
				DbMoto.EditDbCmb0.Items.Clear();
				DbHokan.EditDbCmb0.Items.Clear();
			}
		}

		/// <summary>
		/// Runs on each row entry once StartEvent is set, and never for deleted rows.
		/// </summary>
		public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			if (!ActiveDh.StartEvent)
			{
				return;
			}
			if (Dh.Database.DbState == DataRowState.Deleted)
			{
				return;
			}
			// The IPORDER, IEDA and IBUN fields are editable only for DORIREKIKO 2 rows whose
			// DOSEIBAN is outside fbs_SeibanSet. On_CalcFields applies the same rule to every
			// visible row.
			if (TextExtensions.In(Dh.Database.DoRirekiKo, new int[] { 2 }) && TextExtensions.NotIn(Dh.Database.DoSeiban, AppGlobals.fbs_SeibanSet))
			{
				Dh.SetReadOnlyAndColor(false, false, true, false, "IPORDER");
				Dh.SetReadOnlyAndColor(false, false, true, false, "IEDA");
				Dh.SetReadOnlyAndColor(false, false, true, false, "IBUN");
			}
			else
			{
				Dh.SetReadOnlyAndColor(false, false, true, true, "IPORDER");
				Dh.SetReadOnlyAndColor(false, false, true, true, "IEDA");
				Dh.SetReadOnlyAndColor(false, false, true, true, "IBUN");
			}
			// In Normal display mode, entering a main-grid row refills the MOTO and HOKAN choices.
			// DoRirekiKo 1 rows that have no iPOrder yet are skipped.
			if (SelectedDMode == AppGlobals.DMode.Normal)
			{
				if (Dh == null || Dh != MainDh)
				{
					return;
				}
				if (MainData.DbState == DataRowState.Deleted)
				{
					return;
				}
				if (MainData.DoRirekiKo == 1 && TextExtensions.isNull(MainData.iPOrder))
				{
					return;
				}
				PullDownListClear(0);
				StockEntity stock = new StockEntity();
				if (stock.GetSQL("select HOKAN from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveData.Code) + " Order by HOKAN"))
				{
					do
					{
						DbMoto.EditDbCmb0.Items.Add(stock.Hokan);
						DbHokan.EditDbCmb0.Items.Add(stock.Hokan);
					} while (stock.Next());
				}
			}
		}

		/// <summary>
		/// Rows with PICKKU 12 or 13 keep the POrder they came with; any other row gets a new
		/// POrder from GetSetLastOrder and PEDA 0. Returns true only if POrder ends up non-empty,
		/// and callers use that to choose between inserting and reporting an error.
		/// </summary>
		public bool MakeOrderPick(ref TPickRc PickRc)
		{
			if (TextExtensions.NotIn(PickRc.PickKu, new int[] { 12, 13 }))
			{
				PickRc.POrder = UiMessages.GetSetLastOrder(17, SystemSettings.MultiSetHandOrder);
				PickRc.PEda = 0;
			}
			return TextExtensions.isNotNull(PickRc.POrder);
		}

		/// <summary>
		/// Apart from the finally block in SBtnPickSakuseiClick, this is the only place that
		/// re-enables TBtnMake after a successful TBtnMakeClick.
		/// </summary>
		public void PickSakusei_BtnClose_Click(object sender, System.EventArgs e)
		{
			TBtnMake.Enabled = true;
			DblPanelPickSakusei.Visible = false;
		}

		/// <summary>
		/// First step of generation; the button stays disabled while the date panel is open. All
		/// work runs in one transaction, with HeadTbl rows locked for every CODE that still has a
		/// PickTbl row with KVOL above PACTVOL and FROMHR 'H'.
		/// </summary>
		public void TBtnMakeClick(object sender, System.EventArgs e)
		{
			try
			{
				TBtnMake.Enabled = false;
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(34498), true);
				SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.PickTbl + " where KVOL>PACTVOL and FROMHR=" + SqlHelper.QuoteValue("H") + ")", false, "", false);
				// When deletion is allowed, the query looks for deletable rows: PICKKU 2/3 with
				// PACTVOL 0, PICKKU 12/13 with DOSEIBAN and DORIREKIKO both 0, or
				// DOSEIBAN/DORIREKIKO rows with PACTVOL 0. If any exist, the user confirms (only
				// when the form is visible) and DeletePick is called with an empty key. PICKKU 2/3
				// rows with PACTVOL above 0 are then deleted outright.
				if (!SystemSettings.NoDeletePick)
				{
					if (SqlHelper.ExistsSQL("select PORDER from " + AppStartup.PickTbl + " where ((PICKKU in (2,3) and PACTVOL=0) or (PICKKU in (12,13) and DOSEIBAN=0 and DORIREKIKO=0) or ((" + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + " or DORIREKIKO=1)and PACTVOL=0)) and FROMHR=" + SqlHelper.QuoteValue("H")))
					{
						if (Visible)
						{
							TabCntMain.SelectedTab = TabMain;
							if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(24911) + "\r\n" + MessageTranslator.TransMsg(12997) + "\r\n\r\n" + MessageTranslator.TransMsg(24912), null))
							{
								AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
							}
						}
						if (slipProcessor == null)
						{
							slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
						}
						slipProcessor.DeletePick("", true, null);
					}
					SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl + " where (PICKKU in (2,3)) and PACTVOL>0 and FROMHR=" + SqlHelper.QuoteValue("H"));
				}
				else
				{
					// With NoDeletePick, only PICKKU 2/3 rows whose nonzero NEED is fully covered
					// by PACTVOL are removed. NEED 5 with PACTVOL 5 is deleted; NEED 5 with
					// PACTVOL 3 stays.
					SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl + " where (DOSEIBAN=0 and DORIREKIKO=0 and " + SqlHelper.IsNotNull0("NEED") + " and NEED<=PACTVOL and (PICKKU in (2,3))) and FROMHR=" + SqlHelper.QuoteValue("H"));
				}
				Redisplay(0);
				// Proposes the cutoff. With PickSakuseiCaleN 0 it is today shifted by
				// PickSakuseiKikan through CalcYYMMDD; otherwise the calendar helpers derive it
				// from today, the negated PickSakuseiKikan and PickSakuseiCaleN.
				if (SystemSettings.PickSakuseiCaleN == 0)
				{
					EtPickSakuseiDate._StrVal = UiMessages.ShowDateFormat(UiMessages.CalcYYMMDD(AppGlobals.Today19S, SystemSettings.PickSakuseiKikan, ""));
				}
				else
				{
					int startDay;
					bool found;
					startDay = UiMessages.CaleOiage(UiMessages.CaleFindStart(AppGlobals.Today19S, -1, out found), -SystemSettings.PickSakuseiKikan, SystemSettings.PickSakuseiCaleN, true, false, false);
					EtPickSakuseiDate._StrVal = UiMessages.ShowDateFormat(UiMessages.GetDate(startDay));
				}
				// Opens the date panel. MakePick calls Switch on it again when it finishes.
				DblPanelPickSakusei.Switch();
				SqlHelper.EndTrans(MessageTranslator.TransMsg(34498));
			}
			catch (Exception ex)
			{
				// On failure the button is re-enabled and the transaction is rolled back with the
				// error.
				TBtnMake.Enabled = true;
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(34498), ex);
			}
		}

		/// <summary>
		/// Inserts pick rows for HikiTbl rows due by PickSakuseiDate. It unions up to four queries
		/// sorted so that all rows of one CODE are adjacent. It then walks them, keeping prevRc and
		/// running totals (pickStockSum, kariVolLoop, kVol) per CODE/HOKAN or CODE/MOTO, so each
		/// row's Need is reduced by ZAIK already counted for earlier rows of the same pair. Returns
		/// true when the union found rows. Returns false if unstarted PICKKU 2/3 rows remain or the
		/// length check fails.
		/// </summary>
		public bool MakePick()
		{
			decimal stockZaik = 0;
			PickBusiness pickInsert = new PickBusiness();
			PickBusiness tempDh = new PickBusiness();
			PickBusiness excludedPick = new PickBusiness();
			HikiTable Pocc = new HikiTable();
			TPickRc tempRc = new TPickRc();
			TPickRc prevRc = new TPickRc();
			string keyMoto, KeyBumoOya, keyHokanItem, sql, orderBy;
			string sqlRireki = "";
			string cheki, sqlSai, sqlUn, sqlRirekiRe;
			string kariOrder = "";
			string errMsg;
			decimal incomingQty, incomingQtyOrg, kariVolLoop = 0, pickStockSum = 0, jitu, kVol = 0, tval, vvv;
			decimal nKvol = 0;
			decimal restPickV, pickV, otherPickVol, otherNeed, kvolLoop, needs, motoKariVol;
			bool result = false;
			bool visible = Visible;
			string sqlAllWhere_P = "";
			string psumiWhere = "";
			string noKanriWhere = " and NOKANRI<>2 ";
			string Where = "FROMHR=" + SqlHelper.QuoteValue("H") + " ";
			decimal kariUVolNow;
			int kariPeda = 0;
			int kariHid = 0;

			// Refuses to run while PICKKU 2/3 rows with PACTVOL 0 remain and deletion is allowed;
			// TBtnMakeClick deletes such rows first.
			if (!SystemSettings.NoDeletePick && SqlHelper.ExistsSQL("select PORDER from " + AppStartup.PickTbl + " where ((PICKKU in (2,3)) and PACTVOL=0 and " + Where + ")"))
			{
				return false;
			}

			// psumiWhere keeps slips whose PSUMI is in the listed set, widens this with SectTbl
			// GKU conditions when the two CanInpt settings are on, and always excludes PSUMI 'N'.
			if (SystemSettings.CanSizaiInptWithoutPSumi)
			{
				sqlAllWhere_P = sqlAllWhere_P + " or " + AppStartup.LedgerDb.NotEqOrNull("b.GKU", "1") + "  ";
			}
			if (SystemSettings.CanSagyInptWithoutPSumi)
			{
				sqlAllWhere_P += " or b.GKU=1 ";
			}
			psumiWhere = " and (s.PSUMI in ('P','T','M','W','H')" + sqlAllWhere_P + ") and (" + AppStartup.LedgerDb.NotEqOrNull("s.PSUMI", SqlHelper.QuoteValue("N")) + ")";

			// sqlRireki covers PICKKU 12/13 rows with DORIREKIKO 1 and DOSEIBAN 0 on slips with
			// DORIREKIOYA 1, joined to their SActTbl row by IPORDER, IEDA and IBUN. It returns one
			// row per PORDER, PEDA and HID.
			sqlRireki = "Select  h.PORDER,h.PEDA,h.CODE,h.BUMO,h.HOKAN,sum(h.KVOL) as KVOL,min(h.KEDA) as KEDA,\r\n" +
			"sum(h.TJITU) as TJITU,sum(h.KVOL-h.TJITU) as ZAN,h.SEIBAN,h.BEDA,\r\n" +
			"h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO as OYABUMO,i.HOKAN as HOKAN_ITEM,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,h.PDATE,h.HID,a.PORDER as IPORDER,a.PEDA as IEDA,a.BUN as IBUN\r\n" +
			" From " + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.HikiTbl + " h left join " + AppStartup.SActTbl + " a on a.PORDER=h.IPORDER and a.PEDA=h.IEDA," + AppStartup.ItemTbl + " i" +
			"\r\n Where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.WCODE=h.WCODE and h.CODE=i.CODE and h.BUMO=i.BUMO\r\n" +
			" and s.VENDOR=b.BUMO " + psumiWhere + "\r\n" +
			" and s.PICKKU in (1,3,13) and h.PICKKU in (12,13) and (s.DORIREKIOYA=1 and h.DORIREKIKO=1 and h.DOSEIBAN=0 )\r\n" +
			" and h.PDATE<=" + SqlHelper.QuoteValue(PickForm.PickSakuseiDate) + " and h.KVOL>h.TJITU and \r\n" +
			"(a.PORDER=h.IPORDER and a.PEDA=h.IEDA and a.BUN=h.IBUN)" + noKanriWhere + "\r\n" +
			" group by h.PORDER,h.PEDA,h.HID,h.CODE,h.BUMO,h.HOKAN,h.SEIBAN,h.BEDA,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO,i.HOKAN,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,h.PDATE,a.PORDER,a.PEDA,a.BUN";

			// sqlSai and sqlUn total PICKKU 2/3 rows per CODE, BUMO and HOKAN, with blank PORDER
			// and HID 0. sqlSai covers DOFUKUSUU 4 and 5 and also groups by the slip's BUMO; sqlUn
			// covers 0-3 with OYABUMO fixed to NotNextBumo. By-date mode keeps the earliest PDATE;
			// otherwise PDATE is the literal 999999999, so these rows sort after dated rows of the
			// same CODE, BUMO and HOKAN.
			if (SystemSettings.MakePickOrderByPDate)
			{
				sqlSai = "Select " + SqlHelper.MojiIns_Cast("") + " as PORDER,0 as PEDA,h.CODE,h.BUMO,h.HOKAN,sum(h.KVOL) as KVOL,0 as KEDA,\r\n" +
			"sum(h.TJITU) as TJITU,sum(h.KVOL-h.TJITU) as ZAN,\r\n" +
			SqlHelper.MojiIns_Cast("") + " as SEIBAN,0 as BEDA,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO as OYABUMO,i.HOKAN as HOKAN_ITEM,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,\r\n" +
					" min(h.PDATE) as PDATE,0 as HID," + SqlHelper.MojiIns_Cast("") + " as IPORDER,0 as IEDA,0 as IBUN\r\n" +
			"From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " b\r\n" +
			"Where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.CODE=i.CODE and h.BUMO=i.BUMO and s.PICKKU in (1,3,13) and h.PICKKU in (2,3) and h.DOSEIBAN=0 \r\n" +
			" and s.VENDOR=b.BUMO " + psumiWhere + "\r\n" +
			" and (" + AppStartup.LedgerDb.NotEqOrNull("s.DORIREKIOYA", "2") + " or " + AppStartup.LedgerDb.NotEqOrNull("h.DORIREKIKO", "1") + " ) and h.PDATE<=" + SqlHelper.QuoteValue(PickForm.PickSakuseiDate) + " and h.KVOL>h.TJITU" + noKanriWhere +
			"\r\n and h.DOFUKUSUU in (4,5)\r\n group by h.CODE,h.BUMO,h.HOKAN,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO,i.HOKAN,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU";

				sqlUn = "Select " + SqlHelper.MojiIns_Cast("") + " as PORDER,0 as PEDA,h.CODE,h.BUMO,h.HOKAN,sum(h.KVOL) as KVOL,0 as KEDA,\r\n" +
			"sum(h.TJITU) as TJITU,sum(h.KVOL-h.TJITU) as ZAN,\r\n" +
			SqlHelper.MojiIns_Cast("") + " as SEIBAN,0 as BEDA,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO," + SqlHelper.MojiIns_Cast(AppGlobals.NotNextBumo) + "  as OYABUMO,i.HOKAN as HOKAN_ITEM,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,\r\n" +
					" min(h.PDATE) as PDATE,0 as HID," + SqlHelper.MojiIns_Cast("") + " as IPORDER,0 as IEDA,0 as IBUN\r\n" +
			"From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " b\r\n" +
			"Where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.CODE=i.CODE and h.BUMO=i.BUMO and s.PICKKU in (1,3,13) and h.PICKKU in (2,3) and h.DOSEIBAN=0 \r\n" +
			" and s.VENDOR=b.BUMO " + psumiWhere + "\r\n" +
			" and (" + AppStartup.LedgerDb.NotEqOrNull("s.DORIREKIOYA", "2") + " or " + AppStartup.LedgerDb.NotEqOrNull("h.DORIREKIKO", "1") + " ) and h.PDATE<=" + SqlHelper.QuoteValue(PickForm.PickSakuseiDate) + " and h.KVOL>h.TJITU" + noKanriWhere +
			"\r\n and h.DOFUKUSUU in (0,1,2,3)\r\n group by h.CODE,h.BUMO,h.HOKAN,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,i.HOKAN,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU";
			}
			else
			{
				sqlSai = "Select " + SqlHelper.MojiIns_Cast("") + " as PORDER,0 as PEDA,h.CODE,h.BUMO,h.HOKAN,sum(h.KVOL) as KVOL,0 as KEDA,\r\n" +
			"sum(h.TJITU) as TJITU,sum(h.KVOL-h.TJITU) as ZAN,\r\n" +
			SqlHelper.MojiIns_Cast("") + " as SEIBAN,0 as BEDA,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO as OYABUMO,i.HOKAN as HOKAN_ITEM,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,\r\n" +
					SqlHelper.MojiIns_Cast("999999999") + " as PDATE,0 as HID," + SqlHelper.MojiIns_Cast("") + " as IPORDER,0 as IEDA,0 as IBUN\r\n" +
			"From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " b\r\n" +
			"Where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.CODE=i.CODE and h.BUMO=i.BUMO and s.PICKKU in (1,3,13) and h.PICKKU in (2,3) and h.DOSEIBAN=0 \r\n" +
			" and s.VENDOR=b.BUMO " + psumiWhere + "\r\n" +
			" and (" + AppStartup.LedgerDb.NotEqOrNull("s.DORIREKIOYA", "2") + " or " + AppStartup.LedgerDb.NotEqOrNull("h.DORIREKIKO", "1") + " ) and h.PDATE<=" + SqlHelper.QuoteValue(PickForm.PickSakuseiDate) + " and h.KVOL>h.TJITU" + noKanriWhere +
			"\r\n and h.DOFUKUSUU in (4,5)\r\n group by h.CODE,h.BUMO,h.HOKAN,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO,i.HOKAN,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU";

				sqlUn = "Select " + SqlHelper.MojiIns_Cast("") + " as PORDER,0 as PEDA,h.CODE,h.BUMO,h.HOKAN,sum(h.KVOL) as KVOL,0 as KEDA,\r\n" +
			"sum(h.TJITU) as TJITU,sum(h.KVOL-h.TJITU) as ZAN,\r\n" +
			SqlHelper.MojiIns_Cast("") + " as SEIBAN,0 as BEDA,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO," + SqlHelper.MojiIns_Cast(AppGlobals.NotNextBumo) + "  as OYABUMO,i.HOKAN as HOKAN_ITEM,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,\r\n" +
					SqlHelper.MojiIns_Cast("999999999") + " as PDATE,0 as HID," + SqlHelper.MojiIns_Cast("") + " as IPORDER,0 as IEDA,0 as IBUN\r\n" +
			"From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " b\r\n" +
			"Where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.CODE=i.CODE and h.BUMO=i.BUMO and s.PICKKU in (1,3,13) and h.PICKKU in (2,3) and h.DOSEIBAN=0 \r\n" +
			" and s.VENDOR=b.BUMO " + psumiWhere + "\r\n" +
			" and (" + AppStartup.LedgerDb.NotEqOrNull("s.DORIREKIOYA", "2") + " or " + AppStartup.LedgerDb.NotEqOrNull("h.DORIREKIKO", "1") + " ) and h.PDATE<=" + SqlHelper.QuoteValue(PickForm.PickSakuseiDate) + " and h.KVOL>h.TJITU" + noKanriWhere +
			"\r\n and h.DOFUKUSUU in (0,1,2,3)\r\n group by h.CODE,h.BUMO,h.HOKAN,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,i.HOKAN,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU";
			}

			// sqlRirekiRe returns PICKKU 12/13 rows with DOSEIBAN 0, one per PORDER, PEDA and HID.
			// Rows with DORIREKIKO 1 or 2 count while KVOL exceeds TJITU; rows with DORIREKIKO 0
			// count while KVOL exceeds PICKVOL.
			sqlRirekiRe = "Select h.PORDER,h.PEDA,h.CODE,h.BUMO,h.HOKAN,sum(h.KVOL) as KVOL,min(h.KEDA) as KEDA,\r\n" +
			"sum(h.TJITU) as TJITU,sum(h.KVOL-h.TJITU) as ZAN,\r\n" +
			SqlHelper.MojiIns_Cast("") + " as SEIBAN,0 as BEDA,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO as OYABUMO,i.HOKAN as HOKAN_ITEM,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,h.PDATE,h.HID," + SqlHelper.MojiIns_Cast("") + " as IPORDER,0 as IEDA,0 as IBUN\r\n" +
			"From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " b\r\n" +
			"Where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.CODE=i.CODE and h.BUMO=i.BUMO and s.PICKKU in (1,3,13) and h.PICKKU in (12,13)\r\n" +
			" and s.VENDOR=b.BUMO " + psumiWhere + "\r\n" +
			" and (" + AppStartup.LedgerDb.NotEqOrNull("s.DORIREKIOYA", "2") + " or " + AppStartup.LedgerDb.NotEqOrNull("h.DORIREKIKO", "1") + " ) and h.PDATE<=" + SqlHelper.QuoteValue(PickForm.PickSakuseiDate) + " and h.DOSEIBAN=0 and ((h.DORIREKIKO in(1,2) and h.KVOL>h.TJITU) or (h.DORIREKIKO=0 and h.KVOL>h.PICKVOL))" + noKanriWhere +
			"\r\n group by h.PORDER,h.PEDA,h.HID,h.CODE,h.BUMO,h.HOKAN,h.HAND,h.DOFUKUSUU,h.PICKKU,h.DORIREKIKO,s.BUMO,i.HOKAN,i.PICKLOTS,h.DOSEIBAN,h.SEIBHKU,h.PDATE";

			// All branches return the same columns in the same order, as UNION ALL requires.
			// MDBType sorts by h.-qualified names and other databases by output names, and CODE
			// always comes first, which the prevRc comparisons in the loop rely on. The Seiban
			// option adds sqlRireki and the SEIBAN/BEDA sort keys.
			if (AppStartup.Opt.Seiban)
			{
				if (SqlHelper.DBType == TDBType.MDBType)
				{
					if (SystemSettings.MakePickOrderByPDate)
					{
						orderBy = "order by h.CODE,h.PDATE,h.BUMO,h.HOKAN,h.PORDER,h.PEDA,s.SEIBAN,s.BEDA,h.HID\r\n";
					}
					else
					{
						orderBy = "order by h.CODE,h.BUMO,h.HOKAN,h.PDATE,h.PORDER,h.PEDA,s.SEIBAN,s.BEDA,h.HID\r\n";
					}
				}
				else
				{
					if (SystemSettings.MakePickOrderByPDate)
					{
						orderBy = "order by CODE,PDATE,BUMO,HOKAN,PORDER,PEDA,SEIBAN,BEDA,HID\r\n";
					}
					else
					{
						orderBy = "order by CODE,BUMO,HOKAN,PDATE,PORDER,PEDA,SEIBAN,BEDA,HID\r\n";
					}
				}
				sql = SqlHelper.MakeUnionSQLStr("Union all", new string[] { sqlRireki, sqlSai, sqlUn, sqlRirekiRe }, orderBy);
			}
			else
			{
				if (SqlHelper.DBType == TDBType.MDBType)
				{
					if (SystemSettings.MakePickOrderByPDate)
					{
						orderBy = "order by h.CODE,h.PDATE,h.BUMO,h.HOKAN,h.PORDER,h.PEDA,h.HID\r\n";
					}
					else
					{
						orderBy = "order by h.CODE,h.BUMO,h.HOKAN,h.PDATE,h.PORDER,h.PEDA,h.HID\r\n";
					}
				}
				else
				{
					if (SystemSettings.MakePickOrderByPDate)
					{
						orderBy = "order by CODE,PDATE,BUMO,HOKAN,PORDER,PEDA,HID\r\n";
					}
					else
					{
						orderBy = "order by CODE,BUMO,HOKAN,PDATE,PORDER,PEDA,HID\r\n";
					}
				}
				sql = SqlHelper.MakeUnionSQLStr("Union all", new string[] { sqlSai, sqlUn, sqlRirekiRe }, orderBy);
			}

			// With NoDeletePick, existing pick rows are kept, so their KARIVOL is first re-spread
			// over current ZAIK. Rows are walked in CODE/MOTO order; ZAIK is re-read when the pair
			// changes, and each row gets max(0, min(ZAIK left, KeyVolume - PActVol)). For example,
			// ZAIK 10 with rows needing 6 and 7 gives 6 and 4. Only changed values are written.
			// The lambda shares stockZaik with the main loop, which re-reads it for every row.
			Action<PickBusiness> updateKariVols;
			if (SystemSettings.NoDeletePick)
			{
				updateKariVols = pick =>
				{
					decimal remainingStock;
					decimal allocatedSum = 0;
					decimal allocated;
					string currentCode = "";
					string currentMoto = "";
					do
					{
						if (currentCode != pick.Code || currentMoto != pick.Moto)
						{
							currentCode = pick.Code;
							currentMoto = pick.Moto;
							allocatedSum = 0;
							stockZaik = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(pick.Code) + " and HOKAN=" + SqlHelper.QuoteValue(pick.Moto));
						}
						remainingStock = stockZaik - allocatedSum;
						allocated = UiMessages.Large(0, UiMessages.Small(remainingStock, pick.KeyVolume - pick.PActVol));
						if (pick.KariVol != allocated)
						{
							SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set KARIVOL=" + SqlHelper.ParenthesizeNumber(allocated) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(pick.HID, false) + " and PORDER=" + SqlHelper.QuoteValue(pick.POrder) + " and PEDA=" + pick.ProcessBranch.ToString() + " and CODE=" + SqlHelper.QuoteValue(currentCode) + " and " + Where);
						}
						allocatedSum += allocated;
					} while (pick.Next());
				};

				// By-date mode runs it twice: rows with an HID join HikiTbl per HID for PDATE, and
				// rows with HID 0 join the PICKKU 2/3 totals by CODE and HOKAN. Both queries
				// exclude DOSEIBAN rows and DORIREKIKO 1.
				if (SystemSettings.MakePickOrderByPDate)
				{
					if (tempDh.GetSQL("select p.HID,PORDER,PEDA,p.CODE,MOTO,p.KVOL,PACTVOL,KARIVOL,h.PDATE from " + AppStartup.PickTbl + " p,(select CODE,HOKAN,SUM(KVOL) as KVOL,MIN(PDATE) as PDATE,HID from " + AppStartup.HikiTbl + " group by CODE,HOKAN,HID) h where NEED>PACTVOL and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") + " and p.HID = h.HID and " + Where + " order by CODE,MOTO,PICKDATE,PDATE,PORDER,PEDA"))
					{
						updateKariVols(tempDh);
					}

					if (tempDh.GetSQL("select p.HID,PORDER,PEDA,p.CODE,MOTO,p.KVOL,PACTVOL,KARIVOL,h.PDATE from " + AppStartup.PickTbl + " p,(select CODE,HOKAN,SUM(KVOL) as KVOL,MIN(PDATE) as PDATE from " + AppStartup.HikiTbl + " where PICKKU in(2,3) group by CODE,HOKAN) h where NEED>PACTVOL and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") + " and p.HID = 0 and p.CODE=h.CODE and p.HOKAN=h.HOKAN and " + Where + " order by CODE,MOTO,PICKDATE,PDATE,PORDER,PEDA"))
					{
						updateKariVols(tempDh);
					}
				}
				else
				{
					if (tempDh.GetSQL("select HID,PORDER,PEDA,CODE,MOTO,KVOL,PACTVOL,KARIVOL from " + AppStartup.PickTbl + " where NEED>PACTVOL and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") + " and " + Where + " order by CODE,MOTO,PICKDATE,PORDER,PEDA"))
					{
						updateKariVols(tempDh);
					}
				}
			}

			// Primes AppGlobals.LastNumOrderPick, which is copied back to SystemSettings after the
			// loop. A false result stops generation before any pick row is written.
			if (GetLastNumFromCont() == false) return false;

			if (Pocc.GetSQL(sql))
			{
				result = true;
				prevRc.Clear();
				kariVolLoop = 0;
				pickStockSum = 0;
				kVol = 0;
				pickInsert.Open();
				AppStartup.Counter.Start("MakePickData", Pocc.RecordCount, "", true);
				do
				{
					AppStartup.Counter.CMsg(Pocc.Code);
					AppStartup.Counter.CMsg2(Pocc.Hokan, false);
					AppStartup.Counter.Count();
					// Every CODE/HOKAN pair needs a ZaikTbl row. With AddHokan one is inserted and
					// logged; otherwise Err.Exit reports the missing row.
					if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(Pocc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(Pocc.Hokan)) == 0)
					{
						if (SystemSettings.AddHokan)
						{
							SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZaikTbl + " (CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") values (" + SqlHelper.QuoteValue(Pocc.Code) + "," + SqlHelper.QuoteValue(Pocc.Hokan) + "," + SqlHelper.QuoteValue(Pocc.Hokan) + SqlHelper.DateUserVal(false) + ")", true);
							AppStartup.Err.Log(MessageTranslator.TransMsg(45281), MessageTranslator.TransMsg(1612) + Pocc.Code + MessageTranslator.TransMsg(18) + Pocc.Hokan);
						}
						else
						{
							AppStartup.Err.Exit(MessageTranslator.TransMsg(45282), MessageTranslator.TransMsg(1612) + Pocc.Code + MessageTranslator.TransMsg(18) + Pocc.Hokan);
						}
					}

					KeyBumoOya = Pocc.OyaBumo;
					keyHokanItem = Pocc.GetStr("HOKAN_ITEM");
					// MOTO comes from GetPickMoto. stockZaik is ZAIK at MOTO; incomingQty is ZAIK
					// at HOKAN, and incomingQtyOrg keeps that first value unchanged.
					keyMoto = SqlHelper.GetPickMoto(Pocc.Code, Pocc.Bumo, keyHokanItem, KeyBumoOya, Pocc.DoMultiplicity, Pocc.Hand);

					stockZaik = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(Pocc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(keyMoto));
					incomingQty = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(Pocc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(Pocc.Hokan));
					incomingQtyOrg = incomingQty;
					tempRc.Clear();
					tempRc.Code = Pocc.Code;
					tempRc.Moto = keyMoto;
					tempRc.Hokan = Pocc.Hokan;
					tempRc.fromHR = "H";
					kvolLoop = Pocc.ActualQuantity;
					// Only PICKKU 12/13 rows or rows with nonzero DOSEIBAN carry their PORDER,
					// PEDA, HID and KEDA into the pick row, and only they set nKvol, the value
					// later written to HikiTbl PICKVOL. Totalled PICKKU 2/3 rows get a new POrder
					// instead.
					if (TextExtensions.In(Pocc.PickKu, new int[] { 12, 13 }) || TextExtensions.NotIn(Pocc.DoSeiban, new int[] { 0 }))
					{
						tempRc.POrder = Pocc.POrder;
						tempRc.PEda = Pocc.ProcessBranch;
						tempRc.HID = Pocc.HID;
						tempRc.KEda = Pocc.KBranchNumber;
						nKvol = Pocc.KeyVolume;
					}
					tempRc.PickDate = AppGlobals.Today19S;

					// MOTO equals HOKAN, so no pick row is made. Rows whose PICKKU is in
					// PickKoByPoSet get PICKKU 0 on HikiTbl, and the case is logged.
					if (tempRc.Moto == tempRc.Hokan)
					{
						string pickKuMsg = "";
						if (TextExtensions.In(Pocc.PickKu, AppGlobals.PickKoByPoSet))
						{
							SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set PICKKU=0" + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(Pocc.HID,false));
							pickKuMsg = "\r\n" + MessageTranslator.TransMsg(39008) + "HID=" + UiMessages.ConvS(Pocc.HID, false);
						}
						AppStartup.Err.Log(MessageTranslator.TransMsg(24916) + pickKuMsg, MessageTranslator.TransMsg(1612) + tempRc.Code + MessageTranslator.TransMsg(15274) + tempRc.Moto);
					}
					else
					{
						if (AppStartup.Opt.Seiban)
						{
							tempRc.Seiban = Pocc.Seiban;
							tempRc.BEda = Pocc.BEda;
						}
						// Consecutive rows share ZAIK at HOKAN. For the same CODE/HOKAN,
						// pickStockSum (the part earlier rows used) is taken off incomingQty; a
						// new pair resets the sum.
						if (prevRc.Code == tempRc.Code && prevRc.Hokan == tempRc.Hokan)
						{
							incomingQty -= pickStockSum;
						}
						else
						{
							pickStockSum = 0;
						}
						// Need, KVol and KariVol are computed here only when ProductionClass is
						// not 1.
						if (Pocc.ProductionClass != 1)
						{
							if (TextExtensions.In(Pocc.PickKu, new int[] { 12, 13 }))
							{
								// pickV is the PICKVOL already on this HikiTbl row; sik is the
								// slip's DORIREKIOYA.
								pickV = SqlHelper.GetDcm("select PICKVOL from " + AppStartup.HikiTbl + " where HID=" + tempRc.HID.ToString());

								cheki = "";
								int sik = SqlHelper.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(tempRc.POrder) + " and PEDA=" + tempRc.PEda.ToString());
								// With SakiZaikHanei, quantities at HOKAN reduce Need. Rows with
								// DoRirekiKo 1 on DORIREKIOYA 1 slips use the act tables; other
								// rows use ZAIK and other rows' PICKVOL and NEED.
								if (SystemSettings.SakiZaikHanei && (Pocc.DoRirekiKo != 1 || sik == 1))
								{
									tval = 0;
									vvv = 0;
									if ((Pocc.DoRirekiKo == 1) && (sik == 1))
									{
										// tval is JITU0 - TUVOL - KARIUVOL summed over SActTbl and
										// PActTbl rows at HOKAN. vvv adds PICKVOL and KVOL already
										// held by PickTbl rows with PACTVOL 0 for the same
										// CODE/HOKAN.
										tval = SqlHelper.GetDcm("select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.SActTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and JITU0>(TUVOL+KARIUVOL) and (DORIREKIKO=1)" + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "")) + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "")) + " group by CODE,HOKAN");
										tval += SqlHelper.GetDcm("select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.PActTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and JITU0>(TUVOL+KARIUVOL) and (DORIREKIKO=1) and " + Where + " group by CODE,HOKAN");
										vvv = UiMessages.Large(0, SqlHelper.GetDcm("select sum(PICKVOL) as KVOL from " + AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PICKVOL>0 " + cheki + " and HID in(select HID from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PACTVOL=0 and " + Where + ") group by CODE,HOKAN") +
											SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PACTVOL=0 and " + Where + cheki + " and HID not in (select HID from " + AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + ") group by CODE,HOKAN"));
										jitu = tval + vvv;
										// kVol carries what earlier rows of the same CODE/HOKAN
										// already took from jitu. On a group's first row it is
										// seeded from HikiTbl PICKVOL (capped at KVOL) of rows
										// with unstarted picks. jitu is floored at 0.
										if (prevRc.Code == tempRc.Code && prevRc.Hokan == tempRc.Hokan)
										{
											jitu = UiMessages.Large(0, jitu - kVol);
										}
										else
										{
											kVol = SqlHelper.GetDcm("select sum(case when KVOL>PICKVOL then PICKVOL else KVOL end) as KVOL from " + AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PICKVOL>0" + cheki + " and HID in(select HID from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PACTVOL=0 and " + Where + ") group by CODE,HOKAN");
											jitu = UiMessages.Large(0, jitu - kVol);
										}

										kariUVolNow = SqlHelper.GetMyKariUVolOfNow(tempRc.HID, tempRc.POrder, tempRc.PEda, tempRc.Code);

										// When this row has a PActTbl record and PICKVOL exceeds
										// the value from GetMyKariUVolOfNow, that value replaces
										// pickV. For example, KeyVolume 10, kariUVolNow 2,
										// ActualQuantity 1 and jitu 3 give Need = max(0, min(10,
										// 10-2-1-3)) = 4, and kVol grows by min(7, 3) = 3.
										if ((pickV > kariUVolNow) && (0 < SqlHelper.GetInt("select count(HID) from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(tempRc.POrder, tempRc.PEda, tempRc.Code, tempRc.HID, tempRc.fromHR, ""))))
										{
											tempRc.Need = UiMessages.Large(0, UiMessages.Small(Pocc.KeyVolume, Pocc.KeyVolume - kariUVolNow - Pocc.ActualQuantity - jitu));
											kVol += UiMessages.Small(Pocc.KeyVolume - kariUVolNow - Pocc.ActualQuantity, jitu);
										}
										else
										{
											// Otherwise pickV is used. kVol grows by the uncovered
											// part when it is positive, else by the whole
											// KeyVolume, but only if Need is positive, the
											// uncovered part is positive, or no unstarted pick
											// exists for the HID.
											tempRc.Need = UiMessages.Large(0, UiMessages.Small(Pocc.KeyVolume, Pocc.KeyVolume - pickV - Pocc.ActualQuantity - jitu));
											if (tempRc.Need > 0 || Pocc.KeyVolume - pickV - Pocc.ActualQuantity > 0 || 0 >= SqlHelper.GetInt("select count(HID) from " + AppStartup.PickTbl + " where HID=" + tempRc.HID.ToString() + " and PACTVOL=0 and " + Where))
											{
												if (Pocc.KeyVolume - pickV - Pocc.ActualQuantity > 0)
												{
													kVol += Pocc.KeyVolume - pickV - Pocc.ActualQuantity;
												}
												else
												{
													kVol += Pocc.KeyVolume;
												}
											}
										}
									}
									else
									{
										// otherPickVol is PICKVOL minus TJITU on other HikiTbl
										// rows at HOKAN. otherNeed is NEED on other pick rows
										// there: NEED minus PACTVOL with NoDeletePick, or the full
										// NEED of rows with PACTVOL 0 otherwise.
										otherPickVol = SqlHelper.GetDcm("select sum(PICKVOL-TJITU) as KVOL from " + AppStartup.HikiTbl + " where " + SqlHelper.NotEqOrNull("HID", tempRc.HID.ToString()) + " and CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PICKVOL>0 and KVOL>TJITU " + cheki + " group by CODE,HOKAN");
										if (SystemSettings.NoDeletePick)
										{
											otherNeed = SqlHelper.GetDcm("select sum(NEED-PACTVOL) as NEED from " + AppStartup.PickTbl + " where " + SqlHelper.NotEqOrNull("HID", tempRc.HID.ToString()) + " and CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and NEED>PACTVOL and " + Where + cheki + " group by CODE,HOKAN");
										}
										else
										{
											otherNeed = SqlHelper.GetDcm("select sum(NEED) as NEED from " + AppStartup.PickTbl + " where " + SqlHelper.NotEqOrNull("HID", tempRc.HID.ToString()) + " and CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and PACTVOL=0 and " + Where + cheki + " group by CODE,HOKAN");
										}

										// pickV is reduced by what HOKAN already holds. For
										// example, pickV 8, ActualQuantity 1, incomingQtyOrg 5,
										// otherPickVol 2 and otherNeed 0 leave 8 - 1 - 3 = 4.
										if (pickV > 0)
										{
											restPickV = pickV - Pocc.ActualQuantity - (incomingQtyOrg - otherPickVol + otherNeed);
											if (restPickV > 0)
											{
												pickV = restPickV;
											}
											else
											{
												pickV = 0;
											}
										}
										// Need = max(0, min(KeyVolume, KeyVolume - ActualQuantity
										// - pickV - (incomingQtyOrg - otherPickVol + otherNeed))).
										// When it is not positive, the row's PICKVOL is set to
										// nKvol.
										tempRc.Need = UiMessages.Large(0, UiMessages.Small(Pocc.KeyVolume, Pocc.KeyVolume - Pocc.ActualQuantity - pickV - (incomingQtyOrg - otherPickVol + otherNeed)));
										if (tempRc.Need <= 0)
										{
											SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=" + UiMessages.ConvS(nKvol,false) + SqlHelper.SetInputDate(false) + " where HID=" + tempRc.HID.ToString());
										}
									}
									// With LogWriteNoMakePickSaki, each row that ends with no Need
									// is logged. The message number depends on whether vvv and
									// tval were positive.
									if (SystemSettings.LogWriteNoMakePickSaki && tempRc.Need <= 0)
									{
										if ((Pocc.DoRirekiKo == 1) && (sik == 1) && vvv > 0)
										{
											if (tval > 0)
											{
												AppStartup.Log.Write(1, MessageTranslator.TransMsg(42276) + "\r\n" + MessageTranslator.TransMsg(3297) + "=" + tempRc.POrder + " " + MessageTranslator.TransMsg(3311) + "=" + UiMessages.ConvS(tempRc.PEda, false) + " " + MessageTranslator.TransMsg(1739) + "=" + tempRc.Code + " HID=" + UiMessages.ConvS(tempRc.HID, false) + " " + MessageTranslator.TransMsg(3227) + "=" + UiMessages.ConvS(Pocc.KeyVolume, false), true);
											}
											else
											{
												AppStartup.Log.Write(1, MessageTranslator.TransMsg(42277) + "\r\n" + MessageTranslator.TransMsg(3297) + "=" + tempRc.POrder + " " + MessageTranslator.TransMsg(3311) + "=" + UiMessages.ConvS(tempRc.PEda, false) + " " + MessageTranslator.TransMsg(1739) + "=" + tempRc.Code + " HID=" + UiMessages.ConvS(tempRc.HID, false) + " " + MessageTranslator.TransMsg(3227) + "=" + UiMessages.ConvS(Pocc.KeyVolume, false), true);
											}
										}
										else
										{
											AppStartup.Log.Write(1, MessageTranslator.TransMsg(41710) + "\r\n" + MessageTranslator.TransMsg(3297) + "=" + tempRc.POrder + " " + MessageTranslator.TransMsg(3311) + "=" + UiMessages.ConvS(tempRc.PEda, false) + " " + MessageTranslator.TransMsg(1739) + "=" + tempRc.Code + " HID=" + UiMessages.ConvS(tempRc.HID, false) + " " + MessageTranslator.TransMsg(3227) + "=" + UiMessages.ConvS(Pocc.KeyVolume, false), true);
										}
									}
								}
								else
								{
									// Without SakiZaikHanei, Need is just what PICKVOL does not
									// yet cover: KeyVolume 10 with pickV 6 gives 4.
									tempRc.Need = UiMessages.Large(0, Pocc.KeyVolume - pickV);
								}
							}
							else
							{
								// For rows outside PICKKU 12/13, Need is what neither
								// ActualQuantity nor ZAIK at HOKAN covers: KeyVolume 20,
								// ActualQuantity 5 and incomingQty 8 give 7.
								tempRc.Need = UiMessages.Large(0, Pocc.KeyVolume - Pocc.ActualQuantity - incomingQty);
								// With NoDeletePick, the open NEED of kept pick rows for the same
								// CODE/MOTO/HOKAN is subtracted until nothing is left. For
								// example, 7 against kept rows of 4 and 5 ends at 0 after the
								// second row.
								if (SystemSettings.NoDeletePick && tempRc.Need > 0)
								{
									if (tempDh.GetSQL("select NEED,KVOL,PACTVOL from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and MOTO=" + SqlHelper.QuoteValue(tempRc.Moto) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and DOSEIBAN=0 and NEED>PACTVOL and " + Where))
									{
										do
										{
											needs = UiMessages.Large(0, tempDh.KeyVolume - tempDh.PActVol);
											tempRc.Need = UiMessages.Large(0, tempRc.Need - needs);
										} while (tempDh.Next() && tempRc.Need > 0);
									}
								}
							}
							// Adds this row's share of ZAIK at HOKAN for the next row of the same
							// pair: KeyVolume 10, ActualQuantity 2 and incomingQty 5 add min(8, 5)
							// = 5.
							pickStockSum += UiMessages.Small(Pocc.KeyVolume - kvolLoop, incomingQty);
							// Without NoDeletePick, ZAIK at MOTO is reduced by the KARIVOL already
							// given to earlier rows of this CODE/MOTO; this works because
							// stockZaik is re-read for every row.
							if (prevRc.Code == tempRc.Code && prevRc.Moto == tempRc.Moto)
							{
								if (!SystemSettings.NoDeletePick)
								{
									stockZaik = stockZaik - kariVolLoop;
								}
							}
							else
							{
								kariVolLoop = 0;
							}
							// Rows with DOSEIBAN 0 and no SEIBAN are rounded by LotMatomePick
							// using PICKLOTS; other rows pick exactly Need.
							if (Pocc.DoSeiban == 0 && TextExtensions.isNull(tempRc.Seiban))
							{
								tempRc.KVol = SqlHelper.LotMatomePick(tempRc.Need, Pocc.PickLotS);
							}
							else
							{
								tempRc.KVol = tempRc.Need;
							}

							// DoRirekiKo 1 rows take KariVol equal to KVol. Others get max(0,
							// min(KVol, stockZaik - motoKariVol)), where motoKariVol is the
							// KARIVOL of kept rows under NoDeletePick. For example, KVol 12,
							// stockZaik 10 and motoKariVol 3 give 7, and kariVolLoop grows by 7.
							if (Pocc.DoRirekiKo == 1)
							{
								tempRc.KariVol = UiMessages.Large(0, tempRc.KVol);
							}
							else
							{
								if (SystemSettings.NoDeletePick && tempDh.GetSQL("select sum(KARIVOL) as KARIVOL from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and MOTO=" + SqlHelper.QuoteValue(tempRc.Moto) + " and NEED>PACTVOL and " + Where + " group by CODE,MOTO"))
								{
									motoKariVol = tempDh.KariVol;
								}
								else
								{
									motoKariVol = 0;
								}
								tempRc.KariVol = UiMessages.Large(0, UiMessages.Small(tempRc.KVol, stockZaik - motoKariVol));
								kariVolLoop += tempRc.KariVol;
							}
						}

						tempRc.PickKu = Pocc.PickKu;
						tempRc.DoRirekiKo = Pocc.DoRirekiKo;
						tempRc.DoSeiban = Pocc.DoSeiban;
						// Rows with no Need produce nothing. DoRirekiKo 1 rows go to PickHikiate,
						// which may split the HikiTbl row and write several pick rows.
						if (tempRc.Need > 0)
						{
							if (tempRc.DoRirekiKo == 1)
							{
								PickHikiate(ref tempRc, Pocc.PickLotS);
							}
							else if (prevRc.Code != tempRc.Code || prevRc.Moto != tempRc.Moto || prevRc.Hokan != tempRc.Hokan || prevRc.Seiban != tempRc.Seiban || prevRc.BEda != tempRc.BEda || TextExtensions.In(Pocc.PickKu, new int[] { 12, 13 }) && (kariOrder != Pocc.POrder || kariPeda != Pocc.ProcessBranch || kariHid != Pocc.HID))
							{
								if (TextExtensions.In(Pocc.PickKu, new int[] { 12, 13 }) && SqlHelper.ExistsSQL("Select HID from " + AppStartup.PickTbl + " where HID=" + UiMessages.ConvS(tempRc.HID,false) + " and PORDER=" + SqlHelper.QuoteValue(tempRc.POrder) + " and PEDA=" + UiMessages.ConvS(tempRc.PEda,false) + " and CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and " + Where))
								{
									SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set NEED=NEED+" + SqlHelper.ParenthesizeNumber(tempRc.Need) + ",KVOL=KVOL+" + SqlHelper.ParenthesizeNumber(tempRc.KVol) + ",KARIVOL=KARIVOL+" + SqlHelper.ParenthesizeNumber(tempRc.KariVol) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(tempRc.HID,false) + " and PORDER=" + SqlHelper.QuoteValue(tempRc.POrder) + " and PEDA=" + UiMessages.ConvS(tempRc.PEda,false) + " and CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and " + Where);
								}
								else if (MakeOrderPick(ref tempRc))
								{
									if (TextExtensions.In(Pocc.PickKu, new int[] { 2, 3 }) && TextExtensions.isNotNull(SqlHelper.GetStr("select PORDER from " + AppStartup.PickTbl + " where PORDER=" + SqlHelper.QuoteValue(tempRc.POrder) + " and " + Where)))
									{
										AppStartup.Err.Exit(MessageTranslator.TransMsg(24917) + "\r\n" + MessageTranslator.TransMsg(1612) + tempRc.Code + MessageTranslator.TransMsg(15275) + tempRc.Moto + MessageTranslator.TransMsg(15276) + tempRc.Hokan + " " + MessageTranslator.TransMsg(14379) + tempRc.POrder + MessageTranslator.TransMsg(2) + tempRc.PEda.ToString());
									}
									pickInsert.Insert(tempRc, TDMode.err);
								}
								else
								{
									AppStartup.Err.Exit(MessageTranslator.TransMsg(24918), MessageTranslator.TransMsg(1612) + tempRc.Code + MessageTranslator.TransMsg(15275) + tempRc.Moto + MessageTranslator.TransMsg(15276) + tempRc.Hokan);
								}
								// PICKKU 12/13 rows write nKvol to their HikiTbl PICKVOL;
								// sqlRirekiRe and SQL_MakeRirekiPick compare PICKVOL with KVOL
								// when selecting open rows.
								if (TextExtensions.In(tempRc.PickKu, new int[] { 12, 13 }))
								{
									SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=" + UiMessages.ConvS(nKvol,false) + SqlHelper.SetInputDate(false) + " where HID=" + tempRc.HID.ToString());
								}
							}
							else if (prevRc.Need > 0)
							{
								string hidWhere = "";
								if (TextExtensions.In(tempRc.PickKu, new int[] { 12, 13 }))
								{
									hidWhere = " and HID=" + UiMessages.ConvS(tempRc.HID, false) + " and PORDER=" + SqlHelper.QuoteValue(tempRc.POrder) + " and PEDA=" + UiMessages.ConvS(tempRc.PEda, false);
								}
								SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set NEED=NEED+" + SqlHelper.ParenthesizeNumber(tempRc.Need) + ",KVOL=KVOL+" + SqlHelper.ParenthesizeNumber(tempRc.KVol) + ",KARIVOL=KARIVOL+" + SqlHelper.ParenthesizeNumber(tempRc.KariVol) + SqlHelper.SetInputDate(false) + " where CODE=" + SqlHelper.QuoteValue(tempRc.Code) + " and MOTO=" + SqlHelper.QuoteValue(tempRc.Moto) + " and HOKAN=" + SqlHelper.QuoteValue(tempRc.Hokan) + " and " + SqlHelper.EqChkNull("SEIBAN", tempRc.Seiban) + " and BEDA=" + tempRc.BEda.ToString() + " and " + Where + hidWhere);
							}
							else if (MakeOrderPick(ref tempRc))
							{
								pickInsert.Insert(tempRc, TDMode.err);
								if (TextExtensions.In(tempRc.PickKu, new int[] { 12, 13 }))
								{
									SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=" + UiMessages.ConvS(nKvol,false) + SqlHelper.SetInputDate(false) + " where HID=" + tempRc.HID.ToString());
								}
							}
							else
							{
								AppStartup.Err.Exit(MessageTranslator.TransMsg(24918), MessageTranslator.TransMsg(1612) + tempRc.Code + MessageTranslator.TransMsg(15275) + tempRc.Moto + MessageTranslator.TransMsg(15276) + tempRc.Hokan);
							}
						}

						// prevRc takes tempRc.All, and kariOrder, kariPeda and kariHid keep the
						// PICKKU 12/13 keys, so the next row can tell whether it continues this
						// pick row. Rows skipped because MOTO equals HOKAN do not update them.
						prevRc = tempRc.All;
						if (TextExtensions.In(Pocc.PickKu, new int[] { 12, 13 }))
						{
							kariOrder = Pocc.POrder;
							kariPeda = Pocc.ProcessBranch;
							kariHid = Pocc.HID;
						}
						else
						{
							kariOrder = "";
							kariPeda = 0;
							kariHid = 0;
						}
					}
				} while (Pocc.Next());
			}

			// Copies the counter held in AppGlobals back to the settings.
			SystemSettings.LastNumOrderPick = AppGlobals.LastNumOrderPick;

			// After a run that found rows, pick rows whose CODE/HOKAN has JYOGAI 1 in ZaikTbl are
			// reported in one message, shown if the form was visible when MakePick started, and
			// logged one by one.
			if (result)
			{
				if (excludedPick.GetSQL("SELECT * FROM " + AppStartup.PickTbl + " xp \r\nWHERE xp.CODE=(SELECT xz.CODE FROM " + AppStartup.ZaikTbl + " xz WHERE xz.CODE=xp.CODE and xz.HOKAN=xp.HOKAN and xz.JYOGAI=1) \r\nand xp.HOKAN=(SELECT xz.HOKAN FROM " + AppStartup.ZaikTbl + " xz WHERE xz.CODE=xp.CODE and xz.HOKAN=xp.HOKAN and xz.JYOGAI=1) and " + Where + "\r\nORDER BY xp.PORDER,xp.PEDA,xp.CODE"))
				{
					errMsg = MessageTranslator.TransMsg(25624);
					UiMessages.MsgSW(visible, errMsg + "\r\n" + MessageTranslator.TransMsg(25625), null);
					do
					{
						AppStartup.Err.Log(errMsg, MessageTranslator.TransMsg(14379) + excludedPick.POrder + " " + MessageTranslator.TransMsg(56) + excludedPick.ProcessBranch.ToString() + " CODE=" + excludedPick.Code + " HOKAN=" + excludedPick.Hokan);
					} while (excludedPick.Next());
				}
			}

			pickInsert.Free();
			tempDh.Free();
			Pocc.Free();
			AppStartup.Counter.Stop();
			excludedPick.Free();
			// Calls Switch on the date panel that TBtnMakeClick opened.
			DblPanelPickSakusei.Switch();
			return result;
		}

		/// <summary>
		/// Second step of generation, run from the date panel. An invalid date returns before any
		/// transaction starts.
		/// </summary>
		public void SBtnPickSakuseiClick(object sender, System.EventArgs e)
		{
			PickSakuseiDate = UiMessages.SetDateFormat(EtPickSakuseiDate._StrVal);
			if (!UiMessages.IsDate(PickSakuseiDate, true, true))
			{
				return;
			}
			try
			{
				SBtnPickSakusei.Enabled = false;
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(34499), true);
				AppStartup.Log.Write(0, MessageTranslator.TransMsg(43502) + EtPickSakuseiDate._StrVal, true);
				string lockWhere = "";
				// The lock covers CODEs from the HikiateKoSlip query (Seiban with HikiateKoSlip)
				// and from SQL_MakeRirekiPick, but it is taken only when the Rireki or Seiban
				// option is on.
				if (AppStartup.Opt.Seiban && SystemSettings.HikiateKoSlip)
				{
					lockWhere = " CODE in(select CODE " + allocationManager.MakeSQL_HikiateKoSlip(PickSakuseiDate, true, "", 0) + ")";
				}
				if (AppStartup.Opt.Rireki || AppStartup.Opt.Seiban)
				{
					lockWhere = SqlHelper.BetweenOr(lockWhere, " CODE in(select h.CODE " + SQL_MakeRirekiPick + ")");
					SqlHelper.LockWithAllHead("where " + lockWhere, false, "", false);
				}
				// HikiateKoSlip runs before MakePick in the same transaction, so the pick queries
				// read the rows it wrote.
				if (AppStartup.Opt.Seiban && SystemSettings.HikiateKoSlip)
				{
					allocationManager.HikiateKoSlip(PickSakuseiDate, true, "", 0);
				}
				// MakePick's result seeds targetAri; MakeRirekiPick sets it to true when its own
				// query finds rows.
				bool targetAri = MakePick();
				if (AppStartup.Opt.Rireki || AppStartup.Opt.Seiban)
				{
					MakeRirekiPick(ref targetAri);
				}
				SharedState.ErrF.Return(null);
				SqlHelper.EndTrans(MessageTranslator.TransMsg(34499));
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(34499), ex);
			}
			finally
			{
				// Both buttons are re-enabled whether the transaction committed or rolled back,
				// and the grid reloads afterwards in either case.
				SBtnPickSakusei.Enabled = true;
				TBtnMake.Enabled = true;
			}
			MainDh.GetAllData();
		}

		/// <summary>
		/// Returns only the FROM/WHERE part, so SBtnPickSakuseiClick can select CODE for locking
		/// and MakeRirekiPick can select full rows under the same conditions.
		/// </summary>
		public string SQL_MakeRirekiPick
		{
			get
			{
				string sqlAllWhere_P = "";
				string psumiWhere = "";
				if (SystemSettings.CanSizaiInptWithoutPSumi)
				{
					sqlAllWhere_P = sqlAllWhere_P + " or " + AppStartup.LedgerDb.NotEqOrNull("b.GKU", "1") + "  ";
				}
				if (SystemSettings.CanSagyInptWithoutPSumi)
				{
					sqlAllWhere_P += " or b.GKU=1 ";
				}
				psumiWhere = " and (s.PSUMI in ('P','T','M','W','H')" + sqlAllWhere_P + ") and (" + AppStartup.LedgerDb.NotEqOrNull("s.PSUMI", SqlHelper.QuoteValue("N")) + ")";
				// Keeps HikiTbl PICKKU 12/13 rows still open on both TJITU and PICKVOL, joined to
				// the slip and to the SActTbl row (KBAN 0) whose GDATE is empty or not before
				// PDATE. Of those, it keeps DORIREKIOYA 2 / DORIREKIKO 1 rows with matching IBUN
				// and FROMPS 'S', or rows with nonzero DOSEIBAN. They must be due by
				// PickSakuseiDate, have JITU0 - TUVOL - KARIUVOL above 0 unless DOSEIBAN is 0, and
				// pass the SikaJituKubu filters.
				return " from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s," + AppStartup.SActTbl + " a," + AppStartup.SectTbl + " b  where h.KVOL>h.TJITU and h.KVOL>h.PICKVOL and h.PICKKU in (12,13)and h.PORDER=s.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.IPORDER=a.PORDER and h.IEDA=a.PEDA and a.KBAN=0  and (" + SqlHelper.IsNull("a.GDATE", false) + " or (a.GDATE>=h.PDATE)) and s.VENDOR=b.BUMO " + psumiWhere + " and ((s.DORIREKIOYA=2 and h.DORIREKIKO=1 and h.IBUN=a.BUN and h.FROMPS=" + SqlHelper.QuoteValue("S") + ") or (" + AppStartup.LedgerDb.NotEqOrNull("s.DOSEIBAN", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("h.DOSEIBAN", "0") + " )) and h.PDATE<=" + AppStartup.LedgerDb.MojiIns(PickSakuseiDate) + "\r\n and (a.JITU0-a.TUVOL-a.KARIUVOL>0 or h.DOSEIBAN=0) " + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "a")) + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "a"));
			}
		}

		/// <summary>
		/// Same approach against PActTbl, joined to ItemTbl by CODE and BUMO. DORIREKIOYA 2 rows
		/// need FROMPS 'P'; other slips need nonzero DOSEIBAN and the PActTbl HOKAN equal to the
		/// ItemTbl HOKAN.
		/// </summary>
		public string SQL_MakeRirekiPick_PA
		{
			get
			{
				string sqlAllWhere_P = "";
				string psumiWhere = "";
				if (SystemSettings.CanSizaiInptWithoutPSumi)
				{
					sqlAllWhere_P = sqlAllWhere_P + " or " + AppStartup.LedgerDb.NotEqOrNull("b.GKU", "1") + "  ";
				}
				if (SystemSettings.CanSagyInptWithoutPSumi)
				{
					sqlAllWhere_P += " or b.GKU=1 ";
				}
				psumiWhere = " and (s.PSUMI in ('P','T','M','W','H')" + sqlAllWhere_P + ") and (" + AppStartup.LedgerDb.NotEqOrNull("s.PSUMI", SqlHelper.QuoteValue("N")) + ")";
				return " from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s," + AppStartup.PActTbl + " a," + AppStartup.SectTbl + " b," + AppStartup.ItemTbl + " i   where h.KVOL>h.TJITU and h.KVOL>h.PICKVOL and h.PICKKU in (12,13) and h.PORDER=s.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and h.CODE=a.CODE and h.IPORDER=a.PORDER and h.IEDA=a.PEDA and (" + SqlHelper.IsNull("a.GDATE", false) + " or (a.GDATE>=h.PDATE)) and s.VENDOR=b.BUMO " + psumiWhere + " and h.CODE=i.CODE and h.BUMO=i.BUMO and ((s.DORIREKIOYA=2 and h.DORIREKIKO=1 and h.IBUN=a.BUN and h.DOSEIBAN=0 and h.FROMPS=" + SqlHelper.QuoteValue("P") + ")or(s.DORIREKIOYA<>2 and h.DOSEIBAN<>0 and a.HOKAN=i.HOKAN)) and h.PDATE<=" + AppStartup.LedgerDb.MojiIns(PickSakuseiDate);
			}
		}

		/// <summary>
		/// Writes pick rows for DORIREKIKO and DOSEIBAN rows through PickHikiateGenr, one HikiTbl
		/// row per result row. The two halves are tagged with FROMPS and a_PS, and the sort keeps
		/// rows of one HID together, earlier FDATE/FTIME first and 'S' before 'P' at the same time.
		/// </summary>
		public void MakeRirekiPick(ref bool TargetAri)
		{
			TPickRc pickRc = new TPickRc();
			TPickRc prevRc = new TPickRc();
			HikiTable hiki = new HikiTable();
			ItemTable item = new ItemTable();
			int prevHid = 0;
			string sql = SqlHelper.MakeUnionSQLStr("Union all", new string[] {
				"Select " + SqlHelper.QuoteValue("S") + " as FROMPS,1 as a_PS,h.*,s.SEIBAN,s.BEDA,s.DORIREKIOYA,a.FDATE,a.FTIME,a.BUN,h.CODE as cd,h.HOKAN as hn,h.NDATE as nd,h.HID as h_hid" + SQL_MakeRirekiPick,
				"Select " + SqlHelper.QuoteValue("P") + " as FROMPS,2 as a_PS,h.*,s.SEIBAN,s.BEDA,s.DORIREKIOYA,a.FDATE,a.FTIME,a.BUN,h.CODE as cd,h.HOKAN as hn,h.NDATE as nd,h.HID as h_hid" + SQL_MakeRirekiPick_PA },
				" Order By cd,hn,nd,h_hid,FDATE,FTIME,a_PS,BUN");
			if (hiki.GetSQL(sql))
			{
				prevRc.Clear();
				TargetAri = true;
				AppStartup.Counter.Start("MakePickDataRireki", hiki.RecordCount, "", true);
				do
				{
					// A cancel on the progress counter ends the loop here; rows already written
					// stay in the caller's transaction.
					if (AppStartup.Counter.Canceled)
					{
						return;
					}
					AppStartup.Counter.CMsg(hiki.Code);
					AppStartup.Counter.CMsg2(hiki.Hokan, false);
					// A row without a ZaikTbl entry is logged and skipped unless AddHokan inserts
					// one. continue in a do/while jumps to the hiki.Next() test, so the loop still
					// advances.
					if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(hiki.Code) + " and HOKAN=" + SqlHelper.QuoteValue(hiki.Hokan)) == 0)
					{
						if (SystemSettings.AddHokan)
						{
							SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.ZaikTbl + " (CODE,HOKAN" + SqlHelper.DateUserStr(false) + ") values (" + SqlHelper.QuoteValue(hiki.Code) + "," + SqlHelper.QuoteValue(hiki.Hokan) + SqlHelper.DateUserVal(false) + ")", true);
							AppStartup.Err.Log(MessageTranslator.TransMsg(45281), MessageTranslator.TransMsg(1612) + hiki.Code + MessageTranslator.TransMsg(18) + hiki.Hokan);
						}
						else
						{
							AppStartup.Err.Log(MessageTranslator.TransMsg(45282), MessageTranslator.TransMsg(1612) + hiki.Code + MessageTranslator.TransMsg(18) + hiki.Hokan);
							continue;
						}
					}
					// A second row for the same HID re-reads KVOL, KVOL0 and PICKVOL, because
					// PickHikiateGenr may have reduced or replaced that HikiTbl row on the
					// previous pass.
					if (prevHid == hiki.HID)
					{
						HikiTable latest = new HikiTable();
						latest.GetSQL("Select KVOL,KVOL0,PICKVOL from " + AppStartup.HikiTbl + " where HID=" + UiMessages.ConvS(hiki.HID, false));
						hiki.KeyVolume = latest.KeyVolume;
						hiki.KeyVolumeOriginal = latest.KeyVolumeOriginal;
						hiki.PickVol = latest.PickVol;
					}
					// ItemTbl HOKAN and PICKLOTS are reloaded only when CODE changes, relying on
					// the CODE-first sort.
					if (prevRc.Code != hiki.Code)
					{
						item.FindCodeBumoF("HOKAN,PICKLOTS", hiki.Code, hiki.Bumo, true);
					}
					pickRc.Clear();
					pickRc.Code = hiki.Code;
					pickRc.Hokan = hiki.Hokan;
					pickRc.POrder = hiki.POrder;
					pickRc.PEda = hiki.ProcessBranch;
					// For slips without DORIREKIOYA 2 and rows with DOSEIBAN 0, MOTO comes from
					// GetPickMoto, and a pair whose MOTO equals HOKAN is skipped as in MakePick.
					// Other rows get MOTO from the act row in PickHikiateGenr.
					if (hiki.DoRirekiOya != 2 && TextExtensions.In(hiki.DoSeiban, new int[] { 0 }))
					{
						pickRc.Moto = SqlHelper.GetPickMoto(hiki.Code, hiki.Bumo, item.Hokan, hiki.Hokan, hiki.DoMultiplicity, hiki.Hand);
						if (pickRc.Moto == pickRc.Hokan)
						{
							string pickKuMsg = "";
							if (TextExtensions.In(hiki.PickKu, AppGlobals.PickKoByPoSet))
							{
								SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set PICKKU=0" + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(hiki.HID, false));
								pickKuMsg = "\r\n" + MessageTranslator.TransMsg(39008) + "HID=" + UiMessages.ConvS(hiki.HID, false);
							}
							AppStartup.Err.Log(MessageTranslator.TransMsg(24916) + pickKuMsg, ErrInfo(pickRc));
							continue;
						}
					}
					pickRc.Seiban = hiki.Seiban;
					pickRc.BEda = hiki.BEda;
					pickRc.DoRirekiKo = hiki.DoRirekiKo;
					pickRc.DoSeiban = hiki.DoSeiban;
					pickRc.PickKu = hiki.PickKu;
					pickRc.HID = hiki.HID;
					pickRc.KEda = hiki.KBranchNumber;
					pickRc.fromHR = "H";
					// Need is the smaller of what is not yet done and what is not yet picked: KVOL
					// 10, TJITU 3 and PICKVOL 5 give min(7, 5) = 5.
					pickRc.Need = UiMessages.Small(hiki.KeyVolume - hiki.ActualQuantity, hiki.KeyVolume - hiki.PickVol);
					// prevRc and prevHid advance, and the counter counts, only when there was no
					// Need or PickHikiateGenr returned true.
					if (!(pickRc.Need > 0) || PickHikiateGenr(ref pickRc, hiki, item.PickLotS))
					{
						prevRc = pickRc.All;
						prevHid = hiki.HID;
						AppStartup.Counter.Count();
					}
				} while (hiki.Next());
			}
			hiki.Free();
			item.Free();
			AppStartup.Counter.Stop();
		}

		/// <summary>
		/// Covers one DoRirekiKo 1 row's KVol from SActTbl and PActTbl rows at MOTO that still have
		/// JITU0 above TUVOL + KARIUVOL, writing one pick row per act row used. When an act row
		/// covers only part of the HikiTbl row, the row is split: the picked part stays under the
		/// current HID and the rest is inserted under a new HID, which later act rows then serve.
		/// PLotS -1 takes whole act rows, 0 makes Need equal KVol, and positive values cap Need by
		/// needRemain.
		/// </summary>
		public void PickHikiate(ref TPickRc PickRc, decimal PLotS)
		{
			PickBusiness pickInsert = new PickBusiness();
			PickBusiness pickCheck = new PickBusiness();
			decimal remain, zan, hikiKVol, needRemain, hikiTJitu, hikiPickVol, hikiKVolOrg, hikiKVol0;
			remain = PickRc.KVol;
			needRemain = PickRc.Need;
			HikiTable hikiData = new HikiTable();
			bool overLot, enoughStock;
			string Where;
			decimal myZan, kariUVolNow, kariDiff, keepKVol;
			bool useKariOnly;
			string sql, withStr, fromPrefix, sActExtra, pActExtra, pActWhereExtra, orderBy, gdateWhere;
			hikiData.GetSQL("Select PICKVOL,TJITU,KVOL,KVOL0 from " + AppStartup.HikiTbl + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
			hikiPickVol = hikiData.PickVol;
			hikiTJitu = hikiData.ActualQuantity;
			hikiKVol0 = hikiData.KeyVolumeOriginal;
			hikiKVol = hikiData.KeyVolume;
			hikiKVolOrg = hikiKVol;
			// overLot is true when the row's KVOL exceeds PLotS; only when it is false does remain
			// reaching zero end the work by itself.
			overLot = hikiKVol > PLotS;
			enoughStock = false;
			Where = "FROMHR=" + SqlHelper.QuoteValue("H") + " ";
			// enoughStock is set only for positive PLotS on DORIREKIOYA 1 slips, when JITU0 -
			// TUVOL - KARIUVOL at MOTO in both tables covers remain. With it, the loop may go on
			// to more act rows after one HikiTbl row is finished.
			if (PLotS > 0 && 1 == SqlHelper.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(PickRc.POrder) + " and PEDA=" + PickRc.PEda.ToString()))
			{
				decimal stock = SqlHelper.GetDcm("select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.SActTbl + " where CODE=" + SqlHelper.QuoteValue(PickRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto) + " and JITU0>(TUVOL+KARIUVOL) and (DORIREKIKO=1)" + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "")) + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "")) + " group by CODE,HOKAN");
				stock += SqlHelper.GetDcm("select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.PActTbl + " where CODE=" + SqlHelper.QuoteValue(PickRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto) + " and JITU0>(TUVOL+KARIUVOL) and (DORIREKIKO=1) and " + Where + " group by CODE,HOKAN");
				if (remain <= stock)
				{
					enoughStock = true;
				}
			}
			// myZan and myKariUVol come from this row's own PActTbl record, and kariDiff is its
			// KARIUVOL minus the value from GetMyKariUVolOfNow. When PICKVOL is set and kariDiff
			// is positive, keepKVol = TJITU + kariUVolNow + myZan is the KVOL the current row
			// keeps on a split.
			myZan = SqlHelper.GetDcm("select JITU0-TUVOL-KARIUVOL from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
			decimal myKariUVol = SqlHelper.GetDcm("select KARIUVOL from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
			kariUVolNow = SqlHelper.GetMyKariUVolOfNow(PickRc.HID, PickRc.POrder, PickRc.PEda, PickRc.Code);
			kariDiff = myKariUVol - kariUVolNow;
			keepKVol = 0;
			if (hikiPickVol > 0 && kariDiff > 0)
			{
				keepKVol = hikiTJitu + kariUVolNow + myZan;
			}
			// useKariOnly is set when the row has a PActTbl record and PICKVOL exceeds
			// kariUVolNow. In that case hikiPickVol is lowered to kariUVolNow, and splits size the
			// row without adding TJITU.
			if (hikiPickVol > kariUVolNow && 0 < SqlHelper.GetInt("select count(HID) from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, "")))
			{
				useKariOnly = true;
				hikiPickVol = kariUVolNow;
			}
			else
			{
				useKariOnly = false;
			}
			withStr = SqlHelper.MakeWithKuRirePActHikiateOrderBySActFDate(out fromPrefix, out sActExtra, out pActExtra, out pActWhereExtra, out orderBy, PickRc.Code);
			// Act rows qualify only if GDATE is empty or not earlier than this HikiTbl row's
			// PDATE.
			gdateWhere = " and (" + SqlHelper.IsNull("a.GDATE", false) + " or (a.GDATE>=(Select PDATE from " + AppStartup.HikiTbl + " where HID=" + PickRc.HID.ToString() + ")))";
			// UNION (not ALL) of SActTbl rows tagged 'S' and PActTbl rows tagged 'P' at MOTO with
			// JITU0 above TUVOL + KARIUVOL. The WITH prefix, extra columns and sort order come
			// from MakeWithKuRirePActHikiateOrderBySActFDate.
			sql = withStr + SqlHelper.MakeUnionSQLStr("union", new string[] {
				"(Select a.PORDER,a.PEDA,a.CODE,a.BUN,a.BUMO,a.VENDOR,a.HOKAN,a.LOTNAME,a.JITU0,a.TUVOL,a.KARIUVOL,a.GDATE,a.APRICE,a.ADTIME,a.ATIME,a.FDATE,a.FTIME," + SqlHelper.MojiIns_Cast("S") + " as FROMPS\r\n" + sActExtra + " from " + AppStartup.SActTbl + " a \r\nwhere a.CODE=" + SqlHelper.QuoteValue(PickRc.Code) + " and a.HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto) + " and a.JITU0>(a.TUVOL+a.KARIUVOL) and (a.DORIREKIKO=1) and a.KBAN=0 " + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "a")) + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "a")) + "\r\n" + gdateWhere + ")",
				"(Select a.PORDER,a.PEDA,a.CODE,a.BUN," + SqlHelper.MojiIns_Cast("") + " as BUMO," + SqlHelper.MojiIns_Cast("") + " as VENDOR,a.HOKAN,a.LOTNAME,a.JITU0,a.TUVOL,a.KARIUVOL,a.GDATE,a.HPRICE as APRICE,0 as ADTIME,0 as ATIME,a.FDATE," + SqlHelper.MojiIns_Cast("000") + " as FTIME," + SqlHelper.MojiIns_Cast("P") + " as FROMPS\r\n" + pActExtra + "from " + fromPrefix + AppStartup.PActTbl + " a \r\nwhere a.CODE=" + SqlHelper.QuoteValue(PickRc.Code) + " and a.HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto) + " and a.JITU0>(a.TUVOL+a.KARIUVOL) and (a.DORIREKIKO=1)\r\n\r\n" + gdateWhere + pActWhereExtra + ")" },
				orderBy);
			if (sActData.GetSQL(sql))
			{
				// Continues while more than Gosa remains and act rows are left. The act row's
				// keys, side, LOTNAME and GDATE are copied to PickRc first.
				while (remain > SystemSettings.Gosa && sActData.NotEof)
				{
					PickRc.iPOrder = sActData.POrder;
					PickRc.iEda = sActData.ProcessBranch;
					PickRc.iBun = sActData.Portion;
					PickRc.fromPS = sActData.fromPS;
					PickRc.LotName = sActData.LotName;
					PickRc.GDate = sActData.GDate;
					// zan is computed from OriginalUnitPrice, TotalVolume and KariUVol; act rows
					// below Gosa are passed over.
					zan = sActData.OriginalUnitPrice - sActData.TotalVolume - sActData.KariUVol;
					if (zan < SystemSettings.Gosa)
					{
						sActData.Next();
					}
					else
					{
						// PLotS -1 takes all of zan; otherwise no more than remain, so zan 8 with
						// remain 5 gives 5.
						if (PLotS == -1)
						{
							PickRc.KVol = zan;
						}
						else
						{
							PickRc.KVol = UiMessages.Small(zan, remain);
						}
						PickRc.KariVol = PickRc.KVol;
						// With nonzero PLotS, Need is also capped by what is left of the original
						// Need. needRemain 6 and KVol 4 give Need 4 with 2 left; the next KVol 4
						// then gets Need 2.
						if (PLotS == 0)
						{
							PickRc.Need = PickRc.KVol;
						}
						else
						{
							PickRc.Need = UiMessages.Large(0, UiMessages.Small(hikiKVol, PickRc.KVol));
							if (needRemain >= PickRc.Need)
							{
								needRemain -= PickRc.Need;
							}
							else
							{
								PickRc.Need = needRemain;
								needRemain = 0;
							}
						}
						if (slipProcessor == null)
						{
							slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
						}
						// MentKariUVol is applied to the act row before the pick row is written.
						slipProcessor.MentKariUVol(PickRc, 1);
						if (remain > SystemSettings.Gosa)
						{
							// A pick row already exists for this HID, PORDER, PEDA and CODE, so
							// the HikiTbl row is split before another is inserted. The current row
							// is cut to keepKVol (adding myZan to its NEED and KARIUVOL), to the
							// existing pick's KVOL when useKariOnly, or to TJITU plus that KVOL;
							// the rest goes into a new row.
							if (pickCheck.GetSQL("Select * from " + AppStartup.PickTbl + " where HID=" + UiMessages.ConvS(PickRc.HID, false) + " and CODE=" + SqlHelper.QuoteValue(PickRc.Code) + " and PORDER=" + SqlHelper.QuoteValue(PickRc.POrder) + " and PEDA=" + UiMessages.ConvS(PickRc.PEda, false) + " and " + Where))
							{
								HikiTable splitHiki = new HikiTable();
								splitHiki.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
								THikiRc newHiki = splitHiki.All;
								if (keepKVol > 0 && pickCheck.KeyVolume > keepKVol)
								{
									SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL=" + SqlHelper.ParenthesizeNumber(keepKVol) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
									newHiki.KVol = newHiki.KVol - keepKVol;
									if (myZan > 0)
									{
										hikiPickVol += myZan;
										SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set NEED=NEED+" + SqlHelper.ParenthesizeNumber(myZan) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
										SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + SqlHelper.ParenthesizeNumber(myZan) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
									}
								}
								else if (useKariOnly)
								{
									SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL=" + SqlHelper.ParenthesizeNumber(pickCheck.KeyVolume) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
									newHiki.KVol = newHiki.KVol - pickCheck.KeyVolume;
								}
								else
								{
									SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL=TJITU+" + SqlHelper.ParenthesizeNumber(pickCheck.KeyVolume) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
									newHiki.KVol = newHiki.KVol - newHiki.TJitu - pickCheck.KeyVolume;
								}
								// KVOL0 keeps its original ratio to KVOL: KVOL0 20 over KVOL 10
								// gives 2, so a row cut to 4 gets KVOL0 8. The new row's KVOL0
								// comes from CalcNewKVol0_forHiki.
								SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL0=KVOL*" + SqlHelper.ParenthesizeNumber(hikiKVol0 / hikiKVolOrg) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
								newHiki.KVol0 = SqlHelper.CalcNewKVol0_forHiki(hikiKVolOrg, hikiKVol0, newHiki.KVol);
								// The new row takes its HID from GetMaxID with PICKVOL, TJITU and
								// FROMPS cleared, and the pick row is written against it.
								newHiki.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
								newHiki.KVol0 = SqlHelper.CalcNewKVol0_forHiki(hikiKVolOrg, hikiKVol0, newHiki.KVol);
								newHiki.PickVol = 0;
								newHiki.TJitu = 0;
								newHiki.fromPS = "";
								splitHiki.Insert(newHiki, TDMode.New, true, false, false);
								PickRc.HID = newHiki.HID;
							}
							pickInsert.Insert(PickRc, TDMode.err);
							// remain and hikiKVol both drop by the quantity just picked.
							remain -= PickRc.KVol;
							hikiKVol -= PickRc.KVol;
							// The HikiTbl row is finished when remain is met without overLot, when
							// it has nothing left beyond PICKVOL and TJITU, or when remain is met
							// with a positive PLotS that is at least hikiKVol. Its PICKVOL then
							// grows by KVol and FROMPS becomes the act side plus 'H'.
							if (!overLot && Math.Abs(remain) < SystemSettings.Gosa || (hikiKVol - hikiPickVol - hikiTJitu < SystemSettings.Gosa || Math.Abs(remain) < SystemSettings.Gosa && PLotS > 0 && PLotS >= hikiKVol))
							{
								SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set PICKVOL=PICKVOL+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + ",FROMPS=" + SqlHelper.QuoteValue(PickRc.fromPS + "H") + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
								// Stops here unless enoughStock is set and quantity still remains;
								// otherwise the next act row is served under the HID GetMaxID
								// returns.
								if (!enoughStock || Math.Abs(remain) < SystemSettings.Gosa)
								{
									return;
								}
								PickRc.Need = 0;
								PickRc.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
								sActData.Next();
							}
							else
							{
								// The row is not finished. It is cut to this pick's KVol (plus
								// TJITU unless useKariOnly) and its PICKVOL raised; the rest is
								// inserted as a new HikiTbl row, and the loop continues on that
								// row with cleared quantities and act keys.
								HikiTable restHiki = new HikiTable();
								restHiki.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
								THikiRc restRc = restHiki.All;
								if (useKariOnly)
								{
									SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL=" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + ",PICKVOL=PICKVOL+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + ",FROMPS=" + SqlHelper.QuoteValue(PickRc.fromPS + "H") + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
									restRc.KVol = restRc.KVol - PickRc.KVol;
								}
								else
								{
									SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL=TJITU+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + ",PICKVOL=PICKVOL+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + ",FROMPS=" + SqlHelper.QuoteValue(PickRc.fromPS + "H") + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
									restRc.KVol = restRc.KVol - restRc.TJitu - PickRc.KVol;
								}
								SqlHelper.ExeSQL("Update " + AppStartup.HikiTbl + " set KVOL0=KVOL*" + SqlHelper.ParenthesizeNumber(hikiKVol0 / hikiKVolOrg) + SqlHelper.SetInputDate(false) + " where HID=" + UiMessages.ConvS(PickRc.HID, false));
								restRc.KVol0 = SqlHelper.CalcNewKVol0_forHiki(hikiKVolOrg, hikiKVol0, restRc.KVol);
								restRc.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
								restRc.TJitu = 0;
								restRc.PickVol = 0;
								restHiki.Insert(restRc, TDMode.New, true, false, false);
								PickRc.HID = restRc.HID;
								PickRc.Need = 0;
								PickRc.KVol = 0;
								PickRc.KariVol = 0;
								PickRc.iPOrder = "";
								PickRc.iEda = 0;
								PickRc.iBun = 0;
								PickRc.fromPS = "";
								sActData.Next();
							}
						}
					}
				}
			}
			else if (SystemSettings.LogWriteNoMakePickMoto)
			{
				// No act row found: this is logged only when LogWriteNoMakePickMoto is on.
				AppStartup.Log.Write(1, MessageTranslator.TransMsg(41711) + "\r\n" + MessageTranslator.TransMsg(3297) + "=" + PickRc.POrder + " " + MessageTranslator.TransMsg(3311) + "=" + UiMessages.ConvS(PickRc.PEda, false) + " " + MessageTranslator.TransMsg(1739) + "=" + PickRc.Code + " HID=" + UiMessages.ConvS(PickRc.HID, false) + " " + MessageTranslator.TransMsg(3227) + "=" + UiMessages.ConvS(hikiKVol, false), true);
			}
			pickInsert.Free();
			pickCheck.Free();
		}

		/// <summary>
		/// Writes the pick row for one HikiTbl row from the single act row its iPOrder, iEda and
		/// iBun point at. Returns false only when MakeOrderPick fails in the FROMPS 'D' path. Other
		/// problems are logged and still return true, so MakeRirekiPick moves on past the row.
		/// </summary>
		public bool PickHikiateGenr(ref TPickRc PickRc, HikiTable HikiData, decimal PLotS)
		{
			bool result;
			PickBusiness pickInsert = new PickBusiness();
			DataRowEditor actData = new DataRowEditor();
			result = true;
			// Rows without iPOrder have no act row to pick from; they are logged and treated as
			// handled.
			if (TextExtensions.isNull(HikiData.iPOrder))
			{
				AppStartup.Err.Log(MessageTranslator.TransMsg(34109), ErrInfo(PickRc));
				return result;
			}
			string sql, fromPS;
			decimal zan, otherVol;
			decimal hikiKVol = HikiData.KeyVolume;
			decimal hikiKVol0 = HikiData.KeyVolumeOriginal;
			PickRc.PickDate = AppGlobals.Today19S;
			PickRc.fromPS = HikiData.fromPS;
			PickRc.iPOrder = HikiData.iPOrder;
			PickRc.iEda = HikiData.iEda;
			PickRc.iBun = HikiData.iBun;
			// FROMPS is re-read from the table, because PickHikiateGenr sets it to 'D' on
			// whole-row picks.
			fromPS = SqlHelper.GetStr("Select FROMPS from " + AppStartup.HikiTbl + " where HID=" + HikiData.HID.ToString());
			string Where = "FROMHR=" + SqlHelper.QuoteValue("H") + " ";
			// FROMPS 'D' with nonzero PLotS: a PickTbl row for this act row already exists. When
			// its HOKAN matches, a zero-quantity row with that MOTO is added under a new POrder;
			// otherwise the mismatch is logged.
			if (PLotS != 0 && fromPS == "D")
			{
				actData.GetSQL("Select CODE,MOTO,HOKAN from " + AppStartup.PickTbl + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(PickRc.fromHR, PickRc.HID, PickRc.iPOrder, PickRc.iEda, PickRc.Code, "") + " and FROMPS=" + SqlHelper.QuoteValue(HikiData.fromPS));
				if (actData.Hokan == HikiData.Hokan)
				{
					if (!MakeOrderPick(ref PickRc))
					{
						AppStartup.Err.Log(MessageTranslator.TransMsg(24918), ErrInfo(PickRc));
						result = false;
						return result;
					}
					PickRc.Moto = actData.Moto;
					PickRc.KVol = 0;
					PickRc.KariVol = 0;
					pickInsert.Insert(PickRc, TDMode.err);
				}
				else
				{
					AppStartup.Err.Log(MessageTranslator.TransMsg(24924), ErrInfo(PickRc));
					return result;
				}
			}
			else
			{
				string zanExpr = "";
				string keyWhere = "";
				// DORIREKIOYA 2 / DORIREKIKO 1 rows with DOSEIBAN 0 read ZAN as JITU0 - TUVOL and
				// key the act row by iBun. Other rows also subtract KARIUVOL and use the HikiTbl
				// row's Portion.
				if (HikiData.DoRirekiOya == 2 && HikiData.DoRirekiKo == 1 && HikiData.DoSeiban == 0)
				{
					zanExpr = "JITU0-TUVOL";
					keyWhere = SqlHelper.MakePOrderEKBStr(PickRc.iPOrder, PickRc.iEda, 0, PickRc.iBun, "");
				}
				else
				{
					zanExpr = "JITU0-TUVOL-KARIUVOL";
					keyWhere = SqlHelper.MakePOrderEKBStr(PickRc.iPOrder, PickRc.iEda, 0, HikiData.Portion, "");
				}
				// FROMPS 'S' or empty reads SActTbl; other values read PActTbl with FROMHR 'H'.
				if (TextExtensions.In(PickRc.fromPS, new string[] { "S", "" }))
				{
					sql = "Select CODE,HOKAN,LOTNAME," + zanExpr + " as ZAN,KARIUVOL,GDATE,PORDER,PEDA,KBAN,BUN from " + AppStartup.SActTbl + " where " + keyWhere;
				}
				else
				{
					if (HikiData.DoRirekiOya == 2 && HikiData.DoRirekiKo == 1 && HikiData.DoSeiban == 0)
					{
						keyWhere = SqlHelper.MakePOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun, "");
					}
					else
					{
						keyWhere = SqlHelper.MakePOrderEBStr(PickRc.iPOrder, PickRc.iEda, HikiData.Portion, "");
					}
					sql = "Select CODE,HOKAN,LOTNAME," + zanExpr + " as ZAN,KARIUVOL,GDATE,HID,PORDER,PEDA,CODE,BUN from " + AppStartup.PActTbl + " where " + keyWhere + " and " + Where;
				}
				if (actData.GetSQL(sql))
				{
					PickRc.Moto = actData.Hokan;
					// The act row's HOKAN becomes MOTO; if it equals HOKAN already, no pick is
					// needed.
					if (PickRc.Moto == PickRc.Hokan)
					{
						return result;
					}
					otherVol = 0;
					// With PLotS -1, the HID's open KVOL - TJITU already at MOTO is deducted,
					// except when GetGku for MOTO returns 2.
					if (PLotS == -1)
					{
						if (SqlHelper.GetGku(PickRc.Moto, true) == 2)
						{
							otherVol = 0;
						}
						else
						{
							otherVol = SqlHelper.GetDcm("Select sum(KVOL-TJITU) from " + AppStartup.HikiTbl + " where HID=" + PickRc.HID.ToString() + " and HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto));
						}
					}
					zan = actData.Balance - otherVol;
					// PLotS -1 takes all of zan and adds the surplus to the act row's KariUVol:
					// zan 10 with Need 6 adds 4 and picks 10. Otherwise KVol is min(zan, Need).
					if (PLotS == -1)
					{
						decimal surplus = zan - UiMessages.Small(zan, PickRc.Need);
						actData.KariUVol = actData.KariUVol + surplus;
						actData.Post(true, false, true);
						PickRc.KVol = zan;
					}
					else
					{
						PickRc.KVol = UiMessages.Small(zan, PickRc.Need);
					}
					PickRc.KariVol = PickRc.KVol;
					PickRc.LotName = actData.LotName;
					PickRc.GDate = actData.GDate;
					if (PickRc.KVol > 0)
					{
						// Except for DORIREKIOYA 2 / DORIREKIKO 1 rows with DOSEIBAN 0,
						// MentKariUVol is applied and the HikiTbl row is divided. A copy holds
						// KVol with PICKVOL equal to it, TJITU 0 and FROMPS suffixed with 'H'.
						if (HikiData.DoRirekiOya != 2 || HikiData.DoRirekiKo != 1 || HikiData.DoSeiban != 0)
						{
							PickRc.iBun = actData.Portion;
							if (slipProcessor == null)
							{
								slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
							}
							slipProcessor.MentKariUVol(PickRc, 1);
							THikiRc newHiki = HikiData.All;
							newHiki.KVol = PickRc.KVol;
							newHiki.KVol0 = SqlHelper.CalcNewKVol0_forHiki(hikiKVol, hikiKVol0, newHiki.KVol);
							newHiki.PickVol = newHiki.KVol;
							newHiki.TJitu = 0;
							if (newHiki.fromPS == "S")
							{
								newHiki.fromPS = "SH";
							}
							else if (newHiki.fromPS == "P")
							{
								newHiki.fromPS = "PH";
							}
							else
							{
								newHiki.fromPS = "H";
							}
							// If KVol uses the whole row, the row is overwritten in place.
							// Otherwise the original loses KVol and its KVOL0 is rescaled (KVOL
							// 10, KVOL0 20, pick 4 gives KVOL 6 and KVOL0 12), and the copy is
							// inserted under a new HID that the pick row then uses.
							if (HikiData.KeyVolume == PickRc.KVol)
							{
								HikiData.Put(newHiki);
								HikiData.Update(false, "", false, true);
								PickRc.HID = newHiki.HID;
							}
							else
							{
								SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set KVOL=KVOL-" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + SqlHelper.SetInputDate(false) + " where HID=" + HikiData.HID.ToString());
								SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set KVOL0=KVOL*" + SqlHelper.ParenthesizeNumber(hikiKVol0 / hikiKVol) + SqlHelper.SetInputDate(false) + " where HID=" + HikiData.HID.ToString());
								newHiki.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
								HikiData.Insert(newHiki, TDMode.New, true, false, false);
								PickRc.HID = newHiki.HID;
								PickRc.Need = newHiki.KVol;
							}
						}
						pickInsert.Insert(PickRc, TDMode.err);
						// Whole-row picks set FROMPS 'D' on the HikiTbl row when its HOKAN differs
						// from MOTO and KVOL still exceeds TJITU; the 'D' branch above reads that
						// value.
						if (PLotS == -1)
						{
							SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set FROMPS=" + SqlHelper.QuoteValue("D") + SqlHelper.SetInputDate(false) + " where HID=" + PickRc.HID.ToString() + " and " + AppStartup.LedgerDb.NotEqOrNull("HOKAN", SqlHelper.QuoteValue(PickRc.Moto)) + " and KVOL>TJITU");
						}
					}
				}
				else
				{
					AppStartup.Err.Log(MessageTranslator.TransMsg(34110) + "\r\n" + MessageTranslator.TransMsg(34111) + "\r\n" + MessageTranslator.TransMsg(34112), ErrInfo(PickRc));
				}
			}
			// DORIREKIOYA 2 / DORIREKIKO 1 rows with DOSEIBAN 0 are not divided: PICKVOL grows by
			// KVol and FROMPS becomes 'SH' or 'PH'. Any other side is reported through Err.Exit.
			if (HikiData.DoRirekiOya == 2 && HikiData.DoRirekiKo == 1 && HikiData.DoSeiban == 0)
			{
				string newFromPS = "H";
				if (PickRc.fromPS == "S")
				{
					newFromPS = "SH";
				}
				else if (PickRc.fromPS == "P")
				{
					newFromPS = "PH";
				}
				else
				{
					AppStartup.Err.Exit("fromPSが想定していない文字です。" + PickRc.fromPS);
				}
				SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=PICKVOL+" + PickRc.KVol.ToString() + ",FROMPS=" + SqlHelper.QuoteValue(newFromPS) + SqlHelper.SetInputDate(false) + " where HID=" + PickRc.HID.ToString());
			}
			pickInsert.Free();
			actData.Free();
			return result;
		}

		/// <summary>
		/// Prints the rows shown in the grid. The chosen rows are first set to PSUMI 'Z' in a
		/// committed transaction while the CSV files are written. After printing, runWithRetry
		/// either sets them to 'P' or, when not confirmed, puts back 'A' for rows that had it and
		/// empty for the rest.
		/// </summary>
		private void TBtnPrintPick_Click(object sender, System.EventArgs e)
		{
			// Printing is refused while BtnPrinted is checked; MentBtnsChecked also disables the
			// button in that state.
			if (BtnPrinted.Checked)
			{
				return;
			}
			string printDir = AppStartup.Network.ExcelPrintDirectory;
			string designDir = AppStartup.Network.ExcelPrintDesignDirectory;
			if (!printDir.EndsWith("\\"))
			{
				printDir += "\\";
			}
			if (!designDir.EndsWith("\\"))
			{
				designDir += "\\";
			}
			Encoding encoding = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
			string controlCsv = printDir + "TxPrintControl.csv";
			FileStream controlStream = null;
			// ExcelPrintAuto modes 1-3 need the pick design file to exist in the design folder.
			if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }) && !ClickInvoker.ExcelFileChk(designDir + AppStartup.Network.ExcelDesignNamePick))
			{
				return;
			}
			if (!MainData.ExistRecord)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(30850), null, null);
				return;
			}
			if (!PrintMaeChk(ActiveDh, "p", false, false))
			{
				Redisplay(0);
				return;
			}
			bool partial = false;
			int selectedCount = ActiveDh.Grid.SelectedList(0, true, null).Count;
			// partial is true when some but not all grid rows are selected: 3 of 10 gives true,
			// and none or all 10 give false.
			partial = selectedCount > 0 && selectedCount < ActiveDh.Grid.Rows.Count;
			DataRowEditor printData = ClickInvoker.DbFilter(MainDh, MessageTranslator.TransMsg(1936), true);
			MainDh.SelectedList(0, false, "");
			if (printData == null)
			{
				return;
			}
			TResultRc[] results;
			if (TextExtensions.In(UiMessages.InputQuery(MessageTranslator.TransMsg(45283), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, MessageTranslator.TransMsg(32897), MessageTranslator.TransMsg(46016), "0", TIQType.RBtn, out results, null), new DialogButton[] { DialogButton.Cancel }))
			{
				return;
			}
			int printMode = 0;
			// The first radio choice gives printMode 1 and the second gives 2; any other index
			// leaves 0. The mode goes into the design names and the control CSV.
			if (results[0].SelectedIndex == 0)
			{
				printMode = 1;
			}
			else if (results[0].SelectedIndex == 1)
			{
				printMode = 2;
			}
			string addWhere = "";
			string keyWhere = "";
			DataRow[] rows;
			bool hasPrinted, hasZeroKariVol;
			string kariVolWhere;
			DataRowEditor pickData, splitData;
			Func<DataRowEditor, bool, bool> runWithRetry;
			string pickFileName, genpFileName;
			bool lockRetried;
			DataRowEditor pickTableA, pickTableB;
			Action commitAction;
			int retryCount;
			DataGridViewColumn sortColumn;
			ListSortDirection sortDirection;
			// When the filter dropped rows or only some are selected, the per-row key conditions
			// are ORed into keyWhere, excluding rows already 'Z'. addWhere restricts the printed
			// data only when the filter dropped rows.
			if (MainDh.Database.RecordCount_Old != printData.RecordCount_Old || partial)
			{
				printData.First();
				do
				{
					string oneKey = UiMessages.Kakko(SqlHelper.MakeHIDPOrderECodeStr(printData.HID, printData.POrder, printData.ProcessBranch, printData.Code, "p"));
					keyWhere = SqlHelper.BetweenOr(keyWhere, oneKey);
				} while (printData.Next());
				keyWhere = keyWhere + " and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z"));
				if (MainDh.Database.RecordCount_Old != printData.RecordCount_Old)
				{
					addWhere = UiMessages.Kakko(keyWhere);
				}
			}
			// Works on a Select() array so rows can be removed from the table inside the loop.
			// Rows already 'Z' are dropped, and so are rows with KARIVOL 0 unless
			// CanPrinKarivol0Pick is on; each case asks for confirmation afterwards.
			rows = printData.Table.Select();
			hasPrinted = false;
			hasZeroKariVol = false;
			for (int i = 0; i < rows.Length; i++)
			{
				if (UiMessages.ConvS(rows[i]["PSUMI"], false) == "Z")
				{
					printData.Table.Rows.Remove(rows[i]);
					hasPrinted = true;
				}
				else if (!SystemSettings.CanPrinKarivol0Pick && UiMessages.ConvD(rows[i]["KARIVOL"]) == 0)
				{
					printData.Table.Rows.Remove(rows[i]);
					hasZeroKariVol = true;
				}
			}
			if (hasPrinted && !UiMessages.MsgDlg(MessageTranslator.TransMsg(41461) + "\r\n" + MessageTranslator.TransMsg(43470), null))
			{
				return;
			}
			if (hasZeroKariVol && !UiMessages.MsgCheck3("PPick", "MsgForPrintPick", "\r\n" + UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(42152), AppStartup.Pipeline.CanPrinKarivol0Pick, true, true) + "\r\n\r\n" + MessageTranslator.TransMsg(93) + "\r\n" + MessageTranslator.TransMsg(39363) + "\r\n\r\n", null, false))
			{
				return;
			}
			if (printData.Table.Rows.Count <= 0)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(30850), null, null);
				return;
			}
			// Unless KARIVOL 0 may print, p.KARIVOL>0 limits both the printed data and the rows
			// set to 'Z'.
			kariVolWhere = "";
			if (!SystemSettings.CanPrinKarivol0Pick)
			{
				kariVolWhere = UiMessages.Kakko("p.KARIVOL>0");
				addWhere = SqlHelper.BetweenAnd(addWhere, kariVolWhere);
			}
			// SplitByCapacity returns null when the data lacks a PCAPA or KARIVOL column, and then
			// no second CSV is written.
			pickData = MakePickData(this, false, addWhere, "PPICK" + printMode.ToString(), "PPICKGENP" + printMode.ToString());
			splitData = SplitByCapacity(pickData);
			// Two empty tables with the grid's schema ('where 1=2' returns no rows) will receive
			// the printed rows: A for rows not 'A', B for rows that were 'A'.
			pickTableA = new DataRowEditor();
			pickTableB = new DataRowEditor();
			pickTableA.tName = MainDh.Database.tName;
			pickTableA.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");
			pickTableB.tName = MainDh.Database.tName;
			pickTableB.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");
			sortColumn = null;
			sortDirection = ListSortDirection.Ascending;
			retryCount = 0;
			lockRetried = false;
			// Undoes the 'Z' mark: rows in pickTableA go back to empty and rows in pickTableB go
			// back to 'A'. SetPrintStatus only touches rows still 'Z'.
			commitAction = () =>
			{
				SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.PickTbl + " where PSUMI=" + SqlHelper.QuoteValue("Z") + " and FROMHR=" + SqlHelper.QuoteValue("H") + ")", true, "", lockRetried);
				SetPrintStatus(pickTableA, "");
				SetPrintStatus(pickTableB, "A");
			};
			// Sets the after-print status in its own transaction and retries while the head lock
			// cannot be taken. cancelPrint true restores the earlier status; false sets 'P', then
			// reloads the grid and reapplies the saved sort. Returns false only when the user
			// gives up after a lock failure.
			runWithRetry = (data, cancelPrint) =>
			{
				string retryMsg = MessageTranslator.TransMsg(42501);
				if (cancelPrint)
				{
					retryMsg = MessageTranslator.TransMsg(42502);
				}
				retryMsg = retryMsg + "\r\n" + MessageTranslator.TransMsg(42513) + "\r\n" + MessageTranslator.TransMsg(42514);
				while (true)
				{
					try
					{
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);
						if (cancelPrint)
						{
							commitAction();
						}
						else
						{
							SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.PickTbl + " where PSUMI=" + SqlHelper.QuoteValue("Z") + " and FROMHR=" + SqlHelper.QuoteValue("H") + ")", true, "", lockRetried);
							SetPrintStatus(data, "P");
						}
					}
					catch (Exception ex)
					{
						// On a lock failure the user is asked on the first retry and again after
						// every LockMaxRetryCount retries, since the count then restarts at 1.
						// Declining, or cancelling the visible counter, rolls back, redisplays and
						// returns false.
						if (!AppGlobals.SuccessLock)
						{
							retryCount++;
							if (AppStartup.Counter.Visible && AppStartup.Counter.Canceled || (retryCount == 1 || retryCount > AppGlobals.LockMaxRetryCount) && !UiMessages.MsgDlg(retryMsg + "\r\n\r\n" + MessageTranslator.TransMsg(42503), null))
							{
								AppStartup.Counter.Stop();
								SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
								Redisplay(0);
								UiMessages.MsgS(AppGlobals.cDoPSumiSet, null, null);
								return false;
							}
							if (retryCount > AppGlobals.LockMaxRetryCount)
							{
								retryCount = 1;
								AppStartup.Counter.Stop();
							}
							((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(32749));
							// The failed attempt's entries (the last two, or the last one) are
							// removed from ErrList so retries do not accumulate them. Then it
							// sleeps LockLocalWaitMSec and retries with lockRetried set.
							if (AppStartup.Err.ErrList.Count > 1)
							{
								AppStartup.Err.ErrList.RemoveRange(AppStartup.Err.ErrList.Count - 2, 2);
							}
							else
							{
								AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
							}
							Thread.Sleep(AppGlobals.LockLocalWaitMSec);
							if (retryCount == 1)
							{
								AppStartup.Counter.Start(MessageTranslator.TransMsg(42504), AppGlobals.LockMaxRetryCount, "", true);
							}
							else if (AppStartup.Counter.Visible)
							{
								AppStartup.Counter.Count();
							}
							lockRetried = true;
							continue;
						}
						// Errors other than a lock failure go to InCatch and end the loop; the
						// lambda then continues to EndTrans and returns true.
						AppStartup.Counter.Stop();
						AppStartup.Err.InCatch(ex, false, false);
					}
					break;
				}
				AppStartup.Counter.Stop();
				if (!cancelPrint)
				{
					MainDh.bSrc.DataSource = null;
					MainDh.GetData();
					if (sortColumn != null)
					{
						MainDh.Grid.Sort(sortColumn, sortDirection);
					}
				}
				SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
				return true;
			};
			// Rows that were 'A' are kept apart so that an unconfirmed print can put them back to
			// 'A' instead of empty.
			foreach (DataRow row in printData.Table.Select())
			{
				if (row.Field<string>("PSUMI") == "A")
				{
					pickTableB.Table.ImportRow(row);
				}
				else
				{
					pickTableA.Table.ImportRow(row);
				}
			}
			pickFileName = SystemSettings.ExcelPrintFileNamePick;
			genpFileName = SystemSettings.ExcelPrintFileNameGenpP;
			try
			{
				// Sets the rows to 'Z' under a HeadTbl lock. A partial print uses keyWhere;
				// otherwise the grid's own FROM/WHERE is correlated on PORDER, PEDA, CODE and HID.
				// Oracle puts the grid's WITH clause inside EXISTS; other databases put it before
				// the UPDATE.
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(42316), true);
				if (partial)
				{
					SqlHelper.LockWithAllHead(" where CODE in (select p.CODE from " + AppStartup.PickTbl + " p " + SqlHelper.PlusWhere(SqlHelper.BetweenAnd(UiMessages.Kakko(keyWhere), kariVolWhere)) + ")", true, "", false);
					SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu("update " + AppStartup.PickTbl + " p set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) + SqlHelper.PlusWhere(SqlHelper.BetweenAnd(UiMessages.Kakko(keyWhere), kariVolWhere))));
				}
				else if (TextExtensions.isNull(ActiveDh.WithActStr))
				{
					SqlHelper.LockWithAllHead(" where CODE in (select pp.CODE from " + AppStartup.PickTbl + " pp  where exists(select p.PORDER,p.PEDA,p.CODE,p.HID " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(kariVolWhere) + "))", true, "", false);
					SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu("update " + AppStartup.PickTbl + " pp set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) + " where exists(select p.PORDER,p.PEDA,p.CODE,p.HID " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(kariVolWhere) + ")"));
				}
				else if (SqlHelper.DBType == TDBType.OracleType)
				{
					SqlHelper.LockWithAllHead(" where CODE in (select pp.CODE from " + AppStartup.PickTbl + " pp  where exists(" + ActiveDh.WithActStr + "select p.PORDER,p.PEDA,p.CODE,p.HID " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(kariVolWhere) + "))", true, "", false);
					SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu("update " + AppStartup.PickTbl + " pp set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) + " where exists(" + ActiveDh.WithActStr + "select p.PORDER,p.PEDA,p.CODE,p.HID " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(kariVolWhere) + ")"));
				}
				else
				{
					SqlHelper.LockWithAllHead(" where CODE in (select pp.CODE from " + AppStartup.PickTbl + " pp  where exists(select p.PORDER,p.PEDA,p.CODE,p.HID " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(kariVolWhere) + "))", true, ActiveDh.WithActStr, false);
					SqlHelper.ExeSQL(ActiveDh.WithActStr + SqlHelper.SQL.Query.ReSetUpdateBetu(" update " + AppStartup.PickTbl + " pp set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) + " where exists(select p.PORDER,p.PEDA,p.CODE,p.HID " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(kariVolWhere) + ")"));
				}
				// The control CSV is written and then held open for reading until a catch or the
				// finally block closes it.
				UiMessages.WritePrintCtrlCSV(controlCsv, printMode, encoding, 2, false, false);
				controlStream = new FileStream(controlCsv, FileMode.Open, FileAccess.Read, FileShare.Read);
				// The grid sort is saved so runWithRetry can reapply it after reloading.
				if (MainDh.Grid.SortedColumn != null)
				{
					sortColumn = MainDh.Grid.SortedColumn;
					switch (MainDh.Grid.SortOrder)
					{
						case SortOrder.Ascending:
							sortDirection = ListSortDirection.Ascending;
							break;
						case SortOrder.Descending:
							sortDirection = ListSortDirection.Descending;
							break;
					}
				}
				// Pick data goes to ExcelPrintFileNamePick and the split data to
				// ExcelPrintFileNameGenpP. The commit below makes the 'Z' marks permanent before
				// the printing step starts.
				pickData.WriteCSV(printDir + pickFileName, null, false, true, encoding, false, false, false, MainDh.UserSQLList, false, false, true);
				if (splitData != null)
				{
					splitData.WriteCSV(printDir + genpFileName, null, false, true, encoding, false, false, false, MainDh.UserSQLList, false, false, true);
				}
				SqlHelper.EndTrans(MessageTranslator.TransMsg(42316));
			}
			catch (IOException)
			{
				((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(42316));
				// An IOException rolls back the 'Z' marks and shows PrintControlLockedMsg with the
				// print folder.
				UiMessages.MsgS(printDir + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780), null, null);
				Redisplay(0);
				if (controlStream != null)
				{
					controlStream.Close();
				}
				return;
			}
			catch (Exception ex)
			{
				if (controlStream != null)
				{
					controlStream.Close();
				}
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(42316), ex);
				Redisplay(0);
				return;
			}
			try
			{
				// In ExcelPrintAuto modes 1-3, Excel opens the design (modes 2 and 3 pass true),
				// and the user's answer picks between 'P' and restoring. In other modes the status
				// is restored at once and message 30856 is shown.
				if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }))
				{
					ClickInvoker.OpenExcel(designDir + AppStartup.Network.ExcelDesignNamePick, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 2, 3 }));
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857), null))
					{
						if (runWithRetry(printData, false))
						{
							UiMessages.MsgEnd(AppGlobals.EndMsg, null, null);
						}
					}
					else if (runWithRetry(printData, true))
					{
						UiMessages.MsgEnd(AppGlobals.EndMsg, null, null);
					}
				}
				else if (runWithRetry(printData, true))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(30856), null, null);
				}
			}
			catch (Exception ex)
			{
				// Rows left at 'Z' after a failure here can be reset through the PrintStatusClear
				// menu entry.
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
				Redisplay(0);
				UiMessages.MsgS(AppGlobals.cDoPSumiSet, null, null);
			}
			finally
			{
				Redisplay(0);
				if (controlStream != null)
				{
					controlStream.Close();
				}
			}
		}

		/// <summary>
		/// Builds the print query from the form's current SQL; any form other than Instance returns
		/// null. DoSum groups by CODE and MOTO with summed NEED, KVOL and KARIVOL. Otherwise the
		/// grid's select list is extended with the s2 columns and the two design names as constant
		/// columns, in the grid's own order.
		/// </summary>
		public DataRowEditor MakePickData(DataEntryForm Frm, bool DoSum, string addWhere = "", string Desname = "", string DesnameGenp = "")
		{
			string selectStr = "";
			string fromStr = "";
			string whereStr = "";
			ClickInvoker.GetSQLStr(Frm, out selectStr, out fromStr, out whereStr);
			fromStr = SqlHelper.SQL.GetFromStr(fromStr, false);
			whereStr = SqlHelper.SQL.GetWhereStr(whereStr, false);
			DataRowEditor data = new DataRowEditor();
			string select, from;
			string where = "";
			string groupBy = "";
			string orderBy = "";
			string withStr = "";
			if (TextExtensions.In(Frm, new Form[] { PickForm.Instance }))
			{
				if (DoSum)
				{
					select = "Select p.CODE,h.NAME,p.MOTO,v.BNAME as MOTONAME,SUM(p.NEED) as NEED,SUM(p.KVOL) as KVOL,SUM(p.KARIVOL) as KARIVOL";
					groupBy = "group by p.CODE,h.NAME,p.MOTO,v.BNAME";
					orderBy = "order by p.CODE,p.MOTO";
				}
				else
				{
					select = Frm.ActiveDh.SelectOrgStr + ",s2.BUSHO,s2.HITO,s2.TEL,s2.FAX,s2.ZIP,s2.ADR1,s2.ADR2,s2.MAIL," + SqlHelper.MojiIns_Cast(Desname) + " as DESNAMETEMP," + SqlHelper.MojiIns_Cast(DesnameGenp) + " as DESNAMEGENPTEMP ";
					orderBy = Frm.ActiveDh.OrderByActStr;
				}
				from = "from " + fromStr;
				where = SqlHelper.PlusWhere(SqlHelper.BetweenAnd(whereStr, addWhere));
				where = ActiveDh.MakeWhereStrKouseiHyouji(where, out withStr, false);
			}
			else
			{
				return null;
			}
			// MakeWhereStrKouseiHyouji may return a WITH prefix, which is put in front of the
			// select. tName ties the result to PickTbl.
			data.GetSQL(UiMessages.BetweenAddStr(" \r\n ", withStr + select, from, where, groupBy) + "\r\n" + orderBy);
			data.tName = AppStartup.PickTbl;
			return data;
		}

		/// <summary>
		/// Splits each row into PCAPA-sized parts for the second print file; rows with PCAPA 0 are
		/// dropped. For example, KARIVOL 25 with PCAPA 10 gives DIVIDE_COUNT ceil(2.5) = 3 and rows
		/// with INNER_VOL 10, 10 and 5, SEQ_NUM 1 to 3. KARIVOL 20 gives two rows of 10, and
		/// KARIVOL at or below PCAPA gives one row.
		/// </summary>
		private DataRowEditor SplitByCapacity(DataRowEditor source)
		{
			if (!source.Table.Columns.Contains("PCAPA") || !source.Table.Columns.Contains("KARIVOL"))
			{
				return null;
			}
			DataRowEditor result = new DataRowEditor();
			DataColumn innerVolColumn, seqNumColumn, divideCountColumn;
			// Columns are copied by name and type only, and the three computed columns are
			// appended after them, so a source row's ItemArray fills the leading columns.
			foreach (DataColumn column in source.Table.Columns)
			{
				DataColumn copy = new DataColumn();
				copy.ColumnName = column.ColumnName;
				copy.DataType = column.DataType;
				result.Table.Columns.Add(copy);
			}
			innerVolColumn = new DataColumn();
			innerVolColumn.ColumnName = "INNER_VOL";
			innerVolColumn.DataType = typeof(decimal);
			result.Table.Columns.Add(innerVolColumn);
			seqNumColumn = new DataColumn();
			seqNumColumn.ColumnName = "SEQ_NUM";
			seqNumColumn.DataType = typeof(int);
			result.Table.Columns.Add(seqNumColumn);
			divideCountColumn = new DataColumn();
			divideCountColumn.ColumnName = "DIVIDE_COUNT";
			divideCountColumn.DataType = typeof(int);
			result.Table.Columns.Add(divideCountColumn);
			for (int i = 0; i < source.Table.Rows.Count; i++)
			{
				if (UiMessages.ConvD(source.Table.Rows[i]["PCAPA"]) != 0)
				{
					DataRow row = result.Table.NewRow();
					row.ItemArray = source.Table.Rows[i].ItemArray;
					row["INNER_VOL"] = row["KARIVOL"];
					row["DIVIDE_COUNT"] = Math.Ceiling(UiMessages.ConvD(row["KARIVOL"]) / UiMessages.ConvD(row["PCAPA"]));
					if (UiMessages.ConvD(row["INNER_VOL"]) <= UiMessages.ConvD(row["PCAPA"]))
					{
						row["SEQ_NUM"] = 1;
						result.Table.Rows.Add(row);
					}
					else
					{
						int seq = 1;
						do
						{
							DataRow part = result.Table.NewRow();
							part.ItemArray = row.ItemArray;
							part["INNER_VOL"] = UiMessages.ConvD(part["PCAPA"]);
							part["SEQ_NUM"] = seq++;
							result.Table.Rows.Add(part);
							// The carried row keeps the remainder. The loop runs while more than
							// one PCAPA remains, so a remainder exactly equal to PCAPA becomes the
							// last part.
							row["INNER_VOL"] = UiMessages.ConvD(row["INNER_VOL"]) - UiMessages.ConvD(row["PCAPA"]);
						} while (UiMessages.ConvD(row["INNER_VOL"]) > UiMessages.ConvD(row["PCAPA"]));
						row["SEQ_NUM"] = seq;
						result.Table.Rows.Add(row);
					}
				}
			}
			result.tName = source.tName;
			return result;
		}

		/// <summary>
		/// The main key runs SBtnPickSakusei when the date panel is open, else TBtnMake; the sub
		/// key prints. Keys that KeyEffectOnGrid claims for the grid or the focused MOTO/HOKAN
		/// combo are left alone.
		/// </summary>
		private void PPick_KeyDown(object sender, KeyEventArgs e)
		{
			if (KeyCancel || UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode, DbMoto.EditDbCmb0.Focused || DbHokan.EditDbCmb0.Focused))
			{
				return;
			}
			if (e.KeyCode == SystemSettings.KeyMainBtn)
			{
				if (DblPanelPickSakusei.Visible)
				{
					ClickInvoker.ClickV(SBtnPickSakusei, ref e);
					return;
				}
				ClickInvoker.ClickV(TBtnMake, ref e);
				return;
			}
			if (e.KeyCode == SystemSettings.KeySubBtn)
			{
				ClickInvoker.ClickV(TBtnPrintPick, ref e);
			}
		}

		/// <summary>
		/// Builds the grid filter from the toggle buttons. BtnBunnou alone keeps 0 &lt; PACTVOL
		/// &lt; KVOL and BtnMiChakushu alone keeps PACTVOL = 0; both or neither add nothing.
		/// BtnPrinted shows PSUMI other than null, 'Z' and 'A', while the other view shows null,
		/// 'Z' and 'A'. Every view requires KVOL &gt; PACTVOL, and the result is ANDed with the
		/// base filter.
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			string filter = "";
			if (BtnBunnou.Checked && !BtnMiChakushu.Checked)
			{
				filter = SqlHelper.BetweenAnd(filter, "(p.KVOL>p.PACTVOL and p.PACTVOL>0 ) ");
			}
			else if (!BtnBunnou.Checked && BtnMiChakushu.Checked)
			{
				filter = SqlHelper.BetweenAnd(filter, " (p.PACTVOL=0)");
			}
			if (BtnPrinted.Checked)
			{
				filter = SqlHelper.BetweenAnd(filter, SqlHelper.SQL.IsNotNull("p.PSUMI", false) + " and p.PSUMI<>" + SqlHelper.QuoteValue("Z") + " and p.PSUMI<>" + SqlHelper.QuoteValue("A"));
			}
			else
			{
				filter = SqlHelper.BetweenAnd(filter, UiMessages.Kakko(SqlHelper.SQL.IsNull("p.PSUMI", false) + " or p.PSUMI=" + SqlHelper.QuoteValue("Z") + " or p.PSUMI=" + SqlHelper.QuoteValue("A")));
			}
			if (BtnZero.Checked)
			{
				filter = SqlHelper.BetweenAnd(UiMessages.Kakko(filter), "p.KARIVOL>0");
			}
			filter = SqlHelper.BetweenAnd(UiMessages.Kakko(filter), "(p.KVOL>p.PACTVOL)");
			return SqlHelper.BetweenAnd(UiMessages.Kakko(filter), base.MakeFilter(Dh));
		}

		/// <summary>
		/// Each checked design button adds an OR alternative. BtnDesKansei needs OYAK 0; BtnDesKout
		/// needs OYAK from 1 to 254 and SectTbl DESNAME starting WORK; BtnDesGai and BtnDesHatu
		/// match GAIC and SLIP; all four exclude DOFUKUSUU 5, which BtnDesShikyu alone selects.
		/// Kout, Gai and Hatu set FromWorkStr to the same joins on ItemTbl (CODE, MOTO = HOKAN) and
		/// SectTbl (VENDOR).
		/// </summary>
		public override string DesNameFilter(DataHouseControl Dh, string whereStr)
		{
			string filter = "";
			if (Dh.BtnDesKansei.Checked)
			{
				string kansei = "";
				kansei = "(h.OYAK=0) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
				if (kansei != "")
				{
					filter = "(" + kansei + ")";
				}
			}
			if (Dh.BtnDesKout.Checked)
			{
				Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on p.CODE= i3.CODE and p.MOTO = i3.HOKAN left join " + AppStartup.SectTbl + " s on i3.VENDOR = s.BUMO ";
				string kout = "";
				kout = "(h.OYAK>0) and (h.OYAK<255) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
				kout = SqlHelper.BetweenAnd(kout, "(s.DESNAME like " + SqlHelper.QuoteValue("WORK%") + ")");
				if (kout != "")
				{
					kout = "(" + kout + ")";
					filter = SqlHelper.BetweenOr(filter, kout);
				}
			}
			if (Dh.BtnDesGai.Checked)
			{
				Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on p.CODE= i3.CODE and p.MOTO = i3.HOKAN left join " + AppStartup.SectTbl + " s on i3.VENDOR = s.BUMO ";
				string gai = "";
				gai = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
				gai = SqlHelper.BetweenAnd(gai, "(s.DESNAME like " + SqlHelper.QuoteValue("GAIC%") + ")");
				if (gai != "")
				{
					gai = "(" + gai + ")";
					filter = SqlHelper.BetweenOr(filter, gai);
				}
			}
			if (Dh.BtnDesHatu.Checked)
			{
				Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on p.CODE= i3.CODE and p.MOTO = i3.HOKAN left join " + AppStartup.SectTbl + " s on i3.VENDOR = s.BUMO ";
				string hatu = "";
				hatu = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
				hatu = SqlHelper.BetweenAnd(hatu, "(s.DESNAME like " + SqlHelper.QuoteValue("SLIP%") + ")");
				if (hatu != "")
				{
					hatu = "(" + hatu + ")";
					filter = SqlHelper.BetweenOr(filter, hatu);
				}
			}
			if (Dh.BtnDesShikyu.Checked)
			{
				string shikyu = "";
				shikyu = "(h.DOFUKUSUU=5)";
				if (shikyu != "")
				{
					shikyu = "(" + shikyu + ")";
					filter = SqlHelper.BetweenOr(filter, shikyu);
				}
			}
			if (filter != "")
			{
				filter = "(" + filter + ")";
			}
			return SqlHelper.BetweenAnd(whereStr, filter);
		}

		/// <summary>
		/// Sends every filter button through MentBtnsChecked, clears the BarDesName buttons, and
		/// reloads.
		/// </summary>
		private void FilterBtn_Click(object sender, System.EventArgs e)
		{
			MacroButton button = null;
			bool isChecked = false;
			bool onClick = false;
			if (sender is MacroButton)
			{
				button = (MacroButton)sender;
				isChecked = button.Checked;
				onClick = true;
			}
			MentBtnsChecked(button, isChecked, onClick, null);
			ClickInvoker.OffAllBtns(ActiveDh.BarDesName);
			Redisplay(0);
		}

		/// <summary>
		/// For each visible row, PICKLOTS is looked up from ItemTbl: through the HeadTbl MAINBUMO
		/// when HID is 0, else through the HikiTbl row's BUMO. LOTNAME, IPORDER, IEDA and IBUN get
		/// editable or read-only colours by the DORIREKIKO 2 / fbs_SeibanSet rule, with separate
		/// colours for frozen columns.
		/// </summary>
		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
		{
			int pickLots = 0;
			base.On_CalcFields(g, StartRow, LastRow, Db);
			if (g == MainDh.Grid)
			{
				for (int roop = StartRow; roop < LastRow; roop++)
				{
					int dtRow = g.GetDtRowIndex(roop);
					DataRowState state = Db.Table.Rows[dtRow].RowState;
					if (g.GetGridInt("HID", roop) == 0)
					{
						pickLots = SqlHelper.GetInt("select PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + SqlHelper.QuoteValue(g.GetGridStr("CODE", roop, true)) + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO");
					}
					else
					{
						pickLots = SqlHelper.GetInt("select PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h where h.HID=" + g.GetGridStr("HID", roop, true) + " and h.CODE=i.CODE and h.BUMO=i.BUMO");
					}
					g.SetGrid("PICKLOTS", roop, pickLots);
					if (Db.FieldExist("DORIREKIKO") && TextExtensions.In(Db.GetInt("DORIREKIKO", dtRow), new int[] { 2 }) && Db.FieldExist("DOSEIBAN") && TextExtensions.NotIn(Db.GetInt("DOSEIBAN", dtRow), AppGlobals.fbs_SeibanSet))
					{
						if (g.Columns["LOTNAME"].Frozen)
						{
							g["LOTNAME", roop].Style.BackColor = AppGlobals.FixReadWriteColor;
						}
						else
						{
							g["LOTNAME", roop].Style.BackColor = AppGlobals.NoFixReadWriteColor;
						}
						g["LOTNAME", roop].ReadOnly = false;
						if (g.Columns["IPORDER"].Frozen)
						{
							g["IPORDER", roop].Style.BackColor = AppGlobals.FixReadWriteColor;
						}
						else
						{
							g["IPORDER", roop].Style.BackColor = AppGlobals.NoFixReadWriteColor;
						}
						g["IPORDER", roop].ReadOnly = false;
						if (g.Columns["IEDA"].Frozen)
						{
							g["IEDA", roop].Style.BackColor = AppGlobals.FixReadWriteColor;
						}
						else
						{
							g["IEDA", roop].Style.BackColor = AppGlobals.NoFixReadWriteColor;
						}
						g["IEDA", roop].ReadOnly = false;
						if (g.Columns["IBUN"].Frozen)
						{
							g["IBUN", roop].Style.BackColor = AppGlobals.FixReadWriteColor;
						}
						else
						{
							g["IBUN", roop].Style.BackColor = AppGlobals.NoFixReadWriteColor;
						}
						g["IBUN", roop].ReadOnly = false;
					}
					else
					{
						if (g.Columns["LOTNAME"].Frozen)
						{
							g["LOTNAME", roop].Style.BackColor = AppGlobals.FixReadOnlyColor;
						}
						else
						{
							g["LOTNAME", roop].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
						}
						g["LOTNAME", roop].ReadOnly = true;
						if (g.Columns["IPORDER"].Frozen)
						{
							g["IPORDER", roop].Style.BackColor = AppGlobals.FixReadOnlyColor;
						}
						else
						{
							g["IPORDER", roop].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
						}
						g["IPORDER", roop].ReadOnly = true;
						if (g.Columns["IEDA"].Frozen)
						{
							g["IEDA", roop].Style.BackColor = AppGlobals.FixReadOnlyColor;
						}
						else
						{
							g["IEDA", roop].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
						}
						g["IEDA", roop].ReadOnly = true;
						if (g.Columns["IBUN"].Frozen)
						{
							g["IBUN", roop].Style.BackColor = AppGlobals.FixReadOnlyColor;
						}
						else
						{
							g["IBUN", roop].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
						}
						g["IBUN", roop].ReadOnly = true;
					}

					// Writing PICKLOTS can turn an Unchanged row into Modified; AcceptChanges
					// reverts that so the computed value does not count as an edit.
					if (state == DataRowState.Unchanged && Db.Table.Rows[dtRow].RowState == DataRowState.Modified)
					{
						Db.Table.Rows[dtRow].AcceptChanges();
					}
				}
			}
		}

		/// <summary>
		/// Keeps the pick filter buttons consistent after the base handling. BtnAll or a LinkSQL
		/// call clears all four, and unchecking BtnPrinted clears BtnBunnou and BtnMiChakushu.
		/// Printing is enabled only while BtnPrinted is off; BtnSaihakkou, BtnBunnou and
		/// BtnMiChakushu only while it is on.
		/// </summary>
		public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
		{
			DataHouseControl MyDehChukan;
			if (TextExtensions.isNull(MyDh))
			{
				MyDehChukan = this.ActiveDh;
			}
			else
			{
				MyDehChukan = MyDh;
			}
			base.MentBtnsChecked(obj, SelectChecked, OnClick, MyDehChukan);

			MacroButton ocTemp = null;

			if (obj is MacroButton)
			{
				ocTemp = (MacroButton)obj;
			}

			bool isLinkSQL = false;
			if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
			{
				isLinkSQL = true;
			}

			if ((object)ocTemp == (object)MyDehChukan.BtnAll || isLinkSQL)
			{
				BtnMiChakushu.Checked = false;
				BtnBunnou.Checked = false;
				BtnPrinted.Checked = false;
				BtnZero.Checked = false;
			}
			else if ((object)ocTemp == (object)BtnPrinted && !BtnPrinted.Checked)
			{
				BtnBunnou.Checked = false;
				BtnMiChakushu.Checked = false;
			}

			TBtnPrintPick.Enabled = !BtnPrinted.Checked;
			BtnSaihakkou.Enabled = BtnPrinted.Checked;
			BtnBunnou.Enabled = BtnPrinted.Checked;
			BtnMiChakushu.Enabled = BtnPrinted.Checked;
		}

		/// <summary>
		/// Sets PSUMI per row by FROMHR, HID, PORDER, PEDA and CODE, but only where it is still
		/// 'Z', so rows whose status has already moved on are not overwritten. Null or empty data
		/// does nothing.
		/// </summary>
		private void SetPrintStatus(DataRowEditor data, string psumi)
		{
			if (TextExtensions.isNotNull(data) && data.RecordCount > 0)
			{
				data.First();
				do
				{
					string where = " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(data.fromHR, data.HID, data.POrder, data.ProcessBranch, data.Code, "");
					SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set PSUMI=" + SqlHelper.QuoteValue(psumi) + SqlHelper.SetInputDate(false) + where + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
				} while (data.Next());
			}
		}

		/// <summary>
		/// After confirmation, every 'Z' row with FROMHR 'H' goes back to empty under a lock on
		/// their CODEs. The grid reloads and the end message shows even if the update rolled back;
		/// only the confirmation cancel returns early.
		/// </summary>
		private void PrintStatusClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41462) + "\r\n" + MessageTranslator.TransMsg(41463) + "\r\n" + MessageTranslator.TransMsg(41464), null))
				{
					return;
				}
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(42317), true);
				SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AppStartup.PickTbl + " Where PSUMI=" + SqlHelper.QuoteValue("Z") + " and FROMHR=" + SqlHelper.QuoteValue("H") + ")", true);
				SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set PSUMI=" + SqlHelper.QuoteValue("") + SqlHelper.SetInputDate(false) + " where PSUMI=" + SqlHelper.QuoteValue("Z") + " and FROMHR=" + SqlHelper.QuoteValue("H"));
				SqlHelper.EndTrans(MessageTranslator.TransMsg(42317));
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(42317), ex);
			}
			ActiveDh.GetData();
			UiMessages.MsgEnd(AppGlobals.EndMsg, null, null);
		}

		/// <summary>
		/// Sets PSUMI 'A' on the chosen rows, or on every row when the selection list is empty;
		/// null means cancel. The three filter buttons are then cleared and the grid reloaded.
		/// MakeFilter shows 'A' rows in the normal view, and printing routes them to pickTableB.
		/// </summary>
		private void BtnSaihakkou_Click(object sender, System.EventArgs e)
		{
			if (MainData.RecordCount_Old <= 0)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(698), null, null);
				return;
			}
			try
			{
				List<int> selected = ClickInvoker.MsgDlgDh(MainDh, MessageTranslator.TransMsg(30859), true, false);
				if (selected == null)
				{
					return;
				}
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(30858), true);
				SqlHelper.LockWithCodesFromDt(ClickInvoker.DbFilter(MainDh, "", true));
				MainData.First();
				do
				{
					if (selected == null || selected.Count == 0 || selected.Contains(MainData.CurrentIndex))
					{
						string where = "where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(MainData.fromHR, MainData.HID, MainData.POrder, MainData.ProcessBranch, MainData.Code, "");
						SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set PSUMI=" + SqlHelper.QuoteValue("A") + " " + SqlHelper.SetInputDate(false) + where);
					}
				} while (MainData.Next());
				SqlHelper.EndTrans(MessageTranslator.TransMsg(30858));
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(30858), ex);
			}
			BtnBunnou.Checked = false;
			BtnMiChakushu.Checked = false;
			BtnPrinted.Checked = false;
			FilterBtn_Click(sender, e);
			DModeSentakuBtn_Click(sender, e);
			UiMessages.MsgEnd(AppGlobals.EndMsg, null, null);
		}

		/// <summary>
		/// Disposes the designer components before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Wires TBtnMake, TBtnPrintPick, SBtnPickSakusei, the four filter buttons
		/// and BtnSaihakkou, plus the form's KeyDown handler; the date panel starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PickForm));
			this.TBarMake = new StatefulToolStrip();
			this.TBtnMake = new MacroButton();
			this.TBtnPrintPick = new MacroButton();
			this.TBarMode = new StatefulToolStrip();
			this.TBtnNew = new MacroButton();
			this.TBtnModi = new MacroButton();
			this.TBtnDel = new MacroButton();
			this.DblPanelPickSakusei = new TransactionPanel();
			this.label12 = new Label();
			this.EtPickSakuseiDate = new TextBoxWithLabel();
			this.SBtnPickSakusei = new MacroButton2();
			this.BarSonota = new SingleButtonToolBar();
			this.BtnPrinted = new MacroButton();
			this.BtnBunnou = new MacroButton();
			this.BtnMiChakushu = new MacroButton();
			this.BtnSaihakkou = new MacroButton();
			this.BarYoteiSuuZero = new StatefulToolStrip();
			this.BtnZero = new MacroButton();
			((ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.TBarMake.SuspendLayout();
			this.DblPanelPickSakusei.SuspendLayout();
			this.BarSonota.SuspendLayout();
			this.BarYoteiSuuZero.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlJyoku
			// 
			this.DockPanelCondition.Location = new Point(902, 58);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarYoteiSuuZero);
			this.PnlHeader.Controls.Add(this.BarSonota);
			this.PnlHeader.Controls.Add(this.TBarMode);
			this.PnlHeader.Controls.Add(this.TBarMake);
			this.PnlHeader.Size = new Size(997, 38);
			this.PnlHeader.Controls.SetChildIndex(this.TBarMake, 0);
			this.PnlHeader.Controls.SetChildIndex(this.TBarMode, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarSonota, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarYoteiSuuZero, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// DPnlIkkatu
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// TBarMake
			// 
			this.TBarMake._AllUpOnClosing = true;
			this.TBarMake.AllowItemReorder = true;
			this.TBarMake.Dock = DockStyle.None;
			this.TBarMake.Items.AddRange(new ToolStripItem[] {
			this.TBtnMake,
			this.TBtnPrintPick});
			this.TBarMake.Location = new Point(642, 2);
			this.TBarMake.Name = "TBarMake";
			this.TBarMake.Size = new Size(120, 25);
			this.TBarMake.TabIndex = 22;
			// 
			// TBtnMake
			// 
			this.TBtnMake.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.TBtnMake.ForeColor = Color.Maroon;
			this.TBtnMake.Image = ((Image)(resources.GetObject("TBtnMake.Image")));
			this.TBtnMake.ImageTransparentColor = Color.Magenta;
			this.TBtnMake.Name = "TBtnMake";
			this.TBtnMake.Size = new Size(72, 22);
			this.TBtnMake.Text = MessageTranslator.TransMsg(30852);
			this.TBtnMake.Click += new System.EventHandler(this.TBtnMakeClick);
			// 
			// TBtnPrintPick
			// 
			this.TBtnPrintPick.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.TBtnPrintPick.ForeColor = Color.Maroon;
			this.TBtnPrintPick.Image = ((Image)(resources.GetObject("TBtnPrintPick.Image")));
			this.TBtnPrintPick.ImageTransparentColor = Color.Magenta;
			this.TBtnPrintPick.Name = "TBtnPrintPick";
			this.TBtnPrintPick.Size = new Size(36, 22);
			this.TBtnPrintPick.Text = MessageTranslator.TransMsg(1936);
			this.TBtnPrintPick.Click += new System.EventHandler(this.TBtnPrintPick_Click);
			// 
			// TBarMode
			// 
			this.TBarMode._AllUpOnClosing = false;
			this.TBarMode.AllowDrop = true;
			this.TBarMode.Dock = DockStyle.None;
			this.TBarMode.Location = new Point(673, 2);
			this.TBarMode.Name = "TBarMode";
			this.TBarMode.Size = new Size(111, 25);
			this.TBarMode.TabIndex = 10001;
			// 
			// TBtnNew
			// 
			this.TBtnNew.AccessibleName = "KoshiMode";
			this.TBtnNew.CheckOnClick = true;
			this.TBtnNew.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.TBtnNew.ForeColor = Color.MediumBlue;
			this.TBtnNew.Image = ((Image)(resources.GetObject("TBtnNew.Image")));
			this.TBtnNew.ImageTransparentColor = Color.Magenta;
			this.TBtnNew.Name = "TBtnNew";
			this.TBtnNew.Size = new Size(36, 22);
			this.TBtnNew.Tag = "0";
			this.TBtnNew.Text = MessageTranslator.TransMsg(3771);
			// 
			// TBtnModi
			// 
			this.TBtnModi.AccessibleName = "KoshiMode";
			this.TBtnModi.CheckOnClick = true;
			this.TBtnModi.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.TBtnModi.ForeColor = Color.MediumBlue;
			this.TBtnModi.Image = ((Image)(resources.GetObject("TBtnModi.Image")));
			this.TBtnModi.ImageTransparentColor = Color.Magenta;
			this.TBtnModi.Name = "TBtnModi";
			this.TBtnModi.Size = new Size(36, 22);
			this.TBtnModi.Tag = "0";
			this.TBtnModi.Text = MessageTranslator.TransMsg(3773);
			// 
			// TBtnDel
			// 
			this.TBtnDel.AccessibleName = "KoshiMode";
			this.TBtnDel.CheckOnClick = true;
			this.TBtnDel.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.TBtnDel.ForeColor = Color.MediumBlue;
			this.TBtnDel.Image = ((Image)(resources.GetObject("TBtnDel.Image")));
			this.TBtnDel.ImageTransparentColor = Color.Magenta;
			this.TBtnDel.Name = "TBtnDel";
			this.TBtnDel.Size = new Size(36, 22);
			this.TBtnDel.Tag = "0";
			this.TBtnDel.Text = MessageTranslator.TransMsg(3772);
			// 
			// DblPanelPickSakusei
			// 
			this.DblPanelPickSakusei._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.DblPanelPickSakusei._BtnDoText = MessageTranslator.TransMsg(3852);
			this.DblPanelPickSakusei._CanClose = true;
			this.DblPanelPickSakusei._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			this.DblPanelPickSakusei._HeaderText = MessageTranslator.TransMsg(13851);
			this.DblPanelPickSakusei.BorderStyle = BorderStyle.FixedSingle;
			this.DblPanelPickSakusei.Controls.Add(this.label12);
			this.DblPanelPickSakusei.Controls.Add(this.EtPickSakuseiDate);
			this.DblPanelPickSakusei.Controls.Add(this.SBtnPickSakusei);
			this.DblPanelPickSakusei.Location = new Point(343, 109);
			this.DblPanelPickSakusei.MinimumSize = new Size(100, 28);
			this.DblPanelPickSakusei.Name = "DblPanelPickSakusei";
			this.DblPanelPickSakusei.OriginalHeight = 0;
			this.DblPanelPickSakusei.Padding = new Padding(2, 4, 2, 2);
			this.DblPanelPickSakusei.Size = new Size(294, 122);
			this.DblPanelPickSakusei.TabIndex = 97;
			this.DblPanelPickSakusei.TabStop = true;
			this.DblPanelPickSakusei.Visible = false;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new Point(16, 43);
			this.label12.Name = "label12";
			this.label12.Size = new Size(253, 12);
			this.label12.TabIndex = 4;
			this.label12.Text = MessageTranslator.TransMsg(17009);
			// 
			// EtPickSakuseiDate
			// 
			this.EtPickSakuseiDate.EditorWidth = 143;
			this.EtPickSakuseiDate._Caption = "";
			this.EtPickSakuseiDate._FieldType = AppGlobals.TFieldType.ftDate;
			this.EtPickSakuseiDate._ImeMode = ImeMode.NoControl;
			this.EtPickSakuseiDate._LblPos = AppGlobals.EditLabelPos.Upper;
			this.EtPickSakuseiDate.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.EtPickSakuseiDate.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.EtPickSakuseiDate._PropertyName = "";
			this.EtPickSakuseiDate._RowCount = 0;
			this.EtPickSakuseiDate._StrVal = "";
			this.EtPickSakuseiDate._UseSSBinding = false;
			this.EtPickSakuseiDate.ImeMode = ImeMode.NoControl;
			this.EtPickSakuseiDate.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EtPickSakuseiDate.LabelForeColor = SystemColors.ControlText;
			this.EtPickSakuseiDate.Location = new Point(19, 74);
			this.EtPickSakuseiDate.Name = "EtPickSakuseiDate";
			this.EtPickSakuseiDate.ScrollBars = ScrollBars.None;
			this.EtPickSakuseiDate.Size = new Size(143, 19);
			this.EtPickSakuseiDate.TabIndex = 5;
			this.EtPickSakuseiDate.TextAlign = HorizontalAlignment.Left;
			this.EtPickSakuseiDate.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EtPickSakuseiDate.TxBxForeColor = SystemColors.WindowText;
			// 
			// SBtnPickSakusei
			// 
			this.SBtnPickSakusei.Location = new Point(216, 74);
			this.SBtnPickSakusei.Name = "SBtnPickSakusei";
			this.SBtnPickSakusei.Size = new Size(53, 20);
			this.SBtnPickSakusei.TabIndex = 1;
			this.SBtnPickSakusei.Text = MessageTranslator.TransMsg(4127);
			this.SBtnPickSakusei.UseVisualStyleBackColor = true;
			this.SBtnPickSakusei.Click += new System.EventHandler(this.SBtnPickSakuseiClick);
			// 
			// BarSonota
			// 
			this.BarSonota._AllUpOnClosing = false;
			this.BarSonota._Hint = "";
			this.BarSonota.Dock = DockStyle.None;
			this.BarSonota.Items.AddRange(new ToolStripItem[] {
			this.BtnPrinted,
			this.BtnBunnou,
			this.BtnMiChakushu,
			this.BtnSaihakkou});
			this.BarSonota.Location = new Point(486, 13);
			this.BarSonota.Name = "BarSonota";
			this.BarSonota.Size = new Size(35, 25);
			this.BarSonota.TabIndex = 23;
			this.BarSonota.Text = "tBar1";
			// 
			// BtnPrinted
			// 
			this.BtnPrinted.AccessibleName = "pm";
			this.BtnPrinted.CheckOnClick = true;
			this.BtnPrinted.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnPrinted.ForeColor = Color.MediumBlue;
			this.BtnPrinted.ImageTransparentColor = Color.Magenta;
			this.BtnPrinted.Name = "BtnPrinted";
			this.BtnPrinted.Size = new Size(48, 22);
			this.BtnPrinted.Text = MessageTranslator.TransMsg(30866);
			this.BtnPrinted.ToolTipText = MessageTranslator.TransMsg(30867);
			this.BtnPrinted.Visible = false;
			this.BtnPrinted.Click += new System.EventHandler(this.FilterBtn_Click);
			// 
			// BtnBunnou
			// 
			this.BtnBunnou.AccessibleName = "bm";
			this.BtnBunnou.CheckOnClick = true;
			this.BtnBunnou.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnBunnou.Enabled = false;
			this.BtnBunnou.ForeColor = Color.MediumBlue;
			this.BtnBunnou.Image = ((Image)(resources.GetObject("BtnBunnou.Image")));
			this.BtnBunnou.ImageTransparentColor = Color.Magenta;
			this.BtnBunnou.Name = "BtnBunnou";
			this.BtnBunnou.Size = new Size(36, 22);
			this.BtnBunnou.Text = MessageTranslator.TransMsg(30868);
			this.BtnBunnou.ToolTipText = MessageTranslator.TransMsg(30869);
			this.BtnBunnou.Visible = false;
			this.BtnBunnou.Click += new System.EventHandler(this.FilterBtn_Click);
			// 
			// BtnMiChakushu
			// 
			this.BtnMiChakushu.AccessibleName = "bm";
			this.BtnMiChakushu.CheckOnClick = true;
			this.BtnMiChakushu.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnMiChakushu.Enabled = false;
			this.BtnMiChakushu.ForeColor = Color.MediumBlue;
			this.BtnMiChakushu.ImageTransparentColor = Color.Magenta;
			this.BtnMiChakushu.Name = "BtnMiChakushu";
			this.BtnMiChakushu.Size = new Size(48, 22);
			this.BtnMiChakushu.Text = MessageTranslator.TransMsg(35431);
			this.BtnMiChakushu.ToolTipText = MessageTranslator.TransMsg(41665);
			this.BtnMiChakushu.Visible = false;
			this.BtnMiChakushu.Click += new System.EventHandler(this.FilterBtn_Click);
			// 
			// BtnSaihakkou
			// 
			this.BtnSaihakkou.AccessibleName = "bm";
			this.BtnSaihakkou.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnSaihakkou.Enabled = false;
			this.BtnSaihakkou.ForeColor = SystemColors.ControlText;
			this.BtnSaihakkou.ImageTransparentColor = Color.Magenta;
			this.BtnSaihakkou.Name = "BtnSaihakkou";
			this.BtnSaihakkou.Size = new Size(48, 22);
			this.BtnSaihakkou.Text = MessageTranslator.TransMsg(3240);
			this.BtnSaihakkou.ToolTipText = MessageTranslator.TransMsg(30872);
			this.BtnSaihakkou.Visible = false;
			this.BtnSaihakkou.Click += new System.EventHandler(this.BtnSaihakkou_Click);
			// 
			// BarYoteiSuuZero
			// 
			this.BarYoteiSuuZero._AllUpOnClosing = false;
			this.BarYoteiSuuZero.Dock = DockStyle.None;
			this.BarYoteiSuuZero.Items.AddRange(new ToolStripItem[] {
			this.BtnZero});
			this.BarYoteiSuuZero.Location = new Point(389, 19);
			this.BarYoteiSuuZero.Name = "BarYoteiSuuZero";
			this.BarYoteiSuuZero.Size = new Size(41, 25);
			this.BarYoteiSuuZero.TabIndex = 21;
			this.BarYoteiSuuZero.Text = "tBar1";
			// 
			// BtnZero
			// 
			this.BtnZero.CheckOnClick = true;
			this.BtnZero.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnZero.ForeColor = Color.MediumBlue;
			this.BtnZero.Image = ((Image)(resources.GetObject("BtnZero.Image")));
			this.BtnZero.ImageTransparentColor = Color.Magenta;
			this.BtnZero.Name = "BtnZero";
			this.BtnZero.Size = new Size(29, 22);
			this.BtnZero.Text = ">0";
			this.BtnZero.ToolTipText = MessageTranslator.TransMsg(42153);
			this.BtnZero.Click += new System.EventHandler(this.FilterBtn_Click);
			// 
			// PickForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.ClientSize = new Size(997, 599);
			this.Controls.Add(this.DblPanelPickSakusei);
			this.Name = "PPick";
			this.Text = "PPick";
			this.KeyDown += new KeyEventHandler(this.PPick_KeyDown);
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DblPanelPickSakusei, 0);
			((ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.TBarMake.ResumeLayout(false);
			this.TBarMake.PerformLayout();
			this.DblPanelPickSakusei.ResumeLayout(false);
			this.DblPanelPickSakusei.PerformLayout();
			this.BarSonota.ResumeLayout(false);
			this.BarSonota.PerformLayout();
			this.BarYoteiSuuZero.ResumeLayout(false);
			this.BarYoteiSuuZero.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
