/*
 * Colours required fields, locks fields, enforces edit rules and drives the new/save/cancel
 * workflow for a project entry form that shows data through several data-house panels (ActiveDh,
 * ProjNaviDh, mainProjectHandler). ApplyRequiredColors makes three colouring passes. A
 * new-versus-existing test on MainData.DbState decides which fields, such as CODE, become
 * read-only. The save path runs validation and defaults on seibanRecord, then writes through
 * mainProjectHandler inside a SqlHelper transaction that is rolled back in the catch. On the
 * grids, OnEditingControlShowing decides per cell whether editing is allowed, and On_CalcFields
 * recomputes derived amounts and paints cell backgrounds. Both methods consult the same column
 * names and the status sets fixedStatuses, chainStatuses and kvolLockPStatuses.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace OrderEntry
{
	public partial class ProjectEditForm : DataEntryForm
	{
		// 必須入力フィールドの色付け
		private void ApplyRequiredColors(bool fse = true)
		{
			// cbMust starts as the required colour but can be reassigned to white at the
			// new-record step below; that later value is what the navigation SEIBAN and main NAME
			// colouring further down use.
			System.Drawing.Color cbMust = AlneNix.AppGlobals.RequiredColor;
			System.Drawing.Color cbNoon = System.Drawing.Color.White;
			// Every child of MeisaiPanel is cast to EditDbControl, so any other control type
			// placed in these panels would throw InvalidCastException.
			foreach (Control ctl in ActiveDh.MeisaiPanel.Controls)
			{
				// Fields in this list get value-based colouring; any other field falls through to
				// the generic rule of being required, empty and editable.
				if (AlneNix.TextExtensions.In(((EditDbControl)ctl)._DataField,
							"SEIBAN", "CODE", "KVOL",
							"BUMO", "VENDOR", "HOKAN",
							"PDATE", "NDATE"))
				{
					// When the menu option is off, required fields in the list are skipped
					// entirely, neither coloured nor cleared. A decimal field is coloured when
					// empty or parsing to zero, so a KVOL of "0" turns required. Other fields are
					// coloured only when empty, and are reset to white only if they currently hold
					// the required colour, which leaves read-only colours intact.
					if (MenuColorRequiredField.Checked || ! ActiveDh.RequiredList.Contains(((EditDbControl)ctl)._DataField))
					{
						// Decimalの時は０の行に色をつける
						if (AlneNix.TextExtensions.In( ((EditDbControl)ctl)._FieldType, AlneNix.AppGlobals.TFieldType.ftDecimal) == true
							&& (AlneNix.TextExtensions.isNull( ((EditDbControl)ctl)._StrVal ) == true || UiMessages.ConvD(((EditDbControl)ctl)._StrVal) == (decimal)0))
						{
							((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
						}
						else if (AlneNix.TextExtensions.isNull( ((EditDbControl)ctl)._StrVal ) == true)
						{
							((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
						}
						else if (((EditDbControl)ctl)._BackColor == AlneNix.AppGlobals.RequiredColor)
						{
							((EditDbControl)ctl)._BackColor = System.Drawing.Color.White;
						}

						// 工事台帳明細
						var et_ProjNameEd = ActiveDh.FindEditDb("NAME", false);
						// This NAME step sits inside the loop, so it repeats for each matching
						// control. Its outcome depends only on MainData and the menu state, not on
						// ctl.
						if (et_ProjNameEd != null && !et_ProjNameEd._ReadOnly && AlneNix.TextExtensions.isNull(MainData.Name) == true && MenuColorRequiredField.Checked)
						{
							// 工事名称背景色
							et_ProjNameEd._BackColor = cbMust;
						}
						// 商品区分
						else if (et_ProjNameEd != null && AlneNix.TextExtensions.In(SqlHelper.GetProjOnlyWithNewCode(MainData.Code), 2, 3) == true)
						{
							// 工事名称背景色
							et_ProjNameEd._BackColor = cbNoon;
						}
						// 工事台帳画面参照はコードが変えられない
						bool et_ProjRefer = MainData.DbState != System.Data.DataRowState.Added;

						// 工事コード
						EditDbControl eu_ProjSeibanEd = ActiveDh.FindEditDb("CODE", false);
						// CODE becomes read-only for any row whose DbState is not Added, so only a
						// newly added row can change its code.
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						// For an existing row, both the form-level code button and the control's
						// own button are hidden, so no code can be entered through them.
						if (et_ProjRefer)
						{
							// 工事コード背景色
							if (eu_ProjSeibanEd != null) eu_ProjSeibanEd._BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;

							codeEditButton.Visible = false;
							if (eu_ProjSeibanEd != null) eu_ProjSeibanEd.EditDbBtn0.Visible = false;
						}
						else
						{
							// For a new row, the code field is forced back to white, and both
							// buttons reappear.
							if (eu_ProjSeibanEd != null) eu_ProjSeibanEd._BackColor = cbNoon;

							codeEditButton.Visible = true;
							if (eu_ProjSeibanEd != null) eu_ProjSeibanEd.EditDbBtn0.Visible = true;
						}
						// The same read-only flag is spread over a fixed list of related fields.
						// Each lookup passes false and is null-checked, so a field missing from
						// the panel is simply skipped.
						eu_ProjSeibanEd = ActiveDh.FindEditDb("DKAKU", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("DOSEIBAN", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("LEAD", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("PICKKU", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("VENDORNAME", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("DESNAME", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("BUSHO", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("HITO", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("TEL", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("ZIP", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("ADR1", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("ADR2", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("MAIL", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						eu_ProjSeibanEd = ActiveDh.FindEditDb("WEB", false);
						if (eu_ProjSeibanEd != null)
						{
							eu_ProjSeibanEd._ReadOnly = et_ProjRefer;
						}
						// 新規の時は工事名称の色を決める
						if (et_ProjRefer == false)
						{
							// For a new row, NAME colour is decided by emptiness alone, regardless
							// of the menu option, and overrides the earlier NAME colouring.
							// Because cbMust itself is reassigned here, a filled name leaves
							// cbMust white for the later passes.
							if (AlneNix.TextExtensions.isNull( MainData.Name ) == true)
							{
								cbMust = AlneNix.AppGlobals.RequiredColor;
							}
							else
							{
								cbMust = System.Drawing.Color.White;
							}
							// Unlike the other lookups, this result is used without a null check,
							// so NAME must exist in ActiveDh whenever a new row reaches this step.
							var ePjNmEdtNm = ActiveDh.FindEditDb("NAME", true);
							ePjNmEdtNm._BackColor = cbMust; // NameEd
						}
					}
				}
				else if (ActiveDh.RequiredList.Contains(((EditDbControl)ctl)._DataField) && AlneNix.TextExtensions.isNull(((EditDbControl)ctl)._Value) == true && ((EditDbControl)ctl)._ReadOnly == false)
				{
					((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
				}
				else if (((EditDbControl)ctl)._BackColor == AlneNix.AppGlobals.RequiredColor)
				{
					((EditDbControl)ctl)._BackColor = System.Drawing.Color.White;
				}
			}
			// The navigation panel is recoloured only when its toggle button works as a check
			// button and the required-colour menu is on.
			if (BarNaviPnl.BtnV.CheckOnClick && MenuColorRequiredField.Checked)
			{
				foreach (Control ctl in ProjNaviDh.MeisaiPanel.Controls)
				{
					// For a field that is required, empty and editable, this sets the required
					// colour. Otherwise it clears only the required colour and leaves other
					// backgrounds untouched.
					if (ProjNaviDh.RequiredList.Contains(((EditDbControl)ctl)._DataField) && AlneNix.TextExtensions.isNull(((EditDbControl)ctl)._Value) && ((EditDbControl)ctl)._ReadOnly == false)
					{
						((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
					}
					else if (((EditDbControl)ctl)._BackColor == AlneNix.AppGlobals.RequiredColor)
					{
						((EditDbControl)ctl)._BackColor = System.Drawing.Color.White;
					}
				}
				// 工事台帳明細
				var et_PjNavSeibanEdt = ProjNaviDh.FindEditDb("SEIBAN", false);
				// SEIBAN uses cbMust, so after a new row with a filled name has set cbMust to
				// white, an empty SEIBAN is painted white here as well.
				if (et_PjNavSeibanEdt != null && ! et_PjNavSeibanEdt._ReadOnly && AlneNix.TextExtensions.isNull(ProjNaviData.Seiban))
				{
					// 工事番号背景色
					et_PjNavSeibanEdt._BackColor = cbMust;
				}
				else if (et_PjNavSeibanEdt != null)
				{
					// 工事番号背景色
					et_PjNavSeibanEdt._BackColor = cbNoon;
				}
			}
			// The third pass covers the main project panel. Its list includes NAME, and a filled
			// value is set to white unconditionally rather than only when it was
			// required-coloured.
			foreach (Control ctl in mainProjectHandler.MeisaiPanel.Controls)
			{
				if (AlneNix.TextExtensions.In(((EditDbControl)ctl)._DataField,
							"SEIBAN", "CODE", "KVOL",
							"BUMO", "NAME", "NDATE")) {
					// The same test as the first pass applies here: with the menu off, required
					// fields in the list are skipped.
					if (MenuColorRequiredField.Checked || ! mainProjectHandler.RequiredList.Contains(((EditDbControl)ctl)._DataField)) {
						if (AlneNix.TextExtensions.In(((EditDbControl)ctl)._FieldType, AlneNix.AppGlobals.TFieldType.ftDecimal) == true
							&& (AlneNix.TextExtensions.isNull( ((EditDbControl)ctl)._StrVal ) == true || UiMessages.ConvD(((EditDbControl)ctl)._StrVal) == (decimal)0))
						{
							((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
						}
						else if (AlneNix.TextExtensions.isNull( ((EditDbControl)ctl)._StrVal ) == true)
						{
							((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
						}
						else 
						{
							((EditDbControl)ctl)._BackColor = System.Drawing.Color.White;
						}
					}
					// 工事名称背景色
					var nameEd = mainProjectHandler.FindEditDb("NAME", false);
					// NAME follows seibanRecord.Name, not MainData.Name, and uses cbMust, which
					// may already be white from the new-record step.
					if (nameEd != null && AlneNix.TextExtensions.isNull(seibanRecord.Name) == true)
					{
						nameEd._BackColor = cbMust; // NameEd
					}
					else if (nameEd != null)
					{
						nameEd._BackColor = cbNoon;
					}
				}
				else if (mainProjectHandler.RequiredList.Contains(((EditDbControl)ctl)._DataField) && AlneNix.TextExtensions.isNull(((EditDbControl)ctl)._Value) == true && ((EditDbControl)ctl)._ReadOnly == false)
				{
					((EditDbControl)ctl)._BackColor = AlneNix.AppGlobals.RequiredColor;
				}
				else if (((EditDbControl)ctl)._BackColor == AlneNix.AppGlobals.RequiredColor)
				{
					((EditDbControl)ctl)._BackColor = System.Drawing.Color.White;
				}
			}
		}
		/// <summary>
		/// メニュー編集 / 必須項目の色付け
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void On_MenuColorRequiredField_Click(System.Object sender, System.EventArgs e)
		{
			// The base handler runs first, so Change and MenuColorRequiredField.Checked already
			// reflect the click when they are read below.
			base.On_MenuColorRequiredField_Click(sender, e);
			if (Change)
			{
				// When Change is true, both the main and navigation panels are recoloured;
				// otherwise both have their required colouring switched off.
				mainProjectHandler.SetRequiredColor(false);
			}
			else
			{
				mainProjectHandler.SetRequiredColorOff();
			}
			if (Change)
			{
				ProjNaviDh.SetRequiredColor(false);
			}
			else
			{
				ProjNaviDh.SetRequiredColorOff();
			}
			// NAME and navigation SEIBAN are then set explicitly with the fixed required colour,
			// not cbMust. They turn white unless the field is editable, empty and the menu is
			// checked.
			EditDbControl nameEd = mainProjectHandler.FindEditDb("NAME", false);
			if (nameEd != null && ! nameEd._ReadOnly && AlneNix.TextExtensions.isNull(seibanRecord.Name) == true && MenuColorRequiredField.Checked)
			{
				// 工事名称背景色
				nameEd._BackColor = AlneNix.AppGlobals.RequiredColor;
			}
			else if (nameEd != null)
			{
				nameEd._BackColor = System.Drawing.Color.White;
			}
			// 工事台帳明細
			nameEd = ProjNaviDh.FindEditDb("SEIBAN", false);
			if (nameEd != null && ! nameEd._ReadOnly && AlneNix.TextExtensions.isNull(ProjNaviData.Seiban) == true && MenuColorRequiredField.Checked)
			{
				// 工事番号背景色
				nameEd._BackColor = AlneNix.AppGlobals.RequiredColor;
			}
			else if (nameEd != null)
			{
				nameEd._BackColor = System.Drawing.Color.White;
			}
		}
		public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
		{
			// The non-short-circuit & evaluates both comparisons, which gives the same result as
			// && for these bools.
			if (System.Object.ReferenceEquals(Dh, MainDh) == true & NewRecord == true)
			{
				// 新規の時
				if (this.BtnAdd00.Enabled == false)
				{
					// After a new main record is committed, the skip/button state is reset, but
					// only while the Add button is disabled.
					SetBtnAndSkipFlg(false);
				}
			}
			// An update of the main record with the redisplay flag set reloads the filtered data,
			// except in text read/write mode.
			if (System.Object.ReferenceEquals(Dh, MainDh) == true && NewRecord == false && MasterChecker.NeedSaihyoujiFlg == true)
			{
				// 要再表示フラグ
				if (AlneNix.AppGlobals.TextReadWrite == false)
				{
					MainDh.GetSiboriData(true);
				}
			}

			// After an update, the detail panel is redisplayed and OrgRc is re-snapshotted from
			// the table, so later comparisons start from the saved values.
			if (System.Object.ReferenceEquals(Dh, MainDh) == true && NewRecord == false)
			{
				Dh.MeisaiHyouji();

				OrgRc = ((AlneNix.ProjectTable)Dh.Database).All;
			}

			// The status pull-down is refreshed after every commit, whichever data house
			// committed.
			this.UpdatePStatusPullDown(null, null);
		}
		// タブ切り替え
		public override void TabChanged()
		{
			base.TabChanged();
			// Compares the active tab's title with the fifth tab page's text, so TabCntMain must
			// have at least five pages or the indexer throws.
			if (ActiveDh.TabTitleStr == TabCntMain.TabPages[4].Text)
			{
				BarSeibanHyouji.Enabled = false;
				NextEdaFilterCheck.Visible = false;
				SubNextEdaFilterCheck.Visible = true;
			}
			else 
			{
				BarSeibanHyouji.Enabled = true;
				NextEdaFilterCheck.Visible = true;
				SubNextEdaFilterCheck.Visible = false;
			}
		}
		/// <summary>
		/// 状態フラグのSQL
		/// </summary>
		/// <param name="betumei">別名に . が付いて無かったら付ける</param>
		/// <param name="str"></param>
		/// <returns></returns>
		public string GetPStatusStr(string betumei = "", string str = "")
		{
			// An alias such as "p" becomes "p.", giving " and p.PSTATUS in(4,42,5,52)". An empty
			// alias gives the unqualified column. Anything in str is spliced inside the
			// parentheses, so callers must begin it with a comma, as in ",9".
			if (AlneNix.TextExtensions.isNotNull(betumei) && (! betumei.EndsWith(".")))
			{
				betumei = betumei + ".";
			}
			// 手配可能状態表示
			if (SystemSettings.CanNotTehaiPStatus0)
			{
				// With this setting on, 0 and 2 are left out of the status list.
				return " and " + betumei + "PSTATUS in(4,42,5,52" + str + ")";
			}
			else 
			{
				return " and " + betumei + "PSTATUS in (0,2,4,42,5,52" + str + ")";	// 0:未発注
			}
		}
		/// <summary>
		/// 仕入及び打合せ残明細抽出 区分
		/// 仕入 = 1
		/// 打合せ = 0
		/// </summary>
		/// <returns></returns>
		public int GetKahi()
		{
			// Only index 1 yields 1; every other index, including -1 for no selection, yields 0.
			if (modeComboBox.SelectedIndex == 1)
			{
				return 1;
			}
			else 
			{
				return 0;
			}
		}
		private void CopyToOldProjRc(AlneNix.DataRowEditor source)
		{
			OldProjRc.Seiban = source.Seiban;
			OldProjRc.BEda = source.BEda;
			OldProjRc.JEda = source.JobBranch;
			OldProjRc.NextEda = source.NextEda;
			// A NextEda of zero falls back to the job branch value.
			if (OldProjRc.NextEda == 0)
			{
				OldProjRc.NextEda = source.JobBranch;
			}
			OldProjRc.YDate = source.YDate;
			// An empty YDate is replaced with today's date string.
			if (AlneNix.TextExtensions.isNull(OldProjRc.YDate) == true)
			{
				OldProjRc.YDate = AlneNix.AppGlobals.Today19S;
			}
			// defaultDKaku is copied only when the source has a DKAKU field; otherwise it keeps
			// its previous value.
			if (source.FieldExist("DKAKU") == true)
			{
				defaultDKaku = source.DisplayRounding;
			}

			OldProjRc.PDate = source.PDate;
			OldProjRc.NDate = source.NDate;
			OldProjRc.Bumo = source.Bumo;
			OldProjRc.Vendor = source.Vendor;
			OldProjRc.Hokan = source.Hokan;
			OldProjRc.KVol = source.KeyVolume;
			OldProjRc.PStatus = source.PStatus;
			OldProjRc.ItemKubu = source.ItemKubu;
		}
		private void BeginNewEntry(object sender, System.EventArgs e)
		{
			// Clears the existing rows first, so the Add click starts from an empty table.
			seibanRecord.Table.Rows.Clear();
			mainProjectHandler.On_nvAdd_Click(this.BtnAdd00, null);
			// 仕入れ依頼登録画面 セット
			if (AlneNix.TextExtensions.isNull(EditSeibSeiban._StrVal) == true)
			{
				// The seiban edit is prefilled only when it is empty, so a value the user typed is
				// kept.
				EditSeibSeiban._StrVal = UiMessages.GetSetLastOrder(18, true);
			}
			seibanRecord.HLevel = 3;
			// AfterAdd
			SetBtnAndSkipFlg(true);
			// 追加実行後はできなくする
			this.BtnTouroku00.Enabled = false;
			this.BtnCancel00.Enabled = false; // 追加時は取消処理なし
			mainProjectHandler.MeisaiFocus("CODE");
		}
		private void OnGenerateCodeClick(object sender, System.EventArgs e)
		{
			// コード自動作成
			// 仕入依頼登録
			if (AlneNix.TextExtensions.isNull(seibanRecord.Seiban) == true)
			{
				// Without a seiban, no code can be generated, so the click does nothing.
				return;
			}
			EditSeibCode.SetStrVal(projCalculator.MakeNewCode(seibanRecord.Seiban, seibanRecord.Name, 1));
			EditSeibName.Focus();
		}
		private void OnMakeCodeFromNaviClick(object sender, System.EventArgs e)
		{
			// 工事番号が無いか明細が無い場合は自動コードでセットできない
			if (AlneNix.TextExtensions.isNull(ProjNaviData.Seiban) == true || MainData.ExistRecord == false)
			{
				// Generation needs both a navigation seiban and an existing main record; otherwise
				// the user is shown a message and nothing changes.
				UiMessages.MsgS((AlneNix.MessageTranslator.TransMsg(35153) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35154)));
				return;
			}
			// The simulated Add click creates the new row before MainData.Code is assigned to it,
			// then the panel is redisplayed with focus on NAME.
			ClickInvoker.Click( this.BtnAdd00 );
			MainData.Code = projCalculator.MakeNewCode(ProjNaviData.Seiban, ProjNaviData.Name, 1);
			MainDh.MeisaiHyouji();
			MainDh.MeisaiFocus("NAME");
		}
		private void OnSaveClick(object sender, System.EventArgs e)
		{
			// 登録
			// 仕入依頼
			if (seibanRecord.CurrentExist() == false)
			{
				return;
			}
			// Checks run in order: current record, form validation, then name length; any failure
			// returns before the transaction starts.
			if (!base.Validate())
			{
				return;
			}
			if (seibanRecord.Name.Length > SystemSettings.NameLen)
			{
				// The message lists the seiban, BEda and the over-long name so the user can find
				// the record.
				string msgs = AlneNix.MessageTranslator.TransMsg(2277) + "=" + seibanRecord.Seiban + " " + AlneNix.MessageTranslator.TransMsg(12880) + "=" + seibanRecord.BEda.ToString();
				UiMessages.MsgS((AlneNix.MessageTranslator.TransMsg(54613) + "\r\n" + AlneNix.MessageTranslator.TransMsg(54614) + "\r\n\r\n" + msgs + "\r\n" + AlneNix.MessageTranslator.TransMsg(1740) + "=" + UiMessages.ConvS(seibanRecord.Name)));
				return;
			}
			try
			{
				// Everything from here to EndTrans runs inside one transaction; any exception goes
				// to the catch, which rolls back.
				SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(33792));
				SetBtnAndSkipFlg(true);
				GridToDh(mainProjectHandler);
				// A zero KeyVolume is filled from the KVOL edit text before the required check, so
				// a value shown only in the edit still counts.
				if (seibanRecord.KeyVolume == (decimal)0)
				{
					seibanRecord.KeyVolume = UiMessages.ConvD(EditSeibKVol._StrVal);
				}
				// NDate, Code, Bumo, KeyVolume and Name are all mandatory. Any empty one, or a
				// zero volume, goes to Err.Exit inside the try, so if that call raises, the catch
				// rolls back.
				if (AlneNix.TextExtensions.isNull(seibanRecord.NDate) == true || AlneNix.TextExtensions.isNull(seibanRecord.Code) == true || AlneNix.TextExtensions.isNullBumo(seibanRecord.Bumo) == true || seibanRecord.KeyVolume == (decimal)0 || AlneNix.TextExtensions.isNull(seibanRecord.Name) == true)
				{
					AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(33793)); // 必須入力を入力してください
				}
				if (UiMessages.MsgDlg((AlneNix.MessageTranslator.TransMsg(38447) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(38448))) == false)
				{
					AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(32452));
				}
				// A department whose GetGku value is neither 0 nor 1 needs a second confirmation.
				if (AlneNix.TextExtensions.NotIn( SqlHelper.GetGku(seibanRecord.Bumo), 0, 1) && UiMessages.MsgDlg((AlneNix.MessageTranslator.TransMsg(33794) + "\r\n" + AlneNix.MessageTranslator.TransMsg(360))) == false)
				{
					AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(32452));
				}
				int calNO = SqlHelper.GetCaleNo( seibanRecord.Bumo );
				// When PDate is empty, it is computed by OiageDate from NDate, the department's
				// calendar number and a period. The period is the item's own when the item lookup
				// succeeds and DefProjKouki otherwise.
				if (AlneNix.TextExtensions.isNull(seibanRecord.PDate) == true)
				{
					// 品目の工期から着手日を求める
					var item = new AlneNix.ItemTable();
					if (item.GetSQL( "select KOUKI from " + AlneNix.AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns( seibanRecord.Code ) + " and BUMO=" + SqlHelper.MojiIns( seibanRecord.Bumo ) + " ") == true)
					{
						seibanRecord.PDate = UiMessages.OiageDate( seibanRecord.NDate, item.PeriodCode, calNO);
					}
					else 
					{
						seibanRecord.PDate = UiMessages.OiageDate( seibanRecord.NDate, SystemSettings.DefProjKouki, calNO);
					}
				}
				SqlHelper.SetTodayInputDate(seibanRecord);
				// 登録 IN PUT
				mainProjectHandler.DataKoushin();
				// Only a zero result switches the buttons to update mode. Otherwise they stay as
				// SetBtnAndSkipFlg(true) left them, while the panel still closes and the
				// transaction still ends.
				if ((int)mainProjectHandler.result == 0) // 登録できたので登録釦と取消釦を切り替える
				{
					SetBtnAndSkipFlg(false);
					BtnAdd00.Enabled = false;
					BtnTouroku00.Enabled = true;
					this.BtnCancel00.Enabled = true; // 更新時は取消処理有り
				}
				// 登録処理が終わったらパネルを戻す
				CloseDPnl();
				SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(33792));
			}
			// ロールバック処理
			catch (Exception ex)
			{
				// On failure, the navigation detail is cleared before the transaction is rolled
				// back.
				ProjNaviDh.MeisaiClear();
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(33792), ex);
			}
		}
		private void OnCodeKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Pressing Enter on an empty code generates one. A code that is already filled is
				// left alone.
				if (AlneNix.TextExtensions.isNull(this.seibanRecord.Code) == true)
				{
					// コード自動作成
					EditSeibCode.SetStrVal(projCalculator.MakeNewCode(seibanRecord.Seiban, seibanRecord.Name, 1));
				}
			}
		}
		/// <summary>
		/// 取消処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCancelClick(object sender, System.EventArgs e)
		{
			// Edits are discarded first, then the navigator's cancel is clicked, then all three
			// buttons are re-enabled.
			mainProjectHandler.CancelEdit();
			ClickInvoker.Click( mainProjectHandler.nvCancel );
			SetBtnAndSkipFlg(false);
			this.BtnAdd00.Enabled = true;
			this.BtnTouroku00.Enabled = true;
			this.BtnCancel00.Enabled = true; // 更新時は取消処理有り
			// Only a cancel coming from the dialog panel's own button also closes that dialog.
			if (sender == dialogPanel.BtnCancel)
			{
				// 抽出画面から起動された場合は閉じる
				dialogPanel.On_BtnClose_Click( null, null );
			}
		}
		/// <summary>
		/// タブ切り替え後の明細配置
		/// </summary>
		public override void SetActiveDh()
		{
			// The base class picks the default data house; only the three project tabs override
			// it, and every other tab keeps the base choice.
			base.SetActiveDh();
			if (TabCntMain.SelectedTab == proj2Tab)
			{
				ActiveDh = Proj2Dh;
				ActivePnl = proj2Panel;
			}
			else if (TabCntMain.SelectedTab == proj3Tab)
			{
				ActiveDh = Proj3Dh;
				ActivePnl = proj3Panel;
			}
			else if (TabCntMain.SelectedTab == proj4Tab)
			{
				ActiveDh = Proj4Dh;
				ActivePnl = proj4Panel;
			}
			// The project tree and its header are usable on every tab except TabSub.
			this.projectTree.Enabled = (TabCntMain.SelectedTab != TabSub);
			this.BarTreeHeader.Enabled = (TabCntMain.SelectedTab != TabSub);
		}
		protected void BarNewSeiban_BtnV_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		protected override void BarNaviPnl_BtnV_CheckedChanged(object sender, System.EventArgs e)
		{
			// 再表示処理中
			if (Mada == true || suppressDepth > 0)
			{
				suppressDepth = suppressDepth - 1;
				return;
			}
			// The splitter is open exactly when its distance is nonzero, so the base toggle runs
			// only when the panel state disagrees with the button.
			if ((BasePnlCenter.SplitterDistance != 0) != BarNaviPnl.BtnV.Checked)
			{
				base.BarNaviPnl_BtnV_CheckedChanged(sender, e);
			}
			PnlNaviMeisai.Visible = BarNaviPnl.BtnV.Checked;
			// 編集順見直し
			ClickInvoker.SortEditDb(PnlNaviMeisai, 0, true);
			PnlNaviMeisai.BringToFront();
			LblUeTitle.Text = AlneNix.MessageTranslator.TransMsg(33475);
			LblUeTitle.Parent.BackColor = System.Drawing.SystemColors.Control;

			if (subPanelBar.BtnV.Checked == true)
			{
				suppressDepth = 3;
				ClickInvoker.Click( subPanelBar.BtnV );
				suppressDepth = suppressDepth - 1;
			}
			// Opening the navigation panel immediately looks up and shows the matching record.
			if (BarNaviPnl.BtnV.Checked == true)
			{
				// データを探して表示
				ClickInvoker.Click( this.BtnSelectRecord );
			}
		}
		protected override void PnlUeMeisai_SizeChanged(object sender, System.EventArgs e)
		{
			base.PnlUeMeisai_SizeChanged(sender, e);
		}
		private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// The sub grid keeps its default editing behaviour.
			if (sender == SubDh.Grid)
			{
				return;
			}
			OrderGrid grid = (OrderGrid)sender;
			// 初期値
			bool readOnly = false;
			// Maps the view row to its data-table row, since the grid can show extra rows between
			// data rows.
			int dtRow = grid.GetDtRowIndex(grid.CurrentRow.Index);
			// Only rows with RowRBan 0 can be edited. The checks below are tried in order and the
			// first match wins; for example, PSTATUS with a status outside fixedStatuses is
			// read-only before chainStatuses is ever considered.
			if (grid.RowRBan == 0)
			{
				// 状態 PSTATUS
				int pStatus = MainData.GetInt("PSTATUS", dtRow);
				if (grid.CurrentCell.OwningColumn.Name == "PSTATUS" && AlneNix.TextExtensions.NotIn( pStatus, fixedStatuses ))
				{
					readOnly = true;
				}
				// コードは変更不可
				else if (grid.CurrentCell.OwningColumn.Name == "CODE")
				{
					// 参照は変更不可
					readOnly = MainData.DbState != System.Data.DataRowState.Added;
				}
				else if (AlneNix.TextExtensions.In(grid.CurrentCell.OwningColumn.Name, "NAME", "HIMOKU", "TANI", "BUNRM"))
				{
					// These name-type columns are editable only when the code's
					// GetProjOnlyWithNewCode value is 2 or 3.
					readOnly = AlneNix.TextExtensions.NotIn( SqlHelper.GetProjOnlyWithNewCode(MainData.Code), 2, 3);
				}
				else if (AlneNix.TextExtensions.In(grid.CurrentCell.OwningColumn.Name, "BUNRB"))
				{
					// チェックボックス
					readOnly = false;		// false:入力可
				}
				// 工事台帳の個別項目は直接入力可能
				else if (AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.ProjTbl).GetField(grid.CurrentCell.OwningColumn.Name).isUserField)
				{
					readOnly = false;		// false:入力可
				}
				else if (AlneNix.TextExtensions.In( pStatus, chainStatuses ))
				{
					// A status in chainStatuses unlocks every column not already decided above.
					readOnly = false;
				}
				else if (AlneNix.TextExtensions.In(grid.CurrentCell.OwningColumn.Name, "JCODE", "BUMO", "VENDOR", "HOKAN"))
				{
					readOnly = false;
				}
				else if (AlneNix.TextExtensions.In(grid.CurrentCell.OwningColumn.Name, "KVOL") && (MainData.GetDcm("KVOL", dtRow) != (decimal)0 || AlneNix.TextExtensions.NotIn( pStatus, kvolLockPStatuses )))
				{
					// KVOL stays editable unless it is zero and its status is in
					// kvolLockPStatuses, which is the case that falls through to read-only.
					readOnly = false;
				}
				else if (AlneNix.TextExtensions.In(grid.CurrentCell.OwningColumn.Name, "KAHI") && MainData.GetInt("KAHI", dtRow) == 0)
				{
					readOnly = false;
				}
				else 
				{
					readOnly = true;
				}
			}
			else 
			{
				readOnly = true;
			}
			// A text editor is locked through its own ReadOnly property, a combo box through its
			// grid cell. An editable combo gets IntegralHeight.
			if (readOnly == true)
			{
				// Read Only セル
				if (e.Control is System.Windows.Forms.TextBoxBase)
				{
					((System.Windows.Forms.TextBoxBase)e.Control).ReadOnly = true;
				}
				else if (e.Control is System.Windows.Forms.ComboBox)
				{
					// Read Only セル
					((System.Windows.Forms.DataGridViewComboBoxCell)((OrderGrid)sender).CurrentCell).ReadOnly = true;
				}
			}
			else if (e.Control is System.Windows.Forms.ComboBox)
			{
				((System.Windows.Forms.ComboBox)e.Control).IntegralHeight = true;
			}
		}
		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, AlneNix.DataRowEditor Db)
		{
			// The base calculation runs first, then the sub grid is skipped; the loop covers
			// StartRow up to but excluding LastRow.
			base.On_CalcFields(g, StartRow, LastRow, Db);
			if (g == SubDh.Grid)
			{
				return;
			}
			for (int row = StartRow; row < LastRow; row = row + 1)
			{
				if (g.RowRBanAt(row) == 0)
				{
					int dtRow = g.GetDtRowIndex(row);
					// The row state is captured before any value is written, so the check further
					// down can tell whether this calculation alone marked the row modified.
					DataRowState dr = Db.Table.Rows[dtRow].RowState;
					// 加工時間の計算
					if (g.GridExist("STIMEVOL"))
					{
						// Processing time is DTIME + KVOL × STIME; for example, 10 + 5 × 2 = 20.
						// It is written to this grid, else the active grid, else the table field.
						g.SetGrid("STIMEVOL", row, UiMessages.ConvD(Db.GetDcm("DTIME", dtRow)) + UiMessages.ConvD(Db.GetDcm("KVOL", dtRow)) * UiMessages.ConvD(Db.GetDcm("STIME", dtRow)));
					}
					else if (ActiveDh.Grid.GridExist("STIMEVOL"))
					{
						ActiveDh.Grid.SetGrid("STIMEVOL", row, UiMessages.ConvD(Db.GetDcm("DTIME", dtRow)) + UiMessages.ConvD(Db.GetDcm("KVOL", dtRow)) * UiMessages.ConvD(Db.GetDcm("STIME", dtRow)));
					}
					else if (Db.FieldExist("STIMEVOL") == true)
					{
						Db.SetVal("STIMEVOL", UiMessages.ConvD(Db.GetDcm("DTIME", dtRow)) + UiMessages.ConvD(Db.GetDcm("KVOL", dtRow)) * UiMessages.ConvD(Db.GetDcm("STIME", dtRow)), dtRow);
					}
					// 発注金額の計算
					decimal orderAmount = UiMessages.CF45_Sect(UiMessages.ConvD(Db.GetDcm("KVOL", dtRow)) * UiMessages.ConvD(Db.GetDcm(("PRICE"), dtRow)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", dtRow)));
					if (g.GridExist("HACHUUGAKU"))
					{
						g.SetGrid("HACHUUGAKU", row, orderAmount);
					}
					else if (ActiveDh.Grid.GridExist("HACHUUGAKU"))
					{
						ActiveDh.Grid.SetGrid("HACHUUGAKU", row, orderAmount);
					}
					else if (Db.FieldExist("HACHUUGAKU") == true)
					{
						Db.SetVal("HACHUUGAKU", orderAmount, dtRow);
					}
					// 単価検索日付
					string priceDate = "";
					// The price-lookup date comes from YDATE for setting 0 and NDATE for 1. For 2
					// it comes from the vendor's own search setting, read from SectTbl where BUMO
					// matches the row's VENDOR. Anything else, or a missing field, uses today.
					if (SystemSettings.SearchTankDateHouhou == 0 && Db.FieldExist("YDATE") == true)
					{
						priceDate = Db.GetStr("YDATE", dtRow);
					}
					else if (SystemSettings.SearchTankDateHouhou == 1 && Db.FieldExist("NDATE") == true)
					{
						priceDate = Db.GetStr("NDATE", dtRow);
					}
					else if (SystemSettings.SearchTankDateHouhou == 2 && Db.FieldExist("VENDOR") == true)
					{
						// 仕入先ごとの単価検索区分
						int tankSearchKu = SqlHelper.GetInt("select TANKSEARCHKU from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(Db.GetStr("VENDOR", dtRow)));
						if (tankSearchKu == 0 && Db.FieldExist("YDATE") == true)
						{
							priceDate = Db.GetStr("YDATE", dtRow);
						}
						else if (tankSearchKu == 1 && Db.FieldExist("NDATE") == true)
						{
							priceDate = Db.GetStr("NDATE", dtRow);
						}
						else 
						{
							priceDate = AlneNix.AppGlobals.Today19S;
						}
					}
					else 
					{
						priceDate = AlneNix.AppGlobals.Today19S;
					}
					// The tax-inclusive amount converts the order amount by vendor and date, adds
					// TAX, and rounds again with the same rule.
					if (g.GridExist("HACHUUGAKU") && g.GridExist("TAXGAKU"))
					{
						decimal curAmount = UiMessages.CurrVendorGF45(g.GetGridDcm("HACHUUGAKU", row), Db.GetStr("VENDOR", dtRow), priceDate);
						g.SetGrid("TAXGAKU", row, UiMessages.CF45_Sect(curAmount + UiMessages.ConvD(Db.GetDcm("TAX", dtRow)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", dtRow))));
					}
					else if (ActiveDh.Grid.GridExist("HACHUUGAKU") && ActiveDh.Grid.GridExist("TAXGAKU"))
					{
						decimal curAmount = UiMessages.CurrVendorGF45(ActiveDh.Grid.GetGridDcm("HACHUUGAKU", row), Db.GetStr("VENDOR", dtRow), priceDate);
						ActiveDh.Grid.SetGrid("TAXGAKU", row, UiMessages.CF45_Sect(curAmount + UiMessages.ConvD(Db.GetDcm("TAX", dtRow)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", dtRow))));
					}
					else if (Db.FieldExist("TAXGAKU") == true)
					{
						Db.SetVal("TAXGAKU", UiMessages.CF45_Sect(UiMessages.CurrVendorGF45(orderAmount, Db.GetStr("VENDOR", dtRow), priceDate) + UiMessages.ConvD(Db.GetDcm("TAX", dtRow)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("VENDOR", dtRow))), dtRow);
					}
					// A row that was Unchanged and became Modified only through these computed
					// values is reset to Unchanged; rows already Added or Modified keep their
					// state.
					if (AlneNix.TextExtensions.In(dr, DataRowState.Unchanged) && AlneNix.TextExtensions.In(Db.Table.Rows[dtRow].RowState, DataRowState.Modified))
					{
						Db.Table.Rows[dtRow].AcceptChanges();
					}
					// Cell colouring runs only on rows whose view index is even.
					if (!UiMessages.Odd(row))
					{
						int pStatus = MainData.GetInt("PSTATUS", dtRow);
						var kahi = MainData.GetInt("KAHI", dtRow);
						// For a status in chainStatuses, only the PSTATUS cell of the main grid
						// may be painted, and only when that status is not fixed.
						if (AlneNix.TextExtensions.In(pStatus, chainStatuses) == true)
						{
							if (g == MainDh.Grid && AlneNix.TextExtensions.NotIn( pStatus, fixedStatuses ))
							{
								g["PSTATUS", row].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
							}
						}
						else 
						{
							for (int col = 0; col < g.ColumnCount; col = col + 1)
							{
								// The negation means KVOL keeps its normal colour unless it is
								// zero with a locking status. The listed exceptions mirror the
								// editable cases in OnEditingControlShowing, and every other
								// column gets the read-only colour.
								if (g.Columns[col].DataPropertyName == "KVOL" && ! (g.Columns[col].DataPropertyName == "KVOL" && MainData.GetDcm("KVOL", dtRow) == (decimal)0 && AlneNix.TextExtensions.In( MainData.GetInt("PSTATUS", dtRow), kvolLockPStatuses )))
								{
								}
								else if (AlneNix.TextExtensions.In(g.Columns[col].DataPropertyName, "PSTATUS") && AlneNix.TextExtensions.In(pStatus, fixedStatuses))
								{
									// 通常表示
								}
								else if (AlneNix.TextExtensions.In(g.Columns[col].DataPropertyName, "KAHI") && AlneNix.TextExtensions.In(kahi, 0))
								{
								}
								else if (AlneNix.TextExtensions.In(g.Columns[col].DataPropertyName, "JCODE", "BUMO", "VENDOR", "HOKAN", "NAME", "HIMOKU", "TANI", "BUNRB", "BUNRM"))
								{
								}
								else 
								{
									g[col, row].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
								}
							}
						}
						// When the form is writable, name-type columns and user or BUNRB fields
						// are repainted read-only or read-write by the same code test. Frozen
						// columns use the Fix colours.
						if (! ThisReadOnly)
						{
							// ユーザー作成フィールドはここで編集OKにする
							for (int col = 0; col < g.ColumnCount; col = col + 1)
							{
								if (AlneNix.TextExtensions.In(g.Columns[col].DataPropertyName, "NAME", "HIMOKU", "TANI", "BUNRM"))
								{
									if (AlneNix.TextExtensions.NotIn(SqlHelper.GetProjOnlyWithNewCode(MainData.GetStr("CODE", dtRow)), 2, 3))
									{
										if (g.Columns[col].Frozen == true)
										{
											g[col, row].Style.BackColor = AlneNix.AppGlobals.FixReadOnlyColor;
										}
										else 
										{
											g[col, row].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
										}
									}
									else
									{
										if (g.Columns[col].Frozen == true)
										{
											g[col, row].Style.BackColor = AlneNix.AppGlobals.FixReadWriteColor;
										}
										else 
										{
											g[col, row].Style.BackColor = AlneNix.AppGlobals.NoFixReadWriteColor;
										}
									}
								}
								else if (AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.ProjTbl).GetField(g.Columns[col].DataPropertyName).isUserField || AlneNix.TextExtensions.In(g.Columns[col].DataPropertyName, "BUNRB"))
								{
									if (g.Columns[col].Frozen == true)
									{
										g[col, row].Style.BackColor = AlneNix.AppGlobals.FixReadWriteColor;
									}
									else 
									{
										g[col, row].Style.BackColor = AlneNix.AppGlobals.NoFixReadWriteColor;
									}
								}
							}
						}
					}
				}
				// 明細行以外は編集不可の色
				else
				{
					// Non-detail rows are painted fully read-only, with frozen columns using the
					// Fix shade.
					for (int col = 0; col < g.ColumnCount; col = col + 1)
					{
						if (g.Columns[col].Frozen == true)
						{
							g[col, row].Style.BackColor = AlneNix.AppGlobals.FixReadOnlyColor;
						}
						else 
						{
							g[col, row].Style.BackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
						}
					}
				}
			}
		}
	}
}
