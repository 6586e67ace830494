/*
 * Hosts the settings sub-panels of an owning settings form: grids for colours, required items,
 * saved-document names, user buttons, call buttons, saved selections and fixed user SQL, plus date
 * and number tools. Each handler reads the owning form's grid and current row, then changes shared
 * settings or database state. Most handlers then redraw that form's grid from its top tree node.
 * The owning form must be stored before any handler runs, since handlers use it without a null
 * check. The colour grid load turns validation off while rows are bound and back on afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
	public partial class ButtonBarPanel : DockContent
	{
		#region メンバフィールド

		public static ButtonBarPanel Instance;			// 自分フォーム

		/// <summary>
		/// Settings item source; its DefDate title labels the other-user check when the current
		/// date is changed.
		/// </summary>
		public ConfigManager DropDownNames;				// パラメータ

		/// <summary>
		/// Shared settings object taken at construction; the last-number handlers and the date
		/// handler write their results into it.
		/// </summary>
		private AppSettings NumberSettings = AppStartup.Network;

		/// <summary>
		/// Shared helper for dialogs, messages, value conversions and date formatting, used by
		/// every handler here.
		/// </summary>
		private AppUtilities messenger = AppStartup.Ui;

		/// <summary>
		/// Used to build the colour query: literals are quoted through it and the whole SQL text
		/// passes through its case conversion.
		/// </summary>
		public InventoryCalculator DbConnection = AppStartup.LedgerDb;

		public bool UserBtnChanged;				// ユーザボタンが変更されているか
		public bool TeikUserSqlChanged;         // 定型ユーザSQLが変更されているか
		public bool YobidasiBtnChanged;         // 呼び出しボタンが変更されているか

		/// <summary>
		/// Starts true and stays true while LoadBunrColorGrid binds rows, so validation tied to it
		/// is skipped during loading; it becomes false only once the load finishes.
		/// </summary>
		public bool SkipBunrColorValidate = true;	// 文書色設定画面でのバリデートをスキップ？

		/// <summary>
		/// Its ResetAllPOrder call refreshes every last number at once in OnResetAllOrderClick.
		/// </summary>
		public ContStore DbAccess = AppStartup.ClientDb;

		public ConfigItem Set;						// 画面情報集配クラス

		/// <summary>
		/// Holds the result table of the colour query; the colour grid's binding source points at
		/// its Table.
		/// </summary>
		ContData BunrColorData = new ContData();

		/// <summary>
		/// Row of the selected menu in the owning form's grid; a negative value makes the
		/// last-number handler end the program with GridRowIndexError.
		/// </summary>
		public int GridY;					// 選択しているメニューがGridの何行目にあるか。
		/// <summary>
		/// Owning settings form; handlers read its grid and tree and call its redraw and register
		/// methods, so it must be set before any event fires.
		/// </summary>
		public SettingsEditForm EnvSetFrm;				// 所属する環境設定フォーム

		/// <summary>
		/// Index of the read-only colour column; LoadBunrColorGrid sets it to 1 when it creates the
		/// columns.
		/// </summary>
		int BunrColorColIndex = 1;

		int SlotOneValue = 1;
		int SlotTwoValue = 2;
		int SlotThreeValue = 3;

		int ModeOneValue = 1;
		int ModeTwoValue = 2;
		int ModeThreeValue = 3;

		int KindOneValue = 1;
		int KindTwoValue = 2;

		int StateCodeA;
		int StateCodeB;
		int StateCodeC;

		List<string> ScratchNames = new List<string>();

		string PendingSql;
		string LastStatus;
		int RetryCount;
		string ErrorText;

		OrderDataExchange DbHelperA;
		OrderDataExchange DbHelperB;
		OrderDataExchange DbHelperC;
		OrderDataExchange DbHelperD;

		/// <summary>
		/// Maps field captions to field names for the field combo boxes; keys stay sorted, and
		/// adding a caption that already exists throws.
		/// </summary>
		public SortedList<string, string> FldCaptionToFldNameList = new SortedList<string, string>();	// フィールド選択コンボボックス用

		/// <summary>
		/// EnvSet noの左側gridが選択した所と合っているか
		/// </summary>
		private const string GridRowIndexError = "EnvSet no Grid.RowIndex ga minus desita";

		#endregion

		#region コントロール

		private System.ComponentModel.IContainer Components;
		private TTextBox DateTextBox;
		private MonthCalendar DateCalendar;
		private Label DateLabel;
		private Label DateHintLabel;
		private MacroButton2 BtnDateOk;
		public Panel PnlDate;
		public Panel MsgReprintPanel;
		private MacroButton2 BtnDateCancel;
		private Label TxtBetumeiLabel;
		public Panel PnlTxtBetumei;
		public EnhancedGrid GridTxtBetumei;
		public Panel PnlGetLastNum;
		public MacroButton2 BtnGetLastNum;
		public Label label5;
		public Panel PnlBunrColor;
		public EnhancedGrid GridBunrColor;
		private MacroButton2 BtnBunrColorAdd;
		private MacroButton2 BtnBunrColorDelete;
		private Label BunrColorLabel;
		public Panel PnlWebDel;
		public MacroButton2 BtnWebDel;
		private Label WebDelLabel;
		public Panel PnlRemakeTable;
		public Panel PnlResetTable;
		private Label RemakeTableLabel;
		private MacroButton2 BtnRemakeTable;
		private Label ResetTableLabel;
		public MacroButton2 BtnGetLastNumAll;
		public Label label1;
		private MacroButton2 BtnResetTable;
		private ToolTip ToolTips;
		public MacroButton2 BtnColorHyouji;
		private MacroButton2 BtnBetumeiAdd;
		private MacroButton2 BtnBetumeiDelete;
		public MacroButton2 BtnBetumeiTouroku;
		public MacroButton2 BtnBetumeiWrite;
		public MacroButton2 BtnBetumeiRead;
		private Panel PnlHimoku;
		public EnhancedGrid GridHimoku;
		public MacroButton2 BtnHimokuHyouji;
		private MacroButton2 BtnHimokuAdd;
		private Label HimokuLabel;
		private MacroButton2 BtnHimokuDelete;
		private Panel PnlUserBtnArea;
		private RadioButtonGroup UserBtnHost;
		private MacroButton2 BtnUserBtnAdd;
		private TTextBox UserBtnNameBox;
		private MacroButton2 BtnUserBtnDelete;
		private TComboBox UserBtnKindBox;
		private Label UserBtnLabel;
		public EnhancedGrid GridUserBtn;
		private MacroButton2 BtnUserBtnUp;
		public MacroButton2 BtnUserBtnHyouji;
		private BindingSource UserBtnBindingSource;
		public Panel PnlUserBtn;
		public MacroButton2 BtnUserBtnTouroku;
		private Label MySelectLabel;
		private Panel PnlMySelectArea;
		public EnhancedGrid GrdMySelect;
		public MacroButton2 BtnMySelectHyouji;
		public MacroButton2 BtnMySelectTouroku;
		public MacroButton2 BtnMySelectDelete;
		public MacroButton2 BtnMySelectDown;
		public MacroButton2 BtnMySelectUp;
		private TComboBox MySelectKindBox;
		public BindingCheckBox CBMySelectOr;
		public BindingCheckBox CBMySelectAnd;
		public Panel PnlOPROCheck;
		public MacroButton2 BtnVersion;
		private Label OPROCLabel;
		private Label ServerLabel;
		public MacroButton2 BtnPrinterList;
		public MacroButton2 BtnServerList;
		private TTextBox OPROCTextA;
		private TTextBox OPROCTextB;
		public MacroButton2 BtnOPROCGICommit;
		public MacroButton2 BtnReConnect;
		public MacroButton2 BtnHimokuTouroku;
		public Panel PnlMessage;
		public MacroButton2 BtnMessageTouroku;
		private TTextBox MessageTextBox;
		private Label MessageLabel;
		public MacroButton2 BtnMessageHyouji;
		private TComboBox YobidasiBtnKindBox;
		public Panel PnlYobidasiBtn;
		private MacroButton2 BtnYobidasiBtnAdd;
		public MacroButton2 BtnYobidasiBtnTouroku;
		public MacroButton2 BtnYobidasiBtnHyouji;
		public EnhancedGrid GridYobidasiBtn;
		private BindingSource YobidasiBindingSource;
		private Panel PnlYobidasiBtnArea;
		private Label YobidasiLabel;
		private TextBoxWithLabel PBumoValueA;
		private TextBoxWithLabel PBumoValueB;
		private TextBoxWithLabel PBumoValueC;
		private MacroButton2 BtnPBumoAddA;
		private MacroButton2 BtnPBumoAddB;
		private TextBoxWithLabel PBumoValueD;
		public MacroButton2 BtnKakusi;
		private MacroButton2 BtnPBumoHide;
		public Panel PnlPBumoMeisai;
		public MacroButton2 BtnPBumoMeisaiCancel;
		public MacroButton2 BtnPBumoMeisaiTouroku;
		private TTextBox PBumoTextBox;
		private Label PBumoLabel;
		private TComboBox PBumoComboA;
		public MacroButton2 BtnPBumoFldSet;
		private TComboBox PBumoComboB;
		public Panel PnlTeikUserSql;
		private MacroButton2 BtnTeikUserSqlAdd;
		public MacroButton2 BtnTeikUserSqlTouroku;
		public MacroButton2 BtnTeikUserSqlHyouji;
		public EnhancedGrid GridTeikUserSql;
		private BindingSource TeikUserSqlBindingSource;
		private Label TeikUserSqlLabel;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ButtonBarPanel()
		{
			// Creates every control first; the grid settings below would fail on null grids if
			// they ran before it.
			InitializeComponent();

			// タブ毎に設定する
			// 色設定画面
			GridBunrColor.MultiSelect = false;
			// 必須項目画面
			GridHimoku.MultiSelect = true;
			// 文書保存設定画面
			GridTxtBetumei.MultiSelect = true;

			// Every grid lets the user add rows, so each shows an empty new row at its bottom.
			GridTxtBetumei.AllowUserToAddRows = true;
			GridBunrColor.AllowUserToAddRows = true;
			GridHimoku.AllowUserToAddRows = true;
			GridUserBtn.AllowUserToAddRows = true;
			GridYobidasiBtn.AllowUserToAddRows = true;
			GrdMySelect.AllowUserToAddRows = true;
			GridTeikUserSql.AllowUserToAddRows = true;
		}

		#endregion

		#region イベント:何もしない

		/// <summary>
		/// Empty handler; any event wired to it has no effect.
		/// </summary>
		private void OnNoopEvent(object sender, EventArgs e)
		{
		}

		#endregion

		#region イベント:最後の番号設定

		/// <summary>
		/// イベント:最後の番号設定ボタン
		/// </summary>
		private void OnResetLastNumClick(object sender, EventArgs e)
		{
			// Runs only when the owning grid has a current row with index 0 or more; otherwise the
			// click does nothing.
			if (!(TextExtensions.isNull(EnvSetFrm.Grid.CurrentRow)) && EnvSetFrm.Grid.CurrentRow.Index >= 0)
			{
				// A negative GridY means the selected menu row does not match the grid, and the
				// program exits with that message.
				if (this.GridY < 0)
					AppStartup.Err.Exit(GridRowIndexError);

				// Confirms first, since the redraw drops unsaved input; a No answer leaves every
				// setting untouched.
				if (!messenger.MsgDlg(MessageTranslator.TransMsg(29318)))	// 再表示を行うと、入力中の情報は反映されません。
					return;

				// Reads the name cell of the current row, including its full text as the last
				// argument requests.
				string lsStr = EnvSetFrm.Grid.GetGridStr(EnvSetFrm.Grid.NameCol, EnvSetFrm.Grid.CurrentRow.Index, true);
				// lsStr0 receives the piece CutStr splits from lsStr at the line break; that piece
				// is the setting key the switch below matches.
				string lsStr0 = messenger.CutStr("\r\n", ref lsStr, false);

                string LastNumSameAuth = MessageTranslator.TransMsg(46291); // この環境設定を変更出来る者だけが行えます。

				// Each pair of keys, a last number and its head number, maps to one document kind.
				// Either key of a pair sets only that kind's last number to GetMaxOrderNum with
				// the kind's code. For example, "HeadOrderSlip" sets LastNumOrderSlip from
				// GetMaxOrderNum(3). The user needs read-write rights on the parent function of
				// that last-number setting. Without them a message is shown and the handler
				// returns before the redraw.
				switch (lsStr0)
				{
					//--------------------------------------------------
					case "LastNumOrderWork":	// 作業入力最終番号
					// Selecting the head number row updates the last number of the same kind, not
					// the head number itself.
					case "HeadOrderWork":		// 作業入力開始番号

						// The right is checked against the last-number setting's parent function
						// for both keys of the pair.
						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderWork.ParentFnc))
							NumberSettings.LastNumOrderWork = messenger.GetMaxOrderNum(1);
						else
						{
							// The shared no-rights text is loaded once above, so every case shows
							// the same message.
							messenger.MsgS(LastNumSameAuth, null);
							// Returning here skips the redraw, so the grid keeps showing the old
							// value.
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderSlip":	// 伝票最終番号
					case "HeadOrderSlip":		// 伝票開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSlip.ParentFnc))
							NumberSettings.LastNumOrderSlip = messenger.GetMaxOrderNum(3);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderGaic":	// 出入庫調整最終番号
					case "HeadOrderGaic":		// 出入庫調整開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderGaic.ParentFnc))
							NumberSettings.LastNumOrderGaic = messenger.GetMaxOrderNum(5);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderCons":	// 工事最終番号
					case "HeadOrderCons":		// 工事開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderCons.ParentFnc))
							NumberSettings.LastNumOrderCons = messenger.GetMaxOrderNum(7);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderTuika":	// 追加費目最終番号
					case "HeadOrderTuika":		// 追加費目開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderTuika.ParentFnc))
							NumberSettings.LastNumOrderTuika = messenger.GetMaxOrderNum(9);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderRece":	// 受注最終番号
					case "HeadOrderRece":		// 受注開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderRece.ParentFnc))
							NumberSettings.LastNumOrderRece = messenger.GetMaxOrderNum(10);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderSrvc":	// サービス伝票最終番号
					case "HeadOrderSrvc":		// サービス伝票開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSrvc.ParentFnc))
							NumberSettings.LastNumOrderSrvc = messenger.GetMaxOrderNum(24);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderNewSrvc":	// サービス伝票最終番号
					case "HeadOrderNewSrvc":		// サービス伝票開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderNewSrvc.ParentFnc))
							NumberSettings.LastNumOrderNewSrvc = messenger.GetMaxOrderNum(25);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderSonotaJ":	// その他受入最終番号
					case "HeadOrderSonotaJ":	// その他受入開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSonotaJ.ParentFnc))
							NumberSettings.LastNumOrderSonotaJ = messenger.GetMaxOrderNum(11);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderSonota":	// その他払出最終番号
					case "HeadOrderSonota":		// その他払出開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSonota.ParentFnc))
							NumberSettings.LastNumOrderSonota = messenger.GetMaxOrderNum(12);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderSonotaH":	// その他緊急払出最終番号
					case "HeadOrderSonotaH":	// その他緊急払出開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSonotaH.ParentFnc))
							NumberSettings.LastNumOrderSonotaH = messenger.GetMaxOrderNum(14);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderIdou":	// 移動最終番号
					case "HeadOrderIdou":		// 移動開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderIdou.ParentFnc))
							NumberSettings.LastNumOrderIdou = messenger.GetMaxOrderNum(15);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderNyuk":	// 入庫最終番号
					case "HeadOrderNyuk":		// 入庫開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderNyuk.ParentFnc))
							NumberSettings.LastNumOrderNyuk = messenger.GetMaxOrderNum(16);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderPick":	// ピッキング最終番号
					case "HeadOrderPick":		// ピッキング開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderPick.ParentFnc))
							NumberSettings.LastNumOrderPick = messenger.GetMaxOrderNum(17);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderSPick":	// S発行最終番号
					case "HeadOrderSPick":		// S発行開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSPick.ParentFnc))
							NumberSettings.LastNumOrderSPick = messenger.GetMaxOrderNum(29);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderSeiban":	// 製番出庫最終番号
					case "HeadOrderSeiban":		// 製番出庫開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSeiban.ParentFnc))
							NumberSettings.LastNumOrderSeiban = messenger.GetMaxOrderNum(18);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderSeibanAuto":	// 製番出庫(自動)最終番号
					case "HeadOrderSeibanAuto":		// 製番出庫(自動)開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSeibanAuto.ParentFnc))
							NumberSettings.LastNumOrderSeibanAuto = messenger.GetMaxOrderNum(30);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderHsFc":	// 補充最終番号
					case "HeadOrderHsFc":		// 補充開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderHsFc.ParentFnc))
							NumberSettings.LastNumOrderHsFc = messenger.GetMaxOrderNum(19);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderPay":		// 支給最終番号
					case "HeadOrderPay":		// 支給開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderPay.ParentFnc))
							NumberSettings.LastNumOrderPay = messenger.GetMaxOrderNum(27);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderHaiso":	// 配送最終番号
					case "HeadOrderHaiso":		// 配送開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderHaiso.ParentFnc))
							NumberSettings.LastNumOrderHaiso = messenger.GetMaxOrderNum(22);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderDelv":	// 納品最終番号
					case "HeadOrderDelv":		// 納品開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderDelv.ParentFnc))
							NumberSettings.LastNumOrderDelv = messenger.GetMaxOrderNum(26);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;
					//--------------------------------------------------
					case "LastNumOrderSky":		// スカイメール最終番号
					case "HeadOrderSky":		// スカイメール開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSky.ParentFnc))
							NumberSettings.LastNumOrderSky = messenger.GetMaxOrderNum(28);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					case "LastNumOrderZaikAct":	// 在庫調整最終番号
					case "HeadOrderZaikAct":	// 在庫調整開始番号

						if (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderZaikAct.ParentFnc))
							NumberSettings.LastNumOrderZaikAct = messenger.GetMaxOrderNum(21);
						else
						{
							messenger.MsgS(LastNumSameAuth, null);
							return;
						}

						break;

					//--------------------------------------------------
					default:
						// Keys of other settings end the handler with no change and no redraw.
						return;
				}

				// 上まで飛ぶ(全ての環境設定区分を切替える)
				EnvSetFrm.HyoujiGrid(EnvSetFrm.TrVw.TopNode, EnvSetFrm.TaishouAtr);
			}
		}

		#endregion	// Private イベント

		#region イベント:全最終番号を取得

		/// <summary>
		/// イベント:全最終番号を取得
		/// </summary>
		private void OnResetAllOrderClick(object aka, EventArgs akb)
		{
			// Same confirmation as the single reset, because the redraw after it drops unsaved
			// input.
			if (!messenger.MsgDlg(MessageTranslator.TransMsg(29318)))	// 再表示を行うと、入力中の情報は反映されません。
				return;

			// Recalculates every last number in one call; the following redraw starts from the top
			// node so all setting groups show the new values.
			DbAccess.ResetAllPOrder(true);
			// 上まで飛ぶ(全ての環境設定区分を切替える)
			EnvSetFrm.HyoujiGrid(EnvSetFrm.TrVw.TopNode, EnvSetFrm.TaishouAtr);
		}
		#endregion

		#region 日付表示テキストボックスからのカレンダー表示対応処理
		/// <summary>
		/// 表示日付のテキストが妥当かを調査
		/// 妥当な場合は、カレンダーのSelectedDateにDateTimeを設定する
		/// </summary>
		public bool CheckCalendarDate(ref DateTime dt)
		{
			// Text is copied to a local, because the format check normalises it in place through
			// ref.
			string lsDate = DateTextBox.Text;
			// Checks the text as day-month-year with no date shift; on failure the box regains
			// focus and the caller gets false with dt unchanged.
			if (!messenger.SetDateFormatChkEx(ref lsDate, true, AppGlobals.TShowShiftMode.NoShift, AppGlobals.TYMDFormat.DMY))
			{
				DateTextBox.Focus();
				return false;
			}
			// A result equal to 1000/01/01 is treated as a conversion failure and rejected below.
			dt = messenger.YYYYMMDDSToTDateTimeWithDateTypeMsg(lsDate);
			if (dt == Convert.ToDateTime("1000/01/01"))
			{
				// Two translated messages are joined with a line break into one dialog before
				// focus returns to the box.
				messenger.MsgS(MessageTranslator.TransMsg(19828) + "\r\n" + MessageTranslator.TransMsg(17479));
				DateTextBox.Focus();	// カーソル表示
				return false;
			}
			// 妥当なので入力日付をカレンダーコントロールにも反映する
			DateCalendar.SelectionStart = dt;
			// On success dt holds the entered date and the calendar selection has been moved to
			// it.
			return true;
		}
		#endregion

		#region EnterキーからのDateTime変換
		/// <summary>
		/// 設定テキストボックスからEnter押下。
		/// 日付が妥当かを調査
		/// </summary>
		private void OnCalendarKeyPress(object akc, KeyPressEventArgs akd)
		{
			// Only Enter (char 13) triggers the check; the result is discarded, so the effect is
			// either an error with focus back in the box or the calendar syncing to the typed
			// date.
			if (akd.KeyChar == (char)13)
			{
				DateTime ldtFrDate = DateTime.MinValue;
				this.CheckCalendarDate(ref ldtFrDate);
			}
		}
		#endregion

		#region カレンダー日付選択からのテキストボックス通知
		/// <summary>
		/// カレンダーからの日付選択通知
		/// </summary>
		private void OnCalendarDateRangeChanged(object ake, System.Windows.Forms.DateRangeEventArgs akf)
		{
			// Selection is formatted as yyyyMMdd and converted to the display format, keeping the
			// text box in step with the calendar.
			string lsDate = DateCalendar.SelectionStart.ToString("yyyyMMdd");
			DateTextBox.Text = messenger.ShowDateFormatSura(lsDate);
		}

		private void OnCalendarViewChanged(object akg, System.Windows.Forms.DateRangeEventArgs akh)
		{
			// Same sync on a view change, so paging the calendar also rewrites the text box from
			// its current selection.
			string lsDate = DateCalendar.SelectionStart.ToString("yyyyMMdd");					// 日付
			DateTextBox.Text = messenger.ShowDateFormatSura(lsDate);
		}


		#endregion

		#region イベント:当日変更ボタン押下
		/// <summary>
		/// 当日日付を変更
		/// </summary>
		private void OnDefDateChangeClick(object aki, EventArgs akj)
		{
			// Receives the parsed cell value only; it is not used after parsing.
			double lnITouBiTime;
			// True when the grid's value cell is not a number.
			bool delyyy = false;
			// True when the grid value was registered through the form, which skips the calendar
			// path below.
			bool errFlg = false;

			// If the current row's value cell differs from the stored DefDate, or is not a number,
			// that edit is registered first through the form's register handler.
			if (EnvSetFrm.Grid.CurrentRow != null)
			{
				if (!Double.TryParse(messenger.ConvS(EnvSetFrm.Grid.CurrentRow.Cells[1].FormattedValue, false), out lnITouBiTime))
				{
					delyyy = true;
				}

				// Example: stored DefDate 0 and cell showing 3 differ, so the cell is registered.
				// The calendar is then skipped, and the message reports the stored offset.
				if (delyyy || NumberSettings.DefDate != messenger.ConvDbl(EnvSetFrm.Grid.CurrentRow.Cells[1].FormattedValue))
				{
					EnvSetFrm.BtnTouroku_Click(null, null);
					errFlg = true;
					if (delyyy)
					{
						// A non-numeric cell ends the handler right after registering, with no
						// message and no date change.
						return;
					}
				}
			}

			// The calendar path runs only when no grid edit was registered.
			if (!errFlg)
			{
				// 他に誰かが使っていたら当日変更不可
				if (messenger.ExistAnotherUser(true, "[" + DropDownNames.DefDate.Title + "] " + MessageTranslator.TransMsg(12506), false))
				{
					// Another user is connected, so the calendar and text box go back to today and
					// nothing changes.
					this.SetCalendarToToday(aki, akj);
					return;
				}
				// All other forms must close before the date changes; if any refuses, the display
				// resets to today.
				if (!SharedState.Vocabulary.CloseAllFormEx(EnvSetFrm, true, true, true))
				{
					this.SetCalendarToToday(aki, akj);
					return;
				}

				// An invalid typed date stops here with the check's own message; DefDate stays
				// unchanged.
				DateTime ldtFrDate = DateTime.MinValue;
				if (!this.CheckCalendarDate(ref ldtFrDate))
				{
					return;
				}

				// 当日との日数差
				double lnOldDefDate = NumberSettings.DefDate;
				// DefDate becomes the whole-day distance from today to the chosen date. For
				// example, a date 3 days ahead gives TotalDays 3.0 and DefDate 3; a date 2 days
				// back gives -2.
				TimeSpan elapsedTime = ldtFrDate - DateTime.Today;
				NumberSettings.DefDate = Convert.ToInt32(elapsedTime.TotalDays);
				// If the usage expiry is passed for today, the old offset is restored and both the
				// box and calendar return to today.
				if (LicenseManager.ClientManager.IsOverUsingExpiry(DateTime.Today))
				{
					messenger.MsgS(MessageTranslator.TransMsg(39472));
					NumberSettings.DefDate = lnOldDefDate;		// 戻す
					DateTextBox.Text = messenger.ShowDateFormatSura(AppGlobals.Today19S);
					// Today19S begins with yyyyMMdd: characters 0-3 are the year, 4-5 the month
					// and 6-7 the day.
					DateTime dtToday = new DateTime(messenger.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 0, 4)), messenger.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 4, 2)), messenger.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 6, 2)));
					this.DateCalendar.SetDate(dtToday);
					return;
				}

				// 実テーブル日付変更
				AppStartup.LedgerDb.TodaySet("");

				// After the database date is set, the owning grid is redrawn from the top node,
				// and the closing-period range is flagged for reloading.
				EnvSetFrm.HyoujiGrid(EnvSetFrm.TrVw.TopNode, this.EnvSetFrm.TaishouAtr);

				// 締期間の範囲を再取得する
				AppGlobals.Cale2SeikRead = false;
			}

			// Shown on both the calendar path and the registered-edit path; it reports the box
			// date and the day offset now stored.
			messenger.MsgS(MessageTranslator.TransMsg(7521) +	// ユーザ環境の当日を変更しました。
				"\r\n" + DateTextBox.Text + "  " + MessageTranslator.TransMsg(29320) + NumberSettings.DefDate.ToString() + ")" +
				"\r\n\r\n" + MessageTranslator.TransMsg(29321) +
				"\r\n" + MessageTranslator.TransMsg(29322));
			// Runs after the message, once the new date has been stored and reported.
			AppStartup.MonitorLib.AllMemoryClose();

			// 画面の接続日付を再表示
			if (AppStartup.Network.ViewStyle == 1)
			{
				// ViewStyle 1 shows the date in the main form's header; any other style puts it in
				// the window title. Update then repaints the title at once.
				MainForm6.Instance.SetHeaderDate(messenger.ShowDateFormatSura(AppGlobals.Today19S));
			}
			else
			{
				MainForm6.Instance.Text = "  " + AppStartup.Ui.ShowDateFormatSura(AppGlobals.Today19S);
				MainForm6.Instance.Update();
			}
			return;
		}

		#endregion

		#region イベント:当日表示に戻す
		/// <summary>
		/// イベント:カレンダーと日付表示を当日に戻す
		/// </summary>
		private void SetCalendarToToday(object akk, EventArgs akl)
		{
			// A visible date panel is sized to the calendar plus 10 pixels, and the splitter
			// follows so the whole panel fits.
			if (PnlDate.Visible)
			{
				PnlDate.Height = DateCalendar.Height + 10;
				EnvSetFrm.SplitPnlSet.SplitterDistance = PnlDate.Height;
			}

			// 当日表示の初期化
			DateTextBox.Text = messenger.ShowDateFormatSura(AppGlobals.Today19S);
			// Builds today from the yyyyMMdd prefix of Today19S so the calendar selection matches
			// the text box.
			DateTime dtToday = new DateTime(messenger.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 0, 4)), messenger.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 4, 2)), messenger.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 6, 2)));
			this.DateCalendar.SetDate(dtToday);
		}

		#endregion

		#region GridBunrColor初期化

		private void LoadBunrColorGrid()
		{
			// Set before binding so validation checks stay off while rows load.
			SkipBunrColorValidate = true;		// GridBunrColor

			// A new binding source is made on every load and replaces the grid's previous one.
			BindingSource lsrcBunrColor = new BindingSource();	// データソースになるデータテーブル

			// 列ヘッダ設定
			if (GridBunrColor.ColumnCount == 0)
			{
				// Columns are created only on the first load; later loads reuse them and only
				// rebind the data.
				GridBunrColor.ColumnCount = 3;
				GridBunrColor.Columns[0].DataPropertyName = "CKEY";		// CKEY
				GridBunrColor.Columns[1].DataPropertyName = "STRVAL";	// 説明
				GridBunrColor.Columns[2].DataPropertyName = "TEXTVAL";	// 色情報

				GridBunrColor.Columns[0].HeaderText = MessageTranslator.TransMsg(3050);//種別
				GridBunrColor.Columns[1].HeaderText = MessageTranslator.TransMsg(12884);
				BunrColorColIndex = 1;
				GridBunrColor.Columns[2].HeaderText = MessageTranslator.TransMsg(5500);//説明

				// Column 1 (STRVAL) cannot be edited in the grid.
				GridBunrColor.Columns[1].ReadOnly = true;

				GridBunrColor.RowHeadersWidth = 21;
				GridBunrColor.Columns[0].Width = 80;
				GridBunrColor.Columns[1].Width = 80;
				// The last column fills the rest of the width. For example, a client width of 500
				// gives 500 - 163 - 21 = 316.
				GridBunrColor.Columns[2].Width = GridBunrColor.ClientSize.Width - (80 + 80 + 3) - GridBunrColor.RowHeadersWidth;
			}

			// Selects the colour rows for user ALL, section GENERAL and entry BUNRCOLOR, sorted by
			// CKEY, from the shared control table.
			string lsSQL = this.DbConnection.OomojiKomojiChg("select * from " + AppStartup.ContTbl + " where USERID=" + DbConnection.MojiIns("ALL") + " and SECTION=" + DbConnection.MojiIns("GENERAL".ToUpper()) +
				" and ENTRY=" + DbConnection.MojiIns("BUNRCOLOR") +
				" order by CKEY");
			// Fills BunrColorData.Table, which the binding source then exposes to the grid.
			BunrColorData.GetSQL(lsSQL, true);

			// The grid is tied to the empty source before the table is attached, so it picks up
			// the rows when the source's data changes.
			GridBunrColor.DataSource = lsrcBunrColor;
			lsrcBunrColor.DataSource = BunrColorData.Table;

			// Called only after the table is bound, so the loaded rows exist by the time it runs.
			ApplyRowColors();

			// Validation is turned back on only after binding and colouring are done.
			SkipBunrColorValidate = false;
		}
		#endregion

		#region イベント:色表示ボタン押下

		/// <summary>
		/// 色を読みなおして一覧表示作成用クラスに持たせる。
		/// </summary>
		public void BtnColorHyouji_Click(object sender, EventArgs e)
		{
			// 既に色の組み合わせテーブルを読んでしまっていたら
			// 再読込みさせる。
			this.LoadBunrColorGrid();
			((SettingsEditForm)this.PnlBunrColor.Tag).NeedMentBunrColorDict = true;
		}

		#endregion
	}
}
