/*
 * Drives an entry screen over the table named by AppStartup.KoutTbl, whose rows are grouped by
 * JCODE and numbered within each code by KBAN, kept as multiples of
 * AppStartup.Network.KBanSkipNum. Each_Load builds the detail panel and binds the NEWJCODE and
 * MOTOJCODE edit boxes to EditJCode and EditMoto, which the button handlers then read as the
 * target and source codes. The handlers add empty rows, copy one code's rows to another, copy
 * selected rows or delete a code's rows, mostly inside a transaction named cSousa + Name. They
 * then reload the grid through EditDb_KeyDown or MainDh.GetData. KBanSeiri renumbers one code's
 * rows, and is reached from KBAN validation and from the renumber menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;

using AlneNix;
using static AlneNix.AppGlobals;

namespace OrderEntry
{
	/// <summary>
	///	仕訳パレット画面
	/// </summary>
	public class KoutForm : DataEntryForm
	{
		/// <summary>
		/// Exposes the form's type so callers can open it by type, in the same way BtnKoNavi_Click
		/// opens WorkForm2 through WorkForm2.FormType.
		/// </summary>
		public static Type FormType = typeof(KoutForm);

		/// <summary>
		/// Set in the constructor and also stored in the base field Lib, so both names refer to the
		/// same KoutFormLibrary object.
		/// </summary>
		public KoutFormLibrary FrmLib;								// Tw40で定義したFrmLib

		public static KoutForm Instance;								// 本クラスの実体
		/// <summary>
		/// Holds a placeholder until Each_Load finds the NEWJCODE control in the panel and swaps it
		/// in. After that, its _StrVal is the target code read by GetNewUDCode, the add, copy and
		/// delete handlers, and the grid reload.
		/// </summary>
		public EditDbControl EditJCode = new EditDbControl();	// パレットコ−ド(構築用)
		/// <summary>
		/// Replaced in Each_Load by the MOTOJCODE panel control; its _StrVal is the source code
		/// that On_BtnFukushaNavi_Click copies rows from.
		/// </summary>
		public EditDbControl EditMoto = new EditDbControl();	// 元パレットコ−ド
		/// <summary>
		/// Replaced in Each_Load by the detail editor bound to JCODE, and null-checked there
		/// because the lookup can return null.
		/// </summary>
		public EditDbControl MeisJCode = new EditDbControl();	// 明細用画面の変換元パレットコ−ド

		/// <summary>
		/// Distinct JCODE values touched by the last copy; On_BtnCopy_Click seeds it with the
		/// current code, and Copy adds each new code it meets.
		/// </summary>
		public List<string> WhereJCodeList = new List<string>();
		/// <summary>
		/// OR-joined filter kept in step with WhereJCodeList. For example, a copy that starts on A
		/// and meets a row of B yields " k.JCODE=" + MojiIns(A) + " or k.JCODE=" + MojiIns(B), so
		/// the reload shows both codes.
		/// </summary>
		public string WhereJCodeStr = "";

		/// <summary>
		/// Disposed in Dispose only when it is non-null.
		/// </summary>
		System.ComponentModel.IContainer lnk;

		public KoutForm()
			: base()
		{
			//=========================================
			//	★重要★
			//	表示フォーム毎に記述が必要な項目
			//=========================================
			FrmCnt.UseMainMei				= true;				// 明細部表示
			FrmCnt.UseSubDh					= false;			// サブ明細部「使用しない」場合のみ記述必要
			FrmCnt.UseTabCnt				= false;			// タブ明細部「使用しない」場合のみ記述必要
			FrmCnt.UseLeftPanel				= false;			// 左表示部「使用しない」場合のみ記述必要
			FrmCnt.UseSubMei				= false;			// サブ明細表示
			FrmCnt.UseRightPanel			= false;			// 右表示部「使用しない」場合のみ記述必要
																// 明細部表示または
																// メイン・サブ明細を使用しない時はUseNaviPanel = Trueを指定する。
			FrmCnt.UseNaviPanel				= true;				// 明細表示部
			FrmCnt.UseTreeView				= false;			// TreeView使用
			FrmCnt.UseBtnSelectRecord		= true;				// 実テーブル表示から将来レコードにセットを有効化
			FrmCnt.UseBarMaster				= true;				// コードサーチ、番地サーチ、新規、削除、条件付き抽出を有効化
			FrmCnt.UseBarDesName			= false;			// コードサーチのキーワードを表示名称とする

			//コンポーネントを初期化
			InitializeComponent();

			//	クラスを初期化
			FrmLib = new KoutFormLibrary();
			// Lib is the base-form reference, so shared base code works through this form's
			// library object.
			Lib = FrmLib;
		}

		//------------------------------------------
		//	デバッグボタンが押された時の処理
		//------------------------------------------
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
			try
			{
				// Applies a fixed row filter to the detail binding source; if the filter
				// expression is rejected, the exception goes to the error dialog below.
				MainDh.bSrc.Filter = "JCODE='J1'";
			}
			catch (Exception ex)
			{
				AppStartup.Err.Show("DebBtn_Click", ex, 0);
			}
		}

		//------------------------------------------
		//	ロードイベント
		//------------------------------------------
		public override void Each_Load(object sender, EventArgs e)
		{
			//	明細の主キー項目の設定
			MainDh.KeyWord = MainDh.Betumei + "WCODE";

			//	フォームタイトル設定
			LblUeTitle.Text = MessageTranslator.TransMsg(30614);		//⇒　パレットの構築

			// ここからは、この画面独自の処理
			DataHouseControl Db;
			// Builds the data house for the navigation panel. The calls that follow add a row,
			// register the search fields and create edit controls inside PnlNaviMeisai, and the
			// loop further down then scans those controls.
			Db = new DataHouseControl(this, true, PnlNaviMeisai, null, null, false, 1, null, null);

			//※新規レコード追加、DataGridViewにカラムを追加、項目編集（項目検索用他）等を行う
			Db.Database.AddRow(true);

			// 一括の検索項目に設定
			Db.AddSearchFieldList(false);
			// グリッド表示する項目をDhに登録する場合
			Db.MakeEditDbAll(PnlNaviMeisai, Hint00, Db.GrdFieldStr, "", Db.GrdCaptnStr, Db.ZokuseiStr);

			// Puts the renumber menu item at the top of the data-management menu; its click
			// handler is On_BtnKBanSeiri_Click.
			MenuDataKanri.DropDownItems.Insert(0, MenuKBanSeiri);

			// 明細にフォーカスが来た時のイベント登録
			MainDh.On_MeisaiFocus += On_MeisaiFocus;
			// ここからは、この画面独自の処理
			foreach (Control cc in PnlNaviMeisai.Controls)
			{
				// Each edit control in the panel gets the Enter-key reload handler and a label
				// placed above it.
				if (cc is EditDbControl)
				{
					EditDbControl edjef = (EditDbControl)cc;
					edjef.EditDbEdt0.KeyDown += EditDb_KeyDown;
					edjef._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;

					// Controls are matched by their bound data field rather than by control name.
					// If no match is found, the placeholder from the field initializer stays in
					// use.
					if (edjef._DataField == "NEWJCODE")
					{
						// The placeholder created by the field initializer is disposed before the
						// panel control replaces it.
						EditJCode.Dispose();
						EditJCode = edjef;
					}
					else if (edjef._DataField == "MOTOJCODE")
					{
						EditMoto.Dispose();
						EditMoto = edjef;
					}
				}
			}
			MeisJCode = MainDh.FindEditDb("JCODE", true);
			if (MeisJCode!= null)
			{
				// Lets typing in the detail JCODE box update EditJCode while a new row is being
				// added.
				MeisJCode.KeyDown += On_MeisJCodeKeyDown;
			}

			BtnKoNavi.Text = MessageTranslator.TransMsg(30615);			// 構成定義ナビゲーター へ
			BtnKoNavi.ToolTipText = MessageTranslator.TransMsg(30616);	// 構成定義ナビゲーターを開く
			BtnKoNavi.Click += BtnKoNavi_Click;

			BtnFukushaNavi.Click += On_BtnFukushaNavi_Click;
			BtnFukushaNavi.Text = MessageTranslator.TransMsg(30550);	// 複写定義ナビゲーター へ
			BtnFukushaNavi.ToolTipText = MessageTranslator.TransMsg(30617);	// 複写定義ナビゲーターを開く
		}

		private void BtnKoNavi_Click(object sender, EventArgs e)
		{
			// The next two lines use WorkForm2.Instance, so they depend on this call having opened
			// that form.
			ClickInvoker.FormShow(WorkForm2.FormType, null, "", AppStartup.FileLib.fcSWork, null);	//	WorkForm2 仕訳パレット構成定義ナビゲーター画面を開く
			WorkForm2.Instance.BringToFront();
			WorkForm2.Instance.SetLinkedBtn(BtnKoNavi, this, true);		// リンクボタンを設定する時
		}
		//****************************************
		//	編集テキストボックスのキーダウンイベント
		//****************************************
		public void EditDb_KeyDown(object sender, KeyEventArgs e)
		{
			TextBox tb;
			string wherelumpstr;
			string sqlstr;

			// Only the Return key triggers a reload. Add and copy handlers also call this method
			// directly with a made-up Return event to refresh the grid.
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			else
			{
				// Only TextBox senders are handled; the handlers in this form pass
				// EditJCode.EditDbEdt0.
				if (sender is TextBox)
				{
					tb = (TextBox)sender;
				}
				else
				{
					return;
				}

				wherelumpstr = "";
				// Any standing condition is joined with "and". For example, text A and WhereOrgStr
				// X=1 give "... where k.JCODE=" + MojiIns(A) + " and X=1" followed by the ORDER BY
				// clause.
				if (TextExtensions.isNotNull(MainDh.WhereOrgStr.Trim()))
				{
					wherelumpstr = " and " + MainDh.WhereOrgStr;
				}

				sqlstr = MainDh.SelectActStr + MainDh.FromActStr
					+ " where k.JCODE=" + SqlHelper.MojiIns(tb.Text) + wherelumpstr
					+ " " + MainDh.OrderByActStr;

				// Replaces the grid contents with only the rows for the typed code.
				MainDh.GetData(sqlstr, true);
			}
		}

		//-----------------------------------
		//	新規発番登録処理
		//-----------------------------------
		public override int GetNewUDCode(int ud)
		{
			// Returns the highest KBAN for EditJCode._StrVal plus the skip step. For example, a
			// maximum of 30 with a step of 10 gives 40. The result depends on EditJCode, so
			// callers set that field first, as Copy does.
			int kban;
			kban = SqlHelper.GetInt("select max(KBAN) from " + AppStartup.KoutTbl
				+ " where JCODE=" + SqlHelper.MojiIns(EditJCode._StrVal));
			return kban  + AppStartup.Network.KBanSkipNum;
		}
		//---------------------------------------
		//	規定数量の構成定義を新規作成
		//---------------------------------------
		public override void On_BtnTuika00_Click(object sender, EventArgs e)
		{
			int tran;

			try
			{
				// Adds the requested number of rows for the current code. Each row gets WCODE from
				// Network.UDCode and a slot number that is a multiple of the step and not already
				// taken by that code.
				if (ActiveData.RecordCount_Old <= 0)		//	データ無し
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32816));	//⇒　編集するデータがありません。
					return;
				}

				// A result of 1 ends the handler at once, and only 0 lets it open its own
				// transaction further down.
				tran = SqlHelper.InTrans(cSousa + Name);
				if (tran == 1)
				{
					return;
				}

				int fukushax;
				int kaisuu = 1;
				int NoN = 0;

				EditJCode._StrVal = ActiveData.JCode;
				if (TextExtensions.isNull(EditJCode._StrVal))
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32822));			//パレットコードが入力されていません
					return;
				}

				// A result of 0 means no count was given, so nothing is added.
				fukushax = CheckFukushaKaisuu(MessageTranslator.TransMsg(30553));      //	⇒　構成定義作成回数の入力
				if (fukushax == 0)
				{
					return;
				}

				if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(20358) + EditJCode._StrVal + MessageTranslator.TransMsg(30619) + AppStartup.Network.UDCode + MessageTranslator.TransMsg(28235) + fukushax.ToString(), null) == false)
				{
					return;
				}

				if (tran == 0)
				{
					// A transaction is started only when batch commit is on; otherwise each Post
					// stands on its own.
					if (AppStartup.Network.DoCommitIkkatu == true)
					{
						SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);
					}
				}

				OutputTable mu = new OutputTable();

				int kbanSkip = AppStartup.Network.KBanSkipNum;
				// Tries slots 1×, 2×, 3× the step until fukushax new rows are inserted. With step
				// 10, existing KBAN 10 and 30, and a count of 2, it skips 10, inserts 20, skips 30
				// and inserts 40.
				do
				{
					if (SqlHelper.ExistsSQL("select JCODE from "		//	該当データが無い場合のみ処理
						+ AppStartup.KoutTbl + " where JCODE=" + SqlHelper.MojiIns(EditJCode._StrVal)
						+ " and KBAN=" + (kaisuu * kbanSkip).ToString()) == false)
					{
						mu.AddRow();
						NoN++;
						mu.JCode = EditJCode._StrVal;
						// BatchNumber receives the same slot number that the existence check above
						// tested against KBAN.
						mu.BatchNumber = kaisuu * kbanSkip;
						mu.WCode = AppStartup.Network.UDCode;
						mu.Post();
					}
					kaisuu++;
				} while (NoN < fukushax);

				MentBtnsChecked(ActiveDh.BtnAll, false);
				// Clears the selection and reloads the grid for the code so the new rows show up.
				EditDb_KeyDown(EditJCode.EditDbEdt0, new KeyEventArgs(Keys.Return));

				if (AppStartup.Network.DoCommitIkkatu == true)
				{
					DPnlTrans.ShowTrans(cSousa + Name);
				}
			}
			catch (Exception ex)
			{
				// Errors are rolled back only when a batch transaction could have been opened;
				// otherwise they are just shown.
				if (AppStartup.Network.DoCommitIkkatu == true)
				{
					SqlHelper.RBTransErr(cSousa + Name, ex);
				}
				else
				{
					AppStartup.Err.Show(cSousa + Name, ex);
				}
			}
		}
		//======================================================================
		//	構成複写ボタンが押された時の処理
		//======================================================================
		private void On_BtnFukushaNavi_Click(object sender, EventArgs e)
		{
			int tran;

			try
			{
				tran = SqlHelper.InTrans(cSousa + Name);
				if (tran == 1)
				{
					return;
				}

				// Both the target code and the source code must be filled in.
				if (TextExtensions.isNull(EditJCode._StrVal) || TextExtensions.isNull(EditMoto._StrVal))	//	～からのパレットコードが未入力
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30620));
					return;
				}

				OutputTable mu = new OutputTable();
				TKoutRc kr;
				kr = new TKoutRc();

				AlneNix.DialogButton answer;
				// If the target code already has rows, a three-way dialog decides what happens.
				// Abort cancels, No clears the target before copying, and any other answer appends
				// after the existing rows.
				if (mu.GetSQL("select * from " + AppStartup.KoutTbl
					+ " where JCODE=" + SqlHelper.MojiIns(EditJCode._StrVal)) == true)
				{
					answer = AppStartup.Ui.MsgDlg3(MessageTranslator.TransMsg(47001) + "\r\n"
						+ MessageTranslator.TransMsg(47002) + "\r\n"
						+ MessageTranslator.TransMsg(47003) + "\r\n"
						+ MessageTranslator.TransMsg(47004) + "\r\n"
						+ MessageTranslator.TransMsg(47005) + "\r\n"
						+ MessageTranslator.TransMsg(47006) + EditJCode._StrVal);
					if (answer == AlneNix.DialogButton.Abort)
					{
						return;
					}
				}
				else
				{
					if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30623) + EditMoto._StrVal + " → " + EditJCode._StrVal) == false) //	構成定義データを　　　　　から　　　へ複写しますか
					{
						return;
					}
					// With no target rows, confirming the copy is treated the same as appending.
					answer = AlneNix.DialogButton.Yes;
				}

				if (tran == 0)
				{
					// Unlike the add and multi-row copy handlers, this one starts a transaction
					// regardless of DoCommitIkkatu.
					SqlHelper.BeginTrans(AlneNix.AppGlobals.cSousa + Name, true);
				}

				if (answer == AlneNix.DialogButton.No)
				{
					SqlHelper.ExeSQL("delete from " + AppStartup.KoutTbl
						+ " where JCODE=" + SqlHelper.MojiIns(EditJCode._StrVal));
				}

				// Called after the optional delete, so numbering continues from the target rows
				// that remain.
				int kban = GetNewUDCode(0);		// パレットの末番号取得
				int kbanSkip = AppStartup.Network.KBanSkipNum;

				if (mu.GetSQL("select * from " + AppStartup.KoutTbl
					+ " where JCODE=" + SqlHelper.MojiIns(EditMoto._StrVal)) == true)
				{
					OutputTable io = new OutputTable();
					// Copies every source row, replacing its code with the target and its KBAN
					// with the next slot. With a target maximum of 20, a step of 10 and three
					// source rows, the new KBAN values are 30, 40 and 50.
					do
					{
						kr = mu.All;
						kr.JCode = EditJCode._StrVal;
						kr.KBan = kban;
						io.Insert(kr, TDMode.err, true);
						kban = kban + kbanSkip;
					} while (mu.Next());
				}

				MentBtnsChecked(ActiveDh.BtnAll, false);
				EditDb_KeyDown(EditJCode.EditDbEdt0, new KeyEventArgs(Keys.Return));
				if (TextExtensions.isNull(EditMoto._StrVal))
				{
					EditJCode._StrVal = "";
				}

				DPnlTrans.ShowTrans(AlneNix.AppGlobals.cSousa + Name);
			}
			catch (Exception ex)
			{
				// Any failure rolls back the whole copy, including the delete.
				SqlHelper.RBTransErr(AlneNix.AppGlobals.cSousa + Name, ex);
			}
		}

		//-----------------------------
		//  仕訳コピー新規登録
		//      selRows : 複写する行
		//-----------------------------
		private void Copy(List<int> selRows)
		{
			// The "where 1=2" query returns no rows, only the table's columns, which gives an
			// empty table with the right schema to fill.
			DataRowEditor buu = new DataRowEditor();
			string sql = "select * from " + ActiveData.tName + " where 1=2";
			buu.GetSQL(sql);

			int maxKBan = 1;
			foreach (int rRow in selRows)
			{
				DataRow dr = buu.Table.NewRow();

				// Copies only the columns that also exist in the active data; any other column
				// stays unset.
				for (int j = 0; j < buu.Table.Columns.Count; j++)
				{
					if (ActiveData.FieldExist(buu.Table.Columns[j].ColumnName))
					{
						dr[j] = ActiveData.Table.Rows[rRow][buu.Table.Columns[j].ColumnName];
					}
				}

				// When a row belongs to a different code, that code is added to the reload filter
				// and becomes the current EditJCode, so GetNewUDCode numbers the row within its
				// own code.
				if (EditJCode._StrVal != AppStartup.Ui.ConvS(dr["JCODE"]))
				{
					if (WhereJCodeList.Contains(AppStartup.Ui.ConvS(dr["JCODE"])) == false)
					{
						WhereJCodeList.Add(AppStartup.Ui.ConvS(dr["JCODE"]));
						WhereJCodeStr += " or k.JCODE=" + SqlHelper.MojiIns(AppStartup.Ui.ConvS(dr["JCODE"]));
					}
					EditJCode._StrVal = AppStartup.Ui.ConvS(dr["JCODE"]);
					maxKBan = 1;
				}

				// Each row is posted before the next GetNewUDCode query runs. Two rows of a code
				// whose maximum is 50, with a step of 10, get 60 and then 70.
				maxKBan = GetNewUDCode(maxKBan);

				dr["KBAN"] = maxKBan;

				SqlHelper.SetTodayInputDate(dr, false);
				buu.Table.Rows.Add(dr);
				buu.Post();
			}
		}
		//****************************************
		//	複写ボタンが押された時の処理
		//****************************************
		public override void On_BtnCopy_Click(object sender, EventArgs e)
		{
			int tran;

			// Resets the reload filter to the current code before any copy, so only codes touched
			// by this copy are shown afterward.
			WhereJCodeList.Clear();
			WhereJCodeList.Add(ActiveData.JCode);
			WhereJCodeStr = " k.JCODE=" + SqlHelper.MojiIns(ActiveData.JCode);

			try
			{
				if (ActiveData.RecordCount_Old <= 0)		//	データ無し
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));
					return;
				}

				tran = SqlHelper.InTrans(cSousa + Name);
				if (tran == 1)
				{
					return;
				}

				EditJCode._StrVal = ActiveData.JCode;
				if (TextExtensions.isNull(EditJCode._StrVal))
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32822));			//パレットコードが入力されていません
					return;
				}

				List<int> selRows = ActiveDh.SelectedList(IDMode.一行以上行, true);
				// One selected row or none goes through the base copy. If the base copy sets
				// CopyCanceled, the handler stops before the reload.
				if (selRows.Count <= 1)
				{
					base.On_BtnCopy_Click(sender, e);
					if (CopyCanceled)
					{
						return;
					}
				}
				else
				{
					if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(28240) + selRows.Count.ToString(), null) == false)
					{
						return;
					}

					if (tran == 0)
					{
						if (AppStartup.Network.DoCommitIkkatu == true)
						{
							SqlHelper.BeginTrans(cSousa + Name, true);
						}
					}

					Copy(selRows);
				}

				MentBtnsChecked(ActiveDh.BtnAll, false);

				// Reloads the grid with every code collected in WhereJCodeStr, not only the code
				// that was current.
				string sqlstr = MainDh.SelectActStr + MainDh.FromActStr
					+ " where " + WhereJCodeStr
					+ " " + MainDh.OrderByActStr;
				MainDh.GetData(sqlstr, true);

				if (AppStartup.Network.DoCommitIkkatu == true)
				{
					DPnlTrans.ShowTrans(cSousa + Name);
				}
			}
			catch (Exception ex)
			{
				if (AppStartup.Network.DoCommitIkkatu == true)
				{
					SqlHelper.RBTransErr(cSousa + Name, ex);
				}
				else
				{
					AppStartup.Err.Show(cSousa + Name, ex);
				}
			}
		}
		//****************************************
		//	削除ボタンが押された時の処理
		//****************************************
		public override void On_BtnDel_Click(object sender, EventArgs e)
		{
			int tran;

			try
			{
				if (ActiveData.RecordCount_Old <= 0)		//	データ無し
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));
					return;
				}

				tran = SqlHelper.InTrans(cSousa + Name);
				if (tran == 1)
				{
					return;
				}

				// If rows are selected, the base delete handles them. A non-zero result from it
				// stops the handler before the refresh.
				if (ActiveDh.SelectedList(IDMode.一行以上行, false).Count >= 1)
				{
					base.On_BtnDel_Click(sender, e);
					if (ActiveDh.result != 0)
					{
						return;
					}
				}
				else
				{
					//	同じパレットコードの行を全て選択
					EditJCode._StrVal = ActiveData.JCode;
					// With nothing selected, every grid row of the current code is highlighted to
					// show what the confirmation is about.
					for (int row = 0; row < ActiveDh.Grid.Rows.Count; row++)
					{
						if (AppStartup.Ui.ConvS(ActiveDh.Grid["JCODE", row].Value) == EditJCode._StrVal)
						{
							ActiveDh.Grid.Rows[row].Selected = true;
						}
					}

					if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(32817) + "\r\n" + MessageTranslator.TransMsg(20069) + " = " + EditJCode._StrVal, null) == false)
					{
						// On refusal, the whole grid is deselected, not only the rows highlighted
						// above.
						for (int row = 0; row < ActiveDh.Grid.Rows.Count; row++)
						{
							ActiveDh.Grid.Rows[row].Selected = false;
						}
						return;
					}

					if (tran == 0)
					{
						SqlHelper.BeginTrans(cSousa + Name, true);
					}

					// Deletes all table rows of the code, including any that the grid does not
					// currently show.
					SqlHelper.ExeSQL("delete from " + AppStartup.KoutTbl
						+ " where JCODE=" + SqlHelper.MojiIns(EditJCode._StrVal));
				}

				ActiveDh.GetAllData();
				DPnlTrans.ShowTrans(cSousa + Name);
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(cSousa + Name, ex);
			}
		}
		//****************************************
		//	項目の入力チェック
		//****************************************
		public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			bool? result = null;

			// JCODE is always accepted. When text read/write mode is off and the record had no
			// original code, it first assigns the next free number for the new code.
			if (FName == "JCODE")
			{
				if (AppGlobals.TextReadWrite == false)
				{
					//	元のパレットコードが無い時のみ番号を採番
					if (AllData.OrgVal("JCode", null) == null
						|| TextExtensions.isNull(AllData.OrgVal("JCode", null).ToString()))
					{
						AllData.BatchNumber = SqlHelper.GetMaxKBan(FVal.ToString()) + AppStartup.Network.KBanSkipNum;
					}
				}
				result = true;
			}
			else if (FName == "KBAN")
			{
				OutputTable mu = new OutputTable();
				// A KBAN already used by the same code is reported and the detail edit is
				// cancelled.
				if (mu.GetSQL("select JCODE,KBAN from " + AppStartup.KoutTbl
					+ " where JCODE=" + SqlHelper.MojiIns(AllData.JCode)
					+ " and KBAN=" + AppStartup.Ui.ConvI(FVal).ToString()) == true)
				{
					Msg(MessageTranslator.TransMsg(32823));
					ActiveDh.On_nvCancel_Click(null, null);
				}

				// A value that is not a multiple of the step can trigger a renumber. With step 10,
				// a value of 25 leaves 5, so the user is asked; on yes, the row is saved and the
				// code's rows are renumbered and redisplayed.
				if (TextExtensions.isNotNull(ActiveDh) && AppStartup.Ui.ConvI(FVal) % AppStartup.Network.KBanSkipNum != 0)
				{
					if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(32824) + "\r\n" + MessageTranslator.TransMsg(30626) + AppStartup.Network.KBanSkipNum.ToString(), null) == false)
					{
						return result;
					}
					ActiveDh.DataKoushin();
					KBanSeiri(AllData.JCode);
					Redisplay(0);
				}
			}
			else
			{
				result = true;
			}
			// For KBAN the result stays null on every path; every other field returns true.
			return result;
		}
		//***************************
		//	新規レコード追加時のイベント
		//***************************
		private void On_MeisJCodeKeyDown(object sender, KeyEventArgs e)
		{
			// Copies the typed code only while the current row is newly added, so existing rows do
			// not change EditJCode.
			if (MainData.DbState == DataRowState.Added)
			{
				EditJCode._StrVal = MeisJCode._StrVal;
			}
		}

		//****************************
		//	明細チェック後のイベント
		//****************************
		public override void EachCheckAfterAddRecord(DataHouseControl Dh)
		{
			// Widens the split panel to 70 when it has been squeezed below 50.
			if(BasePnlCenter.SplitterDistance<50)
			{
				BasePnlCenter.SplitterDistance = 70;
			}

			MainData.JCode = EditJCode._StrVal;

			string mes = "";
			// Runs the JCODE check so a new row also gets its starting number; the error text it
			// produces is not used.
			EachValidatingChk(MainData, "JCODE", MainData.JCode, ref mes);
		}

		//***************************
		//	明細にフォーカスが来た時のイベント
		//***************************
		private void On_MeisaiFocus(DataHouseControl Dh)
		{
			// Focus goes to WCODE once a code is present, and otherwise to JCODE.
			if (TextExtensions.isNotNull(MeisJCode._StrVal))
			{
				MainDh.MeisaiFocus("WCODE");
			}
			else
			{
				MainDh.MeisaiFocus("JCODE");
			}
		}

		//*********************************************
		//	更新前のチェックイベント
		//*********************************************
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref TKoushinMode koushinMode)
		{
			if (NewRecord)
			{
				// A new row missing JCODE or WCODE is dropped by clicking cancel instead of being
				// saved.
				if (TextExtensions.isNull(MainDh.Database.JCode) || TextExtensions.isNull(MainDh.Database.WCode))
				{
					ClickInvoker.Click(MainDh.nvCancel);
				}
			}
		}

		//-------------------------------------
		//	パレットの構成定義の番号整理処理
		//-------------------------------------
		private void KBanSeiri(string jcode)
		{
			OutputTable mu = new OutputTable();
			int kbanSkip;
			string where;

			kbanSkip = AppStartup.Network.KBanSkipNum;
			where = " where JCODE=" + SqlHelper.MojiIns(jcode);

			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(30627), false);	//パレットの構成の番号整理
				// A single UPDATE sets each row's KBAN to the number of same-code rows with KBAN
				// less than or equal to its own, times the step. With KBAN 5, 12 and 40 and a step
				// of 10, they become 10, 20 and 30. Rows that share a KBAN get the same count.
				SqlHelper.ExeSQL("update " + AppStartup.KoutTbl
					+ " set KBAN=((Select COUNT(*) from " + AppStartup.KoutTbl + " k2 where k2.JCODE=" + SqlHelper.MojiIns(jcode) + " and k2.KBAN<= "
								+ AppStartup.KoutTbl + ".KBAN)*" + kbanSkip.ToString() + ") "
					+ SqlHelper.SetInputDate()
					+ where);
				// Runs in its own transaction, and a failure rolls back only this code's
				// renumbering.
				SqlHelper.EndTrans(MessageTranslator.TransMsg(30627));
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(30627), ex);
			}
		}
		//-------------------------------------
		//	全てのパレットの構成定義の番号整理
		//-------------------------------------
		public bool KBanSeiriAll()
		{
			bool ok = false;
			OutputTable m = new OutputTable();
			m.GetSQL("select distinct JCODE from " + AppStartup.KoutTbl);
			// Returns false when there are no codes, so the caller skips the redisplay.
			int max = m.RecordCount_Old;

			if (max > 0)
			{
				ok = true;
				AppStartup.Counter.Start(MessageTranslator.TransMsg(30628), max);

				do
				{
					AppStartup.Counter.Count();
					// Cancelling stops at the current code, and codes already renumbered keep
					// their new values.
					if (AppStartup.Counter.Canceled)
					{
						AppStartup.Ui.MsgS(MessageTranslator.TransMsg(1872));	//中断します
						return false;
					}
					AppStartup.Counter.CMsg1(m.JCode);
					KBanSeiri(m.JCode);
				} while (m.Next() == true);
				AppStartup.Counter.Stop();
			}
			return ok;
		}
		//-------------------------------------
		//	番号整理メニューが押された時の処理
		//-------------------------------------
		void On_BtnKBanSeiri_Click(object sender, EventArgs e)
		{
			List<int> RowList = ActiveDh.SelectedList(IDMode.一行以上行, false);
			string RSeek = "";

			//	一行も選択していないので全体整理
			if (RowList.Count == 0)
			{
				if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30629), null) == false)	//全パレットの構成定義の番号整理をします。\n実行しますか？
				{
					return;
				}

				//	パレットの番号整理へ
				if (KBanSeiriAll() == true)
				{
					Redisplay(0);
					AppStartup.Ui.MsgEnd(EndMsg);
				}
				return;
			}
			//	一行しか選択していないので単体整理
			else if (RowList.Count == 1)
			{
				RSeek = MainData.GetStr("JCODE", RowList[0]);
				if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30630) + "\r\n" + MessageTranslator.TransMsg(30631) + RSeek) == false)	//以下、パレットの構成定義の番号整理をします。\n実行しますか？	番号整理
				{
					return;
				}

				//	パレットの番号整理へ
				KBanSeiri(RSeek);
				Redisplay(0);
				AppStartup.Ui.MsgEnd(EndMsg);
				return;
			}

			//	複数選択しているので単体整理
			List<string> SelectList = new List<string>();
			// Collapses the selected rows into distinct codes, so rows with A, A and B renumber
			// two codes.
			foreach (int row in RowList)
			{
				RSeek = MainData.GetStr("JCODE", row);
				if (SelectList.Contains(RSeek) == false)
				{
					SelectList.Add(RSeek);
				}
			}

			if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30632) + "\r\n" + MessageTranslator.TransMsg(30633) + SelectList.Count.ToString()) == false)//以下のパレットの構成定義の番号整理をします。
			{
				return;
			}

			AppStartup.Counter.Start(MessageTranslator.TransMsg(30628), SelectList.Count);

			foreach (string RCode in SelectList)
			{
				AppStartup.Counter.Count();
				if (AppStartup.Counter.Canceled)
				{
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(1872));	//中断します
					return;
				}
				AppStartup.Counter.CMsg1(RCode);
				KBanSeiri(RCode);
			}
			AppStartup.Counter.Stop();

			//	画面表示
			Redisplay(0);

			AppStartup.Ui.MsgEnd(EndMsg);
		}
		//****************************************
		//	選択ボタンが押された時の独自処理
		//****************************************
		public override void On_BtnSelectRecord_Click(object sender, EventArgs e)
		{
			// Without a current record, EditJCode is left unchanged.
			if (ActiveData.ExistRecord == false)
			{
				return;
			}

			EditJCode._StrVal = ActiveData.JCode;
		}
		//----------------------------------------

		// ここからは デザイナで生成されたプログラムです

		MacroMenuItem MenuKBanSeiri;
		//----------------------------------------
		//	コンポーネントの解放
		//----------------------------------------
		protected override void Dispose(bool disposing)
		{
			// The base form is always disposed, whether or not lnk exists.
			if (disposing && (lnk != null))
			{
				lnk.Dispose();
			}
			base.Dispose(disposing);
		}

		//============================
		//	コードの作成
		//============================
		private void InitializeComponent()
		{
			this.MenuKBanSeiri = new OrderEntry.MacroMenuItem();
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.SplitBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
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
			// MenuKBanSeiri
			// 
			this.MenuKBanSeiri.Name = "MenuKBanSeiri";
			this.MenuKBanSeiri.Size = new System.Drawing.Size(172, 22);
			this.MenuKBanSeiri.Text = MessageTranslator.TransMsg(30627);
			this.MenuKBanSeiri.Click += new System.EventHandler(this.On_BtnKBanSeiri_Click);
			// 
			// MKout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1187, 640);
			this.Name = "MKout";
			this.Text = "MKout";
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}

	/// <summary>
	/// 仕訳パレット一括更新用クラス
	/// </summary>
	public class KoutFormLibrary : SharedServices
	{
		/// <summary>
		/// 仕訳パレット一括更新用クラスコンストラクタ
		/// </summary>
		public KoutFormLibrary()
		{
		}
	}
}
