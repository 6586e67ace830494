/*
 * A data-entry screen over request rows in IraiTbl, keyed by PORDER, PEDA and IBAN, whose ISTATUS
 * the toolbar handlers move forward: 0 to 1, 1 or 8 to 2, 2 to 3, 3 or 33 to 5 or 9, and 5 to 6.
 * The status toggles on BarIStatus drive two things: MakeFilter narrows the main grid to one
 * status, and MentBadge enables the panel buttons whose transitions start from that status. The
 * status handlers loop over the selected rows, check the current status, save through
 * MainDh.DataKoushin and open and close a transaction per row. The step from 5 to 6 also copies
 * the chosen price, volume, dates and tax into the project or slip tables, and optionally into a
 * TankTbl record. Printing, mailing per-vendor CSV files and sending to the host each set status 2
 * on the rows they handled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace OrderEntry
{
	public class IraiQueryForm : DataEntryForm
	{
		public static Type FormType = typeof (IraiQueryForm);

		public static IraiQueryForm Instance; // 自コードから本画面を参照するための変数

		/// <summary>
		/// Library component created in the constructor and also assigned to the inherited Lib
		/// member.
		/// </summary>
		public DefaultComponent2 FrmLib = null;

		/// <summary>
		/// Data house that SetAllDh fills in Each_Load, where it is passed by reference; SendMail
		/// reads its grid columns, FrmName, DropDownStr and UserSQLList to build the mail CSV.
		/// </summary>
		private DataHouseControl rx;
		/// <summary>
		/// Cached item record, reloaded through GetItemRc only when its Code differs from the
		/// current row's code; MentReadOnly and PnlKoushin_Koushin_Click pass its DoSeiban to
		/// IkkatuMitumoriHantei.
		/// </summary>
		private AlneNix.TItemMemoryRc ru;

		private System.ComponentModel.IContainer components;
		private MacroButton BtnKoushin;
		private MacroButton BtnPrint;
		private StatefulToolStrip BarIrai;
		/// <summary>
		/// Panel toggled by BtnKoushin; while it is visible, MakeFilter adds the DOSEIBAN clause
		/// from the three checkboxes, and its BtnTo buttons run the status handlers.
		/// </summary>
		private TransactionPanel PnlKoushin;
		private System.Windows.Forms.Label label19;
		private MacroButton2 BtnTo2;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label21;
		private MacroButton2 BtnTo3;
		private System.Windows.Forms.Label label22;
		private MacroButton2 BtnTo5;
		private System.Windows.Forms.Label label20;
		private MacroButton2 BtnToMoto;
		/// <summary>
		/// Holds the eight status toggles; MakeFilter uses only the first checked one, in the order
		/// it tests them.
		/// </summary>
		private StatefulToolStrip BarIStatus;
		private MacroButton BtnJyunbi;
		private MacroButton BtnMae;
		private MacroButton BtnSumi;
		private MacroButton BtnJyuryou;
		private MacroButton BtnKettei;
		private MacroButton BtnTehaiSumi;
		private MacroButton BtnHenkou;
		private MacroButton BtnTaishouGai;
		private MacroButton2 BtnTo1;
		private MacroButton BtuIkkatu;
		private MacroButton BtnHost;
		private System.Windows.Forms.Label label11;
		private MacroButton2 BtnTo9;
		/// <summary>
		/// Holds BtuIkkatu, which runs SendMail through CSV_Click, and BtnHost, which runs
		/// SendToHost.
		/// </summary>
		private SingleButtonToolBar BarMail;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// When checked, UpdateSlipRowBasedOnItemMaster saves or inserts the TankTbl record, and
		/// PnlKoushin_Koushin_Click takes the project tax from a second _GetVendorVCodeTanka call
		/// instead of GetTax.
		/// </summary>
		private BindingCheckBox Tankchk;
		/// <summary>
		/// The three checkboxes below each add one DOSEIBAN value to the filter; each change
		/// reloads the grid through BtnSaiHyouji_Click.
		/// </summary>
		private BindingCheckBox BSeibanchk;
		private BindingCheckBox FSeibanchk;
		private BindingCheckBox FMRPchk;
		/// <summary>
		/// Hidden grid bound to the main table only while SendMail runs, so cell text can be read
		/// in display form.
		/// </summary>
		private OrderGrid MailGrid;

		/// <summary>
		/// Sets the inherited FrmCnt layout flags before InitializeComponent builds the controls,
		/// then creates FrmLib and shares it as Lib.
		/// </summary>
		public IraiQueryForm()
		{
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = true;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;

			FrmCnt.UseSubMei = true;

			FrmCnt.UseRightPanel = false;

			FrmCnt.UseTreeView = false;

			FrmCnt.UseBarMaster = true;
			FrmCnt.UseBarDesName = false;

			InitializeComponent();

			FrmLib = new DefaultComponent2();

			Lib = FrmLib;
		}

		/// <summary>
		/// Shows the active grid's MultiSelect flag in a message box.
		/// </summary>
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
			// テスト用
			UiMessages.MsgS(UiMessages.XBool(ActiveDh.Grid.MultiSelect));
		}

		/// <summary>システム独自に画面がロードされてすぐに行いたい処理</summary>
		public override void Each_Load(object sender, System.EventArgs e)
		{
			// BtnHost is taken off BarMail entirely when the SCM option is off, so SendToHost
			// cannot be reached from the toolbar.
			if (!AlneNix.AppStartup.Opt.SCM)
			{
				BarMail.Items.Remove(BtnHost);
			}
			// Replaces the multi-select bar's add button with the copy button at position 1; the
			// copy button leads to the On_BtnCopy_Click override below.
			BarMultiSelect.Items.Remove(BtnTuika00);
			BarMultiSelect.Items.Insert(1, BtnCopy00);

			BarMail.BtnV.Image = BRABERIO.Properties.Resources.Mail;

			// rx is passed by reference, so this call is what sets the data house that SendMail
			// reads later.
			SetAllDh(ref rx, null, 2, null, false, null, null, null, true, true, null);
		}

		public override void Each_Shown(object sender, System.EventArgs e)
		{
			// Clears every status toggle when the form appears, so MakeFilter adds no ISTATUS
			// clause until the user picks one.
			foreach (ToolStripItem obj in BarIStatus.Items)
			{
				if (obj is MacroButton)
					((MacroButton)obj).Checked = false;
			}

			// Applies the ANDATE/AKVOL read-only state for the row that is current on first
			// display.
			MentReadOnly();
		}

		protected override void MakeObjFuncList()
		{
			// Registers BarIStatus, by its upper-cased name, as this form's only general bar
			// before the base class builds its list.
			EachFrmGeneralBarList.Clear();
			EachFrmGeneralBarList.Add(BarIStatus.Name.ToUpper());

			base.MakeObjFuncList();
		}

		/// <summary>
		/// Fills the calculated amount columns and the highlight colours for grid rows from
		/// StartRow up to but not including LastRow.
		/// </summary>
		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, AlneNix.DataRowEditor Db)
		{
			base.On_CalcFields(g, StartRow, LastRow, Db);

			// Sub grids get only the base calculation.
			if (g != MainDh.Grid)
				return;

			for (int row = StartRow; row < LastRow; row++)
			{
				// Grid rows can be sorted, so each grid row is mapped to its DataTable index
				// before Db is read.
				int indx = g.GetDtRowIndex(row);
				// Row state is captured before any SetVal, so the end of the loop can tell whether
				// only these calculated writes changed the row.
				DataRowState orgDtStatus = Db.Table.Rows[indx].RowState;

				// IRAIGAKU is AKVOL × APRICE and IRAITGAKU adds TAX; each goes through CF45_Sect
				// with PeriodGaku and the row's vendor. With AKVOL 10, APRICE 250 and TAX 250, the
				// values before CF45_Sect are 2500 and 2750.
				if (g.GridExist("IRAIGAKU"))
					g.SetGrid("IRAIGAKU", row, UiMessages.CF45_Sect(UiMessages.ConvD(Db.GetDcm("AKVOL", indx)) * UiMessages.ConvD(Db.GetDcm("APRICE", indx)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", indx))));
				if (g.GridExist("IRAITGAKU"))
					g.SetGrid("IRAITGAKU", row, UiMessages.CF45_Sect(UiMessages.ConvD(Db.GetDcm("AKVOL", indx)) * UiMessages.ConvD(Db.GetDcm("APRICE", indx)) + UiMessages.ConvD(Db.GetDcm("TAX", indx)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", indx))));

				if (Db.FieldExist("IRAITGAKU"))
					Db.SetVal("IRAITGAKU", UiMessages.CF45_Sect(UiMessages.ConvD(Db.GetDcm("AKVOL", indx)) * UiMessages.ConvD(Db.GetDcm("APRICE", indx)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", indx))), indx);

				if (Db.FieldExist("IRAITGAKU"))
					Db.SetVal("IRAITGAKU", UiMessages.CF45_Sect(UiMessages.ConvD(Db.GetDcm("AKVOL", indx)) * UiMessages.ConvD(Db.GetDcm("APRICE", indx)) + UiMessages.ConvD(Db.GetDcm("TAX", indx)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", indx))), indx);


				// Only the AKVOL and ANDATE columns are recoloured; the other columns keep their
				// style.
				for (int col = 0; col < g.ColumnCount; col++)
				{
					if (g.Columns[col].DataPropertyName == "AKVOL" || g.Columns[col].DataPropertyName == "ANDATE")
					{
						// Pink marks an answer that differs from the request, on rows whose
						// ISTATUS is not 6 or 9. AKVOL is pink when it is nonzero and unequal to
						// KVOL: 12 against 10 is pink, 0 is not. ANDATE is pink when it is set and
						// unequal to NDATE. Every other case resets the colour to Color.Empty.
						if (AlneNix.TextExtensions.NotIn(UiMessages.ConvI(g["ISTATUS", row].Value), new int[] { 6, 9 })
							&& ((g.Columns[col].DataPropertyName == "AKVOL" && UiMessages.ConvD(g["AKVOL", row].Value) != UiMessages.ConvD(g["KVOL", row].Value) && UiMessages.ConvD(g["AKVOL", row].Value) != 0)
							|| (g.Columns[col].DataPropertyName == "ANDATE" && AlneNix.TextExtensions.isNotNull(UiMessages.ConvS(g["ANDATE", row].Value)) && UiMessages.ConvS(g["ANDATE", row].Value) != UiMessages.ConvS(g["NDATE", row].Value))))
						{
							g[col, row].Style.BackColor = Color.Pink;
						}
						else
							g[col, row].Style.BackColor = Color.Empty;
					}
				}

				// A row that was Unchanged before and became Modified only through these
				// calculated writes is returned to Unchanged by AcceptChanges, so a recalculation
				// alone never marks the record as edited.
				if (AlneNix.TextExtensions.In(orgDtStatus, new DataRowState[] { DataRowState.Unchanged }) && AlneNix.TextExtensions.In(Db.Table.Rows[indx].RowState, new DataRowState[] { DataRowState.Modified }))
					Db.Table.Rows[indx].AcceptChanges();
			}
		}

		/// <summary>
		/// On field validation, a changed APRICE or AKVOL recomputes Tax, and a changed VENDOR is
		/// checked for duplicates and has its name looked up. Returns false only when
		/// CheckSameVendor finds a duplicate, with the message added to ErrStr; otherwise it
		/// returns true.
		/// </summary>
		public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			bool result = true;

			// Tax is recomputed only when the row has an item code.
			if (AlneNix.TextExtensions.isNotNull(AllData.Code) && AlneNix.TextExtensions.In(FName, new string[] { "APRICE", "AKVOL" }))
			{
				// The tax date is the answered delivery date when set, otherwise the requested
				// NDate.
				string natuden = AllData.NDate;
				if (AlneNix.TextExtensions.isNotNull(AllData.ANDate))
					natuden = AllData.ANDate;

				// Rows with fromPS P take Bumo, VCode, Hokan and YDate from the project row with
				// RBAN 0 and PSTATUS 5, 52, 55 or 552; other rows take them, plus KBan, WCode and
				// Ema, from the slip at branch 0.
				if (AllData.fromPS.ToUpper() == "P")
				{
					AlneNix.ProjectTable PSrs = new AlneNix.ProjectTable();
					if (PSrs.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " +
						SqlHelper.MakeSeibEStr(AllData.Seiban, AllData.BEda) +
						" and JEDA=" + AllData.JobBranch.ToString() +
						" and RBAN=0 and PSTATUS in(5,52,55,552)"))
					{
						var projData = PSrs.All;
						string OutZei = "";
						// The amount passed is AccumulatedVolume × APrice. Tax is copied back only
						// when GetTaxByGaku returns true, so a failed lookup leaves the row's
						// previous tax.
						if (SqlHelper.GetTaxByGaku(AllData.Code, 0, projData.Bumo, AllData.APrice, AllData.Vendor, OutZei, projData.VCode, projData.Hokan, natuden, projData.YDate, AllData.AccumulatedVolume, 0, out projData.Tax, AlneNix.TUseVCodeMode.cNoUseVCode, AllData.AccumulatedVolume * AllData.APrice, true))
						{
							AllData.Tax = projData.Tax;
						}
					}
				}
				else
				{
					AlneNix.SlipTable mentRs = new AlneNix.SlipTable();
					if (mentRs.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " +
						SqlHelper.MakePOrderEKStr(AllData.POrder, AllData.ProcessBranch, 0)))
					{
						var mentData = mentRs.All;
						if (SqlHelper.GetTaxByGaku(AllData.Code, mentData.KBan, mentData.Bumo, AllData.APrice, AllData.Vendor, mentData.WCode, mentData.VCode, mentData.Hokan, natuden, mentData.YDate, AllData.AccumulatedVolume, mentData.Ema, out mentData.Tax, AlneNix.TUseVCodeMode.cNoUseVCode, AllData.AccumulatedVolume * AllData.APrice, true))
						{
							AllData.Tax = mentData.Tax;
						}
					}
				}
			}

			if (AlneNix.TextExtensions.In(FName, new string[] { "VENDOR" }))
			{
				// A duplicate vendor fails validation, but the name lookup below still runs.
				if (CheckSameVendor(AllData, ref ErrStr) >= 1)
					result = false;

				AlneNix.SectionTable rs = new AlneNix.SectionTable();
				// VENDORNAME is filled from the section table only when the row has that column;
				// if no section matches, the name is left as it was.
				if (AllData.FieldExist("VENDORNAME"))
				{
					if (rs.GetSQL("select BNAME from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(AllData.Vendor)))
						AllData.VendorName = rs.BName;
				}
			}

			return result;
		}

		/// <summary>
		/// Counts other request rows on the same PORDER/PEDA with the same vendor, a different IBAN
		/// and ISTATUS other than 9, and adds a message to ErrStr when there are any. Example: IBAN
		/// 1 and IBAN 3 share a branch and IBAN 1 has vendor V at status 2; setting IBAN 3 to V
		/// returns 1 and adds the message. Rows at status 9 never count.
		/// </summary>
		public int CheckSameVendor(AlneNix.DataRowEditor data, ref string ErrStr)
		{
			int cnt = 0;
			// The UDCode vendor always returns 0, which lets CopyAtxToEatx create several new rows
			// with that vendor on one branch.
			if (data.Vendor == SystemSettings.UDCode) return 0;

			cnt = SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.IraiTbl + " " +
				"where " + SqlHelper.MakePOrderEStr(data.POrder, data.ProcessBranch) +
				" and VENDOR=" + SqlHelper.MojiIns(data.Vendor) +
				" and IBAN<>" + data.BankAccount.ToString() +
				" and ISTATUS<>9");

			if (cnt >= 1)
				ErrStr = AlneNix.TextExtensions.AddLine(ErrStr, AlneNix.MessageTranslator.TransMsg(41942) + "\r\n" + AlneNix.MessageTranslator.TransMsg(21001) + "=" + data.POrder + "  " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + data.ProcessBranch.ToString() + "  " + AlneNix.MessageTranslator.TransMsg(20867) + "=" + data.BankAccount.ToString() + "  " + AlneNix.MessageTranslator.TransMsg(1741) + "=" + data.Vendor);

			return cnt;
		}

		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
		{
			// The duplicate-vendor and project checks apply only to updates of existing rows, not
			// to new rows.
			if (NewRecord == false)//更新のみ
			{
				string ErrStr = "";
				if (CheckSameVendor(Dh.Database, ref ErrStr) >= 1)
				{
					// Err.Exit is given the duplicate message, and the method returns before the
					// base checks.
					Err.Exit(ErrStr);
					return;
				}

				// For project-sourced main rows, the project link is reviewed only when ISTATUS
				// moves from outside {6, 9} into {6, 9}.
				if (Dh == MainDh && Dh.Database.fromPS.ToUpper() == "P" && Dh.Database.Changed("ISTATUS"))
				{
					if (AlneNix.TextExtensions.NotIn(Dh.Database.OrgVal("ISTATUS", null), new object[] { 6, 9 }) && AlneNix.TextExtensions.In(Dh.Database.IStatus, new int[] { 6, 9 }))
					{
						// Counts request rows on the same PORDER/PEDA/SEIBAN/BEDA/JEDA that are
						// not at 6 or 9 and have no sibling already at 6 or 9. A result of 0 or 1
						// leads to the project review; two or more skips it.
						if (1 >= SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.IraiTbl + " where PORDER=" + SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch.ToString()
							+ " and " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda) + " and JEDA=" + Dh.Database.JobBranch.ToString()
							+ " and ISTATUS not in (6,9) and not exists(select i.PORDER from " + AlneNix.AppStartup.IraiTbl + " i where i.PORDER=" + AlneNix.AppStartup.IraiTbl + ".PORDER" + " and i.PEDA=" + AlneNix.AppStartup.IraiTbl + ".PEDA and i.SEIBAN=" + AlneNix.AppStartup.IraiTbl + ".SEIBAN and i.BEDA=" + AlneNix.AppStartup.IraiTbl + ".BEDA and i.JEDA=" + AlneNix.AppStartup.IraiTbl + ".JEDA and i.ISTATUS in (6,9))"))
						{
							AlneNix.ProjectTable Prs = new AlneNix.ProjectTable();
							if (Prs.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(Dh.Database.Seiban, Dh.Database.BEda, Dh.Database.JobBranch, 0) + " and PORDER=" + SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch.ToString()))
							{
								// Project PSTATUS 55 or 552 cancels the update through CancelProc,
								// with the key fields listed in the message.
								if (AlneNix.TextExtensions.In(Prs.PStatus, new int[] { 55, 552 }))
									AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(43141) + "\r\n"
										+ "    " + AlneNix.MessageTranslator.TransMsg(21001) + "=" + Dh.Database.POrder
										+ ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + Dh.Database.ProcessBranch.ToString()
										+ ", " + AlneNix.MessageTranslator.TransMsg(20867) + "=" + Dh.Database.BankAccount.ToString()
										+ ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + Dh.Database.Code
										+ ", " + AlneNix.MessageTranslator.TransMsg(1741) + "=" + Dh.Database.Vendor
										+ ", " + AlneNix.MessageTranslator.TransMsg(2277) + "=" + Dh.Database.Seiban
										+ ", " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + Dh.Database.BEda.ToString()
										+ ", " + AlneNix.MessageTranslator.TransMsg(34138) + "=" + Dh.Database.JobBranch.ToString()
										+ "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43142));
								else if (AlneNix.TextExtensions.In(Prs.PStatus, new int[] { 5, 52, 50, 502, 59, 592 }))
								{
									// For PSTATUS 5, 52, 50, 502, 59 or 592, the user is asked Yes
									// or Abort, and any answer but Yes calls CancelProc.
									if (AlneNix.TextExtensions.NotIn(UiMessages.MsgDlgManual(AlneNix.MessageTranslator.TransMsg(43141) + "\r\n"
										+ "    " + AlneNix.MessageTranslator.TransMsg(21001) + "=" + Dh.Database.POrder
										+ ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + Dh.Database.ProcessBranch.ToString()
										+ ", " + AlneNix.MessageTranslator.TransMsg(20867) + "=" + Dh.Database.BankAccount.ToString()
										+ ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + Dh.Database.Code
										+ ", " + AlneNix.MessageTranslator.TransMsg(1741) + "=" + Dh.Database.Vendor
										+ ", " + AlneNix.MessageTranslator.TransMsg(2277) + "=" + Dh.Database.Seiban
										+ ", " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + Dh.Database.BEda.ToString()
										+ ", " + AlneNix.MessageTranslator.TransMsg(34138) + "=" + Dh.Database.JobBranch.ToString()
										+ "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43143), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.Abort }, null), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes }))
										AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(42234));
									// The lines below clear the project row's link to this request
									// branch (PStatus 0, POrder empty, ProcessBranch 0) and post
									// it immediately.
									Prs.PStatus = 0;
									Prs.POrder = "";
									Prs.ProcessBranch = 0;
									Prs.Post(true, false, true);
								}
							}
						}
					}
				}
			}

			// The base update checks run after the form-specific ones.
			base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);

			// Recomputes the main grid's calculated columns after the update.
			MainDh.CallCalcFields(false);
		}

		/// <summary>
		/// Runs the same project review as an update that moves ISTATUS into 6 or 9, here for
		/// deleting a project-sourced main row that is not itself at 6 or 9; only the messages
		/// differ.
		/// </summary>
		public override void EachCheckDeleteRecord(DataHouseControl Dh)
		{
			if (Dh == MainDh && Dh.Database.fromPS.ToUpper() == "P" && AlneNix.TextExtensions.NotIn(Dh.Database.IStatus, new int[] { 6, 9 }))
			{
				if (1 >= SqlHelper.GetInt("select count(PORDER) from " + AlneNix.AppStartup.IraiTbl + " where PORDER=" + SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch.ToString()
					+ " and " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda) + " and JEDA=" + Dh.Database.JobBranch.ToString()
					+ " and ISTATUS not in (6,9) and not exists(select i.PORDER from " + AlneNix.AppStartup.IraiTbl + " i where i.PORDER=" + AlneNix.AppStartup.IraiTbl + ".PORDER" + " and i.PEDA=" + AlneNix.AppStartup.IraiTbl + ".PEDA and i.SEIBAN=" + AlneNix.AppStartup.IraiTbl + ".SEIBAN and i.BEDA=" + AlneNix.AppStartup.IraiTbl + ".BEDA and i.JEDA=" + AlneNix.AppStartup.IraiTbl + ".JEDA and i.ISTATUS in (6,9))"))
				{
					AlneNix.ProjectTable Prs = new AlneNix.ProjectTable();
					if (Prs.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(Dh.Database.Seiban, Dh.Database.BEda, Dh.Database.JobBranch, 0) + " and PORDER=" + SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch.ToString()))
					{
						if (AlneNix.TextExtensions.In(Prs.PStatus, new int[] { 55, 552 }))
						{
							AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(43141) + "\r\n"
								+ "    " + AlneNix.MessageTranslator.TransMsg(21001) + "=" + Dh.Database.POrder
								+ ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + Dh.Database.ProcessBranch.ToString()
								+ ", " + AlneNix.MessageTranslator.TransMsg(20867) + "=" + Dh.Database.BankAccount.ToString()
								+ ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + Dh.Database.Code
								+ ", " + AlneNix.MessageTranslator.TransMsg(1741) + "=" + Dh.Database.Vendor
								+ ", " + AlneNix.MessageTranslator.TransMsg(2277) + "=" + Dh.Database.Seiban
								+ ", " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + Dh.Database.BEda.ToString()
								+ ", " + AlneNix.MessageTranslator.TransMsg(34138) + "=" + Dh.Database.JobBranch.ToString()
								+ "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43144));
						}
						else if (AlneNix.TextExtensions.In(Prs.PStatus, new int[] { 5, 52, 50, 502, 59, 592 }))
						{
							if (AlneNix.TextExtensions.NotIn(UiMessages.MsgDlgManual(AlneNix.MessageTranslator.TransMsg(43141) + "\r\n"
								+ "    " + AlneNix.MessageTranslator.TransMsg(21001) + "=" + Dh.Database.POrder
								+ ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + Dh.Database.ProcessBranch.ToString()
								+ ", " + AlneNix.MessageTranslator.TransMsg(20867) + "=" + Dh.Database.BankAccount.ToString()
								+ ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + Dh.Database.Code
								+ ", " + AlneNix.MessageTranslator.TransMsg(1741) + "=" + Dh.Database.Vendor
								+ ", " + AlneNix.MessageTranslator.TransMsg(2277) + "=" + Dh.Database.Seiban
								+ ", " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + Dh.Database.BEda.ToString()
								+ ", " + AlneNix.MessageTranslator.TransMsg(34138) + "=" + Dh.Database.JobBranch.ToString()
								+ "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43145), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.Abort }, null), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes }))
								AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(43146));
							Prs.PStatus = 0;
							Prs.POrder = "";
							Prs.ProcessBranch = 0;
							Prs.Post(true, false, true);
						}
					}
				}
			}
		}

		public override string MakeFilter(DataHouseControl Dh)
		{
			if (Dh == MainDh)
			{
				string Wh = "";
				// Only the first checked toggle in this order adds a status clause, and with none
				// checked every status is listed. BtnJyuryou covers both 3 and 33.
				if (BtnJyunbi.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS=0");
				else if (BtnMae.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS=1");
				else if (BtnSumi.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS=2");
				else if (BtnJyuryou.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS in(3,33)");
				else if (BtnKettei.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS in (5)");
				else if (BtnTehaiSumi.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS=6");
				else if (BtnHenkou.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS=8");
				else if (BtnTaishouGai.Checked)
					Wh = SqlHelper.BetweenAnd(Wh, " r.ISTATUS=9");

				// The DOSEIBAN filter applies only while PnlKoushin is open.
				if (PnlKoushin.Visible)
				{
					string Shiban = "";

					// Checked boxes are OR-ed together: FMRPchk adds DOSEIBAN 0, FSeibanchk adds
					// 1, and BSeibanchk adds 2 or 4.
					if (FMRPchk.Checked == true)
						Shiban = "h.DOSEIBAN=0";
					if (FSeibanchk.Checked == true)
						Shiban = SqlHelper.BetweenOr(Shiban, "h.DOSEIBAN=1 ");
					if (BSeibanchk.Checked == true)
						Shiban = SqlHelper.BetweenOr(Shiban, "h.DOSEIBAN in(2,4) ");
					// With all three unchecked, the status clause is replaced by 1=2, so no rows
					// match.
					if (!(FMRPchk.Checked) && !(FSeibanchk.Checked) && !(BSeibanchk.Checked))
						Wh = " 1=2 ";

					Wh = SqlHelper.BetweenAnd(Wh, SqlHelper.SetKakko(Shiban));
				}

				// The clauses use the aliases r and h, so they depend on the base query defining
				// them; the base filter is AND-ed on last.
				return SqlHelper.BetweenAnd(Wh, base.MakeFilter(Dh));
			}
			else
				return base.MakeFilter(Dh);
		}

		/// <summary>
		/// Shared click handler for the eight CheckOnClick status toggles. It passes the clicked
		/// button and its already-toggled Checked state to MentBtnsChecked, refreshes the panel
		/// buttons, then reloads with the new filter.
		/// </summary>
		private void BtnTo_Click(object sender, System.EventArgs e)
		{
			MacroButton btn = null;
			bool chk = false;
			bool OnClick = false;

			if (sender is MacroButton)
			{
				btn = (MacroButton)sender;
				chk = btn.Checked;
				OnClick = true;
			}

			MentBtnsChecked(btn, chk, OnClick, null);
			MentBadge();
			Redisplay(0);
		}

		public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
		{
			DataHouseControl TargetDh;
			// A null MyDh falls back to the active data house.
			if (AlneNix.TextExtensions.isNull(MyDh))
				TargetDh = ActiveDh;
			else
				TargetDh = MyDh;

			base.MentBtnsChecked(obj, SelectChecked, OnClick, TargetDh);

			MacroButton btn = null;
			if (obj is MacroButton)
				btn = ((MacroButton)obj);

			bool FromSQL = false;
			if (obj is string && UiMessages.ConvS(obj).Contains("LinkSQL"))
				FromSQL = true;

			// The target's BtnAll or BtnDo, or a string argument containing LinkSQL, clears every
			// status toggle, so MakeFilter stops filtering on ISTATUS.
			if (btn == TargetDh.BtnAll || btn == TargetDh.BtnDo || FromSQL)
			{
				BtnJyunbi.Checked = false;
				BtnMae.Checked = false;
				BtnSumi.Checked = false;
				BtnJyuryou.Checked = false;
				BtnKettei.Checked = false;
				BtnTehaiSumi.Checked = false;
				BtnHenkou.Checked = false;
				BtnTaishouGai.Checked = false;
			}
		}

		/// <summary>
		/// Enables each panel button only when the toggle for its starting status is checked.
		/// BtnTo1 follows BtnJyunbi; BtnTo2 follows BtnMae or BtnHenkou (statuses 1 and 8, both
		/// accepted by BtnMae_Click); BtnTo3 follows BtnSumi; BtnTo9 and BtnTo5 follow BtnJyuryou;
		/// BtnToMoto follows BtnKettei.
		/// </summary>
		private void MentBadge()
		{
			BtnTo1.Enabled = BtnJyunbi.Checked;
			BtnTo2.Enabled = BtnMae.Checked || BtnHenkou.Checked;
			BtnTo3.Enabled = BtnSumi.Checked;
			BtnTo9.Enabled = BtnJyuryou.Checked;
			BtnTo5.Enabled = BtnJyuryou.Checked;
			BtnToMoto.Enabled = BtnKettei.Checked;
		}

		/// <summary>
		/// Prepares the print rows in place: recreates DESNAME as a new column, fills it with IRAI
		/// plus kbn (IRAI1 or IRAI2 from PrintIrai), and moves VENDOR next to SEIBAN.
		/// </summary>
		private void CopyHikiatanaIntoSlip(AlneNix.DataRowEditor dt, int kbn)
		{
			try
			{
				// An existing DESNAME is dropped first, so the Add never collides with it.
				if (dt.FieldExist("DESNAME"))
					dt.Table.Columns.Remove("DESNAME");
				dt.Table.Columns.Add("DESNAME");

				dt.Table.Columns["DESNAME"].ColumnName = "DESNAME";

				// colno ends as the ordinal of SEIBAN, and VENDOR goes to colno − 1; with SEIBAN
				// at 5, VENDOR moves to 4. Without a SEIBAN column, colno stays 0, SetOrdinal(-1)
				// throws, and the catch absorbs it.
				int colno = 0;
				foreach (DataColumn col in dt.Table.Columns)
				{
					if (AlneNix.TextExtensions.In(col.ColumnName, new string[] { "SEIBAN" }))
						colno = col.Ordinal;
				}

				dt.Table.Columns["VENDOR"].SetOrdinal(colno - 1);

				foreach (DataRow row in dt.Table.Rows)
				{
					row["DESNAME"] = "IRAI" + kbn.ToString();
				}
			}
			catch { dt = null; }
		}

		// 依頼書の印刷
		private void PrintIrai()
		{
			// Printing is allowed only while the status-1 or status-8 toggle is checked.
			if (!BtnMae.Checked && !BtnHenkou.Checked)
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46625));
				return;
			}

			if (!MainData.ExistRecord)
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30850));
				return;
			}

			if (!PrintMaeChk(ActiveDh, "r"))
				return;

			// 印刷処理
			AlneNix.DataRowEditor data = new AlneNix.DataRowEditor();

			// A null result from DbFilter ends printing.
			data = ClickInvoker.DbFilter(MainDh, AlneNix.MessageTranslator.TransMsg(1936), true);
			if (data == null)
				return;

			AlneNix.TResultRc[] OutClmRc;
			// Cancel on the radio-button query ends printing. Otherwise the first option gives
			// type 1 and any other gives type 2, and that value goes into both the DESNAME tag and
			// WritePrintCtrlCSV.
			if (AlneNix.TextExtensions.In(UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(35194), "", new AlneNix.DialogButton[] { AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Cancel }, AlneNix.MessageTranslator.TransMsg(35195), AlneNix.MessageTranslator.TransMsg(46017), "0", AlneNix.TIQType.RBtn, out OutClmRc), new AlneNix.DialogButton[] { AlneNix.DialogButton.Cancel }))
				return;

			int type;
			if (OutClmRc[0].SelectedIndex == 0)
				type = 1;
			else
				type = 2;

			CopyHikiatanaIntoSlip(data, type);

			if (data == null)
				return;

			string FileName = AlneNix.AppStartup.Network.ExcelPrintFileNameIrai;
			string csvdir = AlneNix.AppStartup.Network.ExcelPrintDirectory;
			string Pdir = AlneNix.AppStartup.Network.ExcelPrintDesignDirectory;
			// The configured paths are normalised: .csv is appended unless already present
			// (case-insensitive), and both directories get a trailing backslash.
			if (!FileName.ToLower().EndsWith(".csv"))
				FileName = FileName + ".csv";

			if (!csvdir.EndsWith("\\"))
				csvdir = csvdir + "\\";

			if (!Pdir.EndsWith("\\"))
				Pdir = Pdir + "\\";

			Encoding ecode = UiMessages.GetEncodingFromName(AlneNix.AppStartup.Network.PrintCSVFileEncode);
			string PrintControl = csvdir + "TxPrintControl.csv";

			FileStream fs = null;
			try
			{
				UiMessages.WritePrintCtrlCSV(PrintControl, type, ecode);
				// The control file is held open read-only with FileShare.Read until the finally
				// block. An IOException from writing or opening it shows the locked-file message.
				fs = new FileStream(PrintControl, FileMode.Open, FileAccess.Read, FileShare.Read);

				//それぞれ、印刷前のソート状態を保存
				DataGridViewColumn beforeSortCol = null;
				// The grid sort is remembered because the rows are reloaded after the status
				// update and the sort is then reapplied from these values.
				System.ComponentModel.ListSortDirection beforeSortOrder = System.ComponentModel.ListSortDirection.Ascending;
				if (MainDh.Grid.SortedColumn != null)
				{
					beforeSortCol = MainDh.Grid.SortedColumn;
					switch (MainDh.Grid.SortOrder)
					{
						case SortOrder.Ascending:
							beforeSortOrder = System.ComponentModel.ListSortDirection.Ascending;
							break;
						case SortOrder.Descending:
							beforeSortOrder = System.ComponentModel.ListSortDirection.Descending;
							break;
					}
				}
				data.WriteCSV(csvdir + FileName, null, false, true, ecode, false, true, false, MainDh.UserSQLList, false, false, true);

				// ExcelPrintAuto 1, 2 or 3 opens the Excel design (2 and 3 pass true as the third
				// argument) and then offers to mark the rows. Any other value only shows the done
				// message and leaves the statuses unchanged.
				if (AlneNix.TextExtensions.In(AlneNix.AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }))
				{
					ClickInvoker.OpenExcel(Pdir + SystemSettings.ExcelDesignNameMitu, "", AlneNix.TextExtensions.In(AlneNix.AppStartup.Network.ExcelPrintAuto, new int[] { 2, 3 }));

					if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30856) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37580)))
					{
						try
						{
							// All printed rows are updated in one transaction to ISTATUS 2 and
							// IDATE today, keyed by PORDER, PEDA and IBAN. The do/while runs its
							// body for the first row before it checks Next.
							SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43752), true);
							SqlHelper.LockWithCodesFromDt(data);

							data.First();
							do
							{
								SqlHelper.ExeSQL("update " + AlneNix.AppStartup.IraiTbl + " set ISTATUS=2,IDATE=" + AlneNix.AppGlobals.Today19S + SqlHelper.SetInputDate(false) +
									" where PORDER=" + SqlHelper.MojiIns(data.POrder) + " and PEDA=" + data.ProcessBranch.ToString() + " and IBAN=" + data.BankAccount.ToString());
							} while (data.Next());

							SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43752));
							// The binding source is cleared before GetData so the grid rebinds to
							// the fresh rows; the earlier sort is then restored.
							MainDh.bSrc.DataSource = null;
							MainDh.GetData();
							if (beforeSortCol != null) MainDh.Grid.Sort(beforeSortCol, beforeSortOrder);
							UiMessages.MsgEnd(AlneNix.AppGlobals.EndMsg);
						}
						catch (Exception ex)
						{
							SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43752), ex);
						}
					}
				}
				else
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30856));
				}
			}
			catch (IOException)
			{
				UiMessages.MsgS(csvdir + AlneNix.AppGlobals.PrintControlLockedMsg + "\r\n" + AlneNix.MessageTranslator.TransMsg(35780));
				return;
			}
			catch (Exception)
			{
				return;
			}
			finally
			{
				// 印刷終わったらファイル閉める
				if (fs != null)
					fs.Close();
			}
		}

		private void BtnPrint_Click(object sender, System.EventArgs e)
		{
			PrintIrai();
		}

		private void BtnKoushin_Click(object sender, System.EventArgs e)
		{
			// Each time the panel is toggled, Tankchk is reset to DoReflectToTankMMitu, dropping
			// the user's last choice.
			PnlKoushin.Switch();
			Tankchk.Checked = SystemSettings.DoReflectToTankMMitu;//単価台帳反映チェック初期設定
		}

		// 状態を準備から前へ
		private void BtnJyunbi_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!BtnJyunbi.Checked)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34176));
					return;
				}

				// SelectedList(9, true) gives the indexes that are assigned to
				// MainData.CurrentIndex; an empty list stops with a message.
				List<int> selectedArray = ActiveDh.SelectedList(9, true);
				if (selectedArray.Count == 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34104));
					return;
				}

				// The confirmation shows how many rows will change.
				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34177) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				foreach (int crnt in selectedArray)
				{
					// Each row is locked by item code inside its own transaction. A row not at 0
					// goes to Err.Exit, and any exception reaches RBTransErr, while rows before it
					// have already passed EndTrans.
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4807), true);
					MainData.CurrentIndex = crnt;
					SqlHelper.LockWithCode(MainData.Code, true);
					if (MainData.IStatus == 0)
						MainData.IStatus = 1;
					else
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34178));
					MainDh.DataKoushin();
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4807));
				}

				Redisplay(0);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4807), ex);
			}
		}

		// 状態を依頼済へ
		private void BtnMae_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!BtnMae.Checked && !BtnHenkou.Checked)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(35384));
					return;
				}

				List<int> selectedArray = ActiveDh.SelectedList(9, true);
				if (selectedArray.Count == 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34104));
					return;
				}

				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34180) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				foreach (int crnt in selectedArray)
				{
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4807), true);
					MainData.CurrentIndex = crnt;
					SqlHelper.LockWithCode(MainData.Code, true);
					// Accepts status 1 or 8, moves it to 2 and stamps IDate with today.
					if (AlneNix.TextExtensions.In(MainData.IStatus, new int[] { 1, 8 }))
						MainData.IStatus = 2;
					else
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(35385));
					MainData.IDate = AlneNix.AppGlobals.Today19S;
					MainDh.DataKoushin();
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4807));
				}

				Redisplay(0);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4807), ex);
			}
		}

		// 状態を受領へ
		private void BtnSumi_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!BtnSumi.Checked)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34182));
					return;
				}

				List<int> selectedArray = ActiveDh.SelectedList(9, true);
				if (selectedArray.Count == 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34104));
					return;
				}

				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34183) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				foreach (int crnt in selectedArray)
				{
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4807), true);
					MainData.CurrentIndex = crnt;
					SqlHelper.LockWithCode(MainData.Code, true);
					// Rows with APrice 0 are skipped without a message: the transaction opens and
					// closes with no change. Other rows must be at 2; they move to 3 with ADate
					// set to today.
					if (MainData.APrice != 0)
					{
						if (MainData.IStatus == 2)
							MainData.IStatus = 3;
						else
							AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34184));
						MainData.ADate = AlneNix.AppGlobals.Today19S;
						MainDh.DataKoushin();
					}
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4807));
				}

				Redisplay(0);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4807), ex);
			}
		}

		// 受領の中で最安値以外を対象外へ
		private void BtnJyuryou_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!BtnJyuryou.Checked)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34185));
					return;
				}

				List<int> selectedArray = ActiveDh.SelectedList(9, true);
				if (selectedArray.Count == 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34104));
					return;
				}

				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43567) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				foreach (int crnt in selectedArray)
				{
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4807));
					MainData.CurrentIndex = crnt;
					SqlHelper.LockWithCode(MainData.Code, true);
					// Rows not at 3 or 33 go to Err.Exit.
					if (AlneNix.TextExtensions.NotIn(MainData.IStatus, new int[] { 3, 33 }))
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34187));
					// 同一枝に安い受領があるか
					var existJyuryou2 = " and (exists(select PORDER from " + AlneNix.AppStartup.IraiTbl + " i where " + AlneNix.AppStartup.IraiTbl + ".PORDER=i.PORDER and " + AlneNix.AppStartup.IraiTbl + ".PEDA=i.PEDA " +
						" and " + AlneNix.AppStartup.IraiTbl + ".IBAN<>i.IBAN and i.APRICE<" + AlneNix.AppStartup.IraiTbl + ".APRICE and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("i.APRICE", "0") + "  and i.ISTATUS in (3,33)))";

					// The UPDATE sets this row to 9 only when its APRICE passes NotEqOrNull
					// against 0, it is at 3 or 33, and another IBAN on the same PORDER/PEDA at 3
					// or 33 has a lower nonzero price. Example: with answers 100, 120 and 150 all
					// selected, 120 and 150 go to 9 and 100 stays. Two equal lowest prices both
					// stay, because the comparison is strict.
					if (SqlHelper.ExeSQL("update " + AlneNix.AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) +
								" where " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("APRICE", "0") + " and ISTATUS in (3,33) and " + SqlHelper.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch) + " and IBAN=" + MainData.BankAccount.ToString() + existJyuryou2) > 0
						&& AlneNix.TextExtensions.In(MainData.fromPS, new string[] { "SS" }))
					{
						// For host-linked rows (fromPS SS) where the update hit a row, each host
						// record matching MakeVendorOrder with RSTATUS 2 is copied into a new
						// record marked DState NAns, RefState Canl and RStatus 2, with MVol and
						// RCVol zeroed.
						AlneNix.HostTable hostRs = new AlneNix.HostTable();
						if (hostRs.GetSQL("select * from " + AlneNix.AppStartup.HostTbl + " where " + MakeVendorOrder(MainData, "", 2)))
						{
							do
							{
								AlneNix.THostRc hostData = hostRs.All;
								AlneNix.OrderDataExchange xc = new AlneNix.OrderDataExchange(AlneNix.TMailServerInfo.Host, SystemSettings);
								xc.ClearHostRc(ref hostData);
								hostData.DState = "NAns";
								hostData.RefState = "Canl";
								hostData.RStatus = 2;
								hostData.MVol = 0;
								hostData.RCVol = 0;
								hostRs.Insert(hostData);
							} while (hostRs.Next());
						}
					}
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4807));
				}

				Redisplay(0);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4807), ex);
			}
		}

		/// <summary>
		/// Builds the host-table WHERE clause for one request from CODE, PORDER, PEDA, IBAN, KBAN
		/// 0, the two OrderDataExchange fragments and RSTATUS; REFSTATE is added only when RefState
		/// is non-empty. Both callers here pass an empty RefState and 2.
		/// </summary>
		private string MakeVendorOrder(AlneNix.DataRowEditor to, string RefState, int RStatus)
		{
			string wh = "";
			if (AlneNix.TextExtensions.isNotNull(RefState))
				wh = " and REFSTATE=" + SqlHelper.MojiIns(RefState);

			return "CODE=" + SqlHelper.MojiIns(to.Code) + " and PORDER=" + SqlHelper.MojiIns(to.POrder) + " and PEDA=" + to.ProcessBranch.ToString() + " and KBAN=0 and IBAN=" + to.BankAccount.ToString() +
					" and " + AlneNix.OrderDataExchange.DtMituSQL + " and " + AlneNix.OrderDataExchange.RefStateNotInAMotSQL + wh +
					" and RSTATUS=" + RStatus.ToString();
		}

		// 状態を決定へ
		private void BtnKettei_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Gated on the BtnJyuryou toggle, whose filter lists the rows at 3 or 33 that this
				// handler accepts.
				if (!BtnJyuryou.Checked)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34185));
					return;
				}

				List<int> selectedArray = ActiveDh.SelectedList(9, true);
				if (selectedArray.Count == 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34104));
					return;
				}

				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34188) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				foreach (int crnt in selectedArray)
				{
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4807), true);
					MainData.CurrentIndex = crnt;
					SqlHelper.LockWithCode(MainData.Code, true);
					// APrice 0 goes to Err.Exit before the status check; otherwise status 3 or 33
					// becomes 5.
					if (MainData.APrice == 0)
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34189));
					if (AlneNix.TextExtensions.In(MainData.IStatus, new int[] { 3, 33 }))
						MainData.IStatus = 5;
					else
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34187));
					MainDh.DataKoushin();
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4807));
				}

				Redisplay(0);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4807), ex);
			}
		}

		// 再表示
		private void BtnSaiHyouji_Click(object sender, EventArgs e)
		{
			Redisplay(0);
		}

		// 決定から手配済へ：プロジェクトまたは発注枝へ反映する
		private void PnlKoushin_Koushin_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only the BtnKettei view, status 5, may be moved on.
				if (!BtnKettei.Checked)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34190));
					return;
				}

				List<int> selectedArray = ActiveDh.SelectedList(9, true);
				if (selectedArray.Count == 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34104));
					return;
				}

				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34191) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				// These records and running values are reused for every selected row, so
				// TaxUpdated and w_ZouchouGaku carry over from one row to the next unless they are
				// recalculated.
				AlneNix.ProjectTable projData = new AlneNix.ProjectTable();
				AlneNix.SlipTable ment = new AlneNix.SlipTable();
				AlneNix.TSlipRc mentData, mtRc;
				AlneNix.SlipProcessor slipProc = new AlneNix.SlipProcessor(SystemSettings);
				int TaxUpdated = 0;
				decimal w_ZouchouGaku = 1;
				decimal dw_SalePrice = 1;
				decimal PSseibKVol = 0;
				decimal PSseibSKVol = 0;
				string PSseibNDate = "";
				string PSSql = "";

				// The progress counter is stopped in the finally block, even after an error.
				AlneNix.AppStartup.Counter.StartAbs(AlneNix.MessageTranslator.TransMsg(37529));
				foreach (int crnt in selectedArray)
				{
					SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4807), true);
					MainData.CurrentIndex = crnt;

					if (AlneNix.TextExtensions.In(MainData.IStatus, new int[] { 5 }))
					{
						decimal taxRate = 0;
						int taxKubu = 1;

						// Status is set to 6 first, then APrice 0 goes to Err.Exit before anything
						// is saved.
						MainData.IStatus = 6;
						if (MainData.APrice == 0)
							AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(41702));
						// A missing answered date or volume defaults to the requested NDate and
						// KeyVolume, so the copies below always carry values.
						if (AlneNix.TextExtensions.isNull(MainData.ANDate))
							MainData.ANDate = MainData.NDate;

						if (MainData.AccumulatedVolume == 0)
							MainData.AccumulatedVolume = MainData.KeyVolume;

						if (ru.Code != ActiveDh.Database.Code)
							SqlHelper.GetItemRc(MainData.Code, "", ref ru);

						if (MainData.fromPS.ToUpper() == "P")
						{
							if (projData.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(MainData.Seiban, MainData.BEda) + " and JEDA=" + MainData.JobBranch.ToString()))
							{
								// Project PStatus 55 or 552 locks every branch of the PORDER; any
								// other status locks only by item code.
								if (AlneNix.TextExtensions.In(projData.PStatus, new int[] { 55, 552 }))
									SqlHelper.LockWithPOrderAll(MainData.POrder, MainData.ProcessBranch, true);
								else
									SqlHelper.LockWithCode(MainData.Code, true);

								// PDate is shifted with IdouDate using the project's current
								// NDate, before NDate is replaced below. YDate is then
								// recalculated from the new PDate and ANDate.
								if (AlneNix.TextExtensions.isNotNull(MainData.ANDate))
								{
									projData.PDate = UiMessages.IdouDate(projData.NDate, MainData.ANDate, projData.PDate, projData.Bumo, 1);
									projData.YDate = UiMessages.CalcYDate(projData.PDate, MainData.ANDate, SqlHelper.GetDenpPattern(projData.Vendor), SqlHelper.GetDKaku(projData.Code, projData.Bumo), SqlHelper.GetCaleNo(projData.Bumo));
								}

								SqlHelper.CopyDt2Dt(MainData, projData, null, false, null, true, true);
								projData.Price = MainData.APrice;
								if (MainData.AccumulatedVolume != 0)
									projData.KeyVolume = MainData.AccumulatedVolume;

								if (AlneNix.TextExtensions.isNotNull(MainData.ANDate)) projData.NDate = MainData.ANDate;

								// When NextEda is 0, the SEIB row is synchronised. KVOL becomes
								// this project's KeyVolume plus the KVOL sum of the other JEDA
								// rows with RBAN 0 and NEXTEDA 0, and NDATE becomes the project's
								// NDate. Only differing columns are updated. Example: 5 here,
								// others 3 and 2, SEIB at 8, gives KVOL=10.
								if (projData.NextEda == 0)
								{
									PSseibNDate = SqlHelper.GetStr("select NDATE from " + AlneNix.AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(projData.Seiban, projData.BEda));
									PSseibKVol = SqlHelper.GetDcm("select KVOL from " + AlneNix.AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(projData.Seiban, projData.BEda));
									PSseibSKVol = projData.KeyVolume + SqlHelper.GetDcm("select sum(KVOL) from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(projData.Seiban, projData.BEda) + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("JEDA", projData.JobBranch.ToString()) + " and RBAN=0 and NEXTEDA=0");

									PSSql = "";
									if (PSseibKVol != PSseibSKVol) PSSql = UiMessages.AddStrAfter(PSSql, ",", true) + "KVOL=" + SqlHelper.KakkoF(PSseibSKVol);

									if (PSseibNDate != projData.NDate) PSSql = UiMessages.AddStrAfter(PSSql, ",", true) + "NDATE=" + SqlHelper.MojiIns(projData.NDate);

									if (AlneNix.TextExtensions.isNotNull(PSSql)) SqlHelper.ExeSQL("update " + AlneNix.AppStartup.SeibTbl + " set " + PSSql + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeSeibEStr(projData.Seiban, projData.BEda));
								}

								AlneNix.TProjRc projRc = projData.All;

								decimal w_Price = 0;
								string Builder = "";
								// This call fills TaxUpdated, which UpdateSlipRowBasedOnItemMaster
								// then uses as the TankTbl TID.
								SqlHelper._GetVendorVCodeTanka(ref projRc.Code, 0, projRc.Bumo, out dw_SalePrice, ref projRc.Vendor, out w_Price, Builder, ref projRc.VCode, ref projRc.Hokan, projRc.NDate, projRc.YDate, projRc.KVol, 0, out w_ZouchouGaku, AlneNix.TUseVCodeMode.cNoUseVCode, 0, false, out TaxUpdated, true, 1, true);

								UpdateSlipRowBasedOnItemMaster(MainData, ref TaxUpdated, ref taxKubu, ref taxRate);

								// With Tankchk checked, the tax comes from a second
								// _GetVendorVCodeTanka call. Otherwise GetTax gets a date chosen
								// by SearchTankDateHouhou: YDate for cY, NDate for cK, the
								// vendor's TANKSEARCHKU for cShousai, and today when the mode or
								// the field does not match.
								if (Tankchk.Checked)
									SqlHelper._GetVendorVCodeTanka(ref projRc.Code, 0, projRc.Bumo, out dw_SalePrice, ref projRc.Vendor, out w_Price, Builder, ref projRc.VCode, ref projRc.Hokan, projRc.NDate, projRc.YDate, projRc.KVol, 0, out w_ZouchouGaku, AlneNix.TUseVCodeMode.cNoUseVCode, 0, false, out TaxUpdated, true, 1, true);
								else
								{
									string CalcTaxDate = "";
									if (SystemSettings.SearchTankDateHouhou == (int)AlneNix.TTankSearchHouhouMode.cY && projData.FieldExist("YDATE"))
										CalcTaxDate = projData.YDate;
									else if (SystemSettings.SearchTankDateHouhou == (int)AlneNix.TTankSearchHouhouMode.cK && projData.FieldExist("NDATE"))
										CalcTaxDate = projData.NDate;
									else if (SystemSettings.SearchTankDateHouhou == (int)AlneNix.TTankSearchHouhouMode.cShousai && projData.FieldExist("VENDOR"))
									{
										int chk1 = SqlHelper.GetInt("select TANKSEARCHKU from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(projData.Vendor));
										if (chk1 == (int)AlneNix.TTankSearchMode.cY && projData.FieldExist("YDATE")) CalcTaxDate = projData.YDate;
										else if (chk1 == (int)AlneNix.TTankSearchMode.cK && projData.FieldExist("NDATE")) CalcTaxDate = projData.NDate;
										else CalcTaxDate = AlneNix.AppGlobals.Today19S;
									}
									else CalcTaxDate = AlneNix.AppGlobals.Today19S;

									SqlHelper.GetTax(MainData.Vendor, taxKubu, MainData.APrice, projData.KeyVolume, MainData.APrice * projData.KeyVolume, taxRate, CalcTaxDate, out w_ZouchouGaku, false);
								}

								// A tax already on the request row overrides the computed one.
								if (MainData.Tax != 0)
									w_ZouchouGaku = MainData.Tax;

								projData.Tax = w_ZouchouGaku;

								projData.TradeId = TaxUpdated;

								// Project PStatus 55 or 552 becomes 1 and the answer is pushed
								// into the branch-0 slip; any other status becomes 4 with no slip
								// change.
								if (AlneNix.TextExtensions.In(projData.PStatus, new int[] { 55, 552 }))
								{
									projData.PStatus = 1;
									projData.Post(true, false, true);

									if (projData.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(MainData.Seiban, MainData.BEda) + " and JEDA=" + MainData.JobBranch.ToString() + " and RBAN=0"))
									{
										if (ment.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(projData.POrder, projData.ProcessBranch, 0)))
										{
											mentData = ment.All;

											// The request row is copied into the slip except
											// IDATE. Price, dates, volume, tax and TID are then
											// taken from the project so the slip matches it, and
											// mentData holds the slip as read, for MentSlip.
											SqlHelper.CopyDt2Dt(MainData, ment, new List<string> { "IDATE" }, false, null, true, true);

											mentData.YDate = "";

											ment.Price = projData.Price;
											ment.NDate = projData.NDate;
											ment.PDate = projData.PDate;
											ment.YDate = projData.YDate;
											ment.PSumi = "";
											ment.KeyVolume = projData.KeyVolume;
											ment.Tax = w_ZouchouGaku;
											ment.TradeId = TaxUpdated;

											mtRc = ment.All;

											slipProc.MentSlip(ment, null, mentData, ref mtRc, ref ru, AlneNix.TMentHost.Yes, true, false, false, false, false, false, false, false, true, true, null, false, false);

											// The slip is written only after MentSlip has
											// processed it.
											ment.Update(false, "", false, true);

											AlneNix.AllocationManager alloc = new AlneNix.AllocationManager(SystemSettings);
											// When the slip's DoSeiban is in fbs_SeibanSet and it
											// has a Seiban, allocations are rebuilt twice: first
											// for all orders of the slip, with YDate defaulting to
											// today, then for this single Seiban/BEda/JEda.
											if (AlneNix.TextExtensions.In(ment.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet) && AlneNix.TextExtensions.isNotNull(ment.Seiban))
											{
												mentData.YDate = projData.YDate;
												if (AlneNix.TextExtensions.isNull(mentData.YDate)) mentData.YDate = AlneNix.AppGlobals.Today19S;

												string W_MS = "";
												alloc.MentSeibAllPOrder(mentData, mtRc, null, ref W_MS, false, true, false, false, true, false);

												alloc.MentRcList.Clear();
												AlneNix.AllocationManager.TMentRc newRc = default(AlneNix.AllocationManager.TMentRc);
												newRc.Seiban = projData.Seiban;
												newRc.BEda = projData.BEda;
												newRc.JEda = projData.JobBranch;
												alloc.MentRcList.Add(newRc);

												alloc.MentProjBySlip(projData.Seiban, projData.BEda, projData.JobBranch, 40, false, alloc.MentRcList, 0, 0, null, null);
											}
										}
									}
								}
								else
								{
									// 保留の場合
									projData.PStatus = 4;
									projData.Post(true, false, true);
								}
							}
						}
						//外製の発注枝にも更新
						else if (AlneNix.TextExtensions.In(MainData.fromPS.ToUpper(), new string[] { "S", "SS" }))
						{
							bool IkkatuSlipJyuryou = SqlHelper.IkkatuMitumoriHantei(ru.DoSeiban);
							// When IkkatuMitumoriHantei is true, the first query looks for slips
							// of this code with PRICE 0 and the same vendor as the branch-0 slip.
							// The || falls back to the branch-0 slip when that query finds nothing
							// or the check is false.
							bool slipFound = (IkkatuSlipJyuryou && ment.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where CODE = " + SqlHelper.MojiIns(MainData.Code) + " and VENDOR = ( select VENDOR from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, 0) + " ) and PRICE=0 "))
								|| ment.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, 0));

							if (slipFound)
							{
								SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch);
								mentData = ment.All;

								// The ikkatu copy keeps the slip's own NDATE, KVOL, SEIBAN and
								// BEDA, and the plain copy maps ANDATE to NDATE. Both map APRICE
								// to PRICE and keep IDATE, PORDER, PEDA and KBAN.
								if (IkkatuSlipJyuryou)
									SqlHelper.CopyDt2Dt(MainData, ment, new List<string> { "IDATE", "PORDER", "PEDA", "KBAN", "NDATE", "KVOL", "SEIBAN", "BEDA" }, false, new Dictionary<string, string> { { "APRICE", "PRICE" } }, true, true);
								else
									SqlHelper.CopyDt2Dt(MainData, ment, new List<string> { "IDATE", "PORDER", "PEDA", "KBAN" }, false, new Dictionary<string, string> { { "APRICE", "PRICE" }, { "ANDATE", "NDATE" } }, true, true);

								if (MainData.AccumulatedVolume != 0) ment.KeyVolume = MainData.AccumulatedVolume;

								ment.PSumi = "";

								mtRc = ment.All;

								// Fills TaxUpdated and the slip's CRate; the TID then feeds
								// UpdateSlipRowBasedOnItemMaster.
								SqlHelper._GetVendorVCodeTanka(ref mtRc.Code, mtRc.KBan, mtRc.Bumo, out dw_SalePrice, ref mtRc.Vendor, out mtRc.CRate, mtRc.WCode, ref mtRc.VCode, ref mtRc.Hokan, mtRc.NDate, mtRc.YDate, mtRc.KVol, mtRc.Ema, out w_ZouchouGaku, AlneNix.TUseVCodeMode.cNoUseVCode, 0, false, out TaxUpdated, true, 1, true);

								UpdateSlipRowBasedOnItemMaster(MainData, ref TaxUpdated, ref taxKubu, ref taxRate);

								// Every slip row found is processed. Tax is recalculated per row
								// when ikkatu applies or the request has no tax, using the same
								// date rules as the project branch; otherwise the request's Tax is
								// used.
								do
								{
									if (IkkatuSlipJyuryou || (MainData.Tax == 0))
									{
										string CalcTaxDate = "";
										if (SystemSettings.SearchTankDateHouhou == (int)AlneNix.TTankSearchHouhouMode.cY && ment.FieldExist("YDATE"))
											CalcTaxDate = ment.YDate;
										else if (SystemSettings.SearchTankDateHouhou == (int)AlneNix.TTankSearchHouhouMode.cK && ment.FieldExist("NDATE"))
											CalcTaxDate = ment.NDate;
										else if (SystemSettings.SearchTankDateHouhou == (int)AlneNix.TTankSearchHouhouMode.cShousai && ment.FieldExist("VENDOR"))
										{
											int chk1 = SqlHelper.GetInt("select TANKSEARCHKU from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(ment.Vendor));
											if (chk1 == (int)AlneNix.TTankSearchMode.cY && ment.FieldExist("YDATE")) CalcTaxDate = ment.YDate;
											else if (chk1 == (int)AlneNix.TTankSearchMode.cK && ment.FieldExist("NDATE")) CalcTaxDate = ment.NDate;
											else CalcTaxDate = AlneNix.AppGlobals.Today19S;
										}
										else CalcTaxDate = AlneNix.AppGlobals.Today19S;

										SqlHelper.GetTax(MainData.Vendor, taxKubu, MainData.APrice, ment.KeyVolume, MainData.APrice * ment.KeyVolume, taxRate, CalcTaxDate, out w_ZouchouGaku, false);
									}
									else
										w_ZouchouGaku = MainData.Tax;

									// The first slip row was copied before the loop; later rows
									// are copied here with the ikkatu exclusions.
									if (ment.CurrentIndex != 0)
									{
										mentData = ment.All;
										SqlHelper.CopyDt2Dt(MainData, ment, new List<string> { "IDATE", "PORDER", "PEDA", "KBAN", "NDATE", "KVOL", "SEIBAN", "BEDA" }, false, new Dictionary<string, string> { { "APRICE", "PRICE" } }, true, true);
									}
									ment.PSumi = "";
									mtRc = ment.All;
									mtRc.Tax = w_ZouchouGaku;
									mtRc.TID = TaxUpdated;
									slipProc.MentSlip(null, ment, mentData, ref mtRc, ref ru, AlneNix.TMentHost.Yes, true, false, false, false, false, false, false, false, true, true, null, false, false);
								} while (ment.Next());

								// Host-linked rows (SS) also get a new host record, copied from
								// the first RSTATUS 2 match and marked RefState StHn, RStatus 22
								// and DState NAns.
								if (MainData.fromPS.ToUpper() == "SS")
								{
									AlneNix.HostTable HostRs = new AlneNix.HostTable();
									AlneNix.THostRc hostData;

									string SQLop = MakeVendorOrder(MainData, "", 2);
									if (HostRs.GetSQL("select * from " + AlneNix.AppStartup.HostTbl + " where " + SQLop))
									{
										hostData = HostRs.All;

										AlneNix.OrderDataExchange xc = new AlneNix.OrderDataExchange(AlneNix.TMailServerInfo.Host, SystemSettings);
										xc.ClearHostRc(ref hostData);
										hostData.RefState = "StHn";
										hostData.RStatus = 22;
										hostData.DState = "NAns";
										HostRs.Insert(hostData);
									}
								}
							}
						}
					}
					else
					{
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34192));
					}

					// The request row's status 6 and defaults are saved before this row's
					// transaction closes.
					MainDh.DataKoushin();
					SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4807));
				}

				Redisplay(0);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4807), ex);
			}
			finally
			{
				AlneNix.AppStartup.Counter.StopAbs();
			}
		}

		// 見積依頼の枝を新規に作成する
		private void CopyAtxToEatx(AlneNix.DataRowEditor d1)
		{
			// Adds one new request row copied from d1 without the answer fields (vendor, status,
			// price, volume, dates, tax, note). It starts at status 0, takes the next IBAN from
			// GetMaxIBan1 and uses vendor UDCode.
			AlneNix.RequestTable IrRs = new AlneNix.RequestTable();
			IrRs.AddRow(true);

			SqlHelper.CopyDt2Dt(d1, IrRs, new List<string> { "VENDOR", "ISTATUS", "APRICE", "AKVOL", "ANDATE", "ADATE", "TAX", "NOTE" }, false, null, true, true);

			IrRs.IStatus = 0;
			IrRs.BankAccount = SqlHelper.GetMaxIBan1(d1.POrder, d1.ProcessBranch);
			IrRs.Vendor = SystemSettings.UDCode;

			IrRs.Post(true, false, true);
		}

		public override void On_BtnCopy_Click(object sender, EventArgs e)
		{
			int intrans = 0;

			try
			{
				// An empty list stops with a message.
				if (ActiveData.RecordCount_Old <= 0)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698));
					return;
				}
				// An InTrans result of 1 stops here. With 0, BeginTrans is called for each row;
				// with any other value the open transaction is reused.
				intrans = SqlHelper.InTrans(AlneNix.AppGlobals.cSousa + Name);
				if (intrans == 1)
					return;

				// A repeat count of 0 is treated as 1; for example, 2 selected rows with count 3
				// create 6 new rows.
				int wkKaisu = CheckFukushaKaisuu(AlneNix.MessageTranslator.TransMsg(28237));
				if (wkKaisu == 0)
					wkKaisu = 1;

				List<int> selectedArray = ActiveDh.SelectedList(1, true);
				if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34193) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31009) + selectedArray.Count.ToString()))
					return;

				foreach (int crnt in selectedArray)
				{
					MainData.CurrentIndex = crnt;
					if (intrans == 0)
						SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);

					for (int ix = 0; ix < wkKaisu; ix++)
					{
						CopyAtxToEatx(MainData);
					}
				}

				// Clicking BtnJyunbi in code switches to the status-0 view where the new rows
				// appear; the still-open transaction is then handed to DPnlTrans.ShowTrans.
				ClickInvoker.Click(BtnJyunbi, true);
				DPnlTrans.ShowTrans(AlneNix.AppGlobals.cSousa + Name, null);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.AppGlobals.cSousa + Name, ex);
			}
		}

		public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			// Only row changes in the main grid update the read-only state.
			if (Dh == MainDh)
			{
				MentReadOnly();
			}
		}

		// 一括見積品の時は依頼納期・依頼数量を入力不可にする
		private void MentReadOnly()
		{
			// A row with no CODE leaves the read-only state as it was.
			if (AlneNix.TextExtensions.isNull(ActiveDh.Database.GetVal("CODE")))
				return;

			if (ru.Code != ActiveDh.Database.Code)
				SqlHelper.GetItemRc(ActiveDh.Database.Code, "", ref ru);

			bool ikkatu = SqlHelper.IkkatuMitumoriHantei(ru.DoSeiban);
			MainDh.SetReadOnlyAndColor("ANDATE", ikkatu);
			MainDh.SetReadOnlyAndColor("AKVOL", ikkatu);
		}

		/// <summary>
		/// Writes one CSV per vendor from the main grid's rows and mails it to that vendor's
		/// section address. Afterwards it sets ISTATUS 2 and IDATE today on every main-grid row
		/// whose vendor address is in the success list. vendor only chooses the subject text; DoMsg
		/// is passed to InitMail.
		/// </summary>
		public void SendMail(string vendor, bool DoMsg)
		{
			string NoInstructMes = AlneNix.MessageTranslator.TransMsg(46626);
			string NoDataMes = AlneNix.MessageTranslator.TransMsg(30898);

			// Mailing is allowed only while the status-1 or status-8 toggle is checked.
			if (!BtnMae.Checked && !BtnHenkou.Checked)
			{
				UiMessages.MsgS(NoInstructMes);
				return;
			}

			if (!MainData.ExistRecord)
			{
				UiMessages.MsgS(NoDataMes);
				return;
			}

			if (!PrintMaeChk(ActiveDh, "r", true))
				return;

			MailDispatcher mailer = new MailDispatcher(null);
			ClickInvoker.MouseHG(this);

			string csvText = "";
			string NowStr = "";
			string columnHeader;

			// writeFun resets csvText to the section's TopLine followed by a header row of rx's
			// column captions, with the loop's leading comma removed.
			Action<AlneNix.TSectRc> writeFun = (srcSect) =>
			{
				csvText = "";

				for (int col = 0; col < rx.Grid.Columns.Count; col++)
				{
					columnHeader = rx.Grid.Columns[col].HeaderText;
					csvText = csvText + "," + columnHeader;
				}

				csvText = mailer.Mailer.TopLine(AlneNix.MessageTranslator.TransMsg(20691), srcSect.Mail, srcSect.BName) + "\r\n" + csvText.Remove(0, 1) + "\r\n";
			};

			StreamWriter outputFile = null;

			try
			{
				// 調達先順に並べておく
				if (MainDh.Grid.SortedColumn == null || MainDh.Grid.SortedColumn.DataPropertyName != "VENDOR")
				{
					// Simulates a header double-click on VENDOR so that one vendor's rows are
					// contiguous; the loop below sends a file each time the vendor changes.
					MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
					DataGridViewCellMouseEventArgs es = new DataGridViewCellMouseEventArgs(MainDh.Grid.Columns["VENDOR"].Index, 0, 0, 0, e);
					MainDh.On_g_ColumnHeaderMouseDoubleClick(null, es);
				}

				string TxMailSubject = AlneNix.MessageTranslator.TransMsg(37582);
				if (AlneNix.TextExtensions.isNotNull(vendor))
					TxMailSubject = AlneNix.MessageTranslator.TransMsg(36487);

				// InitMail returning false ends the method before any file is written.
				if (!mailer.InitMail(TxMailSubject + "\r\n「" + SystemSettings.MailSubjectIrai + AlneNix.MessageTranslator.TransMsg(36482), Fields.fcPrinMate, DoMsg))
					return;

				Err.Begin(AlneNix.MessageTranslator.TransMsg(36463));
				// TextReadWrite is set back to false in the finally block.
				AlneNix.AppGlobals.TextReadWrite = true;
				AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(36463), MainData.RecordCount, "", true);

				mailer.Mailer.Clear();

				string GridStr = "";
				string NewVendor = "";
				string NowVendor = "";
				AlneNix.TSectRc NowSectrc = default(AlneNix.TSectRc);
				AlneNix.TSectRc SendSectrc = default(AlneNix.TSectRc);
				string number = UiMessages.FormatDateTime("yyMMddHHmmss", DateTime.Now);

				// MailGrid gets its columns from rx only once, then combo boxes are set and it is
				// bound to the main table.
				MailGrid.DataSource = null;
				if (MailGrid.Columns.Count < 1)
					rx.Grid.ColumCopy(MailGrid);
				ClickInvoker.SetGridCombBox(MailGrid, MainDh.Database, rx.FrmName, rx.DropDownStr, null);
				MailGrid.DataSource = MainDh.Database.Table;
				for (int row = 0; row < MailGrid.RowCount; row++)
				{
					NewVendor = MainDh.Grid.GetGridStr("VENDOR", row, true);
					SqlHelper.GetSectRc(NewVendor, ref NowSectrc, false, true);

					// Rows whose vendor has no mail address are left out of every file.
					if (AlneNix.TextExtensions.isNull(NowSectrc.Mail))
						continue;

					if (NowVendor != NewVendor)
					{
						// 調達先が変わった時点でメール送信
						if (AlneNix.TextExtensions.isNotNull(NowVendor))
						{
							string FileNameAndPath = AlneNix.AppStartup.Network.MailFolder + "\\RequestForQuotation_" + NowVendor + "_" + number + ".CSV";
							outputFile = new StreamWriter(FileNameAndPath, false, UiMessages.GetEncodingFromName(SystemSettings.CSVFileEncode));
							outputFile.Write(csvText);
							outputFile.Close(); outputFile.Dispose();

							if (mailer.SendMail(SendSectrc.Mail, SystemSettings.MailSubjectIrai, SystemSettings.MailMessageIrai, new List<string> { FileNameAndPath }, true, false))
							{
								_ = mailer.Mailer.Success;
							}
						}

						writeFun(NowSectrc);
					}

					NowStr = "";
					for (int col = 0; col < MailGrid.Columns.Count; col++)
					{
						string GiveTypeStr;
						string NowValStr = "";

						// Columns listed in rx.UserSQLList are filled by running that SQL with
						// each [FLD] placeholder replaced by the quoted cell value; other columns
						// use the grid's display text.
						if (rx.UserSQLList.Keys.Contains(MailGrid.Columns[col].DataPropertyName))
						{
							// ユーザー特殊処理がある場合は其れで出力
							foreach (var pair in rx.UserSQLList)
							{
								if (MailGrid.Columns[col].DataPropertyName == pair.Key)
								{
									AlneNix.TUserSQL tusql = pair.Value;
									GiveTypeStr = tusql.SQLStr;

									foreach (AlneNix.TFld_Type cndRc in tusql.OkikaeList)
									{
										NowValStr = MailGrid.Rows[row].Cells[cndRc.Fld].Value.ToString();
										GiveTypeStr = GiveTypeStr.Replace("[" + cndRc.Fld + "]", SqlHelper.MojiIns(NowValStr));
									}

									GridStr = SqlHelper.GetStr(GiveTypeStr);
								}
							}
						}
						else
							GridStr = MailGrid.GetGridDC(col, row, true);

						// IDATE and NDATE columns always carry today's date with a four-digit
						// year, not the row's value.
						if (AlneNix.TextExtensions.In(MailGrid.Columns[col].DataPropertyName, new string[] { "IDATE", "NDATE" }))
						{
							GridStr = UiMessages.ShowDateFormatY4(AlneNix.AppGlobals.Today19S);
						}
						// Decimal text containing a comma is quoted so it stays one CSV field;
						// 1,200 becomes "1,200".
						if (MailGrid.Columns[col].ValueType == typeof(decimal) && GridStr.Contains(",") && !GridStr.StartsWith("\"") && !GridStr.EndsWith("\""))
							GridStr = "\"" + GridStr + "\"";
						NowStr = NowStr + "," + GridStr;
					}

					csvText = csvText + NowStr.Remove(0, 1) + "\r\n";

					NowVendor = NewVendor;
					SendSectrc = NowSectrc;
				}

				// The last vendor's text is flushed after the loop, re-reading its section record
				// first.
				if (AlneNix.TextExtensions.isNotNull(csvText) && AlneNix.TextExtensions.isNotNull(NowVendor))
				{
					SqlHelper.GetSectRc(NowVendor, ref NowSectrc, true, true);
					if (AlneNix.TextExtensions.isNotNull(NowSectrc.Mail))
					{
						string FileNameAndPath = AlneNix.AppStartup.Network.MailFolder + "\\RequestForQuotation_" + NowVendor + "_" + number + ".CSV";
						outputFile = new StreamWriter(FileNameAndPath, false, UiMessages.GetEncodingFromName(SystemSettings.CSVFileEncode));
						outputFile.Write(csvText);
						outputFile.Close(); outputFile.Dispose();

						if (mailer.SendMail(NowSectrc.Mail, SystemSettings.MailSubjectIrai, SystemSettings.MailMessageIrai, new List<string> { FileNameAndPath }, true, false))
						{
							_ = mailer.Mailer.Success;
						}
					}
				}

				AlneNix.AppStartup.Counter.Stop();

				mailer.EndMailMsg();

				// Status updates run only when at least one mail succeeded. Each matching row has
				// its own transaction, so a failure rolls back only that row.
				if (mailer.Mailer.SuccessList.Count > 0)
				{
					// 成功したメールを依頼済へ
					int MailKensuu = 0;
					for (int MainRow = 0; MainRow < MainDh.Grid.RowCount; MainRow++)
					{
						NewVendor = MainDh.Grid.GetGridStr("VENDOR", MainRow, true);
						SqlHelper.GetSectRc(NewVendor, ref NowSectrc, true, true);
						// Addresses are compared in the form GetComparisonMailAddress returns, so
						// they match the entries in SuccessList.
						if (!AlneNix.TextExtensions.isNull(NowSectrc.Mail) && mailer.Mailer.SuccessList.Contains(mailer.Mailer.GetComparisonMailAddress(NowSectrc.Mail)))
						{
							try
							{
								SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(37583));
								SqlHelper.ExeSQL("update " + AlneNix.AppStartup.IraiTbl + " set ISTATUS=2" +
										",IDATE=" + AlneNix.AppGlobals.Today19S + SqlHelper.SetInputDate(false) +
										" where PORDER=" + SqlHelper.MojiIns(MainDh.Grid.GetGridStr("PORDER", MainRow, true)) +
										" and PEDA=" + MainDh.Grid.GetGridInt("PEDA", MainRow).ToString() +
										" and IBAN=" + MainDh.Grid.GetGridInt("IBAN", MainRow).ToString()
										);
								MailKensuu = MailKensuu + 1;
								SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(37583));
							}
							catch (Exception ex)
							{
								SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(37583), ex);
							}
						}
					}

					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(37584) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37585) + MailKensuu.ToString());

					Redisplay(0);
				}

				Err.End(AlneNix.MessageTranslator.TransMsg(36463));
			}
			catch (Exception ex)
			{
				Err.Show(AlneNix.MessageTranslator.TransMsg(36463), ex, 0);
			}
			finally
			{
				// The finally block unbinds MailGrid, restores the cursor, closes any writer left
				// open and stops the counter.
				MailGrid.DataSource = null;
				ClickInvoker.MouseDef(this);

				if (outputFile != null)
				{
					outputFile.Close(); outputFile.Dispose();
				}

				AlneNix.AppStartup.Counter.Stop();
				AlneNix.AppGlobals.TextReadWrite = false;
			}
		}

		private void CSV_Click(object sender, System.EventArgs e)
		{
			SendMail("", true);
		}

		// 取引先ホストへ依頼を送信する
		private void SendToHost()
		{
			string NoInstructMes = AlneNix.MessageTranslator.TransMsg(46627);
			string NoDataMes = AlneNix.MessageTranslator.TransMsg(30898);

			// Sending is allowed only while the status-1 or status-8 toggle is checked.
			if (!BtnMae.Checked && !BtnHenkou.Checked)
			{
				UiMessages.MsgS(NoInstructMes);
				return;
			}

			if (!MainData.ExistRecord)
			{
				UiMessages.MsgS(NoDataMes);
				return;
			}

			if (!PrintMaeChk(ActiveDh, "r", true))
				return;

			if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(41704) + "\r\n" + AlneNix.MessageTranslator.TransMsg(41705)) == false)
				return;

			try
			{
				// One transaction, opened here and closed after the loop, covers every grid row,
				// so an exception sends all of it to RBTransErr.
				SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(41706));

				AlneNix.OrderDataExchange xc = new AlneNix.OrderDataExchange(AlneNix.TMailServerInfo.Host, SystemSettings);
				AlneNix.SlipTable MtRs = new AlneNix.SlipTable();
				AlneNix.TSlipRc MtData;
				AlneNix.ProjectTable ps = new AlneNix.ProjectTable();
				int flag = 0;

				for (int row = 0; row < MainDh.Grid.RowCount; row++)
				{
					MainData.CurrentIndex = MainDh.Grid.GetDtRowIndex(row);
					SqlHelper.LockWithCode(MainData.Code, true);
					// Only vendors whose GetWeb value is 5 or 6 are sent; other rows are left
					// unchanged.
					if (AlneNix.TextExtensions.In(SqlHelper.GetWeb(MainData.Vendor), new int[] { 5, 6 }))
					{
						// 発注枝(枝番:0)があるか
						if (!MtRs.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, 0)))
						{
							// With no branch-0 slip, project-sourced rows build it in memory from
							// the project row; other rows stop with Err.Exit.
							if (MainData.fromPS == "P")
							{
								if (ps.GetSQL("select * from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch)))
									SqlHelper.CopyDt2Dt(ps, MtRs, null, false, null, true, true);			// 無ければ、プロジェクトから発注枝を作る
								else
									Err.Exit(AlneNix.MessageTranslator.TransMsg(41707) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42335) + "\r\n" + AlneNix.MessageTranslator.TransMsg(19926) + SqlHelper.MakeCodePOrderEMsg(MainData.Code, MainData.POrder, MainData.ProcessBranch));
							}
							else
								Err.Exit(AlneNix.MessageTranslator.TransMsg(41707) + "\r\n" + AlneNix.MessageTranslator.TransMsg(41708) + "\r\n" + AlneNix.MessageTranslator.TransMsg(19926) + SqlHelper.MakeCodePOrderEMsg(MainData.Code, MainData.POrder, MainData.ProcessBranch));
						}
						// The request's answer is copied onto the slip record, except IDATE,
						// before it is sent.
						SqlHelper.CopyDt2Dt(MainData, MtRs, new List<string> { "IDATE" }, false, null, true, true);

						MtData = MtRs.All;
						xc.SlipToHost(MtData, MtData.Vendor, true, "", MainData.BankAccount);
						flag++;
						MainData.IStatus = 2;
						// fromPS S becomes SS, which BtnJyuryou_Click and PnlKoushin_Koushin_Click
						// test before writing host records.
						if (MainData.fromPS == "S")
							MainData.fromPS = MainData.fromPS + "S";
						MainData.IDate = AlneNix.AppGlobals.Today19S;
						MainData.Update(false, "", false, true);
					}
				}

				SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(41706));

				// flag counts the rows sent and is shown in the end message.
				UiMessages.MsgEnd(flag);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(41706), ex);
			}
		}

		private void BtnHost_Click(object sender, System.EventArgs e)
		{
			SendToHost();
		}

		// 単価台帳を取得し、チェック時は決定単価を反映する
		private void UpdateSlipRowBasedOnItemMaster(AlneNix.DataRowEditor data, ref int tid, ref int taxKubu, ref decimal taxRate)
		{
			// tankRc is cleared so the new record built below starts empty.
			AlneNix.TTankRc tankRc = default(AlneNix.TTankRc);
			tankRc.Clear();
			AlneNix.TankTable tankRs = new AlneNix.TankTable();

			string selectStr = "select * ";
			// Slip-sourced rows (S) read only the price, tax, ID and input columns.
			if (data.fromPS.ToUpper() == "S")
				selectStr = "select PRICE,SPRICE,TAXKUBU,TAXRATE,TID,INPUTDATE,INPUTUSER";

			// An existing TankTbl record with this TID, the request's vendor and PRICE 0 returns
			// its tax class and rate to the caller and takes APrice as Price and SPrice. It is
			// saved only when Tankchk is checked.
			if (tid != 0 && tankRs.GetSQL(selectStr + " from " + AlneNix.AppStartup.TankTbl + " where TID=" + tid.ToString() + " and VENDOR=" + SqlHelper.MojiIns(data.Vendor) + " and PRICE=0 "))
			{
				taxKubu = tankRs.TaxClass;
				taxRate = tankRs.TaxRate;
				tankRs.Price = data.APrice;
				tankRs.SPrice = data.APrice;
				if (Tankchk.Checked)
					tankRs.Post(true, false, true);
				return;
			}

			// Otherwise a new record for the code and vendor at APrice is built. With Tankchk
			// checked it gets the next TID and is inserted, and for S rows that TID is returned
			// through tid. Without Tankchk nothing is stored, and taxKubu and taxRate keep the
			// caller's values.
			tankRc.Code = data.Code;
			tankRc.Vendor = data.Vendor;
			tankRc.Price = data.APrice;
			tankRc.SPrice = data.APrice;
			if (Tankchk.Checked)
			{
				tankRc.TID = CommonLib.GetMaxID(AlneNix.AppStartup.TankTbl);
				tankRs.Insert(tankRc, AlneNix.TDMode.err, true, false);
				if (data.fromPS.ToUpper() == "S")
					tid = tankRc.TID;
			}
		}

		/// <summary>
		/// Disposes the designer container's components before the base form is disposed.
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
		/// Designer layout: BarIrai, BarIStatus and BarMail sit in PnlHeader; the eight status
		/// toggles are CheckOnClick and all wired to BtnTo_Click; the BtnTo buttons in PnlKoushin
		/// call the status handlers. The DOSEIBAN checkboxes reload the grid on change, and
		/// BtuIkkatu, BtnHost, PnlKoushin and MailGrid all start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IraiQueryForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.BarIrai = new StatefulToolStrip();
			this.BtnKoushin = new MacroButton(this.components);
			this.BtnPrint = new MacroButton(this.components);
			this.PnlKoushin = new TransactionPanel();
			this.Tankchk = new BindingCheckBox();
			this.BSeibanchk = new BindingCheckBox();
			this.FSeibanchk = new BindingCheckBox();
			this.FMRPchk = new BindingCheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.BtnTo2 = new MacroButton2();
			this.label19 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.BtnTo3 = new MacroButton2();
			this.BtnTo1 = new MacroButton2();
			this.label18 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.BtnTo9 = new MacroButton2();
			this.label20 = new System.Windows.Forms.Label();
			this.BtnTo5 = new MacroButton2();
			this.BtnToMoto = new MacroButton2();
			this.BarIStatus = new StatefulToolStrip();
			this.BtnJyunbi = new MacroButton(this.components);
			this.BtnMae = new MacroButton(this.components);
			this.BtnSumi = new MacroButton(this.components);
			this.BtnJyuryou = new MacroButton(this.components);
			this.BtnKettei = new MacroButton(this.components);
			this.BtnTehaiSumi = new MacroButton(this.components);
			this.BtnHenkou = new MacroButton(this.components);
			this.BtnTaishouGai = new MacroButton(this.components);
			this.BarMail = new SingleButtonToolBar();
			this.BtuIkkatu = new MacroButton(this.components);
			this.BtnHost = new MacroButton(this.components);
			this.MailGrid = new OrderGrid(this.components);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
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
			this.BarIrai.SuspendLayout();
			this.PnlKoushin.SuspendLayout();
			this.BarIStatus.SuspendLayout();
			this.BarMail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MailGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarMail);
			this.PnlHeader.Controls.Add(this.BarIStatus);
			this.PnlHeader.Controls.Add(this.BarIrai);
			this.PnlHeader.Size = new System.Drawing.Size(1597, 38);
			this.PnlHeader.Controls.SetChildIndex(this.BarIrai, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarIStatus, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarMail, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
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
			// BarIrai
			// 
			this.BarIrai._AllUpOnClosing = false;
			this.BarIrai.ClickThrough = false;
			this.BarIrai.Dock = System.Windows.Forms.DockStyle.None;
			this.BarIrai.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BtnKoushin,
			this.BtnPrint});
			this.BarIrai.Location = new System.Drawing.Point(637, 2);
			this.BarIrai.Name = "BarIrai";
			this.BarIrai.Size = new System.Drawing.Size(84, 25);
			this.BarIrai.TabIndex = 22;
			this.BarIrai.Text = "tBar1";
			// 
			// BtnKoushin
			// 
			this.BtnKoushin._WriteSelectedRows = true;
			this.BtnKoushin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKoushin.ForeColor = System.Drawing.Color.Maroon;
			this.BtnKoushin.Image = ((System.Drawing.Image)(resources.GetObject("BtnKoushin.Image")));
			this.BtnKoushin.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKoushin.Name = "BtnKoushin";
			this.BtnKoushin.Size = new System.Drawing.Size(36, 22);
			this.BtnKoushin.Text = AlneNix.MessageTranslator.TransMsg(4807);
			this.BtnKoushin.ToolTipText = AlneNix.MessageTranslator.TransMsg(34194);
			this.BtnKoushin.Click += new System.EventHandler(this.BtnKoushin_Click);
			// 
			// BtnPrint
			// 
			this.BtnPrint._WriteSelectedRows = true;
			this.BtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnPrint.ForeColor = System.Drawing.Color.Maroon;
			this.BtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrint.Image")));
			this.BtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnPrint.Name = "BtnPrint";
			this.BtnPrint.Size = new System.Drawing.Size(36, 22);
			this.BtnPrint.Text = AlneNix.MessageTranslator.TransMsg(1936);
			this.BtnPrint.ToolTipText = AlneNix.MessageTranslator.TransMsg(34195);
			this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
			// 
			// PnlKoushin
			// 
			this.PnlKoushin._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
			this.PnlKoushin._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
			this.PnlKoushin._CanClose = true;
			this.PnlKoushin._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
			this.PnlKoushin._HeaderText = AlneNix.MessageTranslator.TransMsg(34196);
			this.PnlKoushin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PnlKoushin.Controls.Add(this.Tankchk);
			this.PnlKoushin.Controls.Add(this.BSeibanchk);
			this.PnlKoushin.Controls.Add(this.FSeibanchk);
			this.PnlKoushin.Controls.Add(this.FMRPchk);
			this.PnlKoushin.Controls.Add(this.label12);
			this.PnlKoushin.Controls.Add(this.BtnTo2);
			this.PnlKoushin.Controls.Add(this.label19);
			this.PnlKoushin.Controls.Add(this.label11);
			this.PnlKoushin.Controls.Add(this.BtnTo3);
			this.PnlKoushin.Controls.Add(this.BtnTo1);
			this.PnlKoushin.Controls.Add(this.label18);
			this.PnlKoushin.Controls.Add(this.label21);
			this.PnlKoushin.Controls.Add(this.label22);
			this.PnlKoushin.Controls.Add(this.BtnTo9);
			this.PnlKoushin.Controls.Add(this.label20);
			this.PnlKoushin.Controls.Add(this.BtnTo5);
			this.PnlKoushin.Controls.Add(this.BtnToMoto);
			this.PnlKoushin.Location = new System.Drawing.Point(365, 39);
			this.PnlKoushin.MinimumSize = new System.Drawing.Size(100, 28);
			this.PnlKoushin.Name = "PnlKoushin";
			this.PnlKoushin.OriginalHeight = 0;
			this.PnlKoushin.Size = new System.Drawing.Size(457, 349);
			this.PnlKoushin.TabIndex = 104;
			this.PnlKoushin.Visible = false;
			// 
			// Tankchk
			// 
			this.Tankchk._PropertyName = "";
			this.Tankchk._Text = AlneNix.MessageTranslator.TransMsg(46613);
			this.Tankchk._UseSSBinding = false;
			this.Tankchk.AutoSize = true;
			this.Tankchk.Checked = true;
			this.Tankchk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.Tankchk.Location = new System.Drawing.Point(104, 312);
			this.Tankchk.Name = "Tankchk";
			this.Tankchk.Size = new System.Drawing.Size(126, 16);
			this.Tankchk.TabIndex = 32;
			this.Tankchk.Text = AlneNix.MessageTranslator.TransMsg(46613);
			this.Tankchk.UseVisualStyleBackColor = true;
			// 
			// BSeibanchk
			// 
			this.BSeibanchk._PropertyName = "";
			this.BSeibanchk._Text = AlneNix.MessageTranslator.TransMsg(46614);
			this.BSeibanchk._UseSSBinding = false;
			this.BSeibanchk.AutoSize = true;
			this.BSeibanchk.Checked = true;
			this.BSeibanchk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.BSeibanchk.Location = new System.Drawing.Point(104, 290);
			this.BSeibanchk.Name = "BSeibanchk";
			this.BSeibanchk.Size = new System.Drawing.Size(184, 16);
			this.BSeibanchk.TabIndex = 31;
			this.BSeibanchk.Text = AlneNix.MessageTranslator.TransMsg(46614);
			this.BSeibanchk.UseVisualStyleBackColor = true;
			this.BSeibanchk.CheckedChanged += new System.EventHandler(this.BtnSaiHyouji_Click);
			// 
			// FSeibanchk
			// 
			this.FSeibanchk._PropertyName = "";
			this.FSeibanchk._Text = AlneNix.MessageTranslator.TransMsg(46615);
			this.FSeibanchk._UseSSBinding = false;
			this.FSeibanchk.AutoSize = true;
			this.FSeibanchk.Checked = true;
			this.FSeibanchk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.FSeibanchk.Location = new System.Drawing.Point(104, 268);
			this.FSeibanchk.Name = "FSeibanchk";
			this.FSeibanchk.Size = new System.Drawing.Size(183, 16);
			this.FSeibanchk.TabIndex = 30;
			this.FSeibanchk.Text = AlneNix.MessageTranslator.TransMsg(46615);
			this.FSeibanchk.UseVisualStyleBackColor = true;
			this.FSeibanchk.CheckedChanged += new System.EventHandler(this.BtnSaiHyouji_Click);
			// 
			// FMRPchk
			// 
			this.FMRPchk._PropertyName = "";
			this.FMRPchk._Text = AlneNix.MessageTranslator.TransMsg(46616);
			this.FMRPchk._UseSSBinding = false;
			this.FMRPchk.AutoSize = true;
			this.FMRPchk.Checked = true;
			this.FMRPchk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.FMRPchk.Location = new System.Drawing.Point(104, 246);
			this.FMRPchk.Name = "FMRPchk";
			this.FMRPchk.Size = new System.Drawing.Size(183, 16);
			this.FMRPchk.TabIndex = 29;
			this.FMRPchk.Text = AlneNix.MessageTranslator.TransMsg(46616);
			this.FMRPchk.UseVisualStyleBackColor = true;
			this.FMRPchk.CheckedChanged += new System.EventHandler(this.BtnSaiHyouji_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(103, 104);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(289, 12);
			this.label12.TabIndex = 28;
			this.label12.Text = AlneNix.MessageTranslator.TransMsg(46617);
			// 
			// BtnTo2
			// 
			this.BtnTo2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnTo2.Location = new System.Drawing.Point(29, 99);
			this.BtnTo2.Name = "BtnTo2";
			this.BtnTo2.Size = new System.Drawing.Size(51, 23);
			this.BtnTo2.TabIndex = 27;
			this.BtnTo2.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnTo2.UseVisualStyleBackColor = true;
			this.BtnTo2.Click += new System.EventHandler(this.BtnMae_Click);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(103, 72);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(192, 12);
			this.label19.TabIndex = 24;
			this.label19.Text = AlneNix.MessageTranslator.TransMsg(46618);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(103, 136);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(326, 12);
			this.label11.TabIndex = 26;
			this.label11.Text = AlneNix.MessageTranslator.TransMsg(46619);
			// 
			// BtnTo3
			// 
			this.BtnTo3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnTo3.Location = new System.Drawing.Point(29, 131);
			this.BtnTo3.Name = "BtnTo3";
			this.BtnTo3.Size = new System.Drawing.Size(51, 23);
			this.BtnTo3.TabIndex = 25;
			this.BtnTo3.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnTo3.UseVisualStyleBackColor = true;
			this.BtnTo3.Click += new System.EventHandler(this.BtnSumi_Click);
			// 
			// BtnTo1
			// 
			this.BtnTo1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnTo1.Location = new System.Drawing.Point(29, 67);
			this.BtnTo1.Name = "BtnTo1";
			this.BtnTo1.Size = new System.Drawing.Size(51, 23);
			this.BtnTo1.TabIndex = 23;
			this.BtnTo1.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnTo1.UseVisualStyleBackColor = true;
			this.BtnTo1.Click += new System.EventHandler(this.BtnJyunbi_Click);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(103, 44);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(155, 12);
			this.label18.TabIndex = 15;
			this.label18.Text = AlneNix.MessageTranslator.TransMsg(34200);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(103, 167);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(284, 12);
			this.label21.TabIndex = 19;
			this.label21.Text = AlneNix.MessageTranslator.TransMsg(46620);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(103, 225);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(189, 12);
			this.label22.TabIndex = 21;
			this.label22.Text = AlneNix.MessageTranslator.TransMsg(46621);
			// 
			// BtnTo9
			// 
			this.BtnTo9.Location = new System.Drawing.Point(29, 162);
			this.BtnTo9.Name = "BtnTo9";
			this.BtnTo9.Size = new System.Drawing.Size(51, 23);
			this.BtnTo9.TabIndex = 16;
			this.BtnTo9.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnTo9.UseVisualStyleBackColor = true;
			this.BtnTo9.Click += new System.EventHandler(this.BtnJyuryou_Click);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(103, 196);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(184, 12);
			this.label20.TabIndex = 20;
			this.label20.Text = AlneNix.MessageTranslator.TransMsg(46622);
			// 
			// BtnTo5
			// 
			this.BtnTo5.Location = new System.Drawing.Point(29, 191);
			this.BtnTo5.Name = "BtnTo5";
			this.BtnTo5.Size = new System.Drawing.Size(51, 23);
			this.BtnTo5.TabIndex = 17;
			this.BtnTo5.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnTo5.UseVisualStyleBackColor = true;
			this.BtnTo5.Click += new System.EventHandler(this.BtnKettei_Click);
			// 
			// BtnToMoto
			// 
			this.BtnToMoto.Location = new System.Drawing.Point(29, 220);
			this.BtnToMoto.Name = "BtnToMoto";
			this.BtnToMoto.Size = new System.Drawing.Size(51, 23);
			this.BtnToMoto.TabIndex = 18;
			this.BtnToMoto.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnToMoto.UseVisualStyleBackColor = true;
			this.BtnToMoto.Click += new System.EventHandler(this.PnlKoushin_Koushin_Click);
			// 
			// BarIStatus
			// 
			this.BarIStatus._AllUpOnClosing = false;
			this.BarIStatus.ClickThrough = false;
			this.BarIStatus.Dock = System.Windows.Forms.DockStyle.None;
			this.BarIStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BtnJyunbi,
			this.BtnMae,
			this.BtnSumi,
			this.BtnJyuryou,
			this.BtnKettei,
			this.BtnTehaiSumi,
			this.BtnHenkou,
			this.BtnTaishouGai});
			this.BarIStatus.Location = new System.Drawing.Point(765, 2);
			this.BarIStatus.Name = "BarIStatus";
			this.BarIStatus.Size = new System.Drawing.Size(432, 25);
			this.BarIStatus.TabIndex = 20;
			this.BarIStatus.Text = "taBar1";
			// 
			// BtnJyunbi
			// 
			this.BtnJyunbi._WriteSelectedRows = true;
			this.BtnJyunbi.AccessibleName = "ip";
			this.BtnJyunbi.CheckOnClick = true;
			this.BtnJyunbi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnJyunbi.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnJyunbi.Image = ((System.Drawing.Image)(resources.GetObject("BtnJyunbi.Image")));
			this.BtnJyunbi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnJyunbi.Name = "BtnJyunbi";
			this.BtnJyunbi.Size = new System.Drawing.Size(48, 22);
			this.BtnJyunbi.Text = AlneNix.MessageTranslator.TransMsg(34204);
			this.BtnJyunbi.ToolTipText = AlneNix.MessageTranslator.TransMsg(34205);
			this.BtnJyunbi.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnMae
			// 
			this.BtnMae._WriteSelectedRows = true;
			this.BtnMae.AccessibleName = "ip";
			this.BtnMae.CheckOnClick = true;
			this.BtnMae.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnMae.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnMae.Image = ((System.Drawing.Image)(resources.GetObject("BtnMae.Image")));
			this.BtnMae.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnMae.Name = "BtnMae";
			this.BtnMae.Size = new System.Drawing.Size(48, 22);
			this.BtnMae.Text = AlneNix.MessageTranslator.TransMsg(34206);
			this.BtnMae.ToolTipText = AlneNix.MessageTranslator.TransMsg(34207);
			this.BtnMae.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnSumi
			// 
			this.BtnSumi._WriteSelectedRows = true;
			this.BtnSumi.AccessibleName = "ip";
			this.BtnSumi.CheckOnClick = true;
			this.BtnSumi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnSumi.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnSumi.Image = ((System.Drawing.Image)(resources.GetObject("BtnSumi.Image")));
			this.BtnSumi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSumi.Name = "BtnSumi";
			this.BtnSumi.Size = new System.Drawing.Size(60, 22);
			this.BtnSumi.Text = AlneNix.MessageTranslator.TransMsg(34208);
			this.BtnSumi.ToolTipText = AlneNix.MessageTranslator.TransMsg(34209);
			this.BtnSumi.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnJyuryou
			// 
			this.BtnJyuryou._WriteSelectedRows = true;
			this.BtnJyuryou.AccessibleName = "ip";
			this.BtnJyuryou.CheckOnClick = true;
			this.BtnJyuryou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnJyuryou.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnJyuryou.Image = ((System.Drawing.Image)(resources.GetObject("BtnJyuryou.Image")));
			this.BtnJyuryou.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnJyuryou.Name = "BtnJyuryou";
			this.BtnJyuryou.Size = new System.Drawing.Size(60, 22);
			this.BtnJyuryou.Text = AlneNix.MessageTranslator.TransMsg(34210);
			this.BtnJyuryou.ToolTipText = AlneNix.MessageTranslator.TransMsg(34211);
			this.BtnJyuryou.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnKettei
			// 
			this.BtnKettei._WriteSelectedRows = true;
			this.BtnKettei.AccessibleName = "ip";
			this.BtnKettei.CheckOnClick = true;
			this.BtnKettei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKettei.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKettei.Image = ((System.Drawing.Image)(resources.GetObject("BtnKettei.Image")));
			this.BtnKettei.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKettei.Name = "BtnKettei";
			this.BtnKettei.Size = new System.Drawing.Size(36, 22);
			this.BtnKettei.Text = AlneNix.MessageTranslator.TransMsg(34212);
			this.BtnKettei.ToolTipText = AlneNix.MessageTranslator.TransMsg(34213);
			this.BtnKettei.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnTehaiSumi
			// 
			this.BtnTehaiSumi._WriteSelectedRows = true;
			this.BtnTehaiSumi.AccessibleName = "ip";
			this.BtnTehaiSumi.CheckOnClick = true;
			this.BtnTehaiSumi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTehaiSumi.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnTehaiSumi.Image = ((System.Drawing.Image)(resources.GetObject("BtnTehaiSumi.Image")));
			this.BtnTehaiSumi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTehaiSumi.Name = "BtnTehaiSumi";
			this.BtnTehaiSumi.Size = new System.Drawing.Size(60, 22);
			this.BtnTehaiSumi.Text = AlneNix.MessageTranslator.TransMsg(34214);
			this.BtnTehaiSumi.ToolTipText = AlneNix.MessageTranslator.TransMsg(34215);
			this.BtnTehaiSumi.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnHenkou
			// 
			this.BtnHenkou._WriteSelectedRows = true;
			this.BtnHenkou.AccessibleName = "ip";
			this.BtnHenkou.CheckOnClick = true;
			this.BtnHenkou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnHenkou.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnHenkou.Image = ((System.Drawing.Image)(resources.GetObject("BtnHenkou.Image")));
			this.BtnHenkou.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnHenkou.Name = "BtnHenkou";
			this.BtnHenkou.Size = new System.Drawing.Size(60, 22);
			this.BtnHenkou.Text = AlneNix.MessageTranslator.TransMsg(34216);
			this.BtnHenkou.ToolTipText = AlneNix.MessageTranslator.TransMsg(34217);
			this.BtnHenkou.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BtnTaishouGai
			// 
			this.BtnTaishouGai._WriteSelectedRows = true;
			this.BtnTaishouGai.AccessibleName = "ip";
			this.BtnTaishouGai.CheckOnClick = true;
			this.BtnTaishouGai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTaishouGai.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnTaishouGai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTaishouGai.Image")));
			this.BtnTaishouGai.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTaishouGai.Name = "BtnTaishouGai";
			this.BtnTaishouGai.Size = new System.Drawing.Size(48, 22);
			this.BtnTaishouGai.Text = AlneNix.MessageTranslator.TransMsg(11884);
			this.BtnTaishouGai.ToolTipText = AlneNix.MessageTranslator.TransMsg(34218);
			this.BtnTaishouGai.Click += new System.EventHandler(this.BtnTo_Click);
			// 
			// BarMail
			// 
			this.BarMail._AllUpOnClosing = false;
			this.BarMail._Hint = "";
			this.BarMail.ClickThrough = false;
			this.BarMail.Dock = System.Windows.Forms.DockStyle.None;
			this.BarMail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BtuIkkatu,
			this.BtnHost});
			this.BarMail.Location = new System.Drawing.Point(751, 2);
			this.BarMail.Name = "BarMail";
			this.BarMail.Size = new System.Drawing.Size(35, 25);
			this.BarMail.TabIndex = 23;
			this.BarMail.Text = "taBar1";
			// 
			// BtuIkkatu
			// 
			this.BtuIkkatu._WriteSelectedRows = true;
			this.BtuIkkatu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtuIkkatu.Image = ((System.Drawing.Image)(resources.GetObject("BtuIkkatu.Image")));
			this.BtuIkkatu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtuIkkatu.Name = "BtuIkkatu";
			this.BtuIkkatu.Size = new System.Drawing.Size(60, 22);
			this.BtuIkkatu.Text = AlneNix.MessageTranslator.TransMsg(36489);
			this.BtuIkkatu.ToolTipText = AlneNix.MessageTranslator.TransMsg(36490);
			this.BtuIkkatu.Visible = false;
			this.BtuIkkatu.Click += new System.EventHandler(this.CSV_Click);
			// 
			// BtnHost
			// 
			this.BtnHost._WriteSelectedRows = true;
			this.BtnHost.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnHost.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnHost.Image = ((System.Drawing.Image)(resources.GetObject("BtnHost.Image")));
			this.BtnHost.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnHost.Name = "BtnHost";
			this.BtnHost.Size = new System.Drawing.Size(60, 22);
			this.BtnHost.Text = AlneNix.MessageTranslator.TransMsg(41690);
			this.BtnHost.ToolTipText = AlneNix.MessageTranslator.TransMsg(41691);
			this.BtnHost.Visible = false;
			this.BtnHost.Click += new System.EventHandler(this.BtnHost_Click);
			// 
			// MailGrid
			// 
			this.MailGrid.RowAKubu = "";
			this.MailGrid.AllowUserToAddRows = false;
			this.MailGrid.AllowUserToOrderColumns = true;
			this.MailGrid.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
			this.MailGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.MailGrid.Code = "";
			this.MailGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.MailGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.MailGrid.EnableHeadersVisualStyles = false;
			this.MailGrid.FDate = "";
			this.MailGrid.Hand = 0;
			this.MailGrid.Location = new System.Drawing.Point(188, 147);
			this.MailGrid.MultiSelect = false;
			this.MailGrid.Name = "MailGrid";
			this.MailGrid.RowPEda = 0;
			this.MailGrid.POrder = "";
			this.MailGrid.RowRBan = 0;
			this.MailGrid.RowHeadersWidth = 21;
			this.MailGrid.RowTemplate.Height = 21;
			this.MailGrid.Size = new System.Drawing.Size(59, 51);
			this.MailGrid.TabIndex = 105;
			this.MailGrid.Visible = false;
			// 
			// IraiQueryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1222, 599);
			this.Controls.Add(this.MailGrid);
			this.Controls.Add(this.PnlKoushin);
			this.Name = "QIrai";
			this.Text = "QIrai";
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.PnlKoushin, 0);
			this.Controls.SetChildIndex(this.MailGrid, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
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
			this.BarIrai.ResumeLayout(false);
			this.BarIrai.PerformLayout();
			this.PnlKoushin.ResumeLayout(false);
			this.PnlKoushin.PerformLayout();
			this.BarIStatus.ResumeLayout(false);
			this.BarIStatus.PerformLayout();
			this.BarMail.ResumeLayout(false);
			this.BarMail.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MailGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
