using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// Hosts every panel and grid of the jobs. InitializeComponent creates the controls and a few
	/// click and CellLeave handlers, while EnvAllChange_Load attaches the Do buttons and the shared
	/// key, edit and mouse handlers.
	/// </summary>
	public class BulkChangeForm : BaseDockForm
	{
		#region			メンバ変数

		static public BulkChangeForm Instance;

		/// <summary>
		/// Bounds.Right of each panel's Do button, captured once in EnvAllChange_Load. The matching
		/// *_Load handler places its file-read toolbar 40 pixels to the right of it, so if read
		/// before the form loads the bar would land at x = 40.
		/// </summary>
		public int dPnlChangeCodeBtnDo;				//----- Panelの位置決め用
		public int dPnlMentBumoBtnDo;
		public int dPnlMentCustBtnDo;
		public int dPnlChangePOrderBtnDo;

		/// <summary>
		/// While true, the CellLeave lookups in GridCode_CellEndEdit, GridOnce_CellEndEdit and
		/// GridCust_CellEndEdit return at once. PasteClipboardValue sets it for the whole paste and
		/// clears it in its finally block.
		/// </summary>
		private Boolean bPasteProcessing = false;		//----- クリップボードからグリッドにデータを貼り付ける際の処理中フラグ

		//PORDER
		public const int OldPOrderCol = 0;
		/// <summary>
		/// Column positions of GridPOrder as built in dPnlChangePOrder_Load: order number and
		/// branch before the change, then after the change, then the read-only result column 4,
		/// which paste never writes.
		/// </summary>
		public const int OldEdaCol = 1;
		public const int NewPOrderCol = 2;
		public const int NewEdaCol = 3;
		public const int ResultCol = 4;

		public const int FixedRow = 0;

		/// <summary>
		/// Grid that the context-menu paste and the edit-control shortcut write into.
		/// Grid_MouseDown sets it on each mouse press over one of the four grids.
		/// </summary>
		EnhancedGrid targetGrid;								//----- 対象グリッド
		DataGridViewTextBoxEditingControl targetEditControl;	//----- 対象グリッドコントロール　(コントロール+[Shift]+[V])用
		/// <summary>
		/// True while PGo_KeyDown is attached to targetEditControl. It keeps repeated
		/// EditingControlShowing events from subscribing the same handler twice; PGo_KeyDown and
		/// Grid_CellEndEdit reset it when they detach.
		/// </summary>
		bool bEditControlShowing = false;						//----- ControlShowingイベント有無

		private MacroButton2 BtnChangePOrder;
		private MacroButton2 BtnMentBumo;
		private MacroButton2 BtnZeroSKAKU;
		private MacroButton2 BtnMentCust;
		private MacroButton2 BtnEditRec;
		private MacroButton2 BtnZeroClear;
		public System.Windows.Forms.Label label5;
		public TransactionPanel dPnlMentCust;
		private BindingCheckBox ChkGridClear;
		private System.Windows.Forms.Label lblMentCust;
		private BindingCheckBox ChkUriki;
		public TransactionPanel dPnlMentBumo;
		private BindingCheckBox ChkGridOnceClear;
		private BindingCheckBox ChkTrce;
		private System.Windows.Forms.Label lblMentBumo;
		public TransactionPanel dPnlChangePOrder;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.Label label78;
		public TransactionPanel RestorePanel;
		private System.Windows.Forms.Label label1;
		public TransactionPanel ChangePanel;
		public EnhancedGrid GridPOrder;
		public EnhancedGrid GridCustCode;
		public EnhancedGrid GridOnce;
		public TransactionPanel dPnlChangeCode;
		public EnhancedGrid GridCode;
		private RadioButtonGroup RdoCodeHenkan;
		private BindingCheckBox ChkDoRirekiI;
		private StatefulToolStrip BarReadCode;
		private MacroButton BtnFolderCode;
		private TToolStripTextBox EditFileNameCode;
		public MacroButton BtnReadCode;
		private StatefulToolStrip BarReadCust;
		public MacroButton BtnReadCust;
		private TToolStripTextBox EditFileNameCust;
		private MacroButton BtnFolderCust;
		private StatefulToolStrip BarReadBumo;
		public MacroButton BtnReadBumo;
		private TToolStripTextBox EditFileNameBumo;
		private MacroButton BtnFolderBumo;
		private StatefulToolStrip BarReadPOrder;
		public MacroButton BtnReadPOrder;
		private TToolStripTextBox EditFileNamePOrder;
		private MacroButton BtnFolderPOrder;
		private ContextMenuStrip menuGridMigi;
		private ToolStripMenuItem MenuCtrlShiftV;

		#endregion??

		#region			Dispose
		System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the components container, which owns the MacroButton items and the context menu
		/// created with it in InitializeComponent, then lets the base form clean up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion???

		#region			初期化
		public BulkChangeForm()
		{
			InitializeComponent();
		}
		#endregion?

		#region			フォームロード時イベント
		/// <summary>
		/// Runs once on form load unless the base form has flagged CloseFormWithErr. All four grids
		/// share Grid_EditingControlShowing, Grid_CellEndEdit and Grid_MouseDown, so one set of
		/// paste state serves whichever grid is active.
		/// </summary>
		private void EnvAllChange_Load(object sender, EventArgs e)
		{
			if (CloseFormWithErr) return;

			RestorePanel.BtnDo.Text = MessageTranslator.TransMsg(3988);
			// RestorePanel's Do button gets its caption here and triggers the per-user setting
			// reset in BtnFukkatu_Click.
			RestorePanel.BtnDo.Click += new System.EventHandler(BtnFukkatu_Click);
			dPnlChangeCode.BtnDo.Click += new System.EventHandler(BtnChangeCodeAct_Click);
			dPnlMentBumo.BtnDo.Click += new System.EventHandler(BtnMentBumoAct_Click);
			dPnlMentCust.BtnDo.Click += new System.EventHandler(BtnDoCust_Click);
			dPnlChangePOrder.BtnDo.Click += new System.EventHandler(BtnChangePOrderAct_Click);

			lblMentBumo.Text = ColorHelper.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(36449), AppStartup.Pipeline.MentBumoUwagaki, true);
			lblMentCust.Text = ColorHelper.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(36449), AppStartup.Pipeline.MentBumoUwagaki, true);

			// Each grid gets its own KeyDown wrapper, so PasteClipboardValue receives that grid
			// directly instead of relying on targetGrid from the last mouse press.
			GridCode.KeyDown += new System.Windows.Forms.KeyEventHandler(Grid_KeyDown);
			GridOnce.KeyDown += new System.Windows.Forms.KeyEventHandler(GridOnce_KeyDown);
			GridCustCode.KeyDown += new System.Windows.Forms.KeyEventHandler(GridCust_KeyDown);
			GridPOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(GridPOrder_KeyDown);
			GridCode.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);
			GridOnce.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);
			GridCustCode.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);
			GridPOrder.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);
			GridCode.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
			GridOnce.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
			GridCustCode.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
			GridPOrder.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
			GridCode.MouseDown += new MouseEventHandler(Grid_MouseDown);
			GridOnce.MouseDown += new MouseEventHandler(Grid_MouseDown);
			GridCustCode.MouseDown += new MouseEventHandler(Grid_MouseDown);
			GridPOrder.MouseDown += new MouseEventHandler(Grid_MouseDown);
			// A mouse press on the form or on any panel background switches the form's context
			// menu away from the paste menu that Grid_MouseDown installs.
			this.MouseDown += new MouseEventHandler(EnvAllChange_MouseDown);
			ChangePanel.MouseDown += new MouseEventHandler(EnvAllChange_MouseDown);
			dPnlChangeCode.MouseDown += new MouseEventHandler(EnvAllChange_MouseDown);
			dPnlMentBumo.MouseDown += new MouseEventHandler(EnvAllChange_MouseDown);
			dPnlMentCust.MouseDown += new MouseEventHandler(EnvAllChange_MouseDown);
			dPnlChangePOrder.MouseDown += new MouseEventHandler(EnvAllChange_MouseDown);

			// The Load handlers read these values each time a panel opens, so this must run before
			// any panel button is used.
			dPnlChangeCodeBtnDo = dPnlChangeCode.BtnDo.Bounds.Right;			//----- Panelの位置決め用
			dPnlMentBumoBtnDo = dPnlMentBumo.BtnDo.Bounds.Right;
			dPnlMentCustBtnDo = dPnlMentCust.BtnDo.Bounds.Right;
			dPnlChangePOrderBtnDo = dPnlChangePOrder.BtnDo.Bounds.Right;
		}
		#endregion?

		#region			復活ボタンクリック
		/// <summary>
		/// Asks for confirmation, then deletes this user's ContTbl rows whose ENTRY starts with
		/// MSGSW and whose CKEY is MSGSW. It reports the count returned by ConfigReader.ExeSQL.
		/// </summary>
		private void BtnFukkatu_Click(object sender, EventArgs e)
		{
			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(29134))) return;

			int n = ConfigReader.ExeSQL("delete from " + AppStartup.ContTbl + " where USERID=" + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID) + " and ENTRY like 'MSGSW%' and CKEY=" + AppStartup.LedgerDb.MojiIns("MSGSW"));

			ColorHelper.MsgS(n.ToString() + MessageTranslator.TransMsg(29135));
		}
		#endregion?

		#region			変更後コードが登録済みのコードだったらメッセージを表示する
		// --- Load
		private void GridCode_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Wired to CellLeave in InitializeComponent. EndEdit commits the editor's text first,
			// so the cell Value read below is what was typed. Column 0 looks up the old code's
			// NAME in HeadTbl and puts it into column 1. Column 2 checks whether the new code
			// already exists and, if it does, copies its name into column 3 and shows a notice.
			GridCode.EndEdit();
			if (bPasteProcessing) return;

			// Only columns 0 and 2 hold codes, so leaving columns 1, 3 or 4 triggers no lookup.
			if (GridCode.CurrentCell.ColumnIndex == 0){
				GridCode[1, GridCode.CurrentRow.Index].Value = listHelper.GetStr("select NAME from " + AppStartup.HeadTbl + " where CODE=" + listHelper.QuoteValue(ColorHelper.ConvS(GridCode[0, GridCode.CurrentRow.Index].Value)));
			}
			else if (GridCode.CurrentCell.ColumnIndex == 2){
				string strName = listHelper.GetStr("select NAME from " + AppStartup.HeadTbl + " where CODE=" + listHelper.QuoteValue(ColorHelper.ConvS(GridCode[2, GridCode.CurrentRow.Index].Value)));
				// An existing new code only raises a notice here. ChgItem decides later, by the
				// mode chosen in RdoCodeHenkan, whether to merge into it.
				if (TextExtensions.isNotNull(strName)){
					GridCode[3, GridCode.CurrentRow.Index].Value = strName;
					ColorHelper.MsgS(MessageTranslator.TransMsg(9550));
				}
			}
		}
		#endregion?

		#region			コード移行☆
		// --- Load
		private void dPnlChangeCode_Load(object sender, EventArgs e)
		{
			// Rebuilds the grid every time the item-code job is opened, discarding rows from an
			// earlier run. AllowUserToAddRows keeps a trailing new row, which the Do loop excludes
			// by stopping at RowCount - 1.
			GridCode.AllowUserToAddRows = true;
			GridCode.Rows.Clear();
			GridCode.ColumnCount = 5;
			GridCode.Columns[0].HeaderText = MessageTranslator.TransMsg(18364);
			GridCode.Columns[1].HeaderText = MessageTranslator.TransMsg(18365);
			GridCode.Columns[2].HeaderText = MessageTranslator.TransMsg(3336);
			GridCode.Columns[3].HeaderText = MessageTranslator.TransMsg(3337);
			GridCode.Columns[4].HeaderText = MessageTranslator.TransMsg(4138);
			GridCode.Columns[0].Width = 120;
			GridCode.Columns[1].Width = 140;
			GridCode.Columns[2].Width = 120;
			GridCode.Columns[3].Width = 140;
			GridCode.Columns[4].Width = 120;
			// Column 4 receives the per-row result text. It is read-only so that it is never taken
			// as input.
			GridCode.Columns[4].ReadOnly = true;
			GridCode.Columns[4].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;

			// Hands over from the ChangePanel menu to this panel through TransactionPanel.Switch.
			dPnlChangeCode.Switch(ChangePanel);

			// Places the file-read bar 40 pixels right of the Do button edge recorded in
			// EnvAllChange_Load.
			BarReadCode.Location = new Point(dPnlChangeCodeBtnDo + 40, 0);
			BarReadCode.BringToFront();
		}
		#endregion?

		/// <summary>
		/// Moves every reference to one item code onto a new code across all eligible tables inside
		/// one transaction. It returns the number of rows changed, or -2 after a cancel. It returns
		/// 0 when the new code already exists and either mode 0 is selected or the user declines
		/// the confirmation. The mode comes from RdoCodeHenkan: 0 never touches an existing target,
		/// 1 moves only non-clashing rows, and 2 deletes clashing target rows first.
		/// AppStartup.Counter must already be started by the caller, because the table loop counts
		/// on it and checks it for cancellation.
		/// </summary>
		public int ChgItem(string dCode, string dNewCode, string dNewName)
		{
			int nRet = 0;
			// Captured by the ToChange lambda below. It is assigned at the HeadTbl check before
			// the first call, and because C# lambdas capture the variable rather than its value,
			// every call sees true when the new code is already registered.
			bool bNewFlg = false;
			// Read once, so the nested ToChange lambda and the code below work with the same mode
			// for the whole run.
			int nMode = RdoCodeHenkan._ItemIndex;

			//----- テーブル単位のコード書き換え
			Func<TxTable, string, string, string, int> ToChange = (rTable, rCode, rNewCode, rNewName) =>
			{
				// ToChange handles one table. It rewrites each of CODE, OYACODE, KCODE and NEWCODE
				// that the table has and that currently holds rCode, keeps a row count per column,
				// and returns their sum, or -1 if any update reported a negative result. bHit
				// records whether any column held the old code, even if nothing moved.
				int nResult = -1;
				int nCode = 0;
				int nOya = 0;
				int nKCode = 0;
				int nNewCode = 0;
				string strTblName = rTable.SchemaTable;
				string strKey = "";
				string strJoin = "";
				// Primary-key field list of the table. Whether CODE or KCODE is part of it decides
				// whether a clash at the new code has to be handled row by row.
				List<string> lstKey = AppStartup.Teigi.GetTable(strTblName).PrimaryIndex.FieldStrs;
				bool bHit = false;

				// With nMode 1 this builds extra conditions so that only rows without a clash are
				// moved. Each other primary-key field of the row is compared with the rows that
				// already carry the new code. Old-code rows whose other key values all match one
				// such row are left where they are.
				if (rTable.GetFieldNameList.Contains("CODE") && 0 < listHelper.GetInt("Select Count(CODE) from " + strTblName + " where CODE=" + listHelper.QuoteValue(rCode)))
				{
					bHit = true;
					// bNewFlg true means the new code is already in HeadTbl, so this table may
					// hold rows under both codes. With mode 0 the run never gets here, because
					// ChgItem returns before the table loop.
					if (bNewFlg)
					{
						// When CODE is not a key field, two rows may share a code, so the else
						// branches below move every row without a clash check.
						if (lstKey.Contains("CODE"))
						{
							switch (nMode)
							{
								case 1:
									// Example for mode 1: with key (CODE, BUMO), old code A at B1
									// and B2 and new code N at B1, only A/B2 becomes N/B2. A/B1
									// stays, because N/B1 already has the same other key values.
									strKey = "";
									foreach (string strKeyField in lstKey)
									{
										if (strKeyField != "CODE")
										{
											strKey = strKey + " and t." + strKeyField + "=" + strTblName + "." + strKeyField;
										}
									}
									if (rTable.GetFieldNameList.Contains("KCODE"))
									{
										// For a table that also has KCODE, a second not-exists
										// clause is appended. Its leading ) closes the first
										// subquery opened in the update below, and the new
										// subquery rejects rows whose own KCODE is the old code
										// when a row with KCODE equal to the new code shares their
										// other key values. The update's trailing ) then closes
										// this second subquery.
										strKey = strKey + ") and not exists(select CODE from " + strTblName + " k where " + strTblName + ".KCODE=" + listHelper.QuoteValue(rCode) + " and k.KCODE=" + listHelper.QuoteValue(rNewCode);
										foreach (string strKeyField in lstKey)
										{
											if (strKeyField != "KCODE")
											{
												strKey = strKey + " and k." + strKeyField + "=" + strTblName + "." + strKeyField;
											}
										}
									}
									// NAME is overwritten only when a new name was given and the
									// table has that column. Otherwise only CODE changes.
									if (TextExtensions.isNotNull(rNewName) && rTable.GetFieldNameList.Contains("NAME"))
									{
										nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + ",NAME=" + listHelper.QuoteValue(rNewName) + " where CODE=" + listHelper.QuoteValue(rCode) + " and not exists(select CODE from " + strTblName + " t where t.CODE=" + listHelper.QuoteValue(rNewCode) + strKey + ")");
									}
									else
									{
										nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + " where CODE=" + listHelper.QuoteValue(rCode) + " and not exists(select CODE from " + strTblName + " t where t.CODE=" + listHelper.QuoteValue(rNewCode) + strKey + ")");
									}
									break;
								case 2:
									strJoin = "";
									// When CODE is the only key field, every row of the new code
									// clashes, so all of them are deleted before the move. With
									// more key fields, only new-code rows whose other key values
									// match an old-code row are removed. Example with key (CODE,
									// BUMO), old A at B1 and B2, new N at B1 and B3: N/B1 is
									// deleted, then both A rows become N, leaving N at B1, B2 and
									// B3.
									if (lstKey.Count == 1)
									{
										listHelper.ExeSQL("delete from " + strTblName + " where CODE=" + listHelper.QuoteValue(rNewCode));
									}
									else
									{
										foreach (string strKeyField in lstKey)
										{
											if (strKeyField != "CODE")
											{
												strJoin = strJoin + " and t." + strKeyField + "=" + strTblName + "." + strKeyField;
											}
										}
										listHelper.ExeSQL("delete from " + strTblName + " where CODE=" + listHelper.QuoteValue(rNewCode) + " and exists(select CODE from " + strTblName + " t where t.CODE=" + listHelper.QuoteValue(rCode) + strJoin + ")");
									}
									if (TextExtensions.isNotNull(rNewName) && rTable.GetFieldNameList.Contains("NAME"))
									{
										nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + ",NAME=" + listHelper.QuoteValue(rNewName) + " where CODE=" + listHelper.QuoteValue(rCode));
									}
									else
									{
										nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + " where CODE=" + listHelper.QuoteValue(rCode));
									}
									break;
							}
						}
						else if (TextExtensions.isNotNull(rNewName) && rTable.GetFieldNameList.Contains("NAME"))
						{
							nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + ",NAME=" + listHelper.QuoteValue(rNewName) + " where CODE=" + listHelper.QuoteValue(rCode));
						}
						else
						{
							nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + " where CODE=" + listHelper.QuoteValue(rCode));
						}
					}
					else if (TextExtensions.isNotNull(rNewName) && rTable.GetFieldNameList.Contains("NAME"))
					{
						// When the new code is not registered in HeadTbl, a row moves only if this
						// table holds no row with the new code at all. Otherwise nothing in the
						// column changes and its count stays 0.
						nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + ",NAME=" + listHelper.QuoteValue(rNewName) + " where CODE=" + listHelper.QuoteValue(rCode) + " and not exists (select CODE from " + strTblName + " where CODE=" + listHelper.QuoteValue(rNewCode) + ")");
					}
					else
					{
						nCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set CODE=" + listHelper.QuoteValue(rNewCode) + " where CODE=" + listHelper.QuoteValue(rCode) + " and not exists (select CODE from " + strTblName + " where CODE=" + listHelper.QuoteValue(rNewCode) + ")");
					}
				}

				// OYACODE is moved without a key-level check when bNewFlg is set, and under the
				// same table-wide not-exists guard otherwise. OYANAME takes the new name when the
				// column exists and a name was given.
				if (rTable.GetFieldNameList.Contains("OYACODE") && 0 < listHelper.GetInt("Select Count(OYACODE) from " + strTblName + " where OYACODE=" + listHelper.QuoteValue(rCode)))
				{
					bHit = true;
					if (bNewFlg)
					{
						if (TextExtensions.isNotNull(rNewName) && rTable.GetFieldNameList.Contains("OYANAME"))
						{
							nOya = listHelper.ExeSQLNoInputDate("update " + strTblName + " set OYACODE=" + listHelper.QuoteValue(rNewCode) + ",OYANAME=" + listHelper.QuoteValue(rNewName) + " where OYACODE=" + listHelper.QuoteValue(rCode));
						}
						else
						{
							nOya = listHelper.ExeSQLNoInputDate("update " + strTblName + " set OYACODE=" + listHelper.QuoteValue(rNewCode) + " where OYACODE=" + listHelper.QuoteValue(rCode));
						}
					}
					else if (TextExtensions.isNotNull(rNewName) && rTable.GetFieldNameList.Contains("OYANAME"))
					{
						nOya = listHelper.ExeSQLNoInputDate("update " + strTblName + " set OYACODE=" + listHelper.QuoteValue(rNewCode) + ",OYANAME=" + listHelper.QuoteValue(rNewName) + " where OYACODE=" + listHelper.QuoteValue(rCode) + " and  not exists (select OYACODE from " + strTblName + " where OYACODE=" + listHelper.QuoteValue(rNewCode) + ")");
					}
					else
					{
						nOya = listHelper.ExeSQLNoInputDate("update " + strTblName + " set OYACODE=" + listHelper.QuoteValue(rNewCode) + " where OYACODE=" + listHelper.QuoteValue(rCode) + " and  not exists (select OYACODE from " + strTblName + " where OYACODE=" + listHelper.QuoteValue(rNewCode) + ")");
					}
				}

				// KCODE follows the CODE logic with the roles of CODE and KCODE swapped, including
				// the second not-exists clause built for tables that carry both columns.
				if (rTable.GetFieldNameList.Contains("KCODE") && 0 < listHelper.GetInt("Select Count(KCODE) from " + strTblName + " where KCODE=" + listHelper.QuoteValue(rCode)))
				{
					bHit = true;
					if (bNewFlg)
					{
						if (lstKey.Contains("KCODE"))
						{
							switch (nMode)
							{
								case 1:
									strKey = "";
									foreach (string strKeyField in lstKey)
									{
										if (strKeyField != "KCODE")
										{
											strKey = strKey + " and t." + strKeyField + "=" + strTblName + "." + strKeyField;
										}
									}
									if (rTable.GetFieldNameList.Contains("CODE"))
									{
										strKey = strKey + ") and not exists(select KCODE from " + strTblName + " c where " + strTblName + ".CODE=" + listHelper.QuoteValue(rCode) + " and c.CODE=" + listHelper.QuoteValue(rNewCode);
										foreach (string strKeyField in lstKey)
										{
											if (strKeyField != "CODE")
											{
												strKey = strKey + " and c." + strKeyField + "=" + strTblName + "." + strKeyField;
											}
										}
									}
									nKCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set KCODE=" + listHelper.QuoteValue(rNewCode) + " where KCODE=" + listHelper.QuoteValue(rCode) + " and not exists(select KCODE from " + strTblName + " t where t.KCODE=" + listHelper.QuoteValue(rNewCode) + strKey + ")");
									break;
								case 2:
									// Unlike the CODE case, KCODE always uses the joined delete.
									// When KCODE is the only key field, strJoin stays empty, so
									// every new-code row is deleted as soon as any old-code row
									// exists.
									strJoin = "";
									foreach (string strKeyField in lstKey)
									{
										if (strKeyField != "KCODE")
										{
											strJoin = strJoin + " and t." + strKeyField + "=" + strTblName + "." + strKeyField;
										}
									}
									listHelper.ExeSQL("delete from " + strTblName + " where KCODE=" + listHelper.QuoteValue(rNewCode) + " and exists(select KCODE from " + strTblName + " t where t.KCODE=" + listHelper.QuoteValue(rCode) + strJoin + ")");
									nKCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set KCODE=" + listHelper.QuoteValue(rNewCode) + " where KCODE=" + listHelper.QuoteValue(rCode));
									break;
							}
						}
						else
						{
							nKCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set KCODE=" + listHelper.QuoteValue(rNewCode) + " where KCODE=" + listHelper.QuoteValue(rCode));
						}
					}
					else
					{
						nKCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set KCODE=" + listHelper.QuoteValue(rNewCode) + " where KCODE=" + listHelper.QuoteValue(rCode) + " and not exists (select KCODE from " + strTblName + " where KCODE=" + listHelper.QuoteValue(rNewCode) + ")");
					}
				}

				// NEWCODE has no key-based handling. With bNewFlg it is rewritten unconditionally;
				// otherwise it moves only when no row already holds the new code in that column.
				if (rTable.GetFieldNameList.Contains("NEWCODE") && 0 < listHelper.GetInt("Select Count(NEWCODE) from " + strTblName + " where NEWCODE=" + listHelper.QuoteValue(rCode)))
				{
					bHit = true;
					if (bNewFlg)
					{
						nNewCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set NEWCODE=" + listHelper.QuoteValue(rNewCode) + " where NEWCODE=" + listHelper.QuoteValue(rCode));
					}
					else
					{
						nNewCode = listHelper.ExeSQLNoInputDate("update " + strTblName + " set NEWCODE=" + listHelper.QuoteValue(rNewCode) + " where NEWCODE=" + listHelper.QuoteValue(rCode) + " and not exists (select NEWCODE from " + strTblName + " where NEWCODE=" + listHelper.QuoteValue(rNewCode) + ")");
					}
				}

				// A negative count from any of the four column updates fails the whole table,
				// which makes the loop below roll back the transaction.
				if (nCode < 0 || nOya < 0 || nKCode < 0 || nNewCode < 0)
				{
					nResult = -1;
					return nResult;
				}

				// Example: CODE moved 3 rows, OYACODE 1, KCODE and NEWCODE 0, so the table
				// contributes 4, and one log line lists each column count.
				nResult = nCode + nOya + nKCode + nNewCode;

				if (0 < nResult)
				{
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(21626) + rCode + MessageTranslator.TransMsg(10834) + rNewCode + MessageTranslator.TransMsg(24507) + rTable.TableCaption + MessageTranslator.TransMsg(24696) + nCode.ToString() + MessageTranslator.TransMsg(24697) + nOya.ToString() + MessageTranslator.TransMsg(24698) + nKCode.ToString() + MessageTranslator.TransMsg(24699) + nNewCode.ToString(), true);
				}

				// Logs a table where mode 1 found the old code but every candidate row clashed, so
				// nothing moved.
				if ((nMode == 1 && nResult == 0) & bHit)
				{
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(38591) + " " + rTable.TableCaption + " " + MessageTranslator.TransMsg(21626) + rCode + MessageTranslator.TransMsg(10834) + rNewCode, true);
				}

				return nResult;
			};

			// Whether the target code is present in HeadTbl decides between a plain move and a
			// merge that needs confirmation.
			if (0 < listHelper.GetInt("Select Count(CODE) from " + AppStartup.HeadTbl + " where CODE=" + listHelper.QuoteValue(dNewCode)))
			{
				bNewFlg = true;
				// Mode 0 refuses to merge into an existing code. The refusal is logged and 0 is
				// returned before any transaction starts.
				if (nMode == 0)
				{
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(34313) + MessageTranslator.TransMsg(1348) + dCode + " " + MessageTranslator.TransMsg(16158) + dNewCode, true);
					return nRet;
				}
				
				string strMsg = "";
				
				// Mode 2, the mode that deletes clashing rows, gets an extra warning line at the
				// top of the confirmation.
				if (nMode == 2)
				{
					strMsg = MessageTranslator.TransMsg(38592) + "\r\n\r\n";
				}
				
				//----- メッセージ表示後引き継ぎ処理します
				strMsg = strMsg + MessageTranslator.TransMsg(21626) + dCode + " " + MessageTranslator.TransMsg(21628) + dNewCode + "\r\n\r\n" +
						MessageTranslator.TransMsg(38593) + "\r\n" +
						MessageTranslator.TransMsg(38594) + "\r\n" +
						MessageTranslator.TransMsg(38595) + "\r\n";

				string strTblCaption = "";

				// Lists, in the confirmation text, the caption of each created table whose primary
				// key contains CODE and whose name does not start with CharV. These are the tables
				// that take the key-based merge path in ToChange.
				foreach (TxTable Tbl in AppStartup.Teigi.Tables)
				{
					string strTableName = Tbl.SchemaTable;
					if ((TextExtensions.Substr(Tbl.TableName, 0, 1) != AppGlobals.CharV) && Tbl.IsCreated && AppStartup.Teigi.GetTable(strTableName).PrimaryIndex.FieldStrs.Contains("CODE"))
					{
						strTblCaption += "\r\n" + Tbl.TableCaption;
					}
				}
				
				strMsg += strTblCaption + "\r\n\r\n\r\n" + MessageTranslator.TransMsg(38596);
				
				// Declining returns 0, so the caller still writes a zero result for the row.
				if (ColorHelper.MsgDbl(strMsg) == false) return nRet;
			}
			// One transaction covers every table for this code pair, so a failure or cancel in any
			// table undoes all of them.
			listHelper.BeginTrans(MessageTranslator.TransMsg(11314), true);
			
			string strWk;

			foreach (TxTable Tbl in AppStartup.Teigi.Tables)
			{
				// Log-kind tables are excluded from the rewrite.
				if (TextExtensions.In(Tbl.TableKind, new object[] { TTableKind.MikanLog, TTableKind.MasterLog, TTableKind.KanriLog, TTableKind.TransactionLog, TTableKind.HaisLog, TTableKind.SrvcLog, TTableKind.ShuukeiLog }) != true)
				{
					strWk = Tbl.SchemaTable;				//----- テーブル名

					// Each non-log table advances the caller's counter and shows its name.
					// Cancellation is checked between tables, never in the middle of one.
					AppStartup.Counter.Count();
					AppStartup.Counter.CMsg(strWk);
	
					if (AppStartup.Counter.Canceled)
					{
						nRet = -2;
						((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(11314));
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(25418), true);
						return nRet;
					}
	
					// The table named by TrceTbl is included only when ChkDoRirekiI is checked.
					if (!TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.TrceTbl }) || ChkDoRirekiI.Checked == true)
					{
						if ((TextExtensions.Substr(Tbl.TableName, 0, 1) != AppGlobals.CharV) && !TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.LTogTbl }) && Tbl.IsCreated)
						{
							int n = ToChange(Tbl, dCode, dNewCode, dNewName);

							// A failed table rolls back the transaction, is logged, and ends the
							// method with the running total nRet.
							if (n < 0)
							{
								((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(11314));
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(25418), true);
								return nRet;
							}

							nRet += n;
						}
					}
				}
			}
			// Commits only after every table has succeeded.
			listHelper.EndTrans(MessageTranslator.TransMsg(11314));

			return nRet;
		}

		// --- Do
		private void BtnChangeCodeAct_Click(object sender, EventArgs e)
		{
			// Runs ChgItem for each filled grid row after one confirmation. Rows with an empty old
			// or new code are skipped without a message. An old code missing from ItemTbl
			// (CheckCode) needs a second confirmation for that row. A cancel (-2) stops the
			// remaining rows, and finally stops the counter even if a call throws.
			int n;
			int ret = 0;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(9494))) return;
			
			try
			{
				AppGlobals.LogWritten = false;
				// RowCount - 1 leaves out the trailing new row that AllowUserToAddRows adds.
				for (n = 0; n < GridCode.RowCount - 1; n++)
				{
					string dCode = ColorHelper.ConvS(GridCode[0, n].Value);//変更前のコード
					string dNewCode = ColorHelper.ConvS(GridCode[2, n].Value);//変更後のコード
					string dNewName = ColorHelper.ConvS(GridCode[3, n].Value);//変更後のキャプション
					if (!TextExtensions.isNull(dCode) && !TextExtensions.isNull(dNewCode))
					{
						if (CheckCode(dCode) || ColorHelper.MsgDlg(MessageTranslator.TransMsg(41285) + "\r\n" + MessageTranslator.TransMsg(24517) + "\r\n" + MessageTranslator.TransMsg(21626) + dCode + " " + MessageTranslator.TransMsg(21628) + dNewCode))
						{
							// The counter is started again for each row before ChgItem counts
							// tables on it.
							AppStartup.Counter.Start("Transfer...", GridCode.RowCount - 1, "", true);
							ret = ChgItem(dCode, dNewCode, dNewName);

							if (ret == -2) break;
							// Only non-negative results are written, so column 4 keeps its
							// previous text otherwise.
							if (0 <= ret) GridCode[4, n].Value = MessageTranslator.TransMsg(24518) + ret.ToString();
						}
					}
				}
			}
			finally
			{
				AppStartup.Counter.Stop();
			}

			ColorHelper.MsgEnd(AppGlobals.EndMsg);
		}

		// --- BtnFolder_Click
		private void BtnReadPath(object sender, EventArgs e)
		{
			// Shared by the four folder buttons. The visible panel decides which file-name box the
			// dialog fills, checked in the order code, department, customer, order, so the first
			// visible panel wins.
			if (dPnlChangeCode.Visible)
			{
				FBtnSubFileOpen_Click(EditFileNameCode);
			}
			else if (dPnlMentBumo.Visible)
			{
				FBtnSubFileOpen_Click(EditFileNameBumo);
			}
			else if (dPnlMentCust.Visible)
			{
				FBtnSubFileOpen_Click(EditFileNameCust);
			}
			else if (dPnlChangePOrder.Visible)
			{
				FBtnSubFileOpen_Click(EditFileNamePOrder);
			}

			return;
		}

		#region			"&読み取り(ファイル入力)"クリック
		private void dPnlChangeCode_BtnReadCode_Click(object sender, EventArgs e)
		{
			// --- EditFileNameCodeは、"&ファイル名"のテキストボックスの値
			string strPath = EditFileNameCode.Text;

			// An empty path only shows a message. Otherwise the user confirms the path, and
			// ReadMigrationFile appends its rows to GridCode using the OLDCODE, OLDNAME, NEWCODE
			// and NEWNAME header names.
			if (TextExtensions.isNull(strPath))
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(42599));
				return;
			}

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" + MessageTranslator.TransMsg(34076) + strPath)) return;

			ReadMigrationFile(strPath, "CODE", GridCode);
		}
		#endregion?

		#region			部署名の取得
		private void GridOnce_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Same lookup as GridCode_CellEndEdit, but against SectTbl's BUMO and BNAME. The
			// notice for an existing new department is suppressed when ChkGridOnceClear is
			// checked, the same box that lets the Do handler merge into an existing department.
			GridOnce.EndEdit();
			if (bPasteProcessing) return;

			if (GridOnce.CurrentCell.ColumnIndex == 0){
				GridOnce[1, GridOnce.CurrentRow.Index].Value = listHelper.GetStr("select BNAME from " + AppStartup.SectTbl + " where BUMO=" + listHelper.QuoteValue(ColorHelper.ConvS(GridOnce[0, GridOnce.CurrentRow.Index].Value)));
			}
			else if (GridOnce.CurrentCell.ColumnIndex == 2){
				string strName = listHelper.GetStr("select BNAME from " + AppStartup.SectTbl + " where BUMO=" + listHelper.QuoteValue(ColorHelper.ConvS(GridOnce[2, GridOnce.CurrentRow.Index].Value)));
				if (TextExtensions.isNotNull(strName)){
					GridOnce[3, GridOnce.CurrentRow.Index].Value = strName;
					if (ChkGridOnceClear.Checked == false) ColorHelper.MsgS(MessageTranslator.TransMsg(9550));
				}
			}
		}
		#endregion?

		#region			部署移行☆
		// --- Load
		private void dPnlMentBumo_Load(object sender, EventArgs e)
		{
			// Same five-column layout as the item-code grid, rebuilt each time the department job
			// opens, with column 4 read-only for results.
			GridOnce.AllowUserToAddRows = true;
			GridOnce.Rows.Clear();
			GridOnce.ColumnCount = 5;
			GridOnce.Columns[0].HeaderText = MessageTranslator.TransMsg(11337);
			GridOnce.Columns[1].HeaderText = MessageTranslator.TransMsg(34314);
			GridOnce.Columns[2].HeaderText = MessageTranslator.TransMsg(11338);
			GridOnce.Columns[3].HeaderText = MessageTranslator.TransMsg(11339);
			GridOnce.Columns[4].HeaderText = MessageTranslator.TransMsg(4138);
			GridOnce.Columns[0].Width = 120;
			GridOnce.Columns[1].Width = 140;
			GridOnce.Columns[2].Width = 120;
			GridOnce.Columns[3].Width = 140;
			GridOnce.Columns[4].Width = 120;
			GridOnce.Columns[4].ReadOnly = true;
			GridOnce.Columns[4].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;

			dPnlMentBumo.Switch(ChangePanel);

			BarReadBumo.Location = new Point(dPnlMentBumoBtnDo + 40, 0);
			BarReadBumo.BringToFront();
		}
		#endregion?

		// --- Do
		private void BtnMentBumoAct_Click(object sender, EventArgs e)
		{
			// Runs ToChangeBumo over all eligible tables for each grid row, one transaction per
			// row, after one confirmation. A row is processed only when both codes are filled and
			// the old code is a registered department, an existing payee in PayMTbl, or confirmed
			// by the user. It is then skipped with a status when old and new are equal ignoring
			// case, or when the new code already exists as a department or payee and
			// ChkGridOnceClear is unchecked.
			int n;
			string dBumo;
			string dNewBumo;
			string dNewName;
			bool blnHit;
			bool blnNewHit;
			int ret;
			int nTotal;

			// Compares lowercase forms, so "a10" and "A10" count as the same department and the
			// row is skipped instead of moving onto itself.
			Func<string, string, bool> IsSameBumo = (s1, s2) => s1.ToLower().CompareTo(s2.ToLower()) == 0;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(1370))) return;

			try
			{
				// Blocks the whole run while any SeikTbl row with SKUBU = 1 and SDKAKU > 0 belongs
				// to a HeadTbl code whose DOSEIBAN is 0 or 1. The user is told, and nothing is
				// changed.
				if (0 < listHelper.GetInt("Select count(s.CODE) " +
                                  "from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h " +
                                  "Where SKUBU=1 and SDKAKU>0 and s.CODE=h.CODE and h.DOSEIBAN in(0,1) "))
				{
					ColorHelper.MsgS(MessageTranslator.TransMsg(13127) + "\r\n" + MessageTranslator.TransMsg(11779));
					return;
				}

				AppGlobals.LogWritten = false;
				// The bound is inclusive, unlike the item-code loop, so the trailing new row is
				// read as well.
				for (n = 0; n<= GridOnce.RowCount - 1; n++)
				{
					dBumo = ColorHelper.ConvS(GridOnce[0, n].Value);
					dNewBumo = ColorHelper.ConvS(GridOnce[2, n].Value);
					dNewName = ColorHelper.ConvS(GridOnce[3, n].Value);
					blnHit = false;
					blnNewHit = false;

					if (!TextExtensions.isNull(dBumo) && !TextExtensions.isNull(dNewBumo))
					{
						if (CheckBumo(dBumo) || 0 < listHelper.GetInt("Select Count(PAYEECODE) From " + AppStartup.PayMTbl + " Where PAYEECODE=" + listHelper.QuoteValue(dBumo)) || ColorHelper.MsgDlg(MessageTranslator.TransMsg(24516) + "\r\n" + MessageTranslator.TransMsg(24517) + "\r\n" + MessageTranslator.TransMsg(21024) + dBumo + " " + MessageTranslator.TransMsg(21025) + dNewBumo))
						{
							if (IsSameBumo(dBumo, dNewBumo))
							{
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(24996) + " " + MessageTranslator.TransMsg(21024) + dBumo + " " + MessageTranslator.TransMsg(21025) + dNewBumo, true);
								GridOnce[4, n].Value = MessageTranslator.TransMsg(24997);
								continue;
							}
							else
							{
								// blnHit tells whether the new department is already in SectTbl.
								// ToChangeBumo uses it to decide on clash deletes and on the name
								// update.
								blnHit = CheckBumo(dNewBumo);

								if (!ChkGridOnceClear.Checked & blnHit == true)
								{
									AppStartup.Log.Write(1, MessageTranslator.TransMsg(21023) + " " + MessageTranslator.TransMsg(21024) + dBumo + " " + MessageTranslator.TransMsg(21025) + dNewBumo, true);
									GridOnce[4, n].Value = MessageTranslator.TransMsg(11342);
									continue;
								}
								else
								{
									// blnNewHit tells whether the new code is already a payee in
									// PayMTbl. ToChangeBumo uses it to clear clashing payee rows
									// in tables without a BUMO column.
									blnNewHit = 0 < listHelper.GetInt("Select Count(PAYEECODE) From " + AppStartup.PayMTbl + " Where PAYEECODE=" + listHelper.QuoteValue(dNewBumo));

									if (!ChkGridOnceClear.Checked & blnNewHit == true)
									{
										AppStartup.Log.Write(1, MessageTranslator.TransMsg(45607) + " " + MessageTranslator.TransMsg(21024) + dBumo + " " + MessageTranslator.TransMsg(21025) + dNewBumo, true);
										GridOnce[4, n].Value = MessageTranslator.TransMsg(45608);
										continue;
									}
									else
									{
										// The counter total is the full table count, although
										// log-kind tables are not counted in the loop below.
										AppStartup.Counter.Start(dBumo + " --> " + dNewBumo + MessageTranslator.TransMsg(11343), AppStartup.Teigi.Tables.Count, "", true);

										// Each department pair gets its own transaction, so rows
										// already processed stay committed if a later row fails or
										// is cancelled.
										listHelper.BeginTrans(MessageTranslator.TransMsg(11315), true);

										nTotal = 0;

										foreach (TxTable Tbl in AppStartup.Teigi.Tables)
										{
											if (TextExtensions.In(Tbl.TableKind, new object[] { TTableKind.MikanLog, TTableKind.MasterLog, TTableKind.KanriLog, TTableKind.TransactionLog, TTableKind.HaisLog, TTableKind.SrvcLog, TTableKind.ShuukeiLog }) != true)
											{
												string strWk = Tbl.SchemaTable;							//----- テーブル名

												AppStartup.Counter.Count();
												AppStartup.Counter.CMsg(strWk);

												// A cancel rolls back only the current pair's
												// transaction and leaves the click handler; the
												// finally block still stops the counter.
												if (AppStartup.Counter.Canceled)
												{
													((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(11315));
													return;
												}

												// DelvTbl, DlvMTbl and LTogTbl are excluded, as are
												// names starting with CharV. TrceTbl additionally
												// needs ChkTrce.
												if ( TextExtensions.Substr(Tbl.TableName, 0, 1) != AppGlobals.CharV && ! TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.DelvTbl, AppStartup.DlvMTbl }) && ! TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.LTogTbl }) )
												{
													if ( !TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.TrceTbl }) || ChkTrce.Checked == true )
													{
														if (Tbl.IsCreated)
														{
															ret = ToChangeBumo(dBumo, dNewBumo, dNewName, Tbl, blnHit, blnNewHit);

															// -1 rolls back and leaves the table loop. The row's
															// status is then written from nTotal as gathered
															// before the failure.
															if (ret == -1)
															{
																((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(11315));
																break;
															}

															nTotal += ret;
														}
													}
												}
											}
										}

										listHelper.EndTrans(MessageTranslator.TransMsg(11315));
										
										GridOnce[4, n].Value = MessageTranslator.TransMsg(24518) + nTotal.ToString();
									}
								}
							}
						}
					}
				}
			}
			finally
			{
				AppStartup.Counter.Stop();
			}
		}

		#region			"&読み取り(ファイル入力)"クリック
		private void dPnlMentBumo_BtnReadBumo_Click(object sender, EventArgs e)
		{
			string strPath = EditFileNameBumo.Text;

			// Same path check and confirmation as the item-code reader, filling GridOnce from the
			// OLDBUMO, OLDBUMONAME, NEWBUMO and NEWBUMONAME header columns.
			if (TextExtensions.isNull(strPath))
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(42599));
				return;
			}

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" + MessageTranslator.TransMsg(34076) + strPath)) return;

			ReadMigrationFile(strPath, "BUMO", GridOnce);
		}
		#endregion?

		#region			得意先移行☆
		// --- CustCodeのGrid_CellEndEdit
		private void GridCust_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// CellLeave handler for the customer grid, using CustTbl's CUST and CNAME.
			// ChkGridClear suppresses the notice for an existing new customer.
			GridCustCode.EndEdit();
			if (bPasteProcessing) return;

			if (GridCustCode.CurrentCell.ColumnIndex == 0){
				GridCustCode[1, GridCustCode.CurrentRow.Index].Value = listHelper.GetStr("select CNAME from " + AppStartup.CustTbl + " where CUST=" + listHelper.QuoteValue(ColorHelper.ConvS(GridCustCode[0, GridCustCode.CurrentRow.Index].Value)));
			}
			else if (GridCustCode.CurrentCell.ColumnIndex == 2){
				string strName = listHelper.GetStr("select CNAME from " + AppStartup.CustTbl + " where CUST=" + listHelper.QuoteValue(ColorHelper.ConvS(GridCustCode[2, GridCustCode.CurrentRow.Index].Value)));
				if (TextExtensions.isNotNull(strName)){
					GridCustCode[3, GridCustCode.CurrentRow.Index].Value = strName;
					if (ChkGridClear.Checked == false) ColorHelper.MsgS(MessageTranslator.TransMsg(9550));
				}
			}
		}
		#endregion?

		#region			得意先コード移行☆
		// --- Load
		private void dPnlMentCust_Load(object sender, EventArgs e)
		{
			// Same layout as the other code grids, rebuilt on each opening of the customer job.
			GridCustCode.AllowUserToAddRows = true;
			GridCustCode.Rows.Clear();
			GridCustCode.ColumnCount = 5;
			GridCustCode.Columns[0].HeaderText = MessageTranslator.TransMsg(11344);
			GridCustCode.Columns[1].HeaderText = MessageTranslator.TransMsg(34316);
			GridCustCode.Columns[2].HeaderText = MessageTranslator.TransMsg(11345);
			GridCustCode.Columns[3].HeaderText = MessageTranslator.TransMsg(11346);
			GridCustCode.Columns[4].HeaderText = MessageTranslator.TransMsg(4138);
			GridCustCode.Columns[0].Width = 120;
			GridCustCode.Columns[1].Width = 140;
			GridCustCode.Columns[2].Width = 120;
			GridCustCode.Columns[3].Width = 140;
			GridCustCode.Columns[4].Width = 120;
			GridCustCode.Columns[4].ReadOnly = true;
			GridCustCode.Columns[4].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;
			dPnlMentCust.Switch(ChangePanel);

			BarReadCust.Location = new Point(dPnlMentCustBtnDo + 40, 0);
			BarReadCust.BringToFront();
		}
		#endregion?

		// --- Do CustCode
		public void BtnDoCust_Click(object sender, EventArgs e)
		{
			// For each row, after one confirmation: both codes must be filled, and the old
			// customer must be in CustTbl or be confirmed. Codes equal ignoring case are logged
			// and skipped, and an already registered new customer is skipped unless ChkGridClear
			// is checked. ToChangeCust then runs with its own transaction, and a -2 from a cancel
			// ends the loop.
			int n;
			string dCust;
			string dNewCust;
			string dNewName;
			bool blnHit;
			int ret;

			Func<string, string, bool> IsSameCust = (s1, s2) => s1.ToLower().CompareTo(s2.ToLower()) == 0;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(1370))) return;

			try
			{
				for (n = 0; n<= GridCustCode.RowCount - 1; n++)
				{
					dCust = ColorHelper.ConvS(GridCustCode[0, n].Value);
					dNewCust = ColorHelper.ConvS(GridCustCode[2, n].Value);
					dNewName = ColorHelper.ConvS(GridCustCode[3, n].Value);

					if (!TextExtensions.isNull(dCust) && !TextExtensions.isNull(dNewCust))
					{
						if (CheckCust(dCust) || ColorHelper.MsgDlg(MessageTranslator.TransMsg(41286) + "\r\n" + MessageTranslator.TransMsg(24517) + "\r\n" + MessageTranslator.TransMsg(24601) + dCust + " " + MessageTranslator.TransMsg(24602) + dNewCust))
						{
							if (IsSameCust(dCust, dNewCust))
							{
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(24998) + " " + MessageTranslator.TransMsg(24601) + dCust + " " + MessageTranslator.TransMsg(24602) + dNewCust, true);
								GridCustCode[4, n].Value = MessageTranslator.TransMsg(24997);
								continue;
							}
							else
							{
								// blnHit is passed to ToChangeCust as its rChkGridClear argument.
								// The merge deletes there therefore run only when the new customer
								// already exists, which can happen only with the box checked,
								// since otherwise the row is skipped.
								blnHit = CheckCust(dNewCust);

								if (!ChkGridClear.Checked & blnHit)
								{
									AppStartup.Log.Write(1, MessageTranslator.TransMsg(24600) + " " + MessageTranslator.TransMsg(24601) + dCust + " " + MessageTranslator.TransMsg(24602) + dNewCust, true);
									GridCustCode[4, n].Value = MessageTranslator.TransMsg(11342);
									continue;
								}
								else
								{
									AppStartup.Counter.Start(dCust + " --> " + dNewCust + MessageTranslator.TransMsg(11343), AppStartup.Teigi.Tables.Count, "", true);

									// ChkUriki decides whether TrceTbl takes part in the move.
									ret = ToChangeCust(dCust, dNewCust, dNewName, blnHit, ChkUriki.Checked);

									if (ret == -2) break;

									if (0 <= ret)
									{
										GridCustCode[4, n].Value = MessageTranslator.TransMsg(24518) + ret.ToString();
									}
								}
							}
						}
					}
				}
			}
			finally
			{
				AppStartup.Counter.Stop();
			}
		}

		#region			"&読み取り(ファイル入力)"クリック
		private void dPnlMentCust_BtnReadCust_Click(object sender, EventArgs e)
		{
			string strPath = EditFileNameCust.Text;

			// Same path check and confirmation as the other readers, filling GridCustCode from the
			// OLDCUST, OLDCUSTNAME, NEWCUST and NEWCUSTNAME header columns.
			if (TextExtensions.isNull(strPath))
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(42599));
				return;
			}

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" + MessageTranslator.TransMsg(34076) + strPath)) return;

			ReadMigrationFile(strPath, "CUST", GridCustCode);
		}
		#endregion?

		#region			指図移行☆
		// --- Load
		private void dPnlChangePOrder_Load(object sender, EventArgs e)
		{
			// Columns follow the OldPOrderCol to ResultCol constants. The branch columns 1 and 3
			// are narrower than the order-number columns.
			GridPOrder.AllowUserToAddRows = true;
			GridPOrder.Rows.Clear();
			GridPOrder.ColumnCount = 5;
			GridPOrder.Columns[0].HeaderText = MessageTranslator.TransMsg(13085);
			GridPOrder.Columns[1].HeaderText = MessageTranslator.TransMsg(13086);
			GridPOrder.Columns[2].HeaderText = MessageTranslator.TransMsg(13087);
			GridPOrder.Columns[3].HeaderText = MessageTranslator.TransMsg(13088);
			GridPOrder.Columns[4].HeaderText = MessageTranslator.TransMsg(13089);
			GridPOrder.Columns[0].Width = 120;
			GridPOrder.Columns[1].Width = 66;
			GridPOrder.Columns[2].Width = 120;
			GridPOrder.Columns[3].Width = 66;
			GridPOrder.Columns[4].Width = 78;
			GridPOrder.Columns[4].ReadOnly = true;
			GridPOrder.Columns[4].DefaultCellStyle.BackColor = AppGlobals.NoFixReadOnlyColor;

			dPnlChangePOrder.Switch(ChangePanel);

			BarReadPOrder.Location = new Point(dPnlChangePOrderBtnDo + 40, 0);
			BarReadPOrder.BringToFront();
		}
		#endregion?

		// --- Do POrder
		private void BtnChangePOrderAct_Click(object sender, EventArgs e)
		{
			// Renumbers order and branch pairs. For each grid row it rewrites, in every table, the
			// PORDER/PEDA, IPORDER/IEDA, OYAORDER/OYAEDA and SORDER/SEDA pairs that equal the old
			// pair to the new pair, one transaction per row. Any exception in a row, including a
			// branch that is not a whole number, rolls that row back, shows the last table reached
			// and marks the row Err; the loop then continues with the next row.
			string strOldPOrder;
			string strOldEda;
			string strNewPOrder = "";
			string strNewEda = "";
			string strTbl = "";
			string strInputDate;
			int nBefRetTotal;
			string strField;
			string strField2;
			string[] strFields = new string[4];
			string[] strFields2 = new string[4];

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(13136))) return;

			// A RowCount of 1 means only the trailing new row exists, so there is nothing to do.
			if (GridPOrder.RowCount <= 1)
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(13139));
				return;
			}

			// グリッドで指定できる番号は指図番と枝番なので、
			// 置き換え対象となる親子連鎖の項目は総当たりで指定した値に書き替える

			try
			{
				// Total steps are data rows times tables. The skip path below counts every table,
				// while the main path counts only non-log tables.
				AppStartup.Counter.Start(MessageTranslator.TransMsg(13137), (GridPOrder.RowCount - 1) * AppStartup.Teigi.Tables.Count, "", true);

				int i;

				for(i = 0; i< 4; i++)
				{
					strFields[i] = "";
					strFields2[i] = "";
				}

				// Fills the four field pairs in a fixed order. The update loop walks them from
				// index 3 down, so SORDER/SEDA is rewritten first and PORDER/PEDA last.
				i = -1;
				i++;
				strFields[i] = "PORDER";
				strFields2[i] = "PEDA";
				i++;
				strFields[i] = "IPORDER";
				strFields2[i] = "IEDA";
				i++;
				strFields[i] = "OYAORDER";
				strFields2[i] = "OYAEDA";
				i++;
				strFields[i] = "SORDER";
				strFields2[i] = "SEDA";

				for( int n = 0; n < GridPOrder.RowCount - 1; n++ )
				{
					try
					{
						listHelper.BeginTrans(MessageTranslator.TransMsg(13079), true);
						strOldPOrder = ColorHelper.ConvS(GridPOrder[0, n].Value);
						strOldEda = ColorHelper.ConvS(GridPOrder[1, n].Value);
						// An empty branch is treated as branch 0, both for the old and the new
						// pair.
						if (TextExtensions.isNull(strOldEda))
							strOldEda = "0";
						strNewPOrder = ColorHelper.ConvS(GridPOrder[2, n].Value);
						strNewEda = ColorHelper.ConvS(GridPOrder[3, n].Value);
						if (TextExtensions.isNull(strNewEda))
							strNewEda = "0";

						// Rows without an old or new order number change nothing. A missing new
						// number is reported together with the old pair, while a missing old
						// number is skipped without a message.
						if (TextExtensions.isNull(strOldPOrder) || TextExtensions.isNull(strNewPOrder))
						{
							if (TextExtensions.isNull(strNewPOrder))
                            {
								ColorHelper.MsgS(MessageTranslator.TransMsg(42643) + "\r\n" + MessageTranslator.TransMsg(13140) + strOldPOrder + " " + MessageTranslator.TransMsg(13141) + strOldEda);
							}

							// Advances the counter once per table, so the progress total set above
							// is still reached for skipped rows.
							foreach (TxTable Tbl in AppStartup.Teigi.Tables)
							{
								AppStartup.Counter.Count();
							}

							GridPOrder[4, n].Value = "";
						}
						else
						{
							//----- 枝番は数値として埋め込む
							strOldEda = long.Parse(strOldEda).ToString();
							// Parsing normalises the branch, so "007" becomes "7", and the value
							// is inserted into the SQL unquoted. Text that is not a whole number
							// throws, and the catch below marks the row Err.
							strNewEda = long.Parse(strNewEda).ToString();

							nBefRetTotal = 0;

							// Set when any update for this row changes at least one row, in any
							// table.
							bool blnHit = false;

							foreach (TxTable Tbl in AppStartup.Teigi.Tables)
							{
								if (TextExtensions.In(Tbl.TableKind, new object[] { TTableKind.MikanLog, TTableKind.MasterLog, TTableKind.KanriLog, TTableKind.TransactionLog, TTableKind.HaisLog, TTableKind.SrvcLog, TTableKind.ShuukeiLog }) != true)
								{
									AppStartup.Counter.Count();

									if (AppStartup.Counter.Canceled)
									{
										((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(13079));
										return;
									}

									// Skips LTogTbl, names starting with CharV, tables not yet
									// created, and TrceTbl.
									if ( !TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.LTogTbl }) && TextExtensions.Substr(Tbl.TableName, 0, 1) != AppGlobals.CharV && Tbl.IsCreated && TextExtensions.NotIn(Tbl.SchemaTable, new string[] {AppStartup.TrceTbl}) )
									{
										strTbl = Tbl.SchemaTable;

										AppStartup.Counter.CMsg(MessageTranslator.TransMsg(13138) + strTbl);

										for (i = 3; i >= 0; i--)
									    {
											strField = strFields[i];
											strField2 = strFields2[i];

											// A pair is handled only when the table has both the
											// number column and the branch column.
											if (Tbl.GetFieldNameList.Contains(strField) && Tbl.GetFieldNameList.Contains(strField2) )
											{
												if (Tbl.GetFieldNameList.Contains("INPUTDATE"))
												{
													strInputDate = listHelper.SetInputDate(false);
												}
												else
												{
													// A single space keeps the branch value apart from
													// the where keyword when no INPUTDATE assignment is
													// appended.
													strInputDate = " ";
												}

												// If the new pair already exists in this column
												// pair, AppStartup.Err.Exit is called with an error
												// message before this table's update.
												if (listHelper.GetInt("select Count( * ) from " + strTbl + " where " + strField + "=" + listHelper.QuoteValue(strNewPOrder) + " and " + strField2 + "=" + strNewEda) > 0 )
												{
													AppStartup.Err.Exit(MessageTranslator.TransMsg(22742));
												}

												int nBefRet = 0;

												// Snapshot of the running total, so the difference
												// after the update gives the rows changed by this
												// column pair alone; for example, 5 before and 8
												// after logs 3.
												nBefRet = nBefRetTotal;

												int nExe = listHelper.ExeSQL("update " + strTbl + " set " + strField + "=" + listHelper.QuoteValue(strNewPOrder) + "," + strField2 + "=" + strNewEda + strInputDate + "where " + strField + "=" + listHelper.QuoteValue(strOldPOrder) + " and " + strField2 + "=" + strOldEda);
												// A negative result is turned into an exception so
												// that the catch block rolls the row back.
												if (nExe < 0) throw new Exception(MessageTranslator.TransMsg(12358));
												nBefRetTotal = nBefRetTotal + nExe;

												if (nBefRetTotal > nBefRet)
												{
													blnHit = true;
													AppStartup.Log.Write(1, MessageTranslator.TransMsg(13140) + strOldPOrder + " " + MessageTranslator.TransMsg(13141) + strOldEda + " " + MessageTranslator.TransMsg(13142) + strNewPOrder + " " + MessageTranslator.TransMsg(13143) + strNewEda + " " + MessageTranslator.TransMsg(24507) + strTbl + " " + MessageTranslator.TransMsg(25431) + (nBefRetTotal - nBefRet).ToString(), true);
												}
											}
										}
									}
								}
							}

							// No table held the old pair. This is logged so that the row's result
							// of 0 can be traced.
							if(blnHit == false)
							{
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(41287) + " " + MessageTranslator.TransMsg(41288) + strOldPOrder, true);
							}

							// Column 4 shows the row total across all tables and column pairs.
							GridPOrder[4, n].Value = nBefRetTotal.ToString();
						}

						listHelper.EndTrans(MessageTranslator.TransMsg(13079));
					}
					catch (Exception ex)
					{
						// strTbl names the last table reached. For an error before the table loop,
						// such as a bad branch, it still holds a table from an earlier row, or is
						// empty.
						string strMSg;
						strMSg = MessageTranslator.TransMsg(12358);
						ColorHelper.MsgS(strMSg + "\r\n" + MessageTranslator.TransMsg(22744) + ColorHelper.DropOwnerName(strTbl) + " " + MessageTranslator.TransMsg(13142) + strNewPOrder + " " + MessageTranslator.TransMsg(13143) + strNewEda + "\r\n" + MessageTranslator.TransMsg(12398));
						// Rolls back through listHelper.RBTransErr, passing the exception, then
						// marks the row and goes on to the next one.
						listHelper.RBTransErr(MessageTranslator.TransMsg(13079), ex);

						GridPOrder[4, n].Value = "Err";
					}
				}

				// Shown once after all rows, including when some rows were marked Err.
				ColorHelper.MsgS(MessageTranslator.TransMsg(13144));
			}
			finally
			{
				AppStartup.Counter.Stop();
			}
		}

		#region			"&読み取り(ファイル入力)"クリック
		private void dPnlMentCPOrder_BtnReadCPOrder_Click(object sender, EventArgs e)
		{
			string strPath = EditFileNamePOrder.Text;

			// Reads into GridPOrder. The file's OLDPEDA and NEWPEDA columns fill the branch cells.
			if (TextExtensions.isNull(strPath))
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(42599));
				return;
			}

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" + MessageTranslator.TransMsg(34076) + strPath)) return;

			ReadMigrationFile(strPath, "PORDER", GridPOrder);
		}
		#endregion?

		#region			ペンディング品目削除クリック
		private void BtnZeroClear_Click(object sender, EventArgs e)
		{
			// Delegates to MrpPlanner.Seik0Clear with a null argument, and shows the end message
			// only when that call returns true.
			MrpPlanner planner = new MrpPlanner();

			if (planner.Seik0Clear(null)) ColorHelper.MsgEnd(AppGlobals.EndMsg);
		}
		#endregion?

		#region			移行データファイルの読み込み
		private void ReadMigrationFile(string strFileName, string strKind, EnhancedGrid dg)
		{
			// Appends rows from a text file to a grid. The first line is a header whose column
			// names, chosen by strKind, give the positions of old code, old name, new code and new
			// name; each following line becomes a four-cell row in that order. Existing grid rows
			// are kept. A column missing from the header or from a line gives an empty cell.
			List<string> frm = new List<string>();
			List<string> itm = new List<string>();
			// -1 means the header lacks that column name, because List.IndexOf returns -1 when the
			// name is not found.
			int OldCodeCol = -1;
			int OldCodeNameCol = -1;
			int NewCodeCol = -1;
			int NewCodeNameCol = -1;
			string strOldCode;
			string strNewCode;
			string strOldName;
			string strNewName;
			bool bReadFirst = true;

			if (File.Exists(strFileName) == false)
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(42603) + "\r\n" + MessageTranslator.TransMsg(42604) + strFileName);
				return;
			}

			StreamReader rd = null;

			try
			{
				// The encoding follows DisplaySettings.ReadTextEncoding and is used for both reads
				// of the file below.
				System.Text.Encoding cs = AppStartup.Ui.GetEncodingFromName(DisplaySettings.ReadTextEncoding);
				rd = new StreamReader(strFileName, cs);
				string strLine = rd.ReadLine();

				// A missing or empty header line is reported and ends the read before any row is
				// added.
				if (TextExtensions.isNull(strLine))
				{
					ColorHelper.MsgS(MessageTranslator.TransMsg(42601));
					return;
				}

				TextExtensions.MakeListFrom(frm, strLine, true);

				if (strKind == "CODE")
				{
					OldCodeCol = frm.IndexOf("OLDCODE");
					OldCodeNameCol = frm.IndexOf("OLDNAME");
					NewCodeCol = frm.IndexOf("NEWCODE");
					NewCodeNameCol = frm.IndexOf("NEWNAME");
				}
				else if (strKind == "BUMO")
				{
					OldCodeCol = frm.IndexOf("OLDBUMO");
					OldCodeNameCol = frm.IndexOf("OLDBUMONAME");
					NewCodeCol = frm.IndexOf("NEWBUMO");
					NewCodeNameCol = frm.IndexOf("NEWBUMONAME");
				}
				else if (strKind == "CUST")
				{
					OldCodeCol = frm.IndexOf("OLDCUST");
					OldCodeNameCol = frm.IndexOf("OLDCUSTNAME");
					NewCodeCol = frm.IndexOf("NEWCUST");
					NewCodeNameCol = frm.IndexOf("NEWCUSTNAME");
				}
				else if (strKind == "PORDER")
				{
					// For order numbers, the name positions carry the branch columns OLDPEDA and
					// NEWPEDA, matching GridPOrder, where columns 1 and 3 hold branches.
					OldCodeCol = frm.IndexOf("OLDPORDER");
					OldCodeNameCol = frm.IndexOf("OLDPEDA");
					NewCodeCol = frm.IndexOf("NEWPORDER");
					NewCodeNameCol = frm.IndexOf("NEWPEDA");
				}
				else
				{
					// An unknown strKind reads nothing and shows no message.
					return;
				}

				// The header is rejected only when none of the four names is present. A header
				// with just one of them still loads, leaving the other cells empty.
				if (OldCodeCol < 0 && OldCodeNameCol < 0 && NewCodeCol < 0 && NewCodeNameCol < 0 )
				{
					ColorHelper.MsgS(MessageTranslator.TransMsg(42601));
					return;
				}

				// The whole file is read again with File.ReadAllLines, and its first line, the
				// header already parsed, is skipped through bReadFirst.
				foreach (string s in File.ReadAllLines(strFileName, cs))
				{
					if (bReadFirst)
					{
						bReadFirst = false;
						continue;
					}

					itm.Clear();
					TextExtensions.MakeListFrom(itm, s, true);

					// Each cell is taken only when its column is known and the line has enough
					// fields. Example: a header listing NEWCODE and then OLDCODE gives NewCodeCol
					// 0 and OldCodeCol 1, so a line with a single field fills only the new code
					// and leaves the old code empty.
					if (OldCodeCol >= 0 && itm.Count > OldCodeCol && TextExtensions.isNotNull(itm[OldCodeCol]))
					{
						strOldCode = itm[OldCodeCol];
					}
					else
					{
						strOldCode = "";
					}

					if (OldCodeNameCol >= 0 && itm.Count > OldCodeNameCol && TextExtensions.isNotNull(itm[OldCodeNameCol]))
					{
						strOldName = itm[OldCodeNameCol];
					}
					else
					{
						strOldName = "";
					}

					if (NewCodeCol >= 0 && itm.Count > NewCodeCol && TextExtensions.isNotNull(itm[NewCodeCol]))
					{
						strNewCode = itm[NewCodeCol];
					}
					else
					{
						strNewCode = "";
					}

					if (NewCodeNameCol >= 0 && itm.Count > NewCodeNameCol && TextExtensions.isNotNull(itm[NewCodeNameCol]))
					{
						strNewName = itm[NewCodeNameCol];
					}
					else
					{
						strNewName = "";
					}

					// Fills columns 0 to 3 and leaves the result column empty. The grid must
					// already have its columns from the panel's Load handler.
					dg.Rows.Add(new Object[] { strOldCode, strOldName, strNewCode, strNewName });
				}
			}
			catch (IOException)
			{
				// I/O problems show the file name, and any other exception shows a generic read
				// error. Rows added before the failure stay in the grid.
				ColorHelper.MsgS(MessageTranslator.TransMsg(42628) + "\r\n\r\n" + strFileName);
			}
			catch (Exception)
			{
				ColorHelper.MsgS(MessageTranslator.TransMsg(42602));
			}
			finally
			{
				// Closes the header reader on every path, including the early returns inside the
				// try.
				if (!(rd == null)) rd.Close();
			}
		}
		#endregion?

		#region			指定したグリッド列のテキストボックスに、パスを表示(ファイルを開く)
		private void FBtnSubFileOpen_Click(TToolStripTextBox op)
		{
			String strPath;

			// CutStrEnd is given a backslash and the current text. Its return value becomes the
			// dialog's starting folder, and what it leaves in strWk becomes the suggested file
			// name.
			string strWk = op.Text;
			strPath = ColorHelper.CutStrEnd("\\", ref strWk);

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = MessageTranslator.TransMsg(34078);
			ofd.Filter = MessageTranslator.TransMsg(15244);
			ofd.InitialDirectory = strPath;
			ofd.FileName = strWk;
			ofd.RestoreDirectory = true;

			// Only an OK result replaces the box text; cancelling keeps the previous path.
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				op.Text = ofd.FileName;
			}
		}
		#endregion?

		#region			右クリックメニュー表示対象グリッド判定
		private void Grid_MouseDown(object sender, MouseEventArgs e)
		{
			// Any sender other than the first three grids is treated as GridPOrder. The handler is
			// attached only to the four grids, in EnvAllChange_Load.
			if (sender == GridCode)
			{
				targetGrid = GridCode;
			}
			else if (sender == GridOnce)
			{
				targetGrid = GridOnce;
			}
			else if (sender == GridCustCode)
			{
				targetGrid = GridCustCode;
			}
			else
			{
				targetGrid = GridPOrder;
			}

			// Switches the form's ContextMenuStrip to the paste menu. EnvAllChange_MouseDown
			// switches it back when a press lands outside the grids.
			ContextMenuStrip = menuGridMigi;
		}
		#endregion?

		#region			対象グリッドコントロール(Shift+V)用
		private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// Attaches PGo_KeyDown to the cell editor the first time it appears in an edit
			// session. The flag stops later EditingControlShowing events from adding the handler
			// again. The cast relies on text-box columns, which is what setting ColumnCount
			// creates.
			if (bEditControlShowing == false)
			{
				targetEditControl = (DataGridViewTextBoxEditingControl)e.Control;
				targetEditControl.KeyDown += new System.Windows.Forms.KeyEventHandler(PGo_KeyDown);
				bEditControlShowing = true;
			}
		}

		// --- Grid_KeyDown
		void PGo_KeyDown(Object sender, KeyEventArgs e)
		{
			// Ctrl+Shift+V typed while a cell is in edit mode pastes into targetGrid, and the
			// handler then detaches itself. Removing a delegate built with new works because
			// delegates with the same target and method compare equal.
			if (e.Control && e.Shift && e.KeyCode == Keys.V)
			{
				PasteClipboardValue(e, targetGrid);
				targetEditControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(PGo_KeyDown);
				bEditControlShowing = false;
			}
		}

		// --- Grid_CellEndEdit
		private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Detaches the paste handler whenever editing ends. Using -= with a delegate that is
			// no longer attached does nothing.
			targetEditControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(PGo_KeyDown);
			bEditControlShowing = false;
		}

		// --- Grid_MouseDown　(移行用グリッド以外を右クリックしたときにメニューストリップを日常用に変更)
		private void EnvAllChange_MouseDown(object sender, MouseEventArgs e)
		{
			// Restores MainForm6.Instance.TxMenuFrm as the form's context menu.
			ContextMenuStrip = MainForm6.Instance.TxMenuFrm;
		}
		#endregion?

		#region			移行用グリッド貼り付け

		#region			メニューストリップ[Ctrl+Shift+V]クリック
		private void MenuCtrlShiftV_Click(object sender, EventArgs e)
		{
			// Builds a Ctrl+Shift+V key event so the menu goes through the same checks as the
			// keyboard shortcut. The paste still needs targetGrid to have focus and a current
			// cell.
			PasteClipboardValue(sender, new KeyEventArgs(Keys.V | Keys.Shift | Keys.Control), targetGrid);
		}
		#endregion?

		#region			グリッドでのキー操作(Ctrl+Shift+V)
		/// <summary>
		/// Each grid's KeyDown passes its own grid, so the shortcut does not depend on the last
		/// mouse press.
		/// </summary>
		void Grid_KeyDown(object sender, KeyEventArgs e) { PasteClipboardValue(sender, e, GridCode); }
		void GridOnce_KeyDown(object sender, KeyEventArgs e) { PasteClipboardValue(sender, e, GridOnce); }
		void GridCust_KeyDown(object sender, KeyEventArgs e) { PasteClipboardValue(sender, e, GridCustCode); }
		void GridPOrder_KeyDown(object sender, KeyEventArgs e) { PasteClipboardValue(sender, e, GridPOrder); }

		void PasteClipboardValue(object sender, KeyEventArgs e, EnhancedGrid dg)
		{
			// Focus and a current cell are required because the paste starts at CurrentCell.
			if (dg.Focused && e.Control && e.Shift && e.KeyCode == Keys.V && dg.CurrentCell != null)
			{
				PasteClipboardValue(e, dg);
			}
		}
		#endregion?
		#region			グリッドのセルに値をセット
		/// <summary>
		/// Pastes tab- and line-separated clipboard text into dg starting at the current cell,
		/// growing the grid when the lines run past its last row and never writing into column 4 or
		/// beyond. Example: with the current cell at row 2, column 2, the text A, tab, B, tab, C,
		/// newline, D writes A and B to columns 2 and 3 of row 2, drops C, and writes D to column 2
		/// of row 3.
		/// </summary>
		void PasteClipboardValue(KeyEventArgs e, EnhancedGrid dg)
		{
			//受け取った文字列をデータグリッドビューに貼り付ける 

			//クリップボードから文字列を受け取る 
			String s = System.Windows.Forms.Clipboard.GetText();
			// An empty clipboard changes nothing; e.Handled is not set in that case, because the
			// return comes before the try.
			if (string.IsNullOrEmpty(s) == true) return;

			int r = dg.CurrentCell.RowIndex;
			int c = dg.CurrentCell.ColumnIndex;
			s = s.Replace("\r\n", "\n");
			s = s.Replace('\r', '\n');
			// Line endings are unified first, so CRLF, CR or LF all split rows. Trimming trailing
			// newlines keeps a final line break from adding an empty line to the paste.
			s = s.TrimEnd('\n');
			String[] lines = s.Split('\n');
			object o;

			bool bSetValueFlag = false;

			if (c >= 4) return;			//----- 移行件数には貼り付けないようにする

			try
			{
				// The paste runs inside a listHelper transaction. It is committed when at least
				// one cell was set, rolled back with a message otherwise, and rolled back with the
				// exception on any error.
				listHelper.BeginTrans(MessageTranslator.TransMsg(39853), true);
				bPasteProcessing = true;

				// Adds rows so that one row past the last pasted line remains. Example: r = 2 in a
				// grid of 3 rows with 3 lines gives 3 >= 1, so 3 - 1 + 1 = 3 rows are added,
				// making 6 rows, with the lines filling rows 2 to 4.
				if (lines.Length >= dg.Rows.Count - r) dg.Rows.Add(lines.Length - (dg.Rows.Count - r) + 1);

				//セルに値を設定していく 
				foreach (string line in lines)
				{
					// Cells are split on tabs. An empty field between two tabs writes an empty
					// string into its cell.
					string[] fields = line.Split('\t');
					for (int i = 0; i < fields.Length; i++)
					{
						//次に入力しようとしている列が、件数の列以上なら抜ける------- 件数以上には張り付けないようにする
						if (c + i >= 4) break;

						o = null;
						o = fields[i];
					   
						if (o != null)
						{
							dg[c + i, r].Value = o;
							// Each written cell is also selected, so the pasted block is
							// highlighted.
							dg[c + i, r].Selected = true;
							bSetValueFlag = true;
						}
					}
					// r advances once per line, however many fields the line had.
					r++;
				}

				if (bSetValueFlag)
				{
					listHelper.EndTrans(MessageTranslator.TransMsg(39853));
				}
				else
				{
					((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(39853));
					ColorHelper.MsgS(MessageTranslator.TransMsg(39855));
				}
			}
			catch (Exception ex)
			{
				listHelper.RBTransErr(MessageTranslator.TransMsg(39853), ex);
			}
			finally
			{
				// Marks the key as handled so the grid does not process the keystroke further, and
				// clears bPasteProcessing so the CellLeave lookups resume.
				e.Handled = true;
				bPasteProcessing = false;
			}
		}
		#endregion?

		#endregion?

		#region			専用メソッド群

		#region			Designerで生成したコード関連

		// --- InitializeComponent
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkChangeForm));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();

			ChangePanel = new TransactionPanel();
			BtnZeroClear = new MacroButton2();
			BtnMentBumo = new MacroButton2();
			label5 = new System.Windows.Forms.Label();
			BtnZeroSKAKU = new MacroButton2();
			BtnChangePOrder = new MacroButton2();
			BtnMentCust = new MacroButton2();
			BtnEditRec = new MacroButton2();
			dPnlMentCust = new TransactionPanel();
			BarReadCust = new StatefulToolStrip();
			BtnReadCust = new MacroButton(components);
			EditFileNameCust = new TToolStripTextBox();
			BtnFolderCust = new MacroButton(components);
			ChkGridClear = new BindingCheckBox();
			GridCustCode = new EnhancedGrid();
			lblMentCust = new System.Windows.Forms.Label();
			ChkUriki = new BindingCheckBox();
			dPnlMentBumo = new TransactionPanel();
			BarReadBumo = new StatefulToolStrip();
			BtnReadBumo = new MacroButton(components);
			EditFileNameBumo = new TToolStripTextBox();
			BtnFolderBumo = new MacroButton(components);
			GridOnce = new EnhancedGrid();
			ChkGridOnceClear = new BindingCheckBox();
			ChkTrce = new BindingCheckBox();
			lblMentBumo = new System.Windows.Forms.Label();
			dPnlChangePOrder = new TransactionPanel();
			BarReadPOrder = new StatefulToolStrip();
			BtnReadPOrder = new MacroButton(components);
			EditFileNamePOrder = new TToolStripTextBox();
			BtnFolderPOrder = new MacroButton(components);
			label77 = new System.Windows.Forms.Label();
			GridPOrder = new EnhancedGrid();
			label78 = new System.Windows.Forms.Label();
			RestorePanel = new TransactionPanel();
			label1 = new System.Windows.Forms.Label();
			dPnlChangeCode = new TransactionPanel();
			BarReadCode = new StatefulToolStrip();
			BtnReadCode = new MacroButton(components);
			EditFileNameCode = new TToolStripTextBox();
			BtnFolderCode = new MacroButton(components);
			ChkDoRirekiI = new BindingCheckBox();
			RdoCodeHenkan = new RadioButtonGroup();
			GridCode = new EnhancedGrid();
			menuGridMigi = new ContextMenuStrip(components);
			MenuCtrlShiftV = new ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
			ChangePanel.SuspendLayout();
			dPnlMentCust.SuspendLayout();
			BarReadCust.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCustCode)).BeginInit();
			dPnlMentBumo.SuspendLayout();
			BarReadBumo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridOnce)).BeginInit();
			dPnlChangePOrder.SuspendLayout();
			BarReadPOrder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridPOrder)).BeginInit();
			RestorePanel.SuspendLayout();
			dPnlChangeCode.SuspendLayout();
			BarReadCode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCode)).BeginInit();
			menuGridMigi.SuspendLayout();
			SuspendLayout();
			// 
			// ChangePanel
			// 
			ChangePanel._BtnCancelText = MessageTranslator.TransMsg(3770);
			ChangePanel._BtnDoText = MessageTranslator.TransMsg(3852);
			ChangePanel._CanClose = true;
			ChangePanel._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			ChangePanel._HeaderText = MessageTranslator.TransMsg(28378);
			ChangePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			ChangePanel.Controls.Add(BtnZeroClear);
			ChangePanel.Controls.Add(BtnMentBumo);
			ChangePanel.Controls.Add(label5);
			ChangePanel.Controls.Add(BtnZeroSKAKU);
			ChangePanel.Controls.Add(BtnChangePOrder);
			ChangePanel.Controls.Add(BtnMentCust);
			ChangePanel.Controls.Add(BtnEditRec);
			ChangePanel.Location = new System.Drawing.Point(23, 32);
			ChangePanel.MinimumSize = new System.Drawing.Size(100, 28);
			ChangePanel.Name = "dPnlChg";
			ChangePanel.OriginalHeight = 0;
			ChangePanel.Size = new System.Drawing.Size(529, 190);
			ChangePanel.TabIndex = 0;
			ChangePanel.TabStop = true;
			ChangePanel.Visible = false;
			// 
			// BtnZeroClear
			// 
			BtnZeroClear.Location = new System.Drawing.Point(271, 104);
			BtnZeroClear.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			BtnZeroClear.Name = "BtnZeroClear";
			BtnZeroClear.Size = new System.Drawing.Size(224, 23);
			BtnZeroClear.TabIndex = 37;
			BtnZeroClear.Text = MessageTranslator.TransMsg(4450);
			BtnZeroClear.UseVisualStyleBackColor = true;
			BtnZeroClear.Click += new System.EventHandler(BtnZeroClear_Click);
			// 
			// BtnMentBumo
			// 
			BtnMentBumo.Location = new System.Drawing.Point(32, 104);
			BtnMentBumo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			BtnMentBumo.Name = "BtnMentBumo";
			BtnMentBumo.Size = new System.Drawing.Size(224, 23);
			BtnMentBumo.TabIndex = 34;
			BtnMentBumo.Text = MessageTranslator.TransMsg(11315);
			BtnMentBumo.UseVisualStyleBackColor = true;
			BtnMentBumo.Click += new System.EventHandler(dPnlMentBumo_Load);
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			label5.ForeColor = System.Drawing.Color.Red;
			label5.Location = new System.Drawing.Point(85, 40);
			label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(373, 12);
			label5.TabIndex = 38;
			label5.Text = MessageTranslator.TransMsg(29136);
			// 
			// BtnZeroSKAKU
			// 
			BtnZeroSKAKU.Location = new System.Drawing.Point(271, 142);
			BtnZeroSKAKU.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			BtnZeroSKAKU.Name = "BtnZeroSKAKU";
			BtnZeroSKAKU.Size = new System.Drawing.Size(224, 23);
			BtnZeroSKAKU.TabIndex = 38;
			BtnZeroSKAKU.Text = MessageTranslator.TransMsg(32374);
			BtnZeroSKAKU.UseVisualStyleBackColor = true;
			BtnZeroSKAKU.Visible = false;
			// 
			// BtnChangePOrder
			// 
			BtnChangePOrder.Location = new System.Drawing.Point(271, 67);
			BtnChangePOrder.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			BtnChangePOrder.Name = "BtnChangePOrder";
			BtnChangePOrder.Size = new System.Drawing.Size(224, 23);
			BtnChangePOrder.TabIndex = 36;
			BtnChangePOrder.Text = MessageTranslator.TransMsg(13079);
			BtnChangePOrder.UseVisualStyleBackColor = true;
			BtnChangePOrder.Click += new System.EventHandler(dPnlChangePOrder_Load);
			// 
			// BtnMentCust
			// 
			BtnMentCust.Location = new System.Drawing.Point(32, 142);
			BtnMentCust.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			BtnMentCust.Name = "BtnMentCust";
			BtnMentCust.Size = new System.Drawing.Size(224, 23);
			BtnMentCust.TabIndex = 35;
			BtnMentCust.Text = MessageTranslator.TransMsg(11316);
			BtnMentCust.UseVisualStyleBackColor = true;
			BtnMentCust.Click += new System.EventHandler(dPnlMentCust_Load);
			// 
			// BtnEditRec
			// 
			BtnEditRec.Location = new System.Drawing.Point(32, 67);
			BtnEditRec.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			BtnEditRec.Name = "BtnEditRec";
			BtnEditRec.Size = new System.Drawing.Size(224, 23);
			BtnEditRec.TabIndex = 33;
			BtnEditRec.Text = MessageTranslator.TransMsg(11314);
			BtnEditRec.UseVisualStyleBackColor = true;
			BtnEditRec.Click += new System.EventHandler(dPnlChangeCode_Load);
			// 
			// dPnlMentCust
			// 
			dPnlMentCust._BtnCancelText = MessageTranslator.TransMsg(3770);
			dPnlMentCust._BtnDoText = MessageTranslator.TransMsg(3988);
			dPnlMentCust._CanClose = true;
			dPnlMentCust._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			dPnlMentCust._HeaderText = MessageTranslator.TransMsg(11323);
			dPnlMentCust.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			dPnlMentCust.Controls.Add(BarReadCust);
			dPnlMentCust.Controls.Add(ChkGridClear);
			dPnlMentCust.Controls.Add(GridCustCode);
			dPnlMentCust.Controls.Add(lblMentCust);
			dPnlMentCust.Controls.Add(ChkUriki);
			dPnlMentCust.Location = new System.Drawing.Point(684, 368);
			dPnlMentCust.MinimumSize = new System.Drawing.Size(100, 28);
			dPnlMentCust.Name = "dPnlMentCust";
			dPnlMentCust.OriginalHeight = 0;
			dPnlMentCust.Size = new System.Drawing.Size(675, 242);
			dPnlMentCust.TabIndex = 31;
			dPnlMentCust.TabStop = true;
			dPnlMentCust.Visible = false;
			// 
			// BarReadCust
			// 
			BarReadCust._AllUpOnClosing = false;
			BarReadCust.ClickThrough = false;
			BarReadCust.Dock = System.Windows.Forms.DockStyle.None;
			BarReadCust.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            BtnReadCust,
            EditFileNameCust,
            BtnFolderCust});
			BarReadCust.Location = new System.Drawing.Point(210, 26);
			BarReadCust.Name = "BarReadCust";
			BarReadCust.Size = new System.Drawing.Size(383, 25);
			BarReadCust.TabIndex = 19;
			BarReadCust.Text = "tBar1";
			// 
			// BtnReadCust
			// 
			BtnReadCust._WriteSelectedRows = true;
			BtnReadCust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnReadCust.ForeColor = System.Drawing.Color.Maroon;
			BtnReadCust.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadCust.Image")));
			BtnReadCust.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnReadCust.Name = "BtnReadCust";
			BtnReadCust.Size = new System.Drawing.Size(96, 22);
			BtnReadCust.Text = MessageTranslator.TransMsg(42605);
			BtnReadCust.ToolTipText = MessageTranslator.TransMsg(42606);
			BtnReadCust.Click += new System.EventHandler(dPnlMentCust_BtnReadCust_Click);
			// 
			// EditFileNameCust
			// 
			EditFileNameCust.AutoToolTip = true;
			EditFileNameCust.Name = "EditFileNameCust";
			EditFileNameCust.Size = new System.Drawing.Size(250, 25);
			// 
			// BtnFolderCust
			// 
			BtnFolderCust._WriteSelectedRows = true;
			BtnFolderCust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			BtnFolderCust.Image = ((System.Drawing.Image)(BRABERIO.Properties.Resources.Ten3));
			BtnFolderCust.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnFolderCust.Name = "BtnFolderCust";
			BtnFolderCust.Size = new System.Drawing.Size(23, 22);
			BtnFolderCust.Click += new EventHandler(BtnReadPath);
			// 
			// ChkGridClear
			// 
			ChkGridClear._PropertyName = "DoExistsJ";
			ChkGridClear._Text = MessageTranslator.TransMsg(36450);
			ChkGridClear.AutoSize = true;
			ChkGridClear.BackColor = System.Drawing.Color.Transparent;
			ChkGridClear.Location = new System.Drawing.Point(16, 52);
			ChkGridClear.Name = "cBxDoExistsCust";
			ChkGridClear.Size = new System.Drawing.Size(290, 16);
			ChkGridClear.TabIndex = 1;
			ChkGridClear.Text = MessageTranslator.TransMsg(36450);
			ChkGridClear.UseVisualStyleBackColor = false;
			// 
			// GridCustCode
			// 
			GridCustCode.AllowUserToAddRows = false;
			GridCustCode.AllowUserToOrderColumns = true;
			GridCustCode.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
			GridCustCode.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			GridCustCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			GridCustCode.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridCustCode.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			GridCustCode.EnableHeadersVisualStyles = false;
			GridCustCode.Location = new System.Drawing.Point(0, 127);
			GridCustCode.MultiSelect = false;
			GridCustCode.Name = "GridCustCode";
			GridCustCode.RowHeadersWidth = 21;
			GridCustCode.RowTemplate.Height = 21;
			GridCustCode.Size = new System.Drawing.Size(673, 113);
			GridCustCode.TabIndex = 15;
			GridCustCode.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(GridCust_CellEndEdit);
			// 
			// lblMentCust
			// 
			lblMentCust.AutoSize = true;
			lblMentCust.Location = new System.Drawing.Point(31, 69);
			lblMentCust.Name = "lblMentCust";
			lblMentCust.Size = new System.Drawing.Size(220, 12);
			lblMentCust.TabIndex = 14;
			lblMentCust.Text = MessageTranslator.TransMsg(36449);
			// 
			// ChkUriki
			// 
			ChkUriki._PropertyName = "DoRirekiJ";
			ChkUriki._Text = MessageTranslator.TransMsg(41289);
			ChkUriki.AutoSize = true;
			ChkUriki.BackColor = System.Drawing.Color.Transparent;
			ChkUriki.Location = new System.Drawing.Point(16, 35);
			ChkUriki.Name = "cBxDoRirekiJ";
			ChkUriki.Size = new System.Drawing.Size(152, 16);
			ChkUriki.TabIndex = 0;
			ChkUriki.Text = MessageTranslator.TransMsg(41289);
			ChkUriki.UseVisualStyleBackColor = false;
			// 
			// dPnlMentBumo
			// 
			dPnlMentBumo._BtnCancelText = MessageTranslator.TransMsg(3770);
			dPnlMentBumo._BtnDoText = MessageTranslator.TransMsg(3988);
			dPnlMentBumo._CanClose = true;
			dPnlMentBumo._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			dPnlMentBumo._HeaderText = MessageTranslator.TransMsg(11320);
			dPnlMentBumo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			dPnlMentBumo.Controls.Add(BarReadBumo);
			dPnlMentBumo.Controls.Add(GridOnce);
			dPnlMentBumo.Controls.Add(ChkGridOnceClear);
			dPnlMentBumo.Controls.Add(ChkTrce);
			dPnlMentBumo.Controls.Add(lblMentBumo);
			dPnlMentBumo.Location = new System.Drawing.Point(718, 343);
			dPnlMentBumo.MinimumSize = new System.Drawing.Size(100, 28);
			dPnlMentBumo.Name = "dPnlMentBumo";
			dPnlMentBumo.OriginalHeight = 0;
			dPnlMentBumo.Size = new System.Drawing.Size(682, 240);
			dPnlMentBumo.TabIndex = 32;
			dPnlMentBumo.TabStop = true;
			dPnlMentBumo.Visible = false;
			// 
			// BarReadBumo
			// 
			BarReadBumo._AllUpOnClosing = false;
			BarReadBumo.ClickThrough = false;
			BarReadBumo.Dock = System.Windows.Forms.DockStyle.None;
			BarReadBumo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            BtnReadBumo,
            EditFileNameBumo,
            BtnFolderBumo});
			BarReadBumo.Location = new System.Drawing.Point(209, 35);
			BarReadBumo.Name = "BarReadBumo";
			BarReadBumo.Size = new System.Drawing.Size(383, 25);
			BarReadBumo.TabIndex = 19;
			BarReadBumo.Text = "tBar2";
			// 
			// BtnReadBumo
			// 
			BtnReadBumo._WriteSelectedRows = true;
			BtnReadBumo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnReadBumo.ForeColor = System.Drawing.Color.Maroon;
			BtnReadBumo.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadBumo.Image")));
			BtnReadBumo.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnReadBumo.Name = "BtnReadBumo";
			BtnReadBumo.Size = new System.Drawing.Size(96, 22);
			BtnReadBumo.Text = MessageTranslator.TransMsg(42605);
			BtnReadBumo.ToolTipText = MessageTranslator.TransMsg(42606);
			BtnReadBumo.Click += new System.EventHandler(dPnlMentBumo_BtnReadBumo_Click);
			// 
			// EditFileNameBumo
			// 
			EditFileNameBumo.AutoToolTip = true;
			EditFileNameBumo.Name = "EditFileNameBumo";
			EditFileNameBumo.Size = new System.Drawing.Size(250, 25);
			// 
			// BtnFolderBumo
			// 
			BtnFolderBumo._WriteSelectedRows = true;
			BtnFolderBumo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			BtnFolderBumo.Image = ((System.Drawing.Image)(BRABERIO.Properties.Resources.Ten3));
			BtnFolderBumo.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnFolderBumo.Name = "BtnFolderBumo";
			BtnFolderBumo.Size = new System.Drawing.Size(23, 22);
			BtnFolderBumo.Click += new System.EventHandler(BtnReadPath);
			// 
			// GridOnce
			// 
			GridOnce.AllowUserToAddRows = false;
			GridOnce.AllowUserToOrderColumns = true;
			GridOnce.AllowUserToResizeRows = false;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
			GridOnce.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
			GridOnce.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			GridOnce.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridOnce.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			GridOnce.EnableHeadersVisualStyles = false;
			GridOnce.Location = new System.Drawing.Point(0, 127);
			GridOnce.MultiSelect = false;
			GridOnce.Name = "GridOnce";
			GridOnce.RowHeadersWidth = 21;
			GridOnce.RowTemplate.Height = 21;
			GridOnce.Size = new System.Drawing.Size(680, 111);
			GridOnce.TabIndex = 15;
			GridOnce.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(GridOnce_CellEndEdit);
			// 
			// ChkGridOnceClear
			// 
			ChkGridOnceClear._PropertyName = "DoExists";
			ChkGridOnceClear._Text = MessageTranslator.TransMsg(36451);
			ChkGridOnceClear.AutoSize = true;
			ChkGridOnceClear.BackColor = System.Drawing.Color.Transparent;
			ChkGridOnceClear.Location = new System.Drawing.Point(16, 52);
			ChkGridOnceClear.Name = "cBxDoExists";
			ChkGridOnceClear.Size = new System.Drawing.Size(302, 16);
			ChkGridOnceClear.TabIndex = 1;
			ChkGridOnceClear.Text = MessageTranslator.TransMsg(36451);
			ChkGridOnceClear.UseVisualStyleBackColor = false;
			// 
			// ChkTrce
			// 
			ChkTrce._PropertyName = "DoRireki";
			ChkTrce._Text = MessageTranslator.TransMsg(41289);
			ChkTrce.AutoSize = true;
			ChkTrce.BackColor = System.Drawing.Color.Transparent;
			ChkTrce.Location = new System.Drawing.Point(16, 35);
			ChkTrce.Name = "cBxGridOnceClear";
			ChkTrce.Size = new System.Drawing.Size(152, 16);
			ChkTrce.TabIndex = 0;
			ChkTrce.Text = MessageTranslator.TransMsg(41289);
			ChkTrce.UseVisualStyleBackColor = false;
			// 
			// lblMentBumo
			// 
			lblMentBumo.AutoSize = true;
			lblMentBumo.Location = new System.Drawing.Point(31, 69);
			lblMentBumo.Name = "lblMentBumo";
			lblMentBumo.Size = new System.Drawing.Size(220, 12);
			lblMentBumo.TabIndex = 14;
			lblMentBumo.Text = MessageTranslator.TransMsg(36449);
			// 
			// dPnlChangePOrder
			// 
			dPnlChangePOrder._BtnCancelText = MessageTranslator.TransMsg(3770);
			dPnlChangePOrder._BtnDoText = MessageTranslator.TransMsg(3988);
			dPnlChangePOrder._CanClose = true;
			dPnlChangePOrder._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			dPnlChangePOrder._HeaderText = MessageTranslator.TransMsg(13079);
			dPnlChangePOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			dPnlChangePOrder.Controls.Add(BarReadPOrder);
			dPnlChangePOrder.Controls.Add(label77);
			dPnlChangePOrder.Controls.Add(GridPOrder);
			dPnlChangePOrder.Controls.Add(label78);
			dPnlChangePOrder.Location = new System.Drawing.Point(738, 128);
			dPnlChangePOrder.MinimumSize = new System.Drawing.Size(100, 28);
			dPnlChangePOrder.Name = "dPnlChangePOrder";
			dPnlChangePOrder.OriginalHeight = 0;
			dPnlChangePOrder.Size = new System.Drawing.Size(627, 179);
			dPnlChangePOrder.TabIndex = 33;
			dPnlChangePOrder.TabStop = true;
			dPnlChangePOrder.Visible = false;
			// 
			// BarReadPOrder
			// 
			BarReadPOrder._AllUpOnClosing = false;
			BarReadPOrder.ClickThrough = false;
			BarReadPOrder.Dock = System.Windows.Forms.DockStyle.None;
			BarReadPOrder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            BtnReadPOrder,
            EditFileNamePOrder,
            BtnFolderPOrder});
			BarReadPOrder.Location = new System.Drawing.Point(173, 68);
			BarReadPOrder.Name = "BarReadPOrder";
			BarReadPOrder.Size = new System.Drawing.Size(383, 25);
			BarReadPOrder.TabIndex = 20;
			BarReadPOrder.Text = "tBar2";
			// 
			// BtnReadPOrder
			// 
			BtnReadPOrder._WriteSelectedRows = true;
			BtnReadPOrder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnReadPOrder.ForeColor = System.Drawing.Color.Maroon;
			BtnReadPOrder.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadPOrder.Image")));
			BtnReadPOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnReadPOrder.Name = "BtnReadPOrder";
			BtnReadPOrder.Size = new System.Drawing.Size(96, 22);
			BtnReadPOrder.Text = MessageTranslator.TransMsg(42605);
			BtnReadPOrder.ToolTipText = MessageTranslator.TransMsg(42606);
			BtnReadPOrder.Click += new System.EventHandler(dPnlMentCPOrder_BtnReadCPOrder_Click);
			// 
			// EditFileNamePOrder
			// 
			EditFileNamePOrder.AutoToolTip = true;
			EditFileNamePOrder.Name = "EditFileNamePOrder";
			EditFileNamePOrder.Size = new System.Drawing.Size(250, 25);
			// 
			// BtnFolderPOrder
			// 
			BtnFolderPOrder._WriteSelectedRows = true;
			BtnFolderPOrder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			BtnFolderPOrder.Image = ((System.Drawing.Image)(BRABERIO.Properties.Resources.Ten3));
			BtnFolderPOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnFolderPOrder.Name = "BtnFolderPOrder";
			BtnFolderPOrder.Size = new System.Drawing.Size(23, 22);
			BtnFolderPOrder.Click += new System.EventHandler(BtnReadPath);
			// 
			// label77
			// 
			label77.AutoSize = true;
			label77.Location = new System.Drawing.Point(16, 51);
			label77.Name = "label77";
			label77.Size = new System.Drawing.Size(293, 12);
			label77.TabIndex = 16;
			label77.Text = MessageTranslator.TransMsg(41195);
			// 
			// GridPOrder
			// 
			GridPOrder.AllowUserToAddRows = false;
			GridPOrder.AllowUserToOrderColumns = true;
			GridPOrder.AllowUserToResizeRows = false;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
			GridPOrder.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
			GridPOrder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			GridPOrder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridPOrder.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			GridPOrder.EnableHeadersVisualStyles = false;
			GridPOrder.Location = new System.Drawing.Point(-1, 96);
			GridPOrder.MultiSelect = false;
			GridPOrder.Name = "GridPOrder";
			GridPOrder.RowHeadersWidth = 21;
			GridPOrder.RowTemplate.Height = 21;
			GridPOrder.Size = new System.Drawing.Size(626, 81);
			GridPOrder.TabIndex = 17;
			// 
			// label78
			// 
			label78.AutoSize = true;
			label78.Location = new System.Drawing.Point(16, 35);
			label78.Name = "label78";
			label78.Size = new System.Drawing.Size(359, 12);
			label78.TabIndex = 15;
			label78.Text = MessageTranslator.TransMsg(41196);
			// 
			// RestorePanel
			// 
			RestorePanel._BtnCancelText = MessageTranslator.TransMsg(3770);
			RestorePanel._BtnDoText = MessageTranslator.TransMsg(3852);
			RestorePanel._CanClose = true;
			RestorePanel._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			RestorePanel._HeaderText = MessageTranslator.TransMsg(26462);
			RestorePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			RestorePanel.Controls.Add(label1);
			RestorePanel.Location = new System.Drawing.Point(795, 11);
			RestorePanel.MinimumSize = new System.Drawing.Size(100, 28);
			RestorePanel.Name = "dPnlFukkatu";
			RestorePanel.OriginalHeight = 0;
			RestorePanel.Size = new System.Drawing.Size(397, 111);
			RestorePanel.TabIndex = 34;
			RestorePanel.TabStop = true;
			RestorePanel.Visible = false;
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(70, 49);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(135, 40);
			label1.TabIndex = 1;
			label1.Text = MessageTranslator.TransMsg(29137);
			// 
			// dPnlChangeCode
			// 
			dPnlChangeCode._BtnCancelText = MessageTranslator.TransMsg(3770);
			dPnlChangeCode._BtnDoText = MessageTranslator.TransMsg(3988);
			dPnlChangeCode._CanClose = true;
			dPnlChangeCode._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			dPnlChangeCode._HeaderText = MessageTranslator.TransMsg(34318);
			dPnlChangeCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			dPnlChangeCode.Controls.Add(BarReadCode);
			dPnlChangeCode.Controls.Add(ChkDoRirekiI);
			dPnlChangeCode.Controls.Add(RdoCodeHenkan);
			dPnlChangeCode.Controls.Add(GridCode);
			dPnlChangeCode.Location = new System.Drawing.Point(656, 398);
			dPnlChangeCode.MinimumSize = new System.Drawing.Size(100, 28);
			dPnlChangeCode.Name = "dPnlChangeCode";
			dPnlChangeCode.OriginalHeight = 0;
			dPnlChangeCode.Size = new System.Drawing.Size(686, 276);
			dPnlChangeCode.TabIndex = 35;
			dPnlChangeCode.TabStop = true;
			dPnlChangeCode.Visible = false;
			// 
			// BarReadCode
			// 
			BarReadCode._AllUpOnClosing = false;
			BarReadCode.ClickThrough = false;
			BarReadCode.Dock = System.Windows.Forms.DockStyle.None;
			BarReadCode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            BtnReadCode,
            EditFileNameCode,
            BtnFolderCode});
			BarReadCode.Location = new System.Drawing.Point(218, 28);
			BarReadCode.Name = "BarReadCode";
			BarReadCode.Size = new System.Drawing.Size(383, 25);
			BarReadCode.TabIndex = 18;
			BarReadCode.Text = "BarReadCode";
			// 
			// BtnReadCode
			// 
			BtnReadCode._WriteSelectedRows = true;
			BtnReadCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnReadCode.ForeColor = System.Drawing.Color.Maroon;
			BtnReadCode.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadCode.Image")));
			BtnReadCode.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnReadCode.Name = "BtnReadCode";
			BtnReadCode.Size = new System.Drawing.Size(96, 22);
			BtnReadCode.Text = MessageTranslator.TransMsg(42605);
			BtnReadCode.ToolTipText = MessageTranslator.TransMsg(42606);
			BtnReadCode.Click += new System.EventHandler(dPnlChangeCode_BtnReadCode_Click);
			// 
			// EditFileNameCode
			// 
			EditFileNameCode.AutoToolTip = true;
			EditFileNameCode.Name = "EditFileNameCode";
			EditFileNameCode.Size = new System.Drawing.Size(250, 25);
			// 
			// BtnFolderCode
			// 
			BtnFolderCode._WriteSelectedRows = true;
			BtnFolderCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			BtnFolderCode.Image = ((System.Drawing.Image)(BRABERIO.Properties.Resources.Ten3));
			BtnFolderCode.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnFolderCode.Name = "BtnFolderCode";
			BtnFolderCode.Size = new System.Drawing.Size(23, 22);
			BtnFolderCode.Click += new System.EventHandler(BtnReadPath);
			// 
			// ChkDoRirekiI
			// 
			ChkDoRirekiI._PropertyName = "";
			ChkDoRirekiI._Text = MessageTranslator.TransMsg(41289);
			ChkDoRirekiI._UseSSBinding = false;
			ChkDoRirekiI.AutoSize = true;
			ChkDoRirekiI.Location = new System.Drawing.Point(13, 34);
			ChkDoRirekiI.Name = "cBxDoRirekiI";
			ChkDoRirekiI.Size = new System.Drawing.Size(152, 16);
			ChkDoRirekiI.TabIndex = 17;
			ChkDoRirekiI.Text = MessageTranslator.TransMsg(41289);
			ChkDoRirekiI.UseVisualStyleBackColor = true;
			// 
			// RdoCodeHenkan
			// 
			RdoCodeHenkan._Caption = MessageTranslator.TransMsg(38597);
			RdoCodeHenkan._ItemIndex = 0;
			RdoCodeHenkan._Items = MessageTranslator.TransMsg(38598) + MessageTranslator.TransMsg(38599);
			RdoCodeHenkan._PropertyName = null;
			RdoCodeHenkan._UseSSBinding = false;
			RdoCodeHenkan.Location = new System.Drawing.Point(7, 56);
			RdoCodeHenkan.Name = "RdoCodeHenkan";
			RdoCodeHenkan.Size = new System.Drawing.Size(635, 75);
			RdoCodeHenkan.TabIndex = 16;
			RdoCodeHenkan.TabStop = false;
			RdoCodeHenkan.Text = MessageTranslator.TransMsg(38597);
			// 
			// GridCode
			// 
			GridCode.AllowUserToAddRows = false;
			GridCode.AllowUserToOrderColumns = true;
			GridCode.AllowUserToResizeRows = false;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
			GridCode.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
			GridCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			GridCode.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridCode.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			GridCode.EnableHeadersVisualStyles = false;
			GridCode.Location = new System.Drawing.Point(-1, 137);
			GridCode.MultiSelect = false;
			GridCode.Name = "GridCode";
			GridCode.RowHeadersWidth = 21;
			GridCode.RowTemplate.Height = 21;
			GridCode.Size = new System.Drawing.Size(686, 138);
			GridCode.TabIndex = 15;
			GridCode.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(GridCode_CellEndEdit);
			// 
			// menuGridMigi
			// 
			menuGridMigi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            MenuCtrlShiftV});
			menuGridMigi.Name = "MenuGridMigi";
			menuGridMigi.Size = new System.Drawing.Size(287, 48);
			// 
			// MenuCtrlShiftV
			// 
			MenuCtrlShiftV.Name = "MenuCtrlShiftV";
			MenuCtrlShiftV.Size = new System.Drawing.Size(286, 22);
			MenuCtrlShiftV.Text = MessageTranslator.TransMsg(44663);
			MenuCtrlShiftV.Click += new System.EventHandler(MenuCtrlShiftV_Click);
			// 
			// EnvAllChange
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			ClientSize = new System.Drawing.Size(1498, 820);
			Controls.Add(dPnlChangeCode);
			Controls.Add(dPnlChangePOrder);
			Controls.Add(ChangePanel);
			Controls.Add(dPnlMentCust);
			Controls.Add(dPnlMentBumo);
			Controls.Add(RestorePanel);
			Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			Name = "EnvAllChange";
			Text = "EnvAllChange";
			Load += new EventHandler(EnvAllChange_Load);
			((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
			ChangePanel.ResumeLayout(false);
			ChangePanel.PerformLayout();
			dPnlMentCust.ResumeLayout(false);
			dPnlMentCust.PerformLayout();
			BarReadCust.ResumeLayout(false);
			BarReadCust.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCustCode)).EndInit();
			dPnlMentBumo.ResumeLayout(false);
			dPnlMentBumo.PerformLayout();
			BarReadBumo.ResumeLayout(false);
			BarReadBumo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridOnce)).EndInit();
			dPnlChangePOrder.ResumeLayout(false);
			dPnlChangePOrder.PerformLayout();
			BarReadPOrder.ResumeLayout(false);
			BarReadPOrder.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridPOrder)).EndInit();
			RestorePanel.ResumeLayout(false);
			RestorePanel.PerformLayout();
			dPnlChangeCode.ResumeLayout(false);
			dPnlChangeCode.PerformLayout();
			BarReadCode.ResumeLayout(false);
			BarReadCode.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCode)).EndInit();
			menuGridMigi.ResumeLayout(false);
			ResumeLayout(false);

        }
        #endregion?

        #endregion?

        #region			環境情報移行

        public static Type FormType = typeof(BulkChangeForm);

        // --- 登録されているコードであるかどうかを返す(IDマスターベース)
        private bool CheckCode(string rID){ return 0 < listHelper.GetInt("Select Count(CODE) From " + AppStartup.ItemTbl + " Where CODE=" + listHelper.QuoteValue(rID)); }

        // --- 登録されている部署であるかどうかを返す
        private bool CheckBumo(string rBumo){ return 0 < listHelper.GetInt("Select Count(BUMO) From " + AppStartup.SectTbl + " Where BUMO=" + listHelper.QuoteValue(rBumo)); }

        // --- 部署移行
        private int ToChangeBumo(string rBumo, string rNewBumo, string rNewName, TxTable rTable, bool blnHit, bool blnNewHit)
        {
            // ToChangeBumo rewrites one table's department references from rBumo to rNewBumo. It
            // returns the rows updated, or -1 when either code is empty or any update reports a
            // negative count. Tables in the master list at the HeadTbl check get clash handling
            // driven by DisplaySettings.MentBumoUwagaki; every other table gets plain updates of
            // each department column it has. Rows removed by the clash deletes are not counted in
            // the result.
            int ret;

            string strKoujo;
            string strInputDate;
            string StrKeyThisOnly = "";
            string strNotIn;
            int nMainBumo = 0;
            int nBumo = 0;
            int nKBumo = 0;
            int nVendor = 0;
            int nHokan = 0;
            int nNextBumo = 0;
            int nNouba = 0;
            int nMoto = 0;
            int nGenka = 0;
            int nPayee = 0;

            ret = -1;

            if (TextExtensions.isNull(rBumo) || TextExtensions.isNull(rNewBumo))
            {
                return ret;
            }

            strKoujo = rTable.SchemaTable;

            // When the table has INPUTDATE, the fragment from SetInputDate is appended after each
            // SET assignment list below.
            if (rTable.GetFieldNameList.Contains("INPUTDATE"))
            {
                strInputDate = listHelper.SetInputDate(false);
            }
            else
            {
                strInputDate = "";
            }

            if (TextExtensions.isNotNull(rNewName))
            {
                // SectTbl's BNAME is renamed unless all three of these hold: the new department
                // exists, ChkGridOnceClear is checked, and the overwrite setting is NoChg. The
                // rename targets the old code's rows, which then move with the BUMO update below.
                if (strKoujo == AppStartup.SectTbl)
                {
                    if (!blnHit || !ChkGridOnceClear.Checked || DisplaySettings.MentBumoUwagaki != (int)EMentBumoUwagaki.NoChg)
                    {
                        if (0 > listHelper.ExeSQL("update " + strKoujo + " set BNAME=" + listHelper.QuoteValue(rNewName) + strInputDate + " where BUMO=" + listHelper.QuoteValue(rBumo)))
                        {
                            ret = -1;
                            return ret;
                        }
                    }
                }
                // In TrceTbl, the stored BUMONAME, VENDORNAME and HOKANNAME copies are renamed on
                // rows holding the old code, each only if its column exists.
                if (TextExtensions.In(strKoujo, new string[] { AppStartup.TrceTbl }))
                {
                    if (rTable.GetFieldNameList.Contains("BUMONAME") && 0 > listHelper.ExeSQL("update " + strKoujo + " set BUMONAME=" + listHelper.QuoteValue(rNewName) + strInputDate + " where BUMO=" + listHelper.QuoteValue(rBumo)))
                    {
                        ret = -1;
                        return ret;
                    }
                    if (rTable.GetFieldNameList.Contains("VENDORNAME") && 0 > listHelper.ExeSQL("update " + strKoujo + " set VENDORNAME=" + listHelper.QuoteValue(rNewName) + strInputDate + " where VENDOR=" + listHelper.QuoteValue(rBumo)))
                    {
                        ret = -1;
                        return ret;
                    }
                    if (rTable.GetFieldNameList.Contains("HOKANNAME") && 0 > listHelper.ExeSQL("update " + strKoujo + " set HOKANNAME=" + listHelper.QuoteValue(rNewName) + strInputDate + " where HOKAN=" + listHelper.QuoteValue(rBumo)))
                    {
                        ret = -1;
                        return ret;
                    }
                }
            }

            // Tables in this list get CODE-keyed clash handling so a move does not create a second
            // row for the same code and department. All other tables fall to the else branch, with
            // unguarded updates.
            if (TextExtensions.In(strKoujo, new string[] { AppStartup.HeadTbl, AppStartup.ItemTbl, AppStartup.ZaikTbl, AppStartup.ZaisTbl, AppStartup.TankTbl, AppStartup.BaikTbl, AppStartup.PrtsTbl, AppStartup.KoutTbl, AppStartup.JikaTbl, AppStartup.SectTbl, AppStartup.CustTbl, AppStartup.BunkTbl, AppStartup.DiviTbl, AppStartup.SeibTbl, AppStartup.PayMTbl }))
            {
                if (rTable.GetFieldNameList.Contains("BUMO"))
                {
                    if (rTable.GetFieldNameList.Contains("CODE"))
                    {
                        // StrKeyThisOnly limits the later delete to codes present under the
                        // department that is to win. With CodeOld, new-department rows are deleted
                        // only for codes the old department also has; with CodeNew it is the
                        // reverse. Other settings leave it empty and delete nothing.
                        switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                        {
                            case EMentBumoUwagaki.CodeOld:
                                { StrKeyThisOnly = " and CODE in(select CODE from " + strKoujo + " where BUMO=" + listHelper.QuoteValue(rBumo) + ")"; break; }
                            case EMentBumoUwagaki.CodeNew:
                                { StrKeyThisOnly = " and CODE in(select CODE from " + strKoujo + " where BUMO=" + listHelper.QuoteValue(rNewBumo) + ")"; break; }
                        }
                        // strNotIn then skips old-department rows whose CODE is still present
                        // under the new department. The condition is built by
                        // listHelper.NotInOrNull.
                        strNotIn = " and " + listHelper.NotInOrNull("CODE", "(select CODE from " + strKoujo + " where BUMO=" + listHelper.QuoteValue(rNewBumo) + ")");
                    }
                    else
                    {
                        StrKeyThisOnly = "";
                        strNotIn = " and not exists(select BUMO from " + strKoujo + " where BUMO=" + listHelper.QuoteValue(rNewBumo) + ")";
                    }

                    // Deletes run only when the new department already exists and the table is not
                    // SeikTbl. Example with codes X and Y under old A and X and Z under new B:
                    // CodeOld deletes B/X and then moves both A rows; CodeNew deletes A/X and
                    // moves only A/Y, keeping B's own X; with neither setting, A/X stays under A.
                    if (strKoujo != AppStartup.SeikTbl & blnHit)
                    {
                        switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                        {
                            case EMentBumoUwagaki.CodeOld:
                                { listHelper.ExeSQL("delete from " + strKoujo + " where BUMO=" + listHelper.QuoteValue(rNewBumo) + StrKeyThisOnly); break; }
                            case EMentBumoUwagaki.CodeNew:
                                { listHelper.ExeSQL("delete from " + strKoujo + " where BUMO=" + listHelper.QuoteValue(rBumo) + StrKeyThisOnly); break; }
                        }
                    }

                    // SeikTbl is never cleared. An old row moves only when no new-department row
                    // has the same CODE and NEXTBUMO, and any old rows left over are reported in
                    // the log.
                    if (strKoujo == AppStartup.SeikTbl)
                    {
                        nBumo = listHelper.ExeSQL("update " + AppStartup.SeikTbl + " set BUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where " + AppStartup.SeikTbl + ".BUMO=" + listHelper.QuoteValue(rBumo) + " and " + listHelper.NotInOrNull(AppStartup.SeikTbl + ".CODE", "(select s.CODE from " + AppStartup.SeikTbl + " s where s.BUMO=" + listHelper.QuoteValue(rNewBumo) + " and " + AppStartup.SeikTbl + ".NEXTBUMO=s.NEXTBUMO)"));

                        if (0 < listHelper.GetInt("select Count(BUMO) from " + AppStartup.SeikTbl + " where BUMO=" + listHelper.QuoteValue(rBumo)))
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(15561) + "\r\n" + MessageTranslator.TransMsg(15562), true);
                        }
                    }
                    else
                    {
                        nBumo = listHelper.ExeSQL("update " + strKoujo + " set BUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where BUMO=" + listHelper.QuoteValue(rBumo) + strNotIn);
                    }
                }

                // MAINBUMO, KBUMO and VENDOR delete clashing rows according to the setting even
                // when the new department was not registered, then move only codes not already
                // under the new value.
                if (rTable.GetFieldNameList.Contains("MAINBUMO"))
                {
                    switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                    {
                        case EMentBumoUwagaki.CodeOld:
                            { listHelper.ExeSQL("delete from " + strKoujo + " where MAINBUMO=" + listHelper.QuoteValue(rNewBumo) + " and CODE in(select CODE from " + strKoujo + " where MAINBUMO=" + listHelper.QuoteValue(rBumo) + ")"); break; }
                        case EMentBumoUwagaki.CodeNew:
                            { listHelper.ExeSQL("delete from " + strKoujo + " where MAINBUMO=" + listHelper.QuoteValue(rBumo) + " and CODE in(select CODE from " + strKoujo + " where MAINBUMO=" + listHelper.QuoteValue(rNewBumo) + ")"); break; }
                    }

                    // Example: MAINBUMO old A on codes X and Y, new B on X. CodeOld deletes B/X,
                    // then A/X and A/Y both move; CodeNew deletes A/X, then only A/Y moves.
                    nMainBumo = listHelper.ExeSQL("update " + strKoujo + " set MAINBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where MAINBUMO=" + listHelper.QuoteValue(rBumo) + " and " + listHelper.NotInOrNull("CODE", "(select CODE from " + strKoujo + " where MAINBUMO=" + listHelper.QuoteValue(rNewBumo) + ")"));
                }

                if (rTable.GetFieldNameList.Contains("KBUMO"))
                {
                    switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                    {
                        case EMentBumoUwagaki.CodeOld:
                            { listHelper.ExeSQL("delete from " + strKoujo + " where KBUMO=" + listHelper.QuoteValue(rNewBumo) + " and CODE in(select CODE from " + strKoujo + " where KBUMO=" + listHelper.QuoteValue(rBumo) + ")"); break; }
                        case EMentBumoUwagaki.CodeNew:
                            { listHelper.ExeSQL("delete from " + strKoujo + " where KBUMO=" + listHelper.QuoteValue(rBumo) + " and CODE in(select CODE from " + strKoujo + " where KBUMO=" + listHelper.QuoteValue(rNewBumo) + ")"); break; }
                    }

                    nKBumo = listHelper.ExeSQL("update " + strKoujo + " set KBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where KBUMO=" + listHelper.QuoteValue(rBumo) + " and " + listHelper.NotInOrNull("CODE", "(select CODE from " + strKoujo + " where KBUMO=" + listHelper.QuoteValue(rNewBumo) + ")"));
                }

                if (rTable.GetFieldNameList.Contains("VENDOR"))
                {
                    switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                    {
                        case EMentBumoUwagaki.CodeOld:
                            { listHelper.ExeSQL("delete from " + strKoujo + " where VENDOR=" + listHelper.QuoteValue(rNewBumo) + " and CODE in(select CODE from " + strKoujo + " where VENDOR=" + listHelper.QuoteValue(rBumo) + ")"); break; }
                        case EMentBumoUwagaki.CodeNew:
                            { listHelper.ExeSQL("delete from " + strKoujo + " where VENDOR=" + listHelper.QuoteValue(rBumo) + " and CODE in(select CODE from " + strKoujo + " where VENDOR=" + listHelper.QuoteValue(rNewBumo) + ")"); break; }
                    }

                    nVendor = listHelper.ExeSQL("update " + strKoujo + " set VENDOR=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where VENDOR=" + listHelper.QuoteValue(rBumo) + " and " + listHelper.NotInOrNull("CODE", "(select CODE from " + strKoujo + " where VENDOR=" + listHelper.QuoteValue(rNewBumo) + ")"));
                }

                if (rTable.GetFieldNameList.Contains("HOKAN"))
                {
                    // ZaikTbl and SeikTbl keep their HOKAN rows, because there is no delete there.
                    // SeikTbl moves every row, while ZaikTbl moves only non-clashing rows and logs
                    // if old rows remain.
                    if (TextExtensions.NotIn(strKoujo, new string[] { AppStartup.ZaikTbl, AppStartup.SeikTbl }))
                    {
                        switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                        {
                            case EMentBumoUwagaki.CodeOld:
                                {
                                    listHelper.ExeSQL("delete from " + strKoujo + " where HOKAN=" + listHelper.QuoteValue(rNewBumo) + " and CODE in(select CODE from " + strKoujo + " where HOKAN=" + listHelper.QuoteValue(rBumo) + ")");
                                    break;
                                }
                            case EMentBumoUwagaki.CodeNew:
                                {
                                    listHelper.ExeSQL("delete from " + strKoujo + " where HOKAN=" + listHelper.QuoteValue(rBumo) + " and CODE in(select CODE from " + strKoujo + " where HOKAN=" + listHelper.QuoteValue(rNewBumo) + ")");
                                    break;
                                }
                        }
                    }

                    if (strKoujo == AppStartup.SeikTbl)
                    {
                        nHokan = listHelper.ExeSQL("update " + strKoujo + " set HOKAN=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where HOKAN=" + listHelper.QuoteValue(rBumo));
                    }
                    else
                    {
                        nHokan = listHelper.ExeSQL("update " + strKoujo + " set HOKAN=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where HOKAN=" + listHelper.QuoteValue(rBumo) + " and " + listHelper.NotInOrNull("CODE", "(select CODE from " + strKoujo + " where HOKAN=" + listHelper.QuoteValue(rNewBumo) + ")"));
                    }

                    if (strKoujo == AppStartup.ZaikTbl && 0 < listHelper.GetInt("select Count(HOKAN) from " + AppStartup.ZaikTbl + " where HOKAN=" + listHelper.QuoteValue(rBumo)))
                    {
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(15563) + "\r\n" + MessageTranslator.TransMsg(15564), true);
                    }
                }

                // GENKA, and NEXTBUMO outside SeikTbl, are moved without clash checks.
                if (rTable.GetFieldNameList.Contains("GENKA"))
                {
                    nGenka = listHelper.ExeSQL("update " + strKoujo + " set GENKA=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where GENKA=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("NEXTBUMO"))
                {
                    // In SeikTbl, NEXTBUMO mirrors the BUMO rule: a row moves only when no row
                    // with the new NEXTBUMO shares its CODE and BUMO, and leftovers are logged.
                    if (strKoujo == AppStartup.SeikTbl)
                    {
                        nNextBumo = listHelper.ExeSQL("update " + AppStartup.SeikTbl + " set NEXTBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where " + AppStartup.SeikTbl + ".NEXTBUMO=" + listHelper.QuoteValue(rBumo) + " and " + listHelper.NotInOrNull(AppStartup.SeikTbl + ".CODE", "(select s.CODE from " + AppStartup.SeikTbl + " s where s.NEXTBUMO=" + listHelper.QuoteValue(rNewBumo) + " and " + AppStartup.SeikTbl + ".BUMO=s.BUMO)"));

                        if (0 < listHelper.GetInt("Select Count(NEXTBUMO) from " + AppStartup.SeikTbl + " where NEXTBUMO=" + listHelper.QuoteValue(rBumo)))
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(20997) + "\r\n" + MessageTranslator.TransMsg(15562), true);
                        }
                    }
                    else
                    {
                        nNextBumo = listHelper.ExeSQL("update " + strKoujo + " set NEXTBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where NEXTBUMO=" + listHelper.QuoteValue(rBumo));
                    }
                }

                if (rTable.GetFieldNameList.Contains("PAYEECODE"))
                {
                    // A PAYEECODE column in a table with BUMO is guarded per BUMO value. Without
                    // BUMO, the move happens only if no row carries the new payee, after the
                    // setting-based delete when blnNewHit shows the new code is already a payee.
                    // With CodeNew that delete removes the old rows, so nothing remains to move.
                    if (rTable.GetFieldNameList.Contains("BUMO"))
                    {
                        strNotIn = " and " + listHelper.NotInOrNull("BUMO", "(select BUMO from " + strKoujo + " where PAYEECODE=" + listHelper.QuoteValue(rNewBumo) + ")");
                    }
                    else
                    {
                        strNotIn = " and not exists(select PAYEECODE from " + strKoujo + " where PAYEECODE=" + listHelper.QuoteValue(rNewBumo) + ")";
                        if (blnNewHit)
                        {
                            switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                            {
                                case EMentBumoUwagaki.CodeOld:
                                    {
                                        listHelper.ExeSQL("delete from " + strKoujo + " where PAYEECODE=" + listHelper.QuoteValue(rNewBumo));
                                        break;
                                    }
                                case EMentBumoUwagaki.CodeNew:
                                    {
                                        listHelper.ExeSQL("delete from " + strKoujo + " where PAYEECODE=" + listHelper.QuoteValue(rBumo));
                                        break;
                                    }
                            }
                        }
                    }

                    nPayee = listHelper.ExeSQL("update " + strKoujo + " set PAYEECODE=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where PAYEECODE=" + listHelper.QuoteValue(rBumo) + strNotIn);
                }
            }
            else
            {
                // For non-master tables, each department column present, including MOTO, is
                // rewritten unconditionally.
                if (rTable.GetFieldNameList.Contains("BUMO"))
                {
                    nBumo = listHelper.ExeSQL("update " + strKoujo + " set BUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where BUMO=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("MAINBUMO"))
                {
                    nMainBumo = listHelper.ExeSQL("update " + strKoujo + " set MAINBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where MAINBUMO=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("KBUMO"))
                {
                    nKBumo = listHelper.ExeSQL("update " + strKoujo + " set KBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where KBUMO=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("VENDOR"))
                {
                    nVendor = listHelper.ExeSQL("update " + strKoujo + " set VENDOR=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where VENDOR=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("HOKAN"))
                {
                    nHokan = listHelper.ExeSQL("update " + strKoujo + " set HOKAN=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where HOKAN=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("NEXTBUMO"))
                {
                    nNextBumo = listHelper.ExeSQL("update " + strKoujo + " set NEXTBUMO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where NEXTBUMO=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("MOTO"))
                {
                    nMoto = listHelper.ExeSQL("update " + strKoujo + " set MOTO=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where MOTO=" + listHelper.QuoteValue(rBumo));
                }

                // NOUBA is skipped for tables in AppGlobals.optJyucTblSet and for SeibTbl.
                if ( AppGlobals.optJyucTblSet.Contains(rTable.TableName) != true && strKoujo != AppStartup.SeibTbl && rTable.GetFieldNameList.Contains("NOUBA"))
                {
                    nNouba = listHelper.ExeSQL("update " + strKoujo + " set NOUBA=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where NOUBA=" + listHelper.QuoteValue(rBumo));
                }

                if (rTable.GetFieldNameList.Contains("PAYEECODE"))
                {
                    nPayee = listHelper.ExeSQL("update " + strKoujo + " set PAYEECODE=" + listHelper.QuoteValue(rNewBumo) + strInputDate + " where PAYEECODE=" + listHelper.QuoteValue(rBumo));
                }
            }

            // Any negative count fails the table, and the caller then rolls back the department
            // pair's transaction.
            if (nMainBumo < 0 || nBumo < 0 || nKBumo < 0 || nVendor < 0 || nHokan < 0 || nNextBumo < 0 || nNouba < 0 || nMoto < 0 || nGenka < 0 || nPayee < 0)
            {
                ret = -1;
                return ret;
            }

            // Example: BUMO 4, HOKAN 2 and the rest 0 gives 6, logged together with each column
            // count.
            ret = nMainBumo + nBumo + nKBumo + nVendor + nHokan + nNextBumo + nNouba + nMoto + nGenka + nPayee;

            if (0 < ret)
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(21024) + rBumo + MessageTranslator.TransMsg(24506) + rNewBumo + MessageTranslator.TransMsg(24507) + strKoujo + MessageTranslator.TransMsg(24508) + nBumo.ToString() + MessageTranslator.TransMsg(24509) + nMainBumo.ToString() + MessageTranslator.TransMsg(24510) + nNextBumo.ToString() + MessageTranslator.TransMsg(24511) + nVendor.ToString() + MessageTranslator.TransMsg(24512) + nHokan.ToString() + MessageTranslator.TransMsg(24513) + nNouba.ToString() + MessageTranslator.TransMsg(24514) + nKBumo.ToString() + MessageTranslator.TransMsg(24515) + nGenka.ToString() + MessageTranslator.TransMsg(45606) + nPayee.ToString(), true);
            }

            return ret;
        }

        // --- 移行先の得意先コードが登録済みであるかどうかを返す
        private bool CheckCust(string rCust){ return 0 < listHelper.GetInt("Select Count(CUST) From " + AppStartup.CustTbl + " Where CUST=" + listHelper.QuoteValue(rCust)); }

        // --- 得意先移行
        private int ToChangeCust(string rCode, string rNewCode, string rNewName, bool rChkGridClear, bool rChkUriki)
        {
            // ToChangeCust moves one customer code to a new one across the selected tables in a
            // single transaction. It returns the rows updated, -1 for empty codes or a failed
            // table, or -2 after a cancel. It does not filter on TableKind; a table takes part
            // only if it is in AppGlobals.optJyucTblSet or is SeibTbl, DelvTbl, TrceTbl, AActTbl
            // or ATrnTbl, and TrceTbl also needs rChkUriki.
            int ret = 0;

            if (TextExtensions.isNull(rCode) || TextExtensions.isNull(rNewCode))
            {
                ret = -1;
                return ret;
            }
            
            listHelper.BeginTrans(MessageTranslator.TransMsg(11316), true);
            
            foreach (TxTable Tbl in AppStartup.Teigi.Tables)
            {
                string strWk = Tbl.SchemaTable;

                // The counter advances for every table, including those skipped by the filter
                // below, so it reaches the Tables.Count total the caller set.
                AppStartup.Counter.Count();
                AppStartup.Counter.CMsg(strWk);

                if (AppStartup.Counter.Canceled)
                {
                    ((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(11316));
                    ret = -2;

                    return ret;
                }

                if ( TextExtensions.Substr(Tbl.TableName, 0, 1) != AppGlobals.CharV && !TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.LTogTbl } )
                  && (AppGlobals.optJyucTblSet.Contains(Tbl.TableName) || TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.SeibTbl, AppStartup.DelvTbl, AppStartup.TrceTbl, AppStartup.AActTbl, AppStartup.ATrnTbl} ))
                  && ((TextExtensions.In(Tbl.SchemaTable, new string[] { AppStartup.TrceTbl }) != true) || rChkUriki == true) && Tbl.IsCreated)
                {
                    int n = ToChangeCustRun(rCode, rNewCode, rNewName, Tbl, rChkGridClear);

                    // A negative table result rolls back all tables of this pair and returns -1.
                    // The caller then leaves column 4 unchanged for the row.
                    if (0 <= n)
                    {
                        ret += n;
                    }
                    else
                    {
                        ((SqlBuilder)listHelper).RBTrans(MessageTranslator.TransMsg(11316));
                        ret = -1;

                        return ret;
                    }
                }
            }
            
            listHelper.EndTrans(MessageTranslator.TransMsg(11316));
            return ret;
        }

        private int ToChangeCustRun(string rCust, string rNewCust, string rNewName, TxTable rTable , bool rChkGridClear)
        {
            // ToChangeCustRun rewrites one table and returns its updated row count, or -1 on a
            // failed update. It returns 0 when SkyuTbl already has rows for both codes; a message
            // is then shown and the table is left as it is. CustTbl and BaikTbl get the same
            // CODE-based clash handling used for departments, while other tables get unguarded
            // updates of CUST, VENDOR and, for listed tables, NOUBA.
            int ret = 0;

            String strTblName = rTable.SchemaTable;
            string strInputDate;

            string strParentProProhibited = "";
            String strCodeProhibited = "";
            String strInsteadOfProhibited;

            int nBefRet = 0;
            int nBefRetA = 0;
            int nBefRetR = 0;
            int nBefRetS = 0;

            ret = -1;
            
            if (rTable.GetFieldNameList.Contains("INPUTDATE"))
                strInputDate = listHelper.SetInputDate(false);
            else
                strInputDate = "";

            // Names are updated first, while rows still carry the old code: CNAME in CustTbl
            // unless rChkGridClear is set together with the NoChg setting, and NOUBANAME in
            // TrceTbl, AActTbl and ATrnTbl.
            if (TextExtensions.isNotNull(rNewName))
            {
                if (strTblName == AppStartup.CustTbl)
                {
                    if ((!rChkGridClear || DisplaySettings.MentBumoUwagaki != (int)EMentBumoUwagaki.NoChg) && rTable.GetFieldNameList.Contains("CNAME"))
                    {
                        listHelper.ExeSQLNoInputDate("update " + strTblName + " Set CNAME=" + listHelper.QuoteValue(rNewName) + " where CUST=" + listHelper.QuoteValue(rCust));
                    }
                }
                else if (TextExtensions.In(strTblName, new string[] { AppStartup.TrceTbl, AppStartup.AActTbl, AppStartup.ATrnTbl }) && rTable.GetFieldNameList.Contains("NOUBANAME"))
                {
                    listHelper.ExeSQLNoInputDate("update " + strTblName + " Set NOUBANAME=" + listHelper.QuoteValue(rNewName) + " where NOUBA=" + listHelper.QuoteValue(rCust));
                }
            }

            if (TextExtensions.In(strTblName, new string[] { AppStartup.CustTbl, AppStartup.BaikTbl } ))
            {
                if (rTable.GetFieldNameList.Contains("CUST"))
                {
                    if (rTable.GetFieldNameList.Contains("CODE"))
                    {
                        // Same rules as the department move. CodeOld lets old-customer rows win by
                        // deleting new-customer rows with the same CODE, CodeNew deletes
                        // old-customer rows whose CODE the new customer already has, and
                        // strInsteadOfProhibited keeps any remaining clash from being moved.
                        switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                        {
                            case EMentBumoUwagaki.CodeOld:
                                {
                                    strCodeProhibited = " and CODE in(Select CODE from " + strTblName + " Where CUST=" + listHelper.QuoteValue(rCust) + ")"; break;
                                }
                            case EMentBumoUwagaki.CodeNew:
                                {
                                    strCodeProhibited = " and CODE in(Select CODE from " + strTblName + " Where CUST=" + listHelper.QuoteValue(rNewCust) + ")"; break;
                                }
                        }
                        strInsteadOfProhibited = " and " + listHelper.NotInOrNull("CODE", "(Select CODE from " + strTblName + " Where CUST=" + listHelper.QuoteValue(rNewCust) + ")");
                    }
                    else
                    {
                        strCodeProhibited = "";
                        strInsteadOfProhibited = " and not Exists(Select CUST from " + strTblName + " Where CUST=" + listHelper.QuoteValue(rNewCust) + ")";
                    }

                    // Deletes happen only when the new customer already existed, because the
                    // caller passes blnHit here. The number removed is logged but not added to the
                    // result.
                    if (rChkGridClear)
                    {
                        nBefRetA = 0;
                        switch ((EMentBumoUwagaki)DisplaySettings.MentBumoUwagaki)
                        {
                            case EMentBumoUwagaki.CodeOld:
                                {
                                    strParentProProhibited = rNewCust;
                                    nBefRetA = listHelper.ExeSQL("delete from " + strTblName + " where CUST=" + listHelper.QuoteValue(rNewCust) + strCodeProhibited);
                                    break;
                                }
                            case EMentBumoUwagaki.CodeNew:
                                {
                                    strParentProProhibited = rCust;
                                    nBefRetA = listHelper.ExeSQL("delete from " + strTblName + " where CUST=" + listHelper.QuoteValue(rCust) + strCodeProhibited);
                                    break;
                                }
                        }
                        if (0 < nBefRetA)
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(24595) + rCust + MessageTranslator.TransMsg(24596) + rNewCust + MessageTranslator.TransMsg(24507) + strTblName + MessageTranslator.TransMsg(24597) + MessageTranslator.TransMsg(24598) + strParentProProhibited + MessageTranslator.TransMsg(18992) + nBefRetA.ToString(), true);
                        }
                    }

                    nBefRetR = listHelper.ExeSQL("update " + strTblName + " Set CUST=" + listHelper.QuoteValue(rNewCust) + strInputDate + " where CUST=" + listHelper.QuoteValue(rCust) + strInsteadOfProhibited);
                }
            }
            else
            {
                // SkyuTbl holding rows for both codes stops only this table. The message is shown
                // and 0 is returned, so ToChangeCust continues with the other tables.
                if (strTblName == AppStartup.SkyuTbl && 0 < listHelper.GetInt("Select Count(CUST) From " + AppStartup.SkyuTbl + " Where CUST=" + listHelper.QuoteValue(rNewCust) + " and Exists(Select CUST from " + AppStartup.SkyuTbl + " where CUST=" + listHelper.QuoteValue(rCust) + ")"))
                {
                    ColorHelper.MsgS(MessageTranslator.TransMsg(22772) + "\r\n" + MessageTranslator.TransMsg(22773));
                    ret = 0;
                    return ret;
                }

                if (rTable.GetFieldNameList.Contains("CUST"))
                {
                    nBefRetR = listHelper.ExeSQL("update " + strTblName + " Set CUST=" + listHelper.QuoteValue(rNewCust) + strInputDate + " where CUST=" + listHelper.QuoteValue(rCust));
                }

                if (rTable.GetFieldNameList.Contains("VENDOR"))
                {
                    nBefRetS = listHelper.ExeSQL("update " + strTblName + " Set VENDOR=" + listHelper.QuoteValue(rNewCust) + strInputDate + " where VENDOR=" + listHelper.QuoteValue(rCust));
                }

                // NOUBA is rewritten only in these seven tables.
                if (TextExtensions.In(strTblName, new string[] { AppStartup.RActTbl, AppStartup.AActTbl, AppStartup.ATrnTbl, AppStartup.TrceTbl, AppStartup.SeibTbl, AppStartup.ReceTbl, AppStartup.DelvTbl }))
                {
                    nBefRet = listHelper.ExeSQL("update " + strTblName + " Set NOUBA=" + listHelper.QuoteValue(rNewCust) + strInputDate + " where NOUBA=" + listHelper.QuoteValue(rCust));
                }
            }

            if (nBefRetR < 0 || nBefRetS < 0 || nBefRet < 0)
            {
                ret = -1;
                return ret;
            }
            else
            {
                // Example: CUST 2, VENDOR 0 and NOUBA 1 gives 3, logged with each count.
                ret = nBefRetR + nBefRetS + nBefRet;
            }
            if (0 < ret)
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(24595) + rCust + MessageTranslator.TransMsg(24596) + rNewCust + MessageTranslator.TransMsg(24507) + strTblName + MessageTranslator.TransMsg(24599) + nBefRetR.ToString() + MessageTranslator.TransMsg(24511) + nBefRetS.ToString() + MessageTranslator.TransMsg(24513) + nBefRet.ToString(), true);
            }

            return ret;
        }
        #endregion
	}
}
