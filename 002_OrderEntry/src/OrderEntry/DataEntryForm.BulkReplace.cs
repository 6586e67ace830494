/*
 * Runs the bulk-edit panel shared by the data-entry forms: it sets how grids select cells, loads
 * the current column into the value editor, and applies assign, add or multiply to chosen rows. It
 * also deletes chosen rows and prints lists with a chosen sort order and date. The panel state is
 * shared between these methods: the target column sits in EditKoumoku00, the value in
 * ECValue._StrVal, and the operation in the radio buttons. A column must be loaded by
 * BtnHenkanTorikomi_Click before On_BtnDoHenkan_Click can run. Both the conversion and the delete
 * paths use a transaction key made from AppGlobals.cHenkan plus the form Name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry {
	/// <summary>
	/// ■■■ フォーム部品結合 ■■■
	/// 
	/// 各フォームで作るフォームクラスから DataEntryForm クラスを継承する。
	/// 
	/// </summary>
	public partial class DataEntryForm :DockContent {

		//************************************************************************
		//共通変数
		//************************************************************************
		//有効になっているデータソース・データベースインスタンス

		//現在選択されているファンクションメニュー情報


		//画面部品参照
		Label HintLabel;
		//クラス部品参照


		//************************************************************************
		//*****
		protected void MultiLineSet() {
			// Both operands of the non-short-circuit | are evaluated. Multi-select is on when the
			// toolbar toggle is checked or the batch panel is open. Cell selection is used only
			// when box-select is checked and the panel is hidden; an open panel always gives
			// row-header selection.
			foreach(DataHouseControl Dh in DhList) {
				Dh.Grid.MultiSelect = BarMultiSelect.BtnV.Checked | BatchPanel.Visible;
				if(BtnBoxSelect00.Checked && !BatchPanel.Visible) {
					Dh.Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
				} else {
					Dh.Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
				}
			}
			// The same selection rules are applied to GridUser when this form is the current
			// UserAdminForm.
			if(this == UserAdminForm.Current) {
				UserAdminForm.Current.GridUser.MultiSelect = BarMultiSelect.BtnV.Checked | BatchPanel.Visible;
				if(BtnBoxSelect00.Checked && !BatchPanel.Visible) {
					UserAdminForm.Current.GridUser.SelectionMode = DataGridViewSelectionMode.CellSelect;
				} else {
					UserAdminForm.Current.GridUser.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
				}
			}
		}

		//************************************************************************
		//*****
		void OnFormLoaded(Object hof, EventArgs hog) {
			// Skipped in the designer, so that grid settings are not touched at design time.
			if(DesignMode) {
				return;
			}
			MultiLineSet();
		}

		//************************************************************************
		//*****
		public virtual void On_MenuHenkan_Click(object sender, EventArgs e) {
			try {
				// Any nonzero result from InTrans for this form's key stops here, before the panel
				// is toggled.
				if(SqlHelper.InTrans(AlneNix.AppGlobals.cHenkan + Name) != 0) return;
				//変換パネル起動・終了
				BatchPanel.Switch();

				// All setup below runs only when the panel has just been opened; closing it does
				// nothing more here.
				if(BatchPanel.Visible) {
					//ECValue初期化
					ECValue.EditorWidth = EditKoumoku00.Width;

					//テキストボックスとマスク
					if(this == TableViewForm.Frm) {
						// On TableViewForm only a red hint is shown, and no column is loaded.
						HintLabel.Text = "  " + MessageTranslator.TransMsg(43573) + "\r\n  " + MessageTranslator.TransMsg(43574);
						HintLabel.ForeColor = Color.Red;
						HintLabel.Location = new Point(26, 36);

					} else if(this == UserAdminForm.Current) {      //一括変換使用不可
						// On the user admin form the execute button, the value editor and all
						// three operation radios are disabled.
						HintLabel.Text = "  " + MessageTranslator.TransMsg(43575) + "\r\n      (" + MessageTranslator.TransMsg(43576) + ")";
						HintLabel.ForeColor = Color.Red;
						BtnDoHenkan00.Enabled = false; //実行ボタン使用不可
														//比較用設定
						ECValue.BackColor = AppGlobals.ReadOnlyColor; //背景色はReadOnly色
						ECValue.Enabled = false;
						AssignRadio.Enabled = false; ;
						AddRadio.Enabled = false; ;
						MultiplyRadio.Enabled = false; ;
						HintLabel.Location = new Point(26, 36);

					} else if(TextExtensions.In(this, new Form[] { StockTakeForm.Frm, ReceivableSlipForm.Instance })) { //受入問題
						// On these two forms the delete controls are disabled and the editor gets
						// the read-only color, but its Enabled state is not changed here.
						HintLabel.Text = "  " + MessageTranslator.TransMsg(43577) + "\r\n      (" + MessageTranslator.TransMsg(43578) + ")"; //バーコード読後のコード指定
						HintLabel.ForeColor = Color.Red;
						DisabledOnDeleteButton.Enabled = false; //削除ボタン使用不可
						CBxDelete.Enabled = false; //削除ボタン使用不可
						ECValue.BackColor = AppGlobals.ReadOnlyColor; //使用不可色
						//比較用設定
						HintLabel.Location = new Point(26, 36);

					} else {
						// Other forms load the current column, then send a click for the current
						// cell so the grid runs its click handling as if the user had clicked it.
						BtnHenkanTorikomi_Click(sender, e);
						if(ActiveDh.Grid.CurrentCell != null) {
							DataGridViewCellEventArgs er = new DataGridViewCellEventArgs(ActiveDh.Grid.CurrentCell.ColumnIndex, ActiveDh.Grid.CurrentCell.RowIndex);
							ActiveDh.On_g_Click(sender, er);
						}
					}

					// For every form, the delete box is cleared, the panel's transaction buttons
					// are reset, and any previous value is dropped.
					CBxDelete.Checked = false;
					BatchPanel.SetTrans(false, AppGlobals.cHenkan + Name, null, SystemSettings.DoCommitIkkatu);
					ECValue._StrVal = null;
				}
			} catch(Exception er) {
				AppStartup.Err.Show(AppGlobals.cHenkan + Name, er);
			}
		}

		//************************************************************************
		//*****
		public void BtnHenkanTorikomi_Click(object sender, EventArgs e) {
			// Nothing happens without a current cell. For the MRP form's SKUBU column and for
			// read-only columns it returns early, so the earlier selection stays loaded.
			if(ActiveDh.Grid.CurrentCell != null) {
				string Czm = ActiveDh.Grid.Columns[ActiveDh.Grid.CurrentCell.ColumnIndex].HeaderText;
				string Col = ActiveDh.Grid.Columns[ActiveDh.Grid.CurrentCell.ColumnIndex].DataPropertyName;
				if(this == MrpForm.Instance && Col == "SKUBU") return; //【材質部位】は変換を使用しない
				if(ActiveDh.IsReadOnlyColumn(Col)) return;
				EditKoumoku00.Text = Czm;
				// DataPropertyName is the field name later used by On_BtnDoHenkan_Click; the
				// header text is only what the user sees.
				EditKoumoku00.DataPropertyName = Col;
				ECValue.SetEdt(ActiveDh.Grid.Columns[ActiveDh.Grid.CurrentCell.ColumnIndex]);
			}
		}

		//************************************************************************
		void OnWriteWarningShown(Object hoh, EventArgs hoi) {
			// The warning is suppressed while a macro is being recorded.
			if(!AppGlobals.WriteingMacro)
				UiMessages.MsgS(MessageTranslator.TransMsg(31165) + "\r\n\r\n(" + MessageTranslator.TransMsg(31166) + ")", SystemIcons.Exclamation);
		}

		//************************************************************************
		void OnKeyPressWarning(Object hoj, KeyPressEventArgs hok) {
			if(!AppGlobals.WriteingMacro)
				UiMessages.MsgS(MessageTranslator.TransMsg(31165) + "\r\n\r\n(" + MessageTranslator.TransMsg(31166) + ")", SystemIcons.Exclamation);
			// The key is always discarded, even when the warning is suppressed.
			hok.Handled = true;
		}

		//************************************************************************
		//*****
		public virtual void IkkatuHenkanMaeCheck(DataHouseControl Dh, out bool Canceled) {
			// The base hook never cancels. Overrides can set Canceled to stop the conversion
			// before the range dialog opens.
			Canceled = false;
		}

		//************************************************************************
		//*****
		protected virtual void On_BtnDoHenkan_Click(object sender, EventArgs e) {
			string EditStr;
			bool Canceled;
			List<int> Links;
			int XTran = 0;

			if(ActiveData.RecordCount <= 0) {
				UiMessages.MsgS(MessageTranslator.TransMsg(698)); //対象レコードがありません。
				return;
			}

			// On a sorted grid the user is asked whether to abort, and a true answer returns.
			if(ActiveDh.Grid.SortOrder != SortOrder.None && UiMessages.MsgDlg(MessageTranslator.TransMsg(40623) + "\r\n" //現在データは整序状態にありません。
					+ MessageTranslator.TransMsg(40624) + "\r\n" //一括変換実行にてデータが変化します。
					+ MessageTranslator.TransMsg(40625))) return; //一括変換を中止しますか？

			IkkatuHenkanMaeCheck(ActiveDh, out Canceled);
			if(Canceled) {
				return;
			}

			// A null list means the range dialog was cancelled. An empty list means all rows,
			// added from last index to first; with 3 rows it becomes [2,1,0].
			Links = ClickInvoker.MsgDlgDh(ActiveDh, MessageTranslator.TransMsg(5043), true, false); //実行する範囲を指定してください。
			if(Links == null) return;
			if(Links.Count == 0) {
				for(int i = ActiveDh.Grid.Rows.Count - 1; i >= 0; i--) {
					Links.Add(i);
				}
			}

			try {
				// A result of 1 stops the run. Only a result of 0 lets a new transaction begin
				// below; any other value runs inside the existing one.
				XTran = SqlHelper.InTrans(AppGlobals.cHenkan + Name);
				if(XTran == 1) return;

				if(TextExtensions.isNull(EditKoumoku00.Text) || EditKoumoku00.DataPropertyName == null || EditKoumoku00.DataPropertyName.ToString() == "") {
					UiMessages.MsgS(MessageTranslator.TransMsg(31168), SystemIcons.Exclamation);
					return;
				}
				// The counter starts before the primary-key prompt, so that prompt must stop it
				// when it returns.
				AppStartup.Counter.StartAbs(AppGlobals.cHenkanDoing, Links.Count, "", true);

				string nam = EditKoumoku00.DataPropertyName.ToString();
				List<string> sl;
				sl = AppStartup.Teigi.GetTable(ActiveData.tName).PrimaryIndex.FieldStrs;
				// The prompt appears only when the target field belongs to the primary index,
				// except for PCODE on TeikiTreeForm. A Yes or Cancel result stops the run with
				// nothing changed.
				if(sl.Contains(nam)) {
					if(!(nam == "PCODE" && TextExtensions.In(this, new Form[] { TeikiTreeForm.Current }))) {
						AlneNix.TResultRc Res;
						if(TextExtensions.In(UiMessages.InputQuery(AppGlobals.MySystemName, "",
						 new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.No }, "",
						 MessageTranslator.TransMsg(31171) + "  " + MessageTranslator.TransMsg(5063) + " = " + EditKoumoku00.Text + "\r\n" + MessageTranslator.TransMsg(45973) + "\r\n\r\n" + MessageTranslator.TransMsg(45974)
						 , "", AlneNix.TIQType.Lbl, out Res, null), new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.Cancel })) {
							AppStartup.Counter.Stop();
							return;
						}
					}

				}

				// A transaction is begun only when none was active and
				// SystemSettings.DoCommitIkkatu is set.
				if(XTran == 0 && SystemSettings.DoCommitIkkatu) SqlHelper.BeginTrans(AppGlobals.cHenkan + Name, false);

				DataColumn dc = ActiveData.Table.Columns[nam];
				// Text mode stays on for the whole loop and is cleared in finally.
				AppGlobals.TextReadWrite = TextModeCheck.Checked;
				List<string> PrimalIndex = new List<string>();
				foreach(int i in Links) {
					AppStartup.Counter.Count();
					EditStr = "";
					ActiveData.CurrentIndex = i;
					// When any of these four toggles is checked, rows are deduplicated by their
					// primary-key values joined into one string. A row whose key string was
					// already seen is skipped, so rows sharing a key are changed once.
					if(BtnKousei00.Checked || BtnKos00.Checked || ReverseButton.Checked || BtnOyas00.Checked) {
						string PrimalInd = "";
						foreach(string name in sl) {
							PrimalInd += ActiveData.GetStr(name);
						}
						if(PrimalIndex.Contains(PrimalInd)) {
							continue;
						} else {
							PrimalIndex.Add(PrimalInd);
						}
					}

					// For strings and memos, Assign replaces and Add appends; any other operation
					// goes to Err.Exit. For numbers the value is converted first: with 5 entered
					// and a field of 10, Add gives 15 and Multiply gives 50. Other field types go
					// to Err.Exit.
					switch(SqlHelper.GetFieldType(dc)) {
					case AppGlobals.TFieldType.ftString:
					case AppGlobals.TFieldType.ftMemo:
						if(AssignRadio.Checked) {
							ActiveData.SetVal(nam, ECValue._StrVal);
						} else if(AddRadio.Checked) {
							ActiveData.SetVal(nam, ActiveData.GetStr(nam) + ECValue._StrVal);
						} else {
							Err.Exit(MessageTranslator.TransMsg(31173)); //文字列型のフィールドに対する操作が不正です。
						}
						break;
					case AppGlobals.TFieldType.ftDecimal:
						if(AssignRadio.Checked) {
							ActiveData.SetVal(nam, UiMessages.ConvD(ECValue._StrVal));
						} else if(AddRadio.Checked) {
							ActiveData.SetVal(nam, ActiveData.GetDcm(nam) + UiMessages.ConvD(ECValue._StrVal));
						} else if(MultiplyRadio.Checked) {
							ActiveData.SetVal(nam, ActiveData.GetDcm(nam) * UiMessages.ConvD(ECValue._StrVal));
						}
						break;
					case AppGlobals.TFieldType.ftInteger:
						if(AssignRadio.Checked) {
							ActiveData.SetVal(nam, UiMessages.ConvI(ECValue._StrVal));
						} else if(AddRadio.Checked) {
							ActiveData.SetVal(nam, ActiveData.GetInt(nam) + UiMessages.ConvI(ECValue._StrVal));
						} else if(MultiplyRadio.Checked) {
							ActiveData.SetVal(nam, ActiveData.GetInt(nam) * UiMessages.ConvI(ECValue._StrVal));
						}
						break;
					default:
						Err.Exit(MessageTranslator.TransMsg(31174)); //数値型のフィールドに対する操作が不正です。
						break;
					}
					// Each row is validated right after it is set. On failure, EachValidatingChk
					// fills EditStr, and that text becomes the Err.Exit message.
					if(EachValidatingChk(ActiveData, nam, ECValue._StrVal, ref EditStr) == false) {
						Err.Exit(EditStr);
					}
					// Each row is written back by DataKoushin before the next index is made
					// current.
					ActiveDh.DataKoushin();
				}

				// The panel's transaction state is updated only after every row has been
				// processed.
				BatchPanel.SetTrans(true, AppGlobals.cHenkan + Name, null, SystemSettings.DoCommitIkkatu);

				AppStartup.Counter.StopAbs();
				Redisplay(0);
			} catch(Exception er) {
				// The panel buttons are restored first. The transaction is rolled back only when
				// DoCommitIkkatu is set; then the pending edit is cancelled and the grid
				// redisplayed.
				BatchPanel.SetBtns();
				BatchPanel.BtnClose.Enabled = true;
				BatchPanel.Header.BtnTitle.Enabled = true;
				if(SystemSettings.DoCommitIkkatu) SqlHelper.RBTransErr(AppGlobals.cHenkan + Name, er); //変換トランザクション開始中は、異常処理層に処理を渡し、ロールバックしますまたロールバックしない場合でも、ここで一括変換パネルのデフォルトの画面に戻す処理を行う
				UiMessages.MsgS(MessageTranslator.TransMsg(36702));
				ActiveDh.On_nvCancel_Click(null, null);
				Redisplay(0);
			} finally {
				// This runs on every path, including the early returns inside try, so text mode
				// and the counter are always reset.
				AppGlobals.TextReadWrite = false;
				AppStartup.Counter.StopAbs();
			}
		}

		//************************************************************************
		//*****
		protected void On_CBxDelete_CheckedChanged(object sender, EventArgs e) {
			// Clearing Checked below can call this method again when it handles CheckedChanged.
			// The flag makes that nested call only clear itself. The box cannot stay checked while
			// the editor holds a value.
			if(!deleteConfirmPending) {
				if(CBxDelete.Checked && !TextExtensions.isNull(ECValue._StrVal)) {
					deleteConfirmPending = true;
					CBxDelete.Checked = false;
					UiMessages.MsgS(MessageTranslator.TransMsg(31175) + "\r\n" + MessageTranslator.TransMsg(28279));
					return;
				}
			} else {
				deleteConfirmPending = false;
			}
		}

		//************************************************************************
		//ファイル削除（一括削除処理も含む）
		public virtual void On_BtnDoDelete_Click(object sender, EventArgs e) {
			// The delete box must already be checked.
			if(!CBxDelete.Checked) {
				UiMessages.MsgS(MessageTranslator.TransMsg(32406));
				return;
			}
			// If the editor now holds a value, this call unchecks the box, the next test fails,
			// and nothing is deleted.
			On_CBxDelete_CheckedChanged(sender, e);
			if(CBxDelete.Checked == true) {

				if(ActiveData.RecordCount <= 0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(698));
					return;
				}

				List<int> Links = ClickInvoker.MsgDlgDh(ActiveDh, MessageTranslator.TransMsg(3772), true, true);

				if(Links == null) return;
				if(Links.Count == 0) {
					// All rows are ordered highest index first, so removing a row does not shift
					// the indexes of rows still to be deleted. A list returned by the dialog is
					// used in its own order.
					for(int i = 0; i < ActiveDh.Grid.Rows.Count; i++) {
						Links.Add(ActiveDh.Grid.Rows[i].Index);
					}
					Links = Links.OrderByDescending(num => num).ToList();
				}

				int XTran = 0;
				try {
					// The user admin form checks its transaction on ReportDb; all other forms
					// check through SqlHelper.
					if(this == UserAdminForm.Current) {
						XTran = AppStartup.ReportDb.InTrans(AppGlobals.cHenkan + Name);
					} else {
						XTran = SqlHelper.InTrans(AppGlobals.cHenkan + Name);
					}
					if(XTran == 1) return;

					AppStartup.Counter.Start(MessageTranslator.TransMsg(40557), Links.Count, "", true);

					// A transaction begins only if none was active, on ReportDb, ClientDb or
					// SqlHelper depending on the form and table. The catch block below rolls back
					// on the same choice.
					if(XTran == 0 && SystemSettings.DoCommitIkkatu) {
						if(this == UserAdminForm.Current) {
							AppStartup.ReportDb.BeginTrans(AppGlobals.cHenkan + Name,true);
						} else if(ActiveData.tName == AppStartup.ContTbl) {
							AppStartup.ClientDb.BeginTrans(AppGlobals.cHenkan + Name,true);
						} else {
							SqlHelper.BeginTrans(AppGlobals.cHenkan + Name,true);
						}
					}
					foreach(int i in Links) {
						AppStartup.Counter.Count();
						ActiveData.CurrentIndex = i;

						//データベースの削除処理呼び出し
						if(this == ItemMasterForm2.Instance) {
							((ItemMasterForm2) this).DeleteAllTablesByItem(ActiveData.Code, Links[Links.Count - 1] == i);
						}

						// The project form deletes through its own delete handler; all other forms
						// call DeleteRecord.
						if(this == ProjectEditForm.Instance) {
							ProjectEditForm.Instance.Dh_Del_Click(ProjectEditForm.Instance.ActiveDh.nvDel, null);
						} else {
							ActiveDh.DeleteRecord();
						}
					}
					// Here the grid is redisplayed before the transaction state is updated.
					Redisplay(0);
					BatchPanel.SetTrans(true, AppGlobals.cHenkan + Name, null, SystemSettings.DoCommitIkkatu);

					AppStartup.Counter.Stop();
				} catch(Exception er) {
					// Without DoCommitIkkatu the error is only shown and nothing is rolled back.
					// The item master form is redisplayed after a failure.
					AppStartup.Counter.Stop();
					if(SystemSettings.DoCommitIkkatu) {
						if(this == UserAdminForm.Current) {
							AppStartup.ReportDb.RBTransErr(AppGlobals.cHenkan + Name, er);
						} else if(ActiveData.tName == AppStartup.ContTbl)	{
							AppStartup.ClientDb.RBTransErr(AppGlobals.cHenkan + Name, er);
						} else {
							SqlHelper.RBTransErr(AppGlobals.cHenkan + Name, er);
						}
					} else {
						AppStartup.Err.Show(AppGlobals.cHenkan + Name, er);
					}

					if(this == ItemMasterForm2.Instance) {
						Redisplay(0);
					}
				}
			}
		}
		
		//************************************************************************
		//印刷実行
		public bool DoPrint(bool DoNippou = false) {
			bool fOPRO = false;

			FuncItem ThisOPROFunc;

			// The print function is the first child of the parent function whose name begins with
			// OUTPUTDATA.
			ThisOPROFunc = FindOutputDataFunc(ThisFunc.ParentFunc);

			// With no such function, XTableVw goes on, and XMngeVw goes on only if the user has
			// read/write rights on OutPutDataKanriLog. All other forms stop here.
			if(ThisOPROFunc == null) {
				if(!TextExtensions.In(Name, new string[] { "XTableVw" })) {
					if(!TextExtensions.In(Name, new string[] { "XMngeVw" }) || (TextExtensions.In(Name, new string[] { "XMngeVw" }) && !PermissionChecker.MyKengenRW(Fields.OutPutDataKanriLog))) {
						UiMessages.MsgS(MessageTranslator.TransMsg(31177)); //現在のファンクションにはOPROが設定されていません。
						return false;
					}
				}
			}

			if(!PermissionChecker.MyKengenRW(ThisOPROFunc)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(31178)); //ファンクションメニュー管理画面で印刷および別ファイル出力処理の権限がありません。
				return false;
			}

			// fOPRO is set for input forms in InptFrm other than the four listed, and for the
			// three print forms; these skip the record check. QListP with a non-empty database
			// also skips it. All other forms need an existing record.
			if(TextExtensions.In(Name, AppGlobals.InptFrm) && TextExtensions.NotIn(Name, new string[] { "PInpt", "PInptH", "ETranRead", "ETranWrite" }) || TextExtensions.In(Name, new string[] { "PrinMateJitu", "PrinSagyJitu", "PrinRAct" })) {
				fOPRO = true;
			} else if(TextExtensions.In(Name, new string[] { "QListP" }) && TextExtensions.isNotNull(ActiveDh.Database) && ActiveDh.Database.RecordCount != 0) {
			} else if(!ActiveData.ExistRecord) {
				UiMessages.MsgS(MessageTranslator.TransMsg(30850)); //対象レコードがありません。
				return false;
			}

			//ソート順選択
			string SortStr = "";
			string SortStr2 = "";
			string DateRes = "";
			int NipRes = 31;
			AlneNix.TResultRc[] Res = null;

			// When JInpt is not printing a daily report and BtnNew000 is checked, the print order
			// is replaced with a single fixed entry.
			if(TextExtensions.In(Name, new string[] { "JInpt" }) && !DoNippou && BtnNew000.Checked == true) {
				ActiveDh.OrderByPrintStr = MessageTranslator.TransMsg(42707); //製造番号:昇順
			}

			string FldStr = "";
			string HenkanStr = "";
			string SortSentence = MessageTranslator.TransMsg(42043); //印刷順序
			// Each entry is cut into three parts: the first two end at a colon, and the third is
			// cut by CutStr's default rule. The label goes into SortSentence as a radio option.
			// The field list goes to tmpSortList2, and the label joined with the third part goes
			// to tmpSortList1.
			string TempStr = ActiveDh.OrderByPrintStr.Trim();
			List<String> tmpSortList1 = new List<string>();
			List<String> tmpSortList2 = new List<string>();
			while(TextExtensions.isNotNull(TempStr)) {
				FldStr = UiMessages.CutStr(":", ref TempStr, false);
				SortSentence += "," + FldStr;
				tmpSortList2.Add(UiMessages.CutStr(":", ref TempStr, false));
				HenkanStr = UiMessages.CutStr(ref TempStr);
				tmpSortList1.Add(FldStr + "," + HenkanStr);
			}
			// Ignore means no dialog was shown, and printing goes on with the current data.
			DialogButton Coice = DialogButton.Ignore; //Dummy代入
			// A daily report first clicks BtnModi000 and BtnAll, then asks for sort and date. The
			// production and time tables ask for sort, date and a number defaulting to 31. Other
			// forms ask only for sort, and only when a print order exists.
			if(DoNippou) {
				ClickInvoker.Click(BtnModi000);
				ClickInvoker.Click(ActiveDh.BtnAll);
				Coice = UiMessages.InputQuery(MessageTranslator.TransMsg(3778), "",
					new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, MessageTranslator.TransMsg(41231),
					MessageTranslator.TransMsg(32898) + SortSentence, "0", TIQType.RBtn, "",
					MessageTranslator.TransMsg(32902), UiMessages.ShowDateFormat(AppGlobals.Today19S), TIQType.Txt, "",
					MessageTranslator.TransMsg(32903), "", TIQType.Lbl, out Res);
			} else if(TextExtensions.In(ActiveDh.Database.tName, new string[] { AppStartup.SeikTbl, AppStartup.TimeTbl })) {
				Coice = UiMessages.InputQuery(MessageTranslator.TransMsg(32896), "",
					new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, MessageTranslator.TransMsg(35195),
					MessageTranslator.TransMsg(32898) + SortSentence, "0", TIQType.RBtn, "",
					MessageTranslator.TransMsg(32899), UiMessages.ShowDateFormat(AppGlobals.Today19S), TIQType.Txt, "",
					MessageTranslator.TransMsg(32900), "31", TIQType.Txt, out Res);
			} else if(TextExtensions.isNotNull(ActiveDh.OrderByPrintStr)) {
				Coice = UiMessages.InputQuery(MessageTranslator.TransMsg(32896), "",
					new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, MessageTranslator.TransMsg(35195),
					MessageTranslator.TransMsg(32898) + SortSentence, "0", TIQType.RBtn, out Res);
			}

			if(Coice == DialogButton.Jikkou) {
				//日付未選択の場合、ソート順番選択画面のみを表示し、データレーアウトは変更しない
				string tmpWhere = "";
				string tmpSort = "";
				string FldStr2 = "";
				if(TextExtensions.In(ActiveDh.Database.tName, new string[] { AppStartup.SeikTbl, AppStartup.TimeTbl })) {
					// Res[1] holds the date and Res[2] the number; a number such as 40 is rejected
					// with a message.
					DateRes = Res[1].ResultStr;
					NipRes = UiMessages.ConvI(Res[2].ResultStr);
					if(NipRes > 31) {
						UiMessages.MsgS(MessageTranslator.TransMsg(32904)); //31までの数字を入力して下さい。
						return false;
					}
				} else if(DoNippou && fOPRO && TextExtensions.isNotNull(Res[1].ResultStr)) {
					if(TextExtensions.In(Name, new string[] { "AInpt", "AInptM", "AInptK", "ASing", "ASoko", "AKens", "APick", "AInptH", "JInpt", "PrinMateJitu", "PrinSagyJitu", "PrinRAct" })) {
						FldStr2 = " FDATE=";
					} else if(TextExtensions.In(Name, new string[] { "PInpt" })) {
						FldStr2 = " JDATE=";
					} else if(TextExtensions.In(Name, new string[] { "JRece" })) {
						FldStr2 = " JDATE=";
					} else if(TextExtensions.In(Name, new string[] { "JNyuk" })) {
						FldStr2 = " PDATE=";
					}
					FldStr2 += UiMessages.SetDateFormat(Res[1].ResultStr);
					tmpWhere = UiMessages.BetweenAddStr(" and ", ActiveDh.WhereActStr, FldStr2);
				}
				// Radio index 0 keeps the current order; index k picks entry k-1. Plus signs in
				// the field list become commas, so CODE+PEDA gives " order by CODE,PEDA".
				if(Res[0].SelectedIndex > 0) {
					SortStr2 = tmpSortList1[Res[0].SelectedIndex - 1];
					SortStr = UiMessages.CutStr(ref SortStr2);
					tmpSort = " order by " + tmpSortList2[Res[0].SelectedIndex - 1].Replace("+", ",");
				}

				// The data is fetched again only if the where clause or the sort changed; a
				// missing part falls back to the active one. For AInptH daily reports, a matching
				// sort label replaces the sort with a fixed clause.
				if(TextExtensions.isNotNull(tmpWhere) || TextExtensions.isNotNull(tmpSort)) {
					if(TextExtensions.isNull(tmpWhere))
						tmpWhere = ActiveDh.WhereActStr;
					if(TextExtensions.isNull(tmpSort))
						tmpSort = ActiveDh.OrderByActStr;
					if(TextExtensions.In(Name, new string[] { "AInptH" }) & DoNippou) {
						if(SortStr == MessageTranslator.TransMsg(42708)) {
							tmpSort = "order by a.OYACODE,a.PORDER,a.PEDA,a.INPUTDATE";
						} else if(SortStr == MessageTranslator.TransMsg(42709)) {
							tmpSort = "order by a.CODE,a.PORDER,a.PEDA,a.INPUTDATE";
						} else if(SortStr == MessageTranslator.TransMsg(42710)) {
							tmpSort = "order by a.BUMO,a.CODE,a.PORDER,a.PEDA,a.INPUTDATE";
						}
					}
					ActiveDh.GetData(ActiveDh.SelectOrgStr, ActiveDh.FromOrgStr, tmpWhere, tmpSort);
				}

			} else if(Coice != DialogButton.Ignore) {
				return false;
			}

			ActiveDh.CallCalcFields(true);

			// A null result means the filter dialog was cancelled.
			EnhancedGrid GridFilterResult = ClickInvoker.GridFilterForPrint(ActiveDh, MessageTranslator.TransMsg(1936), true); //印刷を開始で実行

			if(GridFilterResult == null) {
				return false;
			}

			bool Results = ClickInvoker.PrintList(GridFilterResult, SortStr2, SortStr, DateRes, NipRes);

			//印刷終了時音鳴らす
			if(Results) {
				UiMessages.MsgEnd(AppGlobals.EndMsg, null);
			}

			return Results;
		}

		//************************************************************************
		//*****
		public virtual void MenuExcel_Click(object sender, EventArgs e) {
			DoPrint();
		}

		//************************************************************************
		//*****
		public virtual void MenuOPRO_Click(object sender, EventArgs e) {
			// Runs only in develop mode.
			if(SystemSettings.DevelopMode) {
				try {
					AlneNix.OproSession OPRO = new AlneNix.OproSession();
					OPRO.setCurrentOpro(CommonLib.GetOPROparam(ThisFunc));
					OPRO.CurrentOproExec.TP = UiMessages.makeOproTemplate(ThisFunc.Name, TabCntMain.SelectedIndex);
					// The leading Where is removed, and the regex strips a table prefix before a
					// dot: "a.CODE = 1" becomes "CODE = 1". The request URL with this condition is
					// shown before execution.
					string Sec = TextExtensions.DelHeadStr(ActiveDh.WhereActStr.Trim(), "Where", true).Trim();
					Sec = Regex.Replace(Sec, "\\w*?\\.", ""); //ドット前のテーブル名を削除
					string rUrl = OPRO.RequestUrl;
					rUrl = TextExtensions.AddLine(rUrl, Sec);
					Msg(rUrl);
					OPRO.CurrentOproExec.chgRequestURL(Sec, ActiveDh.MainTblStr);
					OPRO.Exec();
				} catch(Exception er) {
					AppStartup.Err.Show(MessageTranslator.TransMsg(31176), er);
				}
			}
		}

		//************************************************************************
		//*****
		void OnImportClick(Object hol, EventArgs hom) {
			// The import button loads the current column just as the panel does.
			BtnHenkanTorikomi_Click(hol, hom);
		}

		//************************************************************************
		//*****
		FuncItem FindOutputDataFunc(FuncItem parentFunc) {
			if(parentFunc != null) {
				foreach(FuncItem OPROc in parentFunc.ChildFuncs) {
					// Only the first 10 characters are compared. The first match in ChildFuncs
					// order wins, and a null parent or no match returns null.
					if(TextExtensions.Substr(OPROc.Name, 0, 10) == "OUTPUTDATA") {
						return OPROc;
					}
				}
			}
			return null;
		}

	}
}
