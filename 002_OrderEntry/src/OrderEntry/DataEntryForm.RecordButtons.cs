/*
 * Handles the record-level toolbar of a data-entry form. It saves and restores the filter-button
 * and filter-string state of a DataHouseControl, preferring its AlterDh when one is set. It sends
 * the detail toolstrip commands (add, cancel, copy, delete, put) to the right DataHouseControl,
 * and it switches the New / Modify / Delete / MinusJitu data mode. It collapses or restores the
 * navigation panel splitter. It also copies, adds and deletes rows keyed by SystemSettings.UDCode
 * inside a transaction named cSousa plus the form name. A few recursive layout-logging helpers
 * close the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.TextExtensions;
using static AlneNix.AppGlobals;
using static AlneNix.AppStartup;
using static AlneNix.MessageTranslator;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
	public partial class DataEntryForm : DockContent
	{
		/// <summary>
		/// Copies every saved Org* value back onto the live controls and filter strings of the
		/// target DataHouseControl. This undoes the changes MentBtnsChecked made after
		/// SetOrgBtnsChecked saved them.
		/// </summary>
		public virtual void ReSetBtnsChecked() // ActiveDh のButton状態を切り替える
		{
			DataHouseControl cc;
			// When ActiveDh has an AlterDh, that control's saved state is restored instead of
			// ActiveDh's own. MentBtnsChecked resolves its target the same way.
			if (ActiveDh.AlterDh == null)
				cc = ActiveDh;
			else
				cc = ActiveDh.AlterDh;
			// Org のを再現する
			BtnKousei00.Checked = cc.OrgBtnKouseiChecked;
			BtnKos00.Checked = cc.OrgBtnKosChecked;

			ReverseButton.Checked = cc.OrgBtnGyakuChecked;
			BtnOyas00.Checked = cc.OrgBtnOyasChecked;
			BtnSeiban00.Checked = cc.OrgBtnSeibanChecked;
			BtnSOrder00.Checked = cc.OrgBtnSOrderChecked;
			BtnPOrder00.Checked = cc.OrgBtnPOrderChecked;

			BtnUDCode.Checked = cc.OrgUDCodeChecked;

			cc.BtnAll.Checked = cc.OrgBtnAllChecked;

			cc.BarUser.BtnV.Checked = cc.OrgBarUserBtnVChecked;
			cc.BtnUser1.Checked = cc.OrgBtnUser1Checked;
			cc.BtnUser2.Checked = cc.OrgBtnUser2Checked;
			cc.BtnUser3.Checked = cc.OrgBtnUser3Checked;
			cc.BtnUser4.Checked = cc.OrgBtnUser4Checked;
			cc.BtnUser5.Checked = cc.OrgBtnUser5Checked;
			cc.BtnUser6.Checked = cc.OrgBtnUser6Checked;
			cc.BtnUser7.Checked = cc.OrgBtnUser7Checked;
			cc.BtnUser8.Checked = cc.OrgBtnUser8Checked;
			cc.BtnUser9.Checked = cc.OrgBtnUser9Checked;
			cc.BtnUser10.Checked = cc.OrgBtnUser10Checked;
			cc.BtnUser11.Checked = cc.OrgBtnUser11Checked;
			cc.BtnUser12.Checked = cc.OrgBtnUser12Checked;
			cc.BtnUser13.Checked = cc.OrgBtnUser13Checked;
			cc.BtnUser14.Checked = cc.OrgBtnUser14Checked;
			cc.BtnUser15.Checked = cc.OrgBtnUser15Checked;
			cc.BtnUser16.Checked = cc.OrgBtnUser16Checked;
			cc.BtnUser17.Checked = cc.OrgBtnUser17Checked;
			cc.BtnUser18.Checked = cc.OrgBtnUser18Checked;
			cc.BtnUser19.Checked = cc.OrgBtnUser19Checked;
			cc.BtnUser20.Checked = cc.OrgBtnUser20Checked;

			cc.BarDesName.BtnV.Checked = cc.OrgBarDesNameBtnVChecked;
			cc.BtnDesKansei.Checked = cc.OrgBtnDesKanseiChecked;
			cc.BtnDesKout.Checked = cc.OrgBtnDesKoutChecked;
			cc.BtnDesShousai.Checked = cc.OrgBtnDesShousaiChecked;
			cc.BtnDesHatu.Checked = cc.OrgBtnDesHatuChecked;
			cc.BtnDesGai.Checked = cc.OrgBtnDesGaiChecked;
			cc.BtnDesShikyu.Checked = cc.OrgBtnDesShikyuChecked;

			cc.BtnDo.Checked = cc.OrgDhBthDoChecked;
			cc.SearchPanel.BtnDo.Checked = cc.OrgSpBtnDoChecked;

			cc.BtnSibori.Checked = cc.OrgBtnSiboriChecked;
			cc.SearchStrip.BtnV.Checked = cc.OrgSlctBtnVChecked;


			// The filter strings are restored along with the buttons, so the next data fetch uses
			// the same WHERE, link SQL and memo SQL as before.
			cc.MinyuuryokuWhereStr = cc.OrgMinyuuryokuWhereStr;
			cc.HeaderWhereStr = cc.OrgHeaderWhereStr;
			cc.LinkSQL = cc.OrgLinkSQLStr;
			cc.MemoSQL.Text = cc.OrgMemoSQLText;
			if (TextExtensions.isNotNull(cc.OrgDhEditFieldText))
			{
				// SkipDhEditValTextChanged stays true while the edit field, value and operator are
				// refilled. It is cleared again after the ComboOpe step.
				cc.SkipDhEditValTextChanged = true; // この中でアクセスパス等は処理中に調整
				cc.EditField.Text = cc.OrgDhEditFieldText;
				cc.EditVal.SetEdt(cc, cc.EditField.Text);

				// ここでいきなりsetする。複雑になるので、マルチセレクトと切り替えで掛け合わせない様に設計しています。
				// つまり、何かが見えてたら他はOFFにして、リセットする場合はセットしなおす。
				if (cc.EditVal._isCombo == true)
					cc.EditVal.valueCombo.Text = cc.OrgDhEditValText;
				else
					cc.EditVal.Text = cc.OrgDhEditValText;
				if (TextExtensions.isNotNull(cc.OrgDhComboOpeText))
				{
					cc.ComboOpe.Text = cc.OrgDhComboOpeText;
				}
				cc.SkipDhEditValTextChanged = false;
			}

			// The header highlight is reapplied only when a header filter string was restored. The
			// column comes from OrgHeaderWhereField.
			if (TextExtensions.isNotNull(cc.HeaderWhereStr))
			{
				cc.SetHeaderColor(cc.OrgHeaderWhereField);
			}
		}

		/// <summary>
		/// Resolves the target DataHouseControl from MyDh or ActiveDh, preferring its AlterDh, and
		/// saves its state through SetOrgBtnsChecked before changing anything. It then sets the
		/// pressed button to SelectChecked and clears the filters that conflict with it. A
		/// non-button obj is not checked or unchecked here.
		/// </summary>
		public virtual void MentBtnsChecked(object obj, bool SelectChecked = true, bool OnClick = false, DataHouseControl MyDh = null)
		{
			// ToolStrip だったら、さしあたって、true,falseだけでボタンをbackupOrgから更新
			// string とか、Dh の場合は 変更しません。
			MacroButton btn = null;
			// Only a MacroButton is treated as the pressed button. A string obj leaves btn null,
			// so every btn comparison below is false.
			if (obj is MacroButton)
				btn = (MacroButton)obj;


			bool CallFromUMMtse = false;
			// A string containing "LinkSQL" takes the full reset branch below but keeps the
			// current LinkSQL. The same call with a button clears LinkSQL.
			if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))  // UMMTSE の useに postwhere=..,PostJs=..）が入った時に呼ぶ
				CallFromUMMtse = true;

			DataHouseControl g;
			if (TextExtensions.isNull(MyDh))
			{
				if (ActiveDh.AlterDh == null)
					g = ActiveDh;
				else
					g = ActiveDh.AlterDh;  // 二重化チェック用
			}
			else
			{
				if (MyDh.AlterDh == null)
					g = MyDh;
				else
					g = MyDh.AlterDh;
			}

			// This runs before btn.Checked or any filter is changed, so the saved values reflect
			// the state on entry.
			SetOrgBtnsChecked(g, btn, OnClick);     // 相対格納

			// btnは この関数を呼ぶときに checked 状態を見て、一回押したものをもう一回おすので、ここでそれを明示する
			if (btn != null)
				btn.Checked = SelectChecked;

			// 各ボタンの動きが 絶対格納(本当はbtnを今回又は直接クリックしているかを使っているので、相対格納の意味はない)
			if (btn == g.BtnAll || btn == g.BtnDo || CallFromUMMtse == true)
			{
				// BtnAll and BtnDo each override every other filter. The pressed one keeps
				// SelectChecked and the other is unchecked, along with all user, Des and
				// form-level filter buttons and the WHERE strings.
				if (btn != g.BtnAll)
					g.BtnAll.Checked = false;
				if (btn != g.BtnDo)
					g.BtnDo.Checked = false;
				if (CallFromUMMtse == false)
					g.LinkSQL = "";

				g.SearchPanel.BtnDo.Checked = false;
				g.MinyuuryokuWhereStr = "";
				g.HeaderWhereStr = "";

				g.BtnUser1.Checked = false;
				g.BtnUser2.Checked = false;
				g.BtnUser3.Checked = false;
				g.BtnUser4.Checked = false;
				g.BtnUser5.Checked = false;
				g.BtnUser6.Checked = false;
				g.BtnUser7.Checked = false;
				g.BtnUser8.Checked = false;
				g.BtnUser9.Checked = false;
				g.BtnUser10.Checked = false;
				g.BtnUser11.Checked = false;
				g.BtnUser12.Checked = false;
				g.BtnUser13.Checked = false;
				g.BtnUser14.Checked = false;
				g.BtnUser15.Checked = false;
				g.BtnUser16.Checked = false;
				g.BtnUser17.Checked = false;
				g.BtnUser18.Checked = false;
				g.BtnUser19.Checked = false;
				g.BtnUser20.Checked = false;

				g.BtnDesKansei.Checked = false;
				g.BtnDesKout.Checked = false;
				g.BtnDesShousai.Checked = false;
				g.BtnDesHatu.Checked = false;
				g.BtnDesGai.Checked = false;
				g.BtnDesShikyu.Checked = false;

				this.BtnKousei00.Checked = false;
				this.BtnKos00.Checked = false;
				this.ReverseButton.Checked = false;
				this.BtnOyas00.Checked = false;
				this.BtnSeiban00.Checked = false;
				this.BtnSOrder00.Checked = false;
				this.BtnPOrder00.Checked = false;

				this.BtnUDCode.Checked = false;  // このフォーム全体に対する処置

				g.ResetHeaderColor();
			}
			else
			{
				// Any other button, such as a user or Des button or BtnUDCode, only unchecks
				// BtnAll and BtnDo and clears LinkSQL. Its own WHERE strings are left for the
				// caller to set.
				g.BtnAll.Checked = false;
				g.BtnDo.Checked = false;
				g.LinkSQL = "";
			}

			// The saved edit-field, value and operator texts survive only a BtnDo press. With them
			// cleared, ReSetBtnsChecked skips restoring the edit field.
			if (btn != g.BtnDo)
			{
				g.OrgDhEditFieldText = "";
				g.OrgDhEditValText = "";
				g.OrgDhComboOpeText = "";
			}
		}

		/// <summary>
		/// Does nothing here. It is virtual so a derived form can override it.
		/// </summary>
		public virtual void EachCheckBeforeCancelEdit(DataHouseControl Dh)
		{
		}


		/// <summary>
		/// Returns the DataHouseControl stored in the toolstrip item's Tag, or null when IsDetail
		/// is false.
		/// </summary>
		public DataHouseControl GetDh(object sender)
		{
			if (IsDetail(sender))
				return (DataHouseControl)((ToolStripItem)sender).Tag;
			else
				return null;
		}

		/// <summary>
		/// Tests whether sender is a ToolStripItem whose Tag holds a DataHouseControl. A non-null
		/// sender of any other type makes the cast throw.
		/// </summary>
		public bool IsDetail(object sender)
		{
			// Outside DevelopMode a null sender just returns false. In DevelopMode a dialog is
			// shown, and declining it throws with message 37510.
			if (TextExtensions.isNull(sender))
			{
				if (AppStartup.Network.DevelopMode)
				{
					if (!UiMessages.MsgDlg("<for ---- DevelopMode!!!>\r\n" +
							"isDh() de hikisuu ga null de watasaremasita !!!!\r\n" + MessageTranslator.TransMsg(35010)))   // ImamadeSinkoutyuhaNGdesu
						throw new Exception(MessageTranslator.TransMsg(37510) + "\r\n" +
						"isDh() de hikisuu ga null de watasaremasita !!!!");
				}
				else
					return false;
			}
			return ((ToolStripItem)sender).Tag is DataHouseControl;
		}


		/// <summary>
		/// Each Dh_*_Click handler acts only for detail items. When ActiveDh has an AlterDh, the
		/// command goes to ActiveDh itself; otherwise it goes to the DataHouseControl in the
		/// sender's Tag.
		/// </summary>
		public virtual void Dh_Add_Click(object sender, EventArgs e)
		{
			if (IsDetail(sender))
			{
				if (ActiveDh.AlterDh != null)
				{
					ActiveDh.On_nvAdd_Click(sender, e);
					// Reads the EDITFOCUS value from the control table section named by the owner
					// form's name in upper case. That value is passed to MeisaiFocus after the
					// add.
					string cc = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" +
								SqlHelper.QuoteValue(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.QuoteValue("EDITFOCUS"));
					ActiveDh.MeisaiFocus(cc);
				}
				else
				{
					GetDh(sender).On_nvAdd_Click(sender, e);

					// Edit に フォーカスする処理
					string cc = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" +
								SqlHelper.QuoteValue(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.QuoteValue("EDITFOCUS"));
					MainDh.MeisaiFocus(cc);
				}
			}
		}

		public virtual void Dh_Cancel_Click(object sender, EventArgs e)
		{
			if (IsDetail(sender))
			{
				if (ActiveDh.AlterDh != null)
				{
					ActiveDh.On_nvCancel_Click(sender, e);
					// Clears the database error state after the cancel, so a later copy or put is
					// not blocked by an error left from the cancelled edit.
					ActiveDh.Database.Err_Clear();
				}
				else
				{
					DataHouseControl dh = GetDh(sender);
					dh.On_nvCancel_Click(sender, e);
					dh.Database.Err_Clear();
				}
			}
		}



		public virtual void Dh_Copy_Click(object sender, EventArgs e)
		{
			if (IsDetail(sender))
			{
				if (ActiveDh.AlterDh != null)
				{
					// A pending database error blocks the copy, and its text is shown after
					// message 31150. Dh_Put_Click does the same with message 30017.
					if (ActiveDh.Database.Err_Have)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31150) + ActiveDh.Database.Err_Naiyou);
						return;
					}
					// The copy handler receives the control's own nvCopy item as sender, not the
					// clicked detail item.
					ActiveDh.On_nvCopy_Click(ActiveDh.nvCopy, e);
				}
				else
				{
					DataHouseControl dh = GetDh(sender);
					if (dh.Database.Err_Have)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(31150) + dh.Database.Err_Naiyou);
						return;
					}
					dh.On_nvCopy_Click(dh.nvCopy, e);
				}
			}
		}

		public virtual void Dh_Del_Click(object sender, EventArgs e)
		{
			if (IsDetail(sender))
			{
				if (ActiveDh.AlterDh != null)
				{
					ActiveDh.On_nvDel_Click(sender, e);
				}
				else
				{
					GetDh(sender).On_nvDel_Click(sender, e);
				}
			}
		}

		public virtual void Dh_Put_Click(object sender, EventArgs e)
		{
			if (IsDetail(sender))
			{
				if (ActiveDh.AlterDh != null)
				{
					if (ActiveDh.Database.Err_Have)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(30017) + ActiveDh.Database.Err_Naiyou);
						return;
					}
					ActiveDh.On_nvPut_Click(sender, e);
				}
				else
				{
					DataHouseControl dh = GetDh(sender);
					if (dh.Database.Err_Have)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(30017) + dh.Database.Err_Naiyou);
						return;
					}
					dh.On_nvPut_Click(sender, e);
				}
			}
		}

		// New と Modifyで 表示される D1Bar -------------------------------
		public virtual void On_BtnAdd_Click(object sender, EventArgs e)
		{
			// Edit に フォーカスする処理
			string cc = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" +
						SqlHelper.QuoteValue(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.QuoteValue("EDITFOCUS"));
			// Only moves focus to the EDITFOCUS field of MainDh, using the same control-table
			// lookup as Dh_Add_Click.
			MainDh.MeisaiFocus(cc);
		}


		/// <summary>
		/// Registering closes the DPnl through CloseDPnl.
		/// </summary>
		public virtual void On_BtnTouroku_Click(object sender, EventArgs e)
		{
			CloseDPnl();
		}

		public virtual void On_BtnCancel_Click(object sender, EventArgs e)
		{
		}
		// -------------------- 下に ModeStrip関連



		public string ModeStr(TDMode DMode)
		{
			// Returns the caption of the matching mode button, or an empty string for any other
			// mode such as err.
			if (DMode == TDMode.New)
				return BtnNew000.Text;
			else if (DMode == TDMode.Modi)
				return BtnModi000.Text;
			else if (DMode == TDMode.Del)
				return BtnDel000.Text;
			else if (DMode == TDMode.MinusJitu)
				return BtnMinusJitu000.Text;
			else
				return "";
		}

		public virtual TDMode GetDMode()
		{
			// Checked buttons are tested in the order New, Modi, Del, MinusJitu, so the first
			// checked one wins. MinusJitu counts only on the forms listed, and if nothing matches
			// the result is TDMode.err.
			if (BtnNew000.Checked)
				return TDMode.New;
			else if (BtnModi000.Checked)
				return TDMode.Modi;
			else if (BtnDel000.Checked)
				return TDMode.Del;
			else if (BtnMinusJitu000.Checked && TextExtensions.In((Form)this, InputForm.Current, InputMainForm.Instance, InputForm2.Instance, ASingForm.Instance, ReceiptEntryForm.Instance, ActInputForm.Instance, PickActForm.Instance, AccountsPayableForm.Instance, PaymentEntryForm.Instance, ActEntryForm.Instance))
				return TDMode.MinusJitu;
			else
				return TDMode.err;
		}

		public virtual void DModeSentakuBtn_Click(object sender, EventArgs e)
		{
			// Cancel is clicked before the new mode is read, so any edit in progress is dropped
			// first.
			ClickInvoker.Click(BtnCancel00, true);

			SelectedDMode = GetDMode();

			if (isInptFrm_with2g)
			{
				// On forms with isInptFrm_with2g, multi-select is allowed only in New mode. The
				// other modes uncheck it, disable it and close the navigation panel.
				if (SelectedDMode == TDMode.New)
					BarMultiSelect.BtnV.Enabled = true;
				else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
				{
					BarMultiSelect.BtnV.Checked = false;
					BarMultiSelect.BtnV.Enabled = false;

					if (BarNaviPnl.Visible == true && BarNaviPnl.BtnV.Checked == true)
					{
						// With a single item the panel is unchecked directly. Otherwise the button
						// is clicked with isInitialized set, so BarNaviPnl_BtnV_CheckedChanged
						// does not click BtnNew000 and undo the mode change.
						if (BarNaviPnl.Items.Count == 1)
							BarNaviPnl.BtnV.Checked = false;
						else
						{
							isInitialized = true;
							ClickInvoker.Click(BarNaviPnl.BtnV, true);  // ここでチェックを外させて
							isInitialized = false;
						}
					}
				}
				// && binds tighter than ||. The active control is switched when New is chosen away
				// from MainDh, or when Modi, Del or MinusJitu is chosen while on MainDh.
				if (SelectedDMode == TDMode.New && ActiveDh != MainDh || TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu) && ActiveDh == MainDh)
				{
					SetActiveDh();
					TabChanged();
				}
			}

			if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
				BtnTouroku00.Text = MessageTranslator.TransMsg(3988);   // KOUSI( 修正 / 削除 / マイナス実値 ）);
			else
				BtnTouroku00.Text = MessageTranslator.TransMsg(27);          //"登録";

			// Refetches the filtered data for the new mode and fires a row-enter for cell (0,0),
			// so the detail display follows the first row.
			ActiveDh.GetSiboriData(true);

			ActiveDh.On_g_RowEnter(ActiveDh.Grid, new DataGridViewCellEventArgs(0, 0));
		}
		// -------------------- ModeStrip関連ここまで

		void HandleMultiLineSet(object sender, EventArgs e)
		{
			MultiLineSet();
		}

		void HandleMultiSelectChanged(object sender, EventArgs e)
		{
			// Mada suppresses this handler. Only BarMultiSelect.BtnV triggers MultiLineSet.
			if (Mada)
				return;

			if (sender == BarMultiSelect.BtnV)
			{
				MultiLineSet();
			}
		}

		protected virtual void BarNaviPnl_BtnV_CheckedChanged(object sender, EventArgs e)
		{
			// Runs only when not Mada, the sender is a MacroButton and the form uses the
			// navigation panel.
			if (Mada || (sender is MacroButton) == false || FrmCnt.UseNaviPanel == false)
				return;
			// The panel collapses when the button is unchecked, or when it is checked while
			// already open. The current width is kept in BasePnlCenter.Tag. For example, a
			// distance of 120 is stored, the distance becomes 0, and reopening restores 120.
			if (((MacroButton)sender).Checked == false || BasePnlCenter.SplitterDistance > 0)
			{
				BasePnlCenter.Tag = BasePnlCenter.SplitterDistance;
				BasePnlCenter.SplitterDistance = 0;
				return;
			}
			else
			{
				// With no positive width saved, ReceOrderForm.Frm opens to 157 and every other
				// form opens to 85.
				if (BasePnlCenter.Tag is int && (int)BasePnlCenter.Tag > 0)
					BasePnlCenter.SplitterDistance = (int)BasePnlCenter.Tag;
				else if (this == ReceOrderForm.Frm)
					BasePnlCenter.SplitterDistance = 157; // NaviPnlを残す専用、他はFrmをクローズして立ち上げ
				else
					BasePnlCenter.SplitterDistance = 85;
			}
			// After opening the panel, New mode is selected when the mode bar shows it and it is
			// unchecked. isInitialized set by DModeSentakuBtn_Click skips this.
			if (BarMode.Visible && BarMode.Items.Contains(BtnNew000) && !BtnNew000.Checked && !isInitialized)
			{
				ClickInvoker.Click(BtnNew000, true);
			}
		}


		// 以下フォーム間の共通関数
		public virtual int GetNewUDCode(int ud)
		{
			// Counts rows whose key equals UDCode plus the number, and steps up until none is
			// found. For example, if UDCode1 and UDCode2 exist, a start of 1 returns 3.
			while (0 < SqlHelper.GetInt("select count(*) from " + ActiveData.tName + " where " + ActiveDh.KeyField + "=" + SqlHelper.QuoteValue(SystemSettings.UDCode + ud.ToString())))
				ud++;
			return ud;
		}

		public virtual void CopyData(int Ken, int Current = -1)  // Current は カレントレコード -1なら新規
		{
			DataRowEditor work = new DataRowEditor();
			// The condition 1=2 matches no row, so work is loaded with the table's columns only
			// and acts as an empty buffer for new rows.
			string sql = "select * from " + ActiveData.tName + " where 1=2";
			work.GetSQL(sql, true);
			work.tName = ActiveData.tName;

			// ud carries over between iterations, so each search resumes at the last number handed
			// out rather than at 1.
			int ud = 1;
			for (int i = 0; i < Ken; i++)
			{
				ud = GetNewUDCode(ud);
				DataRow row = work.Table.NewRow();
				// With Current >= 0, every work column that also exists in ActiveData is copied
				// from ActiveData.Table.Rows[Current]. With -1 only the key, input date and ID
				// below are filled.
				if (Current >= 0)
				{
					for (int c = 0; c < work.Table.Columns.Count; c++)
					{
						string colName = work.Table.Columns[c].ColumnName;
						if (ActiveData.FieldExist(colName))
							row[c] = ActiveData.Table.Rows[Current][colName];
					}
				}

				// When the key field's type is the default value of GetFieldType, the key is the
				// UDCode-prefixed string; otherwise it is the bare number.
				if (ActiveData.GetFieldType(ActiveDh.KeyField) == default)
					row[ActiveDh.KeyField] = SystemSettings.UDCode + ud.ToString();
				else
					row[ActiveDh.KeyField] = ud;

				SqlHelper.SetTodayInputDate(row, ActiveDh.isLocal, false);
				work.Table.Rows.Add(row);

				// For tables listed in IDTbls, the ID column gets the next value from
				// GetNextID_fromTbl_or_Cont after the row is added.
				if (SqlHelper.IDTbls.ContainsKey(ActiveData.tName))
					row[SqlHelper.IDTbls[ActiveData.tName]] = CommonLib.GetNextID_fromTbl_or_Cont(ActiveData.tName);

				work.Post(true, false, true);
			}
		}

		/// <summary>
		/// Adds blank UDCode rows, as many as EditMaster00 gives, then turns on the UDCode filter
		/// so the new rows are listed.
		/// </summary>
		public virtual void On_BtnTuika00_Click(object sender, EventArgs e)
		{
			int transf = 0;
			try
			{
				// A result of 1 from InTrans stops the handler, and a new transaction is begun
				// only when it is 0 and DoCommitIkkatu is set.
				transf = SqlHelper.InTrans(AppGlobals.cSousa + this.Name);
				if (transf == 1) // すでにトランザクションが開始されているとき
					return;

				int fu = CheckFukushaKaisuu(MessageTranslator.TransMsg(28234));  // FUKUSYAKAISUU_1NA
				if (fu == 0)
					return;

				if (!UiMessages.MsgDlg(SystemSettings.UDCode + MessageTranslator.TransMsg(28235) + fu.ToString()))  // NINI_ATAERU.KANOUSEIGA "を"+pTKisu.ToString + ATAERU.KANOUSEIGA)
					return;

				if (transf == 0 && SystemSettings.DoCommitIkkatu)
					SqlHelper.BeginTrans(AppGlobals.cSousa + this.Name);

				CopyData(fu);

				// Checking BtnUDCode in code and then calling its handler applies the UDCode
				// filter, as a real click would.
				BtnUDCode.Checked = true;
				On_BtnUDCode_Click(sender, e);
				if (SystemSettings.DoCommitIkkatu)
					DPnlTrans.ShowTrans(AppGlobals.cSousa + this.Name, null); // nvPutはないので、Checkされた時点
			}
			catch (Exception err)
			{
				// With DoCommitIkkatu the error goes to RBTransErr for this transaction name;
				// otherwise it is only shown.
				if (SystemSettings.DoCommitIkkatu)
					SqlHelper.RBTransErr(AppGlobals.cSousa + this.Name, err);
				else
					AppStartup.Err.Show(AppGlobals.cSousa + this.Name, err);
			}
		}

		/// <summary>
		/// Copies the current row several times, or each selected row once, under new UDCode keys.
		/// Every early exit and exception sets CopyCanceled to true.
		/// </summary>
		public virtual void On_BtnCopy_Click(object sender, EventArgs e)
		{
			int transf = 0;
			CopyCanceled = false;
			try
			{
				if (ActiveData.RecordCount <= 0)
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(698)); // mada h de
					CopyCanceled = true;
					return;
				}

				transf = SqlHelper.InTrans(AppGlobals.cSousa + this.Name);
				if (transf == 1)
				{
					CopyCanceled = true;
					return;
				}
				
				List<int> sl = ActiveDh.SelectedList(0);
				// When no row is selected, the grid's current row is selected and used.
				if (sl.Count == 0) // check 1st row as yobanarani
				{
					sl.Add(ActiveDh.Grid.CurrentRow.Index);
					ActiveDh.Grid.Rows[ActiveDh.Grid.CurrentRow.Index].Selected = true;
				}

				if (sl.Count == 1)
				{
					int fu = CheckFukushaKaisuu(MessageTranslator.TransMsg(28237));  // FUKUSYAKAISUU_1NA
					if (fu == 0)
					{
						CopyCanceled = true;
						return;
					}

					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32818) // NOW_OPENED_RECCORD dewa
						+ "\r\n" + MessageTranslator.TransMsg(32820) + fu.ToString() + "  "  // KAISUU O
						+ MessageTranslator.TransMsg(32894) + "「" + SystemSettings.UDCode + "n」"))  // ATE NINI SURU KANOUSEIARU
					{
						CopyCanceled = true;
						return;
					}

					if (transf == 0 && SystemSettings.DoCommitIkkatu)
						SqlHelper.BeginTrans(AppGlobals.cSousa + this.Name);

					// The single-row copy reads from ActiveData.CurrentIndex, and the count comes
					// from CheckFukushaKaisuu.
					CopyData(fu, ActiveData.CurrentIndex);  // ここがUDECopyの主

					BtnUDCode.Checked = true;
					On_BtnUDCode_Click(sender, e);
				}
				else
				{
					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34233)  // CRNT_RECORD_KO
						+ "\r\n" + MessageTranslator.TransMsg(31009) + sl.Count.ToString()))		// "を" + sek.Count.ToString+ SITEIGA_ARU)
					{
						CopyCanceled = true;
						return;
					}

					if (transf == 0 && SystemSettings.DoCommitIkkatu)
						SqlHelper.BeginTrans(AppGlobals.cSousa + this.Name);

					// Each selected index is passed to CopyData as the row position in
					// ActiveData.Table, and each row is copied once.
					foreach (int sr in sl)
					{
						CopyData(1, sr);              // ここがUDECopyの主
					}

					BtnUDCode.Checked = true;
					On_BtnUDCode_Click(sender, e);
				}

				if (SystemSettings.DoCommitIkkatu)
					DPnlTrans.ShowTrans(AppGlobals.cSousa + this.Name, null);   // nvPutはないので、Checkされた時点
			}
			catch (Exception err)
			{
				CopyCanceled = true;
				if (SystemSettings.DoCommitIkkatu)
					SqlHelper.RBTransErr(AppGlobals.cSousa + this.Name, err);
				else
					AppStartup.Err.Show(AppGlobals.cSousa + this.Name, err);
			}
		}



		/// <summary>
		/// Deletes the current row or all selected rows inside a transaction, then reloads all
		/// data.
		/// </summary>
		public virtual void On_BtnDel_Click(object sender, EventArgs e)
		{
			int transf = 0;
			// Failed is set first, so any return before the end or any exception leaves
			// ActiveDh.result at Failed.
			ActiveDh.result = KoushinResult.Failed;  // ←Primaryerr出た時
			try
			{
				if (ActiveData.RecordCount <= 0)
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(698)); // mada h de
					return;
				}
				
				transf = SqlHelper.InTrans(AppGlobals.cSousa + this.Name);
				if (transf == 1) // すでにトランザクションが開始されているとき
					return;

				List<int> sl = ActiveDh.SelectedList(0, false, "");
				if (sl.Count == 0) // check 1st row as yobanarani
				{
					sl.Add(ActiveDh.Grid.CurrentRow.Index);
					ActiveDh.Grid.Rows[ActiveDh.Grid.CurrentRow.Index].Selected = true;
				}

				// この時点で　qh kara de start ! （ここまでは同期させておく。途中までして　デッドロックにあったらデータが非同期)

				if (sl.Count == 1) // sl control ng
				{
					// Unlike the copy handlers, delete begins a transaction whenever InTrans
					// returned 0, whatever DoCommitIkkatu is.
					if (transf == 0)
						SqlHelper.BeginTrans(AppGlobals.cSousa + this.Name, true);

					// Primaryerr だけ ActiveDh で処理 	
					ActiveDh.On_nvDel_Click(sender, e);
					// The single-row delete goes through On_nvDel_Click. If that does not leave
					// result at Succeed, the transaction is rolled back and the reload is skipped.
					if (ActiveDh.result != KoushinResult.Succeed)
					{
						((SqlBuilder)SqlHelper).RBTrans(AppGlobals.cSousa + this.Name);  // Primaryerr出た時
						return;
					}
				}
				else
				{
					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(28242) + sl.Count.ToString()))	//  + TOROKUKENSU_O
						return;

					if (transf == 0)
						SqlHelper.BeginTrans(AppGlobals.cSousa + this.Name, true);

					//この先で、deleteしている物は
					// miusemは ItemCalkoshin で mrpitems
					// zanzaiko は ZanzaiKoushin//
					// RohinCalKoushin1で acthina
					// ここ以外でdeleteしているのは NaviDelete ここではやっていない。		
					foreach (int sr in sl)
					{
						// CurrentIndex is moved to each selected index before DeleteRecord, which
						// then acts on that row.
						ActiveData.CurrentIndex = sr;
						ActiveDh.DeleteRecord();
					}
				}

				// Succeed is set only after every delete has run without throwing.
				ActiveDh.result = KoushinResult.Succeed;
				ActiveDh.GetAllData();
				// 前に戻る。
				DPnlTrans.ShowTrans(AppGlobals.cSousa + this.Name, null);
			}
			catch (Exception err)
			{
				SqlHelper.RBTransErr(AppGlobals.cSousa + this.Name, err); // 別nakami2 で削除されてたら
			}
		}

		public virtual void On_BtnUDCode_Click(object sender, EventArgs e)  // UDCodeという略式表現を OldUDSet ->UCodeStd ->UDSTD となり
		{
			// ユーザー設定コードを見えなくするのは、インパクトが大きいので、
			// ある程度絞っています
			foreach (DataHouseControl dh in DhList)
			{
				// Only controls without an AlterDh get a filter. For a UDCode of X it is (KeyWord
				// like 'X%'), and unchecking clears it.
				if (dh.AlterDh == null)
				{
					if (BtnUDCode.Checked)
						dh.MinyuuryokuWhereStr = "(" + dh.KeyWord + " like " + SqlHelper.QuoteValue(SystemSettings.UDCode + "%") + ")";
					else
						dh.MinyuuryokuWhereStr = "";
				}
			}
			// OnClick is true here. As a non-BtnAll, non-BtnDo button, BtnUDCode clears BtnAll,
			// BtnDo and LinkSQL but keeps the filter just set.
			MentBtnsChecked(BtnUDCode, BtnUDCode.Checked, true);
			ActiveDh.GetSiboriData(true);
		}

		// MultiSelectTextBoxを見て、それをreturn。空欄valueが0ならエラー処理済でreturnで終わってください
		public int CheckFukushaKaisuu(string ZeroMsg)  // ZeroMsg「に設定がされていません」
		{
			int kai;
			// A parsed number other than zero, negative ones included, is returned as is, and zero
			// shows ZeroMsg and returns 0. Text that does not parse, such as an empty box, asks
			// with message 31151 and returns 1 on yes or 0 on no.
			if (int.TryParse(EditMaster00.Text, out kai))
			{
				if (kai == 0)
				{
					UiMessages.MsgS(ZeroMsg); // FUKUSYAKAISUU_1NA
					return 0;
				}
				else
					return kai;
			}
			else
			{
				if (UiMessages.MsgDlg(MessageTranslator.TransMsg(31151)))
					return 1;
				else
					return 0;
			}
		}

		/// <summary>
		/// When EditMaster00 still shows lastKey as placeholder text, entering it clears the box
		/// and sets normal text colour.
		/// </summary>
		void ClearPlaceholderOnEnter(object sender, EventArgs e)
		{
			if (EditMaster00.Text == lastKey)
			{
				EditMaster00.Text = "";
				EditMaster00.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Every item of BarYose is cast to MacroButton, and the first checked item other than BtnV
		/// is the one acted on.
		/// </summary>
		public void BtnYose_BtnV_Click(object sender, EventArgs e)  // checkすると非表示リストのどれかが表示ボタンのまま
		{
			MacroButton fchk = null;
			foreach (MacroButton br in BarYose.Items)
				if (br != BarYose.BtnV && br.Checked)
				{
					fchk = br; // Bar内で同時に一つしかチェックしない
					break;
				}

			if (fchk != null)
			{
				if (((MacroButton)sender).Checked) // リストをチェックされる					
					ClickInvoker.Click(fchk, true);
				else if (fchk.Visible == false)
				{
					// めんどくさいけど、fchk.ClickPerform では診てくれない
					fchk.Visible = true;
					// Checked is forced back to true after the click, whatever the click did to
					// it, and a hidden item is hidden again.
					fchk.PerformClick();
					fchk.Checked = true;
					fchk.Visible = false;
				}
				else
				{
					fchk.PerformClick();
					fchk.Checked = true;
				}
			}
		}


		// debug_mode
		// 右クリックコマンド－－－－－－－－
		private void LogControlLayout(Control cont)
		{
			// Logs the name, visibility and bounds of the control, then of each parent up to the
			// top-level control.
			Msg(cont.Name + "=" + UiMessages.XBool(cont.Visible) + " left=" + cont.Left.ToString() + " top=" + cont.Top.ToString() + " Height=" + cont.Height.ToString() + " width=" + cont.Width.ToString());
			if (cont.Parent != null)
				LogControlLayout(cont.Parent);
		}

		/// <summary>
		/// Logs the name and visibility of every descendant, depth first.
		/// </summary>
		void LogChildControls(Control cont)
		{
			foreach (Control con in cont.Controls)
			{
				Msg(con.Name + "=" + UiMessages.XBool(con.Visible));
				LogChildControls(con);
			}
		}

		/// <summary>
		/// Return calls On_DebBtn_Click with null EventArgs, the same as clicking that button.
		/// </summary>
		private void OnKeyDownEnter(object sender, KeyEventArgs e)  // enter押下はclick
		{
			if (e.KeyCode == Keys.Return)
				On_DebBtn_Click(sender, null);
		}

		public void HyoujiEditDbWidth(int line, Control pnl)
		{
			// Checks only the direct children of pnl. Each half-size EditDbControl gets its own
			// message box showing the line, name, data field, width and box left.
			foreach (Control con in pnl.Controls)
			{
				if (con is EditDbControl)
				{
					EditDbControl edb = con as EditDbControl;
					if (edb.HalfSize)
						UiMessages.MsgS(line.ToString() + " " + edb.Name + " filed=" + edb._DataField + " w=" + edb.Width.ToString() + " bxleft=" + edb._BxLeft.ToString());
				}
			}
		}

    }
}
