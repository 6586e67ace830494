/*
 * Lists database tables and views in a checkbox grid, then exports each ticked one to a CSV or XML
 * file in a chosen folder, or previews one in a second grid. On Load, CreateTabelList fills
 * tableTxtList with ExportTask rows, and GridTxt binds to that list. Each row's file name and SQL
 * come from stored settings through GetFileName and GetSql, which fall back to "T"+name and
 * GetDefaultSql. The category checkboxes re-tick rows through SetTxtTabelList. BtnDo_Click and the
 * Ctrl+Alt+W shortcut call WriteText, which runs each ticked row's SQL into dbRecord, optionally
 * drops listed columns, and writes the file with the henkanList alias map. FormClosing saves every
 * row's file name and SQL, plus the comma list of ticked names. Behaviour splits on transMode,
 * which is set when the instance is a TextExportForm: then only four fixed rows are listed,
 * settings use the "Trn" section prefix, and the overridable WriteKaik, WriteUrik, WritePay and
 * WriteNyuk handle those tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public class TextWriteForm : BaseDockForm2
	{
		/// <summary>
		/// Static reference compared with this to tell the main instance apart. Only the main
		/// instance gets the two-checkbox confirm dialog in BtnDo_Click, the caption row in CSV
		/// output, the Ctrl+Alt+W bulk export and the folder mirroring in the radio handlers.
		/// </summary>
		public static TextWriteForm MainForm;
		/// <summary>
		/// Replaced with a new instance at the start of every WriteText run.
		/// </summary>
		private DataHouseControl dataHouse;
		/// <summary>
		/// Pseudo task names for rows that are not plain table definitions. WriteText maps cTana to
		/// ZaikTbl, cIdou to PActTbl and cSeikByDay to SeikTbl, and GetDefaultSql has a dedicated
		/// query for each.
		/// </summary>
		public const string cTana = "XTANA";
		public const string cIdou = "XIDOU";
		public const string cSeikByDay = "XSEIKPLAN";
		/// <summary>
		/// Set per task inside WriteText and true only for the cSeikByDay row. It makes the CSV
		/// branch rebuild the rows through MakeDtForSeikByDay.
		/// </summary>
		private bool seikByDayMode;
		/// <summary>
		/// True for a TextExportForm instance, set in Load. It chooses the four-row list, the "Trn"
		/// settings prefix, the transaction checked-name setting and the overridable write hooks.
		/// </summary>
		private bool transMode;
		private System.ComponentModel.IContainer components;
		public StatefulToolStrip BarHeader;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		protected System.Windows.Forms.SplitContainer Container1;
		private BindingCheckBox cBxShuukei;
		protected BindingCheckBox cBxMaster;
		private BindingCheckBox cBxTrans;
		private System.Windows.Forms.SplitContainer Container2;
		private System.Windows.Forms.DataGridView GridTxt;
		private System.Windows.Forms.DataGridView Grid;
		private MacroButton BtnKaijyo;
		public MacroButton BtnWriteXml;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripLabel toolStripLabel3;
		private BindingCheckBox CBxSkip;
		public TextBoxWithButton EdtFolder;
		public MacroButton BtnDo;
		private BindingCheckBox cBxKanri;
		private System.Windows.Forms.ToolStripLabel toolStripLabel4;
		private MacroButton BtnMemoryDisp;
		private BindingCheckBox cBxAllTbl;
		private BindingCheckBox cBxWriteCaption;
		public MacroButton BtnTitle;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		public System.Windows.Forms.Panel panel2;
		/// <summary>
		/// The single list behind GridTxt; ticking a grid cell changes the ExportTask objects in
		/// this list. Load and EdtFolder_KeyDown clear it and refill it through CreateTabelList.
		/// </summary>
		public List<ExportTask> tableTxtList = new List<ExportTask>();
		/// <summary>
		/// Alias map handed to WriteCSV and WriteXML. It lives across runs, and both builders add a
		/// key only when it is absent, so the first value stored for a key is kept.
		/// </summary>
		private SortedList<string, string> henkanList = new SortedList<string, string>();
		private MacroMenuItem menuMojiCode = new MacroMenuItem();
		private MacroMenuItem menuShiftJis = new MacroMenuItem();
		private MacroMenuItem menuUtf8 = new MacroMenuItem();
		private MacroMenuItem menuUnicode = new MacroMenuItem();
		private MacroMenuItem menuGb2312 = new MacroMenuItem();
		private MacroMenuItem menuBig5 = new MacroMenuItem();
		/// <summary>
		/// Holds the result of the current task's query; ShowGrid binds Grid to its Table for
		/// preview.
		/// </summary>
		private DataRowEditor dbRecord = new DataRowEditor();
		/// <summary>
		/// Either "" or "Trn". It is prepended to "TextFile" as the settings section, so the main
		/// and transaction forms keep separate file names and SQL for the same entry.
		/// </summary>
		private string sectionPrefix = "";
		public TextWriteForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Runs after binding in Load and again in Shown. It acts only when the binding produced
		/// columns, drops a sixth column if there is one, then sets headers and widths for the
		/// first five. Column 2 holds the caption that Shown compares with table captions, and
		/// column 0 the tick box.
		/// </summary>
		private void SetGridColumns()
		{
			#region 
			if (GridTxt.ColumnCount > 0)
			{
				if (GridTxt.ColumnCount == 6)
				{
					GridTxt.Columns.RemoveAt(5);
				}
				GridTxt.Columns[0].HeaderText = MessageTranslator.TransMsg(4500);
				GridTxt.Columns[1].HeaderText = MessageTranslator.TransMsg(26184);
				GridTxt.Columns[2].HeaderText = MessageTranslator.TransMsg(4456); 
				GridTxt.Columns[3].HeaderText = MessageTranslator.TransMsg(26186);
				GridTxt.Columns[4].HeaderText = MessageTranslator.TransMsg(5051);
				GridTxt.Columns[0].Width=30;
				GridTxt.Columns[1].Width=30;
				GridTxt.Columns[2].Width=130;
				GridTxt.Columns[3].Width=80;
				// Column 4 takes whatever width is left; GridTxt_SizeChanged repeats this call on
				// every resize.
				FormEnvironment.SetGridWidth(GridTxt, 4, 0);
			}

			GridTxt.RowHeadersVisible = false;		// 行ヘッダの表示なし 
			GridTxt.MultiSelect = false;			// 複数選択の可否 
			#endregion
		}

		private void GridTxt_SizeChanged(object sender, EventArgs e)
		{
			FormEnvironment.SetGridWidth(GridTxt, 4, 0);
		}

		#region ETxtWrite_Load イベント(ETxtWrite.cs)
		/// <summary>
		/// Order matters: the folder binding and radio choice come first, then the table list is
		/// built and bound, then permissions decide which boxes are enabled or visible, and last
		/// the top panel height is fitted to its lowest control.
		/// </summary>
		public void ETxtWrite_Load(object sender, EventArgs e)
		{
			if (DesignMode) { return; }

			// Cleared so a second Load does not append a duplicate set of rows to the bound list.
			tableTxtList.Clear();
			#region コントロールの設定
			// Binding is cleared before rebinding so EdtFolder carries only one binding, here to
			// the shared read folder.
			if (AppConfig.UseSameFolder)
			{
				EdtFolder.DataBindings.Clear();
				EdtFolder._PropertyName = "ReadFolder";
				EdtFolder.Do_UseBinding();
			}
			bool kanou;
			// Export-form branch. The folder property follows two flags: UseSameFolderTextWrite
			// with UseSameFolder gives ReadFolder, UseSameFolderTextWrite alone gives WriteFolder,
			// and neither gives TranTextWriteFolder.
			if (this is TextExportForm)
			{
				BtnTitle.Text = ThisFunc.Text;
                transMode = true;
                sectionPrefix = "Trn";
				EdtFolder.DataBindings.Clear();
				if (AppConfig.UseSameFolderTextWrite)
				{
					// Setting Checked can raise the radio CheckedChanged handlers, which rebind
					// EdtFolder and store the flag themselves. The property name set next and
					// Do_UseBinding at the end of this branch decide the final binding.
					radioButton1.Checked = true;
					if (AppConfig.UseSameFolder)
					{
						EdtFolder._PropertyName = "ReadFolder";
					}
					else
					{
						EdtFolder._PropertyName = "WriteFolder";
					}
				}
				else
				{
					radioButton2.Checked = true;
					EdtFolder._PropertyName = "TranTextWriteFolder";
				}
				EdtFolder.Do_UseBinding();
				radioButton1.Text = MessageTranslator.TransMsg(42663);
			}
			else
			{
                // The envTextFile_Dousa permission enables the skip, all-tables and caption boxes
                // on the main form.
                kanou = AppStartup.Sessions.MyKengenRW(FieldList.envTextFile_Dousa);
                transMode = false;
				CBxSkip.Enabled = kanou;
				cBxAllTbl.Enabled = kanou;
				cBxWriteCaption.Enabled = kanou;
				// The stored caption preference is applied only when the box is enabled, so a user
				// without the permission keeps the box unticked.
				if (cBxWriteCaption.Enabled)
				{
					cBxWriteCaption.Checked = AppConfig.WriteFieldCaption;
				}
				if (AppConfig.UseSameFolder)
				{
					radioButton1.Checked = true;
				}
				else
				{
					radioButton2.Checked = true;
				}
				// The encoding menu exists only on the main form; its item names are the same
				// strings that WriteText passes to Dialogs.GetEncodingFromName.
				MenuMain.Items.AddRange(new ToolStripItem[] { MenuToMenu, MenuClose, MenuLog, MenuHelp, menuMojiCode });
				menuMojiCode.DropDownItems.AddRange(new ToolStripItem[] { menuShiftJis, menuUtf8, menuUnicode, menuGb2312, menuBig5 });
				menuMojiCode.Text = MessageTranslator.TransMsg(42472);
				menuMojiCode.Name = "MojiCode";
				menuShiftJis.Text = "Shift_JIS";
				menuShiftJis.Name = "Shift_JIS";
				menuUtf8.Text = "UTF-8";
				menuUtf8.Name = "UTF8";
				menuUnicode.Text = "Unicode";
				menuUnicode.Name = "Unicode";
				menuGb2312.Text = "GB2312";
				menuGb2312.Name = "GB2312";
				menuBig5.Text = "Big5";
				menuBig5.Name = "Big5";
				menuShiftJis.Click += new EventHandler(Shift_JIS_Click);
				menuUtf8.Click += new EventHandler(UTF8_Click);
				menuUnicode.Click += new EventHandler(Unicode_Click);
				menuGb2312.Click += new EventHandler(GB2312_Click);
				menuBig5.Click += new EventHandler(Big5_Click);
				// Ticks the item whose name equals the stored encoding. A stored value outside
				// these five leaves every item unticked.
				if (AppConfig.CSVFileEncode == "Shift_JIS")
				{
					menuShiftJis.Checked = true;
				}
				if(AppConfig.CSVFileEncode == "UTF-8")
				{
					menuUtf8.Checked = true;
				}
				if (AppConfig.CSVFileEncode == "Unicode")
				{
					menuUnicode.Checked = true;
				}
				if (AppConfig.CSVFileEncode == "GB2312")
				{
					menuGb2312.Checked = true;
				}
				if (AppConfig.CSVFileEncode == "Big5")
				{
					menuBig5.Checked = true;
				}
			}
			// 下部分のサイズと位置を調整
			FormEnvironment.SetFill(Container1, this, BarHeader.Height, Footer.Height);
			#endregion

			#region テーブル一覧欄の作成
			// Falls back to 450 when nothing is stored; FormClosing writes the current value back.
			Container2.SplitterDistance = SettingStore.GetInt(Name, "FormPos", "", 450, AppGlobals.AttribType.prv);   // 左右分割コンテナの位置

            // The comma list of names that were ticked when the form last closed, kept separately
            // for the transaction form.
            string wTextFiles = "";
            if(transMode)
            {
                wTextFiles = AppConfig.WriteTransTextFiles;
            }
            else
            {
                wTextFiles = AppConfig.WriteTextFiles;
            }
                                                                   
            CreateTabelList(tableTxtList, wTextFiles);                                 // テーブルリストの作成
			GridTxt.DataSource = new BindingList<ExportTask>(tableTxtList); // over the same list; Mono's grid edits only an IBindingList's columns
			SetGridColumns();
			#endregion
			Grid.RowHeadersVisible = false;

			// Recomputed here because the export-form branch above never sets it. The four
			// category boxes are hidden in transMode.
			kanou = AppStartup.Sessions.MyKengenRW(FieldList.envTextFile_Dousa);
			cBxMaster.Enabled = kanou;
			cBxKanri.Enabled = kanou;
			cBxTrans.Enabled = kanou;
			cBxShuukei.Enabled = kanou;
			cBxMaster.Visible = !transMode;
            cBxKanri.Visible = !transMode;
            cBxTrans.Visible = !transMode;
            cBxShuukei.Visible = !transMode;
            
            // kanou now means the envTextFile_Set permission and controls only whether GridTxt can
            // be edited; the visibility lines beside it depend on transMode alone.
            kanou = AppStartup.Sessions.MyKengenRW(FieldList.envTextFile_Set);
            CBxSkip.Visible = !transMode;
            cBxAllTbl.Visible = !transMode;
            cBxWriteCaption.Visible = !transMode;

            GridTxt.ReadOnly = !kanou;
			Container1.Panel1.Enabled = Permissions.MyKengenRW(FieldList.envTeikText);

			// 上側の高さを調整
			int tHeight = 0;
			// Finds the lowest control bottom in the top panel. For example, a lowest bottom of
			// 130 gives a splitter distance of 140.
			foreach (Control wC in Container1.Panel1.Controls)
			{
				if (tHeight < wC.Bottom)
				{
					tHeight = wC.Bottom;
				}
			}
			Container1.SplitterDistance=tHeight + 10;
			// 権限に応じてグリッドの使用可否を設定
			GridTxt.Enabled = Permissions.MyKengenRW(FieldList.envTeikText);

            // The folder edit's button opens FolderSearch; that is also the sender
            // EdtFolder_KeyDown checks for.
            EdtFolder.TEditBtnBtn0.Click += FolderSearch;
			EdtFolder._UseSSBinding = true;

			AppConfig.SetHint(BtnDo, AppConfig.KeyMainBtn);

            Hint.SetToolTip(cBxWriteCaption, MessageTranslator.TransMsg(39420) + "\r\n" + MessageTranslator.TransMsg(39421));

            // With enlarged or custom fonts the folder edit is stretched from panel2's left edge
            // to the panel's right edge, less the button. For example, a panel width of 800,
            // panel2 at X 455 and a button 24 wide give 321.
            if (AppConfig.FontSizeSys > 1 || AppConfig.FontSizeData > 1 || TextExtensions.isNotNull(AppGlobals.FontNameSys))
            {
                EdtFolder.Width = Container1.Panel1.Width-panel2.Location.X-EdtFolder.TEditBtnBtn0.Width;
            }
        }
		#endregion
		#region ETxtWrite_Shownイベント(ETxtWrite.cs)
		// 読込専属アカウント対策
		private void ETxtWrite_Shown(object sender, EventArgs e)
		{
			if (DesignMode)
			{ return; }
			// Columns are laid out again because the grid can regenerate them between Load and the
			// first display.
			SetGridColumns();
			foreach (DataGridViewRow row in GridTxt.Rows)
			{
				// Matches each row's caption column against the captions of the listed system,
				// history and view definitions; rows that match none are left as they are.
				if (TextExtensions.In(row.Cells[2].Value, AppStartup.Teigi.Cont.TableCaption, AppStartup.Teigi.Mnge.TableCaption, AppStartup.Teigi.Journal.TableCaption, AppStartup.Teigi.LRec.TableCaption, AppStartup.Teigi.RActivityList.TableCaption, AppStartup.Teigi.SActivityList.TableCaption, AppStartup.Teigi.HActivityList.TableCaption, AppStartup.Teigi.Dict.TableCaption, AppStartup.Teigi.PActivityList.TableCaption, AppStartup.Teigi.SlipList.TableCaption, AppStartup.Teigi.WithdrawalList.TableCaption, AppStartup.Teigi.HeaderList.TableCaption, AppStartup.Teigi.ItemList.TableCaption, AppStartup.Teigi.ScheduleList.TableCaption, AppStartup.Teigi.CourseList.TableCaption, AppStartup.Teigi.ManagerList.TableCaption, AppStartup.Teigi.PartsList.TableCaption, AppStartup.Teigi.SectionList.TableCaption, AppStartup.Teigi.RegularList.TableCaption, AppStartup.Teigi.TankList.TableCaption, AppStartup.Teigi.WorkList.TableCaption, AppStartup.Teigi.LDiv.TableCaption, AppStartup.Teigi.LCur.TableCaption, AppStartup.Teigi.CustomerList.TableCaption, AppStartup.Teigi.ChangeList.TableCaption, AppStartup.Teigi.CalendarList.TableCaption, AppStartup.Teigi.BunkerList.TableCaption, AppStartup.Teigi.SaleList.TableCaption, AppStartup.Teigi.StockList.TableCaption, AppStartup.Teigi.PayAdvanceList.TableCaption, AppStartup.Teigi.IntakeList.TableCaption, AppStartup.Teigi.SupplyList.TableCaption, AppStartup.Teigi.CalendarView.TableCaption, AppStartup.Teigi.SectionView.TableCaption, AppStartup.Teigi.ManagerView.TableCaption, AppStartup.Teigi.WorkView.TableCaption, AppStartup.Teigi.CourseView.TableCaption, AppStartup.Teigi.HeaderView.TableCaption, AppStartup.Teigi.ItemView.TableCaption, AppStartup.Teigi.PartsView.TableCaption, AppStartup.Teigi.TankView.TableCaption, AppStartup.Teigi.ScheduleView.TableCaption, AppStartup.Teigi.BunkerView.TableCaption, AppStartup.Teigi.VDiv.TableCaption, AppStartup.Teigi.VCur.TableCaption, AppStartup.Teigi.ChangeView.TableCaption, AppStartup.Teigi.CustomerView.TableCaption, AppStartup.Teigi.SaleView.TableCaption, AppStartup.Teigi.RegularView.TableCaption, AppStartup.Teigi.PackageView.TableCaption, AppStartup.Teigi.VehicleView.TableCaption, AppStartup.Teigi.AreaView.TableCaption, AppStartup.Teigi.StockView.TableCaption, AppStartup.Teigi.SlipView.TableCaption, AppStartup.Teigi.SActivityView.TableCaption, AppStartup.Teigi.WithdrawalView.TableCaption, AppStartup.Teigi.HActivityView.TableCaption, AppStartup.Teigi.PActivityView.TableCaption, AppStartup.Teigi.ReceiptListView.TableCaption, AppStartup.Teigi.RActivityView.TableCaption, AppStartup.Teigi.DistributionView.TableCaption, AppStartup.Teigi.LoadView.TableCaption, AppStartup.Teigi.SubPartsView.TableCaption, AppStartup.Teigi.WorkStation.TableCaption, AppStartup.Teigi.ReserveView.TableCaption, AppStartup.Teigi.PayAdvanceView.TableCaption, AppStartup.Teigi.IntakeView.TableCaption, AppStartup.Teigi.SupplyView.TableCaption))
				{
					if (TextExtensions.In(row.Cells[2].Value, AppStartup.Teigi.Cont.TableCaption, AppStartup.Teigi.Mnge.TableCaption, AppStartup.Teigi.Journal.TableCaption, AppStartup.Teigi.Dict.TableCaption))
					{
						// The four system tables depend on the fcTxtReadWriteSystemTables right,
						// and every other listed table on the CanReadWriteRirekiTables setting.
						row.ReadOnly = !Permissions.MyKengenRW(FieldList.fcTxtReadWriteSystemTables);
					}
					else
					{
						row.ReadOnly = !AppConfig.CanReadWriteRirekiTables;
					}

					// A locked row is unticked and greyed, so a stored tick cannot export it.
					if (row.ReadOnly)
					{
						// 扱わないテーブルを見分けて、チェックマークを外す
						row.Cells[0].Value = false;
						row.DefaultCellStyle.ForeColor = AppGlobals.ReadOnlyForeColor;
					}
				}
			}
			// アカウントが読込ではない場合　
			if (!Permissions.MyKengenRW(ThisFunc))
			{
				foreach (ToolStripItem item in BarHeader.Items)
				{
					if (item.Name != "BtnTitle")
					{
						item.Enabled = false;
					}
				}
				// 上部の選択部と一覧のグリッドを編集不可にする
				Container1.Panel1.Enabled = false;


				for (int i = 0; i < GridTxt.Columns.Count; i++)
				{
					for (int j = 0; j < GridTxt.Rows.Count; j++)
					{
						// Checkbox cells get a flat style so they look inert as well as being
						// read-only.
						if (GridTxt[i, j] is DataGridViewCheckBoxCell)
						{
							((DataGridViewCheckBoxCell)GridTxt[i, j]).FlatStyle = FlatStyle.Flat;
						}
					}
					GridTxt.Columns[i].ReadOnly = true;
					GridTxt.Columns[i].DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
				}

			}
		}
		#endregion
		#region ETxtWrite_FormClosing イベント(ETxtWrite.cs)
		/// <summary>
		/// Persists each row's settings, whether ticked or not, for the current user. The file name
		/// goes in StrVal and the SQL in TextVal, under section prefix+"TextFile" with the row's
		/// Name as entry, which are the same keys GetFileName and GetSql read.
		/// </summary>
		private void ETxtWrite_FormClosing(object sender, FormClosingEventArgs e)
		{
			// テキストテーブルリストを設定に保存
			string wCheck = ""; string z;
			// One record is reused for every row, so it is cleared before each row is filled.
			TContRc wR = default(TContRc);
			foreach (ExportTask wTxt in tableTxtList)
			{
				if (wTxt.Checked)
				{
					// Builds ",A,B" for ticked rows; the leading comma is stripped after the loop
					// to give "A,B".
					wCheck = wCheck + "," + wTxt.Name;
				}
				wR.Clear();
				// A blank file name is saved as the default "T"+Name, and a blank SQL as the
				// built-in default, so the next load finds a value in both.
				if (TextExtensions.isNull(wTxt.FileName))
				{
					z = "T" + wTxt.Name;
				}
				else
				{
					z = wTxt.FileName;
				}
				wR.StrVal = z;
				wR.Section = sectionPrefix + "TextFile";
				if (TextExtensions.isNull(wTxt.SQL))
				{
					z = GetDefaultSql(wTxt.Name);
				}
				else
				{
					z = wTxt.SQL;
				}
				wR.TextVal = z;
				wR.Section = sectionPrefix + "TextFile";
				if (TextExtensions.isNotNull(wR.Section))
				{
					wR.UserID = AppGlobals.MyUserID;
					wR.Entry = wTxt.Name;
					wR.CKey = "NONE";
					SettingStore.WriteCntRc(wR, AppGlobals.AttribType.prv);
				}
			}
			if (TextExtensions.isNotNull(wCheck))
			{
				wCheck = wCheck.Remove(0, 1);
			}
            if(transMode)
            {
                AppConfig.WriteTransTextFiles = wCheck;
            }
            else
            {
                AppConfig.WriteTextFiles = wCheck;
            }

			// Saved so the next Load restores the left/right split.
			SettingStore.SetInt(AppGlobals.MyUserID, Name, "FormPos", "", Container2.SplitterDistance, AppGlobals.AttribType.prv);
		}
		#endregion

		#region CreateTabelList(テーブル一覧欄の作成)
		/// <summary>
		/// Appends rows in a fixed group order, which becomes the grid order: unfinished master and
		/// transaction tables in develop or check mode, then masters, management, history,
		/// aggregate, other views, main views, unfinished views in develop or check mode, and last
		/// system and license tables. Only tables whose IsCreated is true are listed. A row is
		/// pre-ticked when its name is found in CheckedFields.
		/// </summary>
		public void CreateTabelList(List<ExportTask> tableList, string CheckedFields)
		{
			// The transaction form lists only these four fixed rows and skips the definition scan.
			if (transMode)
			{
				// This is a substring search in the whole comma text. The history group below
				// splits the text into a list and matches whole names instead.
				bool wChk = CheckedFields.Contains("VKAIK");
				tableList.Add(new ExportTask(wChk, false, MessageTranslator.TransMsg(33217), GetFileName("VKAIK"), GetSql("VKAIK"), "VKAIK"));
				wChk = CheckedFields.Contains("VURIK");
				tableList.Add(new ExportTask(wChk, false, MessageTranslator.TransMsg(33218), GetFileName("VURIK"), GetSql("VURIK"), "VURIK"));
				wChk = CheckedFields.Contains("XPAYA");
				tableList.Add(new ExportTask(wChk, false, MessageTranslator.TransMsg(44502), GetFileName("XPAYA"), GetSql("XPAYA"), "XPAYA"));
				wChk = CheckedFields.Contains("XNYUK");
				tableList.Add(new ExportTask(wChk, false, MessageTranslator.TransMsg(44503), GetFileName("XNYUK"), GetSql("XNYUK"), "XNYUK"));
				return;
			}
			// マスタ
			if (AppConfig.DevelopMode || AppConfig.CheckMode)
			{
				foreach (TxTable wTable in AppStartup.Teigi.Tables)
				{
					if (wTable.TableType == TTableType.Table)
					{
						if (TextExtensions.In(wTable.TableKind, new object[] { TTableKind.MikanMst, TTableKind.MikanTran }))
						{
							if (wTable.IsCreated)
							{
								bool wChk = CheckedFields.Contains(wTable.TableName);
								string wCaption = wTable.TableCaption;
								string wMsg = GetSql(wTable.TableName);
								tableList.Add(new ExportTask(wChk, false, wCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
							}
						}
					}
				}
			}
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.Table)
				{
					if (TextExtensions.In(wTable.TableKind, new object[] { TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst }))
					{
						if (wTable.IsCreated)
						{
							// These four master names are never offered for export.
							if (TextExtensions.NotIn(wTable.TableName, "XTOGO", "XTORG", "XLTOG", "XMMST"))
							{
								bool wChk = CheckedFields.Contains(wTable.TableName);
								string wCaption = wTable.TableCaption;
								string wMsg = GetSql(wTable.TableName);
								tableList.Add(new ExportTask(wChk, false, wCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
							}
						}
					}
				}
			}
			// 管理
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.Table)
				{
					if (wTable.TableKind == TTableKind.Kanri)
					{
						if (wTable.IsCreated)
						{
							bool wChk = CheckedFields.Contains(wTable.TableName);
							string wCaption = wTable.TableCaption;
							string wMsg = GetSql(wTable.TableName);
							tableList.Add(new ExportTask(wChk, false, wCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
						}
					}
				}
			}
			// 履歴
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.Table)
				{
					if (TextExtensions.In(wTable.TableKind, new object[] { TTableKind.Transaction, TTableKind.HaisTran, TTableKind.SrvcTran}))
					{
						if (wTable.IsCreated)
						{
							// Tables at the DenpTbl and HTmpTbl schemas are left out of the
							// history group.
							if (!TextExtensions.In(wTable.SchemaTable, AppStartup.DenpTbl, AppStartup.HTmpTbl))
							{
								List<string> wLst = TextExtensions.CommaTextToList(CheckedFields);

								bool wChk = wLst.Contains(wTable.TableName);
								string wCaption = wTable.TableCaption;
								string wMsg = GetSql(wTable.TableName);
								// The PActTbl table becomes two rows. The first is named "XPACT"
								// and uses the XPACT query; the second is the cIdou movement row
								// with its own query. Both fall back to fixed SQL when the stored
								// text is empty.
								if (wTable.SchemaTable == AppStartup.PActTbl)
								{
									wMsg = GetSql("XPACT");
									if (TextExtensions.isNull(wMsg))
									{
										if (AppConfig.DevelopMode)
										{ Dialogs.MsgS("PAct de SQL ga NULL desu", null, null); }
										wMsg = "select * from XPACT where KUBU in('H','HC'," + Database.QuoteValue(AppGlobals.PickDeletedKubu) + ")";
									}
									tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, "XPACT"));
									wChk = CheckedFields.Contains(cIdou);
									wMsg = GetSql(cIdou);
									// wCaption here holds the cIdou file name, passed as the file
									// name argument; the grid caption comes from a translated
									// message.
									wCaption = GetFileName(cIdou);
									if (TextExtensions.isNull(wMsg))
									{
										if (AppConfig.DevelopMode)
										{ Dialogs.MsgS("Idou de SQL ga NULL desu", null, null); }
										wMsg = "select * from XPACT where KUBU in('Z','ZC')";
									}
									tableList.Add(new ExportTask(wChk, false, MessageTranslator.TransMsg(29668), wCaption, wMsg, cIdou));
								}
								else
								{
									tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
								}
								// The SeikTbl table gets an extra day-by-day row, placed right
								// after its own row.
								if (wTable.SchemaTable == AppStartup.SeikTbl)
								{
									wChk = wLst.Contains(cSeikByDay);
									wMsg = GetSql(cSeikByDay);
									wCaption = GetFileName(cSeikByDay);
									tableList.Add(new ExportTask(wChk, false, MessageTranslator.TransMsg(38859), wCaption, wMsg, cSeikByDay));
								}
							}
						}
					}
				}
			}
			// 集計
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.Table)
				{
					if (wTable.TableKind == TTableKind.Shuukei)
					{
						if (wTable.IsCreated)
						{
							bool wChk = CheckedFields.Contains(wTable.TableName);
							string wMsg = GetSql(wTable.TableName);
							tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
						}
					}
				}
			}
			// その他ビュー
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.View)
				{
					if (!TextExtensions.In(wTable.TableKind, new object[] { TTableKind.MasterView, TTableKind.KanriView, TTableKind.TransactionView, TTableKind.HaisView, TTableKind.SrvcView }))
					{
						if (wTable.IsCreated)
						{
							bool wChk = CheckedFields.Contains(wTable.TableName);
							string wMsg = GetSql(wTable.TableName);
							tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
						}
					}
				}
			}
			// ビュー
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.View)
				{
					if (TextExtensions.In(wTable.TableKind, TTableKind.MasterView, TTableKind.KanriView, TTableKind.TransactionView, TTableKind.HaisView, TTableKind.SrvcView))
					{
						if (wTable.IsCreated)
						{
							bool wChk = CheckedFields.Contains(wTable.TableName);
							string wMsg = GetSql(wTable.TableName);
							tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
						}
					}
				}
			}
			if (AppConfig.DevelopMode || AppConfig.CheckMode)
			{
				foreach (TxTable wTable in AppStartup.Teigi.Tables)
				{
					if (wTable.TableType == TTableType.View)
					{
						if (TextExtensions.In(wTable.TableKind, TTableKind.MikanView))
						{
							if (wTable.IsCreated)
							{
								bool wChk = CheckedFields.Contains(wTable.TableName);
								string wMsg = GetSql(wTable.TableName);
								tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
							}
						}
					}
				}
			}
			// システムテーブル
			foreach (TxTable wTable in AppStartup.Teigi.Tables)
			{
				if (wTable.TableType == TTableType.Table)
				{
					if (TextExtensions.In(wTable.TableKind, new object[] { TTableKind.System, TTableKind.LicenseKanri }))
					{
						if (wTable.IsCreated)
						{
							bool wChk = CheckedFields.Contains(wTable.TableName);
							// The ContTbl and MngeTbl tables are never pre-ticked, whatever the
							// stored list says.
							if (TextExtensions.In(wTable.SchemaTable, AppStartup.ContTbl, AppStartup.MngeTbl))
							{
								wChk = false;
							}
							string wMsg = GetSql(wTable.TableName);
							if (wTable.SchemaTable == AppStartup.UserTbl)
							{
								// The user table always exports under this fixed file name rather
								// than the stored one.
								tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, "userqa40", wMsg, wTable.TableName));
							}
							else
							{
								tableList.Add(new ExportTask(wChk, false, wTable.TableCaption, GetFileName(wTable.TableName), wMsg, wTable.TableName));
							}
						}
					}
				}
			}
		}
		#endregion

        #region SetTxtTabelList
        /// <summary>
        /// Re-ticks every row of tableTxtList from the category flags. Each row starts with the
        /// substring test on CheckedFields. The master flag then replaces that result outright, and
        /// the management, transaction and aggregate flags are tried only while the result is still
        /// false.
        /// </summary>
        public void SetTxtTabelList(List<ExportTask> tableList, string CheckedFields, bool checkMaster, bool checkKanri, bool checkTransaction, bool checkShuukei)
        {
            foreach (ExportTask wTxtTable in tableTxtList)
            {
                // The stock row is left as it is, and the day-by-day row is always unticked here.
                if (wTxtTable.Name == cTana)
                {
                    continue;
                }
                else if (wTxtTable.Name == cSeikByDay)
                {
                    wTxtTable.Checked = false;
                    continue;
                }
                TxTable wTable = AppStartup.Teigi.GetTable(wTxtTable.Name);
                bool wChk = CheckedFields.Contains(wTxtTable.Name);
                if (checkMaster)
                {
                    // With the master flag set, masters and the ZaikTbl table are ticked and
                    // everything else starts unticked, including rows with no definition.
                    wChk= wTable!=null && (TextExtensions.In(wTable.TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst) || wTable.SchemaTable == AppStartup.ZaikTbl);   
                }
                if (!wChk && checkKanri)
                {
                    wChk = wTable != null && wTable.TableKind == TTableKind.Kanri;
                }
                if (!wChk && checkTransaction)
                {
                    // Rows with no table definition, such as pseudo names, are ticked by the
                    // transaction flag. For example, with master and transaction both set, such a
                    // row gets false from the master test and then true here.
                    wChk = wTable == null || TextExtensions.In(wTable.TableKind, TTableKind.Transaction, TTableKind.HaisTran, TTableKind.SrvcTran);
                }
                if (!wChk && checkShuukei)
                {
                    wChk = wTable != null && wTable.TableKind == TTableKind.Shuukei;
                }
                wTxtTable.Checked = wChk;   
            }
        }
        #endregion

		#region 主なボタン及びプロシージャ
		#region RefreshTableSelection (ETxtWrite.cs)
		private void SetTableList(List<ExportTask> tableList, string checkedFields, bool checkMaster, bool checkKanri, bool checkTransaction, bool checkShuukei)
		{
			SetTxtTabelList(tableList, checkedFields, checkMaster, checkKanri, checkTransaction, checkShuukei);
		}

		// 分類のチェックに合わせて一覧のチェックを更新
		private void RefreshTableSelection(string checkedFields)
		{
            // The empty string passed by cBxKensaku_CheckedChanged means the substring test never
            // matches, so only the category boxes decide.
            SetTableList(tableTxtList, checkedFields, cBxMaster.Checked, cBxKanri.Checked, cBxTrans.Checked, cBxShuukei.Checked);
			GridTxt.Refresh();
		}
		#endregion
		#region GetFileName
		/// <summary>
		/// Reads the stored name under the current prefix, falling back to "T"+name; for example
		/// "XHEAD" gives "TXHEAD" when nothing is stored.
		/// </summary>
		private string GetFileName(string fTTName)
		{
			string tT = "T" + fTTName;
			return SettingStore.GetStr(sectionPrefix + "TextFile", fTTName, tT, AppGlobals.AttribType.prv);   // 設定から取得
		}
		#endregion
		#region FileNameMaker
		/// <summary>
		/// Appends the extension. CSV mode uses "csv", or on the main form with UseDefaultExt the
		/// configured extension with any leading dot removed, so ".txt" turns "TXHEAD" into
		/// "TXHEAD.txt". XML mode uses "xml".
		/// </summary>
		private string FileNameMaker(bool CSVMode, string FName)
		{
			string z;
			if (CSVMode)
			{
				z = "csv";
				if (!transMode && AppConfig.UseDefaultExt)
				{
					z = AppConfig.TextFileExt;
					if (z.StartsWith("."))
					{
						z = TextExtensions.RemoveStart(z, 1);
					}
				}
			}
			else
			{
				z = "xml";
			}
			return FName + "." + z;
		}
		#endregion
		#region FileCodeFix
		/// <summary>
		/// Builds the full target path. The folder comes from EdtFolder, or from ReadFolder or
		/// WriteFolder when the edit is blank. A backslash is inserted only when the folder is
		/// non-empty and lacks one: "C:\out" and "TXHEAD.csv" give "C:\out\TXHEAD.csv", while an
		/// empty folder leaves the bare file name.
		/// </summary>
		private string FileCodeFix(string wFName)
		{
			string z;
			string wCmm = "\\";

			z = EdtFolder._StrVal;
			if (TextExtensions.isNull(z))
			{
				if (AppConfig.UseSameFolder)
				{
					z = AppConfig.ReadFolder;
				}
				else
				{
					z = AppConfig.WriteFolder;
				}
			}

			if (TextExtensions.isNull(z) || z.EndsWith(wCmm))
			{
				wCmm = "";
			}

			return z + wCmm + wFName;
		}
		#endregion FileCodeFix
		#region GetDefaultSql
		/// <summary>
		/// Built-in query for a task name. The pseudo names and a few tables have dedicated SQL;
		/// any other name must have a table definition, because its TableName is read for a plain
		/// select.
		/// </summary>
		private string GetDefaultSql(string vT)
		{
			#region
			// テキストファイル作成用Sql文
			switch (vT)
			{

				// Stock rows join item data. BUNR and STZAIK come from the item row for the same
				// storage location when DOFUKUSUU is 3, 4 or 5 and that row has a value. Otherwise
				// they come from the item row of the main section, and otherwise an empty string
				// or 0.
				case cTana: return "select z.CODE,h.NAME,(case when h.DOFUKUSUU in (3,4,5) and i.BUNR is not null then i.BUNR else (case when i2.BUNR is not null then i2.BUNR else "
						+ Database.MojiIns_Cast("") + " end) end) as BUNR,"
						+ "z.REV,z.JYOGAI,z.HOKAN,s.BNAME as HOKANNAME,"
						+ "(case when h.DOFUKUSUU IN (3,4,5) and i.STZAIK is not null then i.STZAIK else (case when i2.STZAIK is not null then i2.STZAIK else 0 END) END) as STZAIK,ZAIK,"
						+ "ZAIKTANA,h.TANI1 as TANI from XZAIK z left join XHEAD h on z.CODE=h.CODE "
						+ "left join XSECT s on z.HOKAN=s.BUMO "
						+ "left join XITEM i on z.CODE=i.CODE and z.HOKAN=i.HOKAN "
						+ "left join XITEM i2 on z.CODE=i2.CODE and h.MAINBUMO=i2.BUMO";
				case cIdou: return "select * from XPACT where KUBU in('Z','ZC')";
				// The deleted-row code from AppGlobals is quoted through Database.QuoteValue and
				// added to the two fixed codes.
				case "XPACT": return "select * from XPACT where KUBU in('H','HC'," + Database.QuoteValue(AppGlobals.PickDeletedKubu) + ")";
				case "VKAIK": return "select * from VKAIK where " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", "'A'");
				case "VURIK": return "select * from VURIK where " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", "'A'");
				case "XMNGE": return "select * from XMNGE where SECTION in (" +
							Database.QuoteValue("LOG") + "," + Database.QuoteValue("GROUPS") + "," + Database.QuoteValue("USERS") + "," +
							Database.QuoteValue("LOGINFO") + "," + Database.QuoteValue("ROLES") + ") order by SECTION,ENTRY,CKEY";
				// Returns the XSEIK key columns plus placeholder DATE, VOL, DENPSUMI and KOTEISUMI
				// columns. MakeDtForSeikByDay reuses this column layout and fills the placeholders
				// per day.
				case cSeikByDay: return "Select CODE,BUMO,SKUBU,NEXTBUMO,'' as \"DATE\",0.0 as VOL,0 as DENPSUMI,0 as KOTEISUMI,HOKAN from XSEIK where SKUBU=0";
				default: return "select * from " + AppStartup.Teigi.GetTable(vT).TableName;
			}
			#endregion
		}

		/// <summary>
		/// The stored SQL overrides the default. For XMNGE, a stored text that does not contain
		/// "where SECTION in" is replaced by the default, which keeps that export limited to the
		/// listed sections.
		/// </summary>
		private string GetSql(string wTxtTableName)
		{
			string wSQL = GetDefaultSql(wTxtTableName);
			string xS = "";
			#region
			if (wTxtTableName == "XMNGE")
			{ xS = wSQL; }
			wSQL=SettingStore.GetTxt(sectionPrefix + "TextFile", wTxtTableName, wSQL, AppGlobals.AttribType.prv);
			if (wTxtTableName == "XMNGE" && TextExtensions.Pos(wSQL, "where SECTION in", false) < 0)
			{ wSQL = xS; }

			#endregion
			return wSQL;
		}
		#endregion
		#region ShowGrid
		/// <summary>
		/// Binds the preview grid to the last query result and applies the shared column alignment.
		/// </summary>
		private void ShowGrid()
		{
			Grid.DataSource = dbRecord.Table;
			FormEnvironment.SetGridAlignment(Grid, true);
		}
		#endregion
		#region SetDbControl
		/// <summary>
		/// Points dbRecord at a data source before the query runs; WriteText passes Records for the
		/// MngeTbl table and Database for every other table.
		/// </summary>
		private void SetDbControl(SqlBuilder wLL)
		{
			this.dbRecord.SetDBCtrl(wLL);
		}
		#endregion
		#region CountCheckedTables
		/// <summary>
		/// Used for the progress bar maximum and for the none-selected and single-row checks in
		/// BtnDo_Click.
		/// </summary>
		private int CountCheckedTables()
		{
			int z = 0;
			foreach (ExportTask wTable in tableTxtList)
			{
				if (wTable.Checked)
				{
					z++;
				}
			}
			return z;
		}
		#endregion CountCheckedTables

		#region MakeSDKakuHenkanList (ETxtWrite.cs)
		public bool MakeSDKakuHenkanList()
		{
			return false;
		}
		#endregion

		#region MakeCaleHenkanList (ETxtWrite.cs)
		/// <summary>
		/// Adds keys PV1 to PVMaxb, each mapped to Dialogs.GetDate for that index, for example PV1
		/// to PV31 when Maxb is 31. Keys already present are kept, and the method always returns
		/// true.
		/// </summary>
		public bool MakeCaleHenkanList(SortedList<string, string> HenkanList)
		{
			#region

			for (int i = 1; i <= AppGlobals.Maxb; i++)
			{
				string s = "PV" + i.ToString();
				if (!HenkanList.ContainsKey(s))
				{
					HenkanList.Add(s, Dialogs.GetDate(i));
				}
			}
			return true;

			#endregion

		}

		#endregion

		#region MakeHensenList (ETxtWrite.cs)
		/// <summary>
		/// Only when WriteHeaderBetumei is on. It takes items from HeaderBetumeiWrite one at a
		/// time, cuts each at ":" into an alias key and the remaining text as its value, and skips
		/// keys already in the map.
		/// </summary>
		public void MakeHeankanList(SortedList<string, string> HenkanList)
		{
			// テキストファイルへの出力時の置換の設定
			//WriteHeaderBetumei=　テキストファイルへの出力時の読み替え文字列（ヘッダの別名）
			#region
			if (AppConfig.WriteHeaderBetumei)
			{
				string wS = AppConfig.HeaderBetumeiWrite;
				while (TextExtensions.isNotNull(wS))
				{
					string wBe;
					string wL = Dialogs.CutStr(ref wS);
					wBe = Dialogs.CutStr(":", ref wL, false);
					if (!HenkanList.ContainsKey(wBe))
					{
						HenkanList.Add(wBe, wL);
					}
				}
			}
			#endregion
		}
		#endregion

		#region WriteKaik,WriteUrik,WritePay,WriteNyuk(ETxtWrite.cs)
		/// <summary>
		/// Hooks WriteText calls only in transMode and outside preview, for the four matching
		/// tables; the return value becomes the row's Done flag. In this class they write nothing
		/// and report success.
		/// </summary>
		public virtual bool WriteKaik(string FName)
		{
			return true;
		}
		public virtual bool WriteUrik(string FName)
		{
			return true;
		}
		public virtual bool WritePay(string FName)
		{
			return true;
		}
		public virtual bool WriteNyuk(string FName)
		{
			return true;
		}
		#endregion

		#region WriteText
		/// <summary>
		/// Exports every ticked row with non-empty SQL, or, in preview, shows the first such row in
		/// Grid and returns 0. The result is 0 on success, the negative count from the last failed
		/// write, -1 after an exception, or 0 when the user refuses a key-field prompt. A non-empty
		/// path replaces the computed target for every row.
		/// </summary>
		public int WriteText(bool CSVMode, bool GridHyouji, bool Skip, string path = "")
		{
			int DoneFiles = 0;							// 作成済みのテキストファイル数
			string wDir = "";							// 出力先ファイルパス格納用
			string wTable = "";							// テキストファイル作成用テーブル名
			bool wHuusyoku = !AppConfig.TextNoKanzan;
			MakeHeankanList(henkanList);						// 「変換リスト」文字リストの作成
			DataRowEditor wDB;

			#region
			try
			{
				wDB = new DataRowEditor();
				dataHouse = new DataHouseControl(null, false, null, null, null, false, -1, null, null);
				// テキストファイル作成中にプログレスバーを表示させる
				if (!GridHyouji || !AppStartup.Counter.Visible)
				{
					AppStartup.Counter.Start(MessageTranslator.TransMsg(26236), CountCheckedTables(), "", true);
				}
				List<string> z = new List<string>();
				List<string> wJ = new List<string>();
				#region 秘密情報のフィールドを抜く
				// wJ holds the field names to strip from every export when NoWriteKimitu is on.
				if (AppConfig.NoWriteKimitu)
				{
					TextExtensions.MakeListFrom(wJ, AppConfig.JyogaiKimituField, false);
				}
				#endregion

				#region 一覧にチェックがついたテキストファイルの出力
				foreach (ExportTask wTxt in tableTxtList)
				{
					if (wTxt.Checked)
					{
						// Rows with empty SQL are passed over silently and are not marked Done.
						if (!TextExtensions.isNull(wTxt.SQL))
						{
							#region SQL出力日付等取得

							wTable = FileNameMaker(CSVMode, wTxt.FileName);		// テキストファイルの拡張子を決定するによるファイル名の作成
							if (!GridHyouji){AppStartup.Counter.CMsg(wTable);AppStartup.Counter.Count();}	// プログレスバーにファイル名表示
							if (TextExtensions.isNull(path))
							{
								wDir = FileCodeFix(wTable);
							}
							else
							{
								wDir = path;
							}

							// wTable first held the file name for the progress message; from here
							// it holds the schema table name used for the hooks, the connection
							// choice and the log.
							seikByDayMode = false;
							if (wTxt.Name == cIdou)
							{
								wTable = AppStartup.PActTbl;
							}
							else if (wTxt.Name == cTana)
							{
								wTable = AppStartup.ZaikTbl;
							}
							else if (wTxt.Name == cSeikByDay)
							{
								wTable = AppStartup.SeikTbl;
								seikByDayMode = true;
							}
							else
							{
								// A non-pseudo row must have a table definition, because its
								// SchemaTable is read.
								wTable = AppStartup.Teigi.GetTable(wTxt.Name).SchemaTable;
							}
							#endregion
							#region ヘッダ部品は特殊場合
							// In transMode these four tables go to the overridable hooks instead
							// of the generic export, and the row moves on.
							if (!GridHyouji)
							{
								if (wTable == AppStartup.KaikTbl && transMode)
								{
									wTxt.Done = WriteKaik(wDir);
									continue;
								}
								if (wTable == AppStartup.UrikTbl && transMode)
								{
									wTxt.Done = WriteUrik(wDir);
									continue;
								}
								if (wTable == AppStartup.PayATbl && transMode)
								{
									wTxt.Done = WritePay(wDir);
									continue;
								}
								if (wTable == AppStartup.NyukTbl && transMode)
								{
									wTxt.Done = WriteNyuk(wDir);
									continue;
								}
							}
							#endregion
							string iSQLText;							// SQL文格納用
							#region
							if (wTable != null && wTable == AppStartup.SeikTbl) //XSEIKの場合　autoCaleCheckに通す
							{
								// If the calendar check fails, the whole run stops and returns
								// DoneFiles as it stands.
								if (!FormEnvironment.CaleCheck(true)) { return DoneFiles; }
								MakeCaleHenkanList(henkanList);					// PV列を日付へ読み替えるための文字列リスト作成
							}
							#endregion
                            #region
                            if (wTable != null && wTable == AppStartup.MngeTbl)  SetDbControl(Records);
                            else SetDbControl(Database);
							iSQLText = Database.X_TblHenkan(wTxt.SQL, false, true);		// 対象テーブルの読み替え

                            // If the query fails, the row is not exported. Outside preview, the
                            // target file is deleted so no earlier file of that name remains.
                            if (dbRecord.GetSQL(iSQLText, false, null))
                            {
                                dbRecord.tName = wTable;
                                dbRecord.Table.TableName = wTable;
                                #endregion
                                #region GridHyouji
                                if (GridHyouji)
                                {
                                    // Clearing DataSource first forces Grid to rebind to the fresh
                                    // table; BtnDo_Click lets preview run only with a single
                                    // ticked row.
                                    Grid.DataSource = null;
                                    ShowGrid();
                                    return 0;
                                }
                                #endregion

                                // wDB shares dbRecord's DataTable, so the column removals below
                                // change the same table a later ShowGrid would display.
                                wDB.Table = this.dbRecord.Table;
                                wDB.tName = wTable;
                                #region NoWriteKimitu
                                if (AppConfig.NoWriteKimitu)
                                {
                                    // z is refilled per row with that table's primary key field
                                    // names, which are never removed.
                                    z.Clear();
                                    #region プライマリインデックスフィールド取得
                                    if (TextExtensions.isNotNull(AppStartup.Teigi.GetTable(wTable).PrimaryIndex))
                                    {
                                        foreach (FieldDef wF in AppStartup.Teigi.GetTable(wTable).PrimaryIndex.Fields)
                                        {
                                            z.Add(wF.Name);
                                        }
                                    }
                                    #endregion プライマリインデックスフィールド取得
                                    foreach (string wK in wJ)
                                    {
                                        #region AutoTask.On を回避
                                        // In interactive runs, an excluded field that is also a
                                        // primary key column triggers a prompt, but only when the
                                        // file will actually be written. Declining aborts the
                                        // whole run with 0.
                                        if (!AppGlobals.AutoTask.On)
                                        {
                                            #region
                                            if (!Skip || !File.Exists(wDir))
                                            {
                                                if (wDB.Table.Columns.Contains(wK) && z.Contains(wK))
                                                {
                                                    if (!Dialogs.MsgCheck3("ETxtWrite", wTxt.Name,
                                                        Dialogs.MakeSetteiMsg(MessageTranslator.TransMsg(39361) + "\r\n" + MessageTranslator.TransMsg(39362) + "\r\n", AppStartup.Pipeline.JyogaiKimituField, true, true) + "\r\n" + MessageTranslator.TransMsg(22744) + wTxt.Name + "  " + MessageTranslator.TransMsg(38577) + wK + "\r\n\r\n" + MessageTranslator.TransMsg(93)
                                                        + "\r\n" + MessageTranslator.TransMsg(39363) + "\r\n\r\n", null, false))
                                                    {
                                                        Dialogs.MsgS(MessageTranslator.TransMsg(22929));
                                                        return 0;
                                                    }
                                                }
                                            }
                                            #endregion
                                        }
                                        #endregion AutoTask.On を回避もしフィールドがPKの場合消さない

                                        // Only excluded fields outside the primary key are
                                        // removed.
                                        if (wDB.Table.Columns.Contains(wK) && !z.Contains(wK))
                                        {
                                            wDB.Table.Columns.Remove(wK);
                                        }
                                    }
                                }
                                #endregion
                                #region if(CSVMode)
                                int WCnt;
                                if (CSVMode)
                                {
                                    bool wVos = !seikByDayMode && TextExtensions.NotIn(wTable, AppStartup.AActTbl, AppStartup.ATrnTbl);　//ベースの金額有無 XACTN、XATRN3=off それ以外はon
                                    // In day-by-day mode the rows returned by the query are
                                    // replaced with one row per record and day.
                                    if (seikByDayMode)
                                    {
                                        MakeDtForSeikByDay(ref wDB, dbRecord.SQLText);
                                    }
                                    // The caption row is written only on the main form with the
                                    // caption box ticked, and the encoding comes from the stored
                                    // menu choice.
                                    WCnt = wDB.WriteCSV(wDir, henkanList, Skip, wHuusyoku, Dialogs.GetEncodingFromName(AppConfig.CSVFileEncode), wVos,false,false,null,(this==MainForm && cBxWriteCaption.Checked), false, false);
                                }
                                #endregion
                                #region else
                                else
                                {
                                    // XML is always written as UTF-8 with the row's caption.
                                    WCnt = wDB.WriteXML(wDir, henkanList, wTxt.Caption, Skip, wHuusyoku, Encoding.UTF8, null, true);
                                }
                                #endregion

                                // A negative count is kept as the run's result. The row is marked
                                // Done only for a non-negative count, and the log wording differs
                                // for -2.
                                if (WCnt < 0)
                                {
                                    DoneFiles = WCnt;
                                }
                                else
                                {
                                    wTxt.Done = true; //		DB処理操作完了
                                }
                                #region Log書き込み
                                if (WCnt == -2)//件数０
                                {
                                    AppStartup.Log.Write(1, BtnTitle.Text, MessageTranslator.TransMsg(40346)+"\r\n" + MessageTranslator.TransMsg(22744) + wTable+MessageTranslator.TransMsg(36630) + wDir, true);
                                }
                                else
                                {
                                    AppStartup.Log.Write(1, BtnTitle.Text, MessageTranslator.TransMsg(22744) + wTable +MessageTranslator.TransMsg(36629) + WCnt.ToString() + MessageTranslator.TransMsg(36630) + wDir, true);
                                }
                                #endregion
                            }
							else if (!GridHyouji)
							{
								File.Delete(wDir);
							}
						}
					}
				}
				#endregion
				// テキストファイルへの出力作業の完了画面の表示
				AppStartup.Counter.Stop();

				// -2 is the write result logged as a zero-row file, so a run whose last failure
				// was of that kind ends with this message.
				if (DoneFiles == -2)
				{ Dialogs.MsgS(MessageTranslator.TransMsg(29698)); }

				return DoneFiles;
			}
			catch (Exception e)
			{
				// Any exception ends the run with -1; BtnDo_Click then also shows the grid and a
				// message.
				AppStartup.Err.Show(MessageTranslator.TransMsg(26238), e, 0);
				return -1;
			}
			finally
			{
				AppStartup.Counter.Stop();
			}
			#endregion
		}
		#endregion

		#region MakeDtForSeikByDay
		/// <summary>
		/// Rebuilds Db.Table as one row per XSEIK record and day index. It re-reads XSEIK with the
		/// WHERE tail of dSQLText, and for each record walks days SWDay to EWDay, adding a row when
		/// that day's PV value is nonzero or WriteZeroSeikByDay is set.
		/// </summary>
		public void MakeDtForSeikByDay(ref DataRowEditor Db, string dSQLText)
		{
            // Only the rows are cleared; the column layout from the cSeikByDay query is kept and
            // filled here.
            Db.Table.Clear();
			SeikTable wC = new SeikTable();

			// Takes dSQLText from the position of " Where " onward, so the new select keeps the
			// same filter.
			int i = TextExtensions.Pos(dSQLText, " Where ", true);

			string y = TextExtensions.Substr(dSQLText, i);

			int SWDay;
			int EWDay;

			if (AppConfig.SeikByDayWriteKikan == 0)
			{
				SWDay = 1;				// 本日
				EWDay = AppConfig.Maxb;		// 月末
			}
			else
			{
				int wS;				// ダミー
				int NDay;				// 本日を超えた月度がある場合、次月度
				// With a period set, the range starts at the index CaleFindNewNr returns for today
				// and spans the period, capped at Maxb. For example, start 10 with a period of 7
				// gives 10 to 16, and start 28 with Maxb 31 gives 28 to 31.
				SWDay = Dialogs.CaleFindNewNr(AppGlobals.Today19S, -1, out wS);
				NDay = SWDay + AppConfig.SeikByDayWriteKikan - 1;
				EWDay = Dialogs.Small(NDay, AppConfig.Maxb);
			}
			// テーブルから指定期間の情報を取得
			if (wC.GetSQL("Select * from " + AppStartup.SeikTbl + y, false, null))
			{
				// GetSQL positions on the first record, so a do-while handles it before Next
				// advances.
				do
				{

					for (int j = SWDay; j <= EWDay; j++)
					{
						decimal wV = wC.GetPV(j, false);

						// 設定で「数値が0のときも出力」が有効、または数値が0でない場合
						if (AppConfig.WriteZeroSeikByDay || wV != 0)
						{

							DataRow wR = Db.Table.NewRow();

							foreach (DataColumn wC2 in wR.Table.Columns)
							{
								string WColName = wC2.ColumnName;
								// XSEIKでない項目を入れる（まず）
								if (TextExtensions.NotIn(WColName, "DATE", "VOL", "DENPSUMI", "KOTEISUMI") && wC.FieldExist(WColName))
								{
									wR[WColName] = wC.GetVal(WColName);
								}
							}

							// XSEIK項目の入力
							wR["DATE"] = Dialogs.GetDate(j);
							wR["VOL"] = wV;

							// A day counts as confirmed when its index is at most the record's
							// confirmation day: DENPSUMI uses SalesDetailConfirm and KOTEISUMI
							// uses SalesConfirm, stored as ConvI of the flag.
							bool wDen = j <= wC.SalesDetailConfirm; int d = Dialogs.ConvI(wDen); wR["DENPSUMI"] = d;
							bool wKtI = j <= wC.SalesConfirm; d = Dialogs.ConvI(wKtI); wR["KOTEISUMI"] = d;

							// データテーブルに行を追加する
							Db.Table.Rows.Add(wR);
						}
					}
				} while (wC.Next());
			}
		}
		#endregion

		/// <summary>
		/// Deletes top-level files whose extension matches FileType, ignoring case and accepting it
		/// with or without the dot, so "CSV" also removes "a.csv". A blank or missing folder does
		/// nothing.
		/// </summary>
		public void DeleteAllFile(string DirPath, string FileType)
		{
			if (TextExtensions.isNull(DirPath) || !Directory.Exists(DirPath))
			{
				return;
			}

			string[] files = Directory.GetFiles(DirPath, "*", SearchOption.TopDirectoryOnly);

			string sDef;
			if (FileType.StartsWith("."))
			{
				sDef = FileType;
			}
			else
			{
				sDef = "." + FileType;
			}
			foreach (string wF in files)
			{
				if (Path.GetExtension(wF).ToLower() == sDef.ToLower())
				{
					File.Delete(wF);
				}
			}
		}

		/// <summary>
		/// Deletes a single file; a blank path or a missing file does nothing.
		/// </summary>
		public void DeleteFile(string FilePath)
		{
			if (TextExtensions.isNull(FilePath) || !File.Exists(FilePath))
			{
				return;
			}

			File.Delete(FilePath);
		}

		#region BtnDo_Click (ETxtWrite.cs)
		// 出力ボタン・テキストに出力
		public virtual void BtnDo_Click(object sender, EventArgs e)
		{
            // テキストフォルダはエディットボックスからも取れるようにしているため更新時は設定に保存しておく
			if ((this is TextExportForm && !AppConfig.UseSameFolderTextWrite) ? AppConfig.TranTextWriteFolder != EdtFolder._StrVal :
                (AppConfig.UseSameFolder && AppConfig.ReadFolder != EdtFolder._StrVal) ||
                (!AppConfig.UseSameFolder && AppConfig.WriteFolder != EdtFolder._StrVal))
			{
				// Stores an edited folder through the KeyDown path first. Because sender is one of
				// the action buttons, that call stores the folder without rebuilding the table
				// list.
				EdtFolder_KeyDown(sender, new KeyEventArgs(Keys.Return));
			}
			// EDITのフォーカスが残っていると未保存が生じる
			GridTxt.EndEdit();
			// 一つも選択されていない場合
			int fileCnt = CountCheckedTables();
			// Nothing is ticked, so it warns and writes no files.
			if (fileCnt == 0)
			{
				Dialogs.MsgS(MessageTranslator.TransMsg(32438));
				return;
			}

			// 一覧表示ボタン
			if (sender == BtnMemoryDisp)
			{
                // Preview shows one table, so more than one ticked row is refused.
                if(fileCnt > 1)
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35910));
                    return;
                }
				WriteText(true, true,true);
				return;
			}

			// BtnDo writes CSV and BtnWriteXml writes XML; both share this handler with the
			// preview button.
			bool CSVMode = (sender == BtnDo);
			int val;
			string DirPath = EdtFolder._StrVal;
			// Defaults for the dialog: skip follows CBxSkip, and the extension named is the one
			// FileNameMaker will use.
			string SkipDef = "0";
			string TextFileExtDef = "CSV";
			if (CBxSkip.Checked)
			{
				SkipDef = "1";
			}
			if (!CSVMode)
			{
				TextFileExtDef = "XML";
			}
			else if (!transMode && AppConfig.UseDefaultExt)
			{
				TextFileExtDef = AppConfig.TextFileExt;
				if (TextFileExtDef.StartsWith("."))
				{
					TextFileExtDef = TextExtensions.RemoveStart(TextFileExtDef, 1);
				}
			}

			// The main form asks with two checkboxes: result 0 is skip existing files, and result
			// 1 deletes every file with the output extension in the folder first, using the
			// current directory when the folder edit is blank.
			if (TextExtensions.In(this, MainForm))
			{
				TResultRc[] tResult;
				DialogButton wIQ = Dialogs.InputQuery(AppGlobals.MySystemName, "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, +fileCnt + MessageTranslator.TransMsg(33219) + "\r\n\r\n",
					MessageTranslator.TransMsg(29700), SkipDef, TIQType.Cbx, "", "\r\n" + MessageTranslator.TransMsg(33220) + TextFileExtDef + MessageTranslator.TransMsg(33221) + "\r\n" + MessageTranslator.TransMsg(33222), "0", TIQType.Cbx, out tResult);
				if (wIQ == DialogButton.Cancel)
				{ return; }
				if (tResult[1].Checked)
				{
					if (TextExtensions.isNull(EdtFolder._StrVal))
					{
						DirPath = Environment.CurrentDirectory;
					}

					DeleteAllFile(DirPath, TextFileExtDef);
				}
				val = WriteText(CSVMode, false, tResult[0].Checked);
			}
			else
			{
                // Other instances get a plain confirmation, and skip follows CBxSkip.
                if (!Dialogs.MsgDlg(fileCnt + MessageTranslator.TransMsg(26235))) { return; }
				val = WriteText(CSVMode, false, CBxSkip.Checked);

			}
			// On an exception result the last query result is shown and an error message follows.
			if (val == -1)
			{ ShowGrid(); Dialogs.MsgS(MessageTranslator.TransMsg(26238)); }
			GridTxt.Refresh();
		}
		#endregion

		#region BtnExit_Click (ETxtWrite.cs)
		// 画面を閉じる
		private void BtnExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion

        #region BtnKaijyo_Click (ETxtWrite.cs)
        // テーブル一覧の選択のすべて解除
        public void BtnKaijyo_Click(object sender, EventArgs e)
        {
            // Unticks every row, then clears all category boxes. Each box that changes raises its
            // handler, which re-ticks from the box states and so leaves everything unticked;
            // clearing cBxAllTbl can re-enter this method.
            foreach (ExportTask wTxt in tableTxtList)
            {
                wTxt.Checked = false;
            }
            GridTxt.Refresh();
            cBxMaster.Checked = false;
            cBxKanri.Checked = false;
            cBxTrans.Checked = false;
            cBxShuukei.Checked = false;
            cBxAllTbl.Checked = false;
        }
        #endregion


        #region FolderSearch (ETxtWrite.cs)
        // フォルダパスの検索
        private void FolderSearch(object sender, EventArgs e)
		{
			// On OK the chosen path is stored and passed to EdtFolder_KeyDown, which rebuilds the
			// table list and saves the folder setting. The sender here is the folder button, so
			// the null key arguments are never read. All ticks are then cleared.
			FolderBrowserDialog dire = new FolderBrowserDialog();
			dire.Description = MessageTranslator.TransMsg(29699) + "\r\n" + MessageTranslator.TransMsg(29688) + EdtFolder._StrVal;
			dire.RootFolder = Environment.SpecialFolder.MyComputer;
			dire.SelectedPath = EdtFolder._StrVal;
			//ダイアログを表示し「OK」ボタンがクリックされたらエディットボックスに選択されたフォルダを表示
			if (dire.ShowDialog() == DialogResult.OK)
			{
				EdtFolder._StrVal = dire.SelectedPath;
				EdtFolder.Focus();
                EdtFolder_KeyDown(sender, null);
				BtnKaijyo_Click(sender, e);

				// With a shared folder, the read form is updated if it is showing; otherwise the
				// read folder setting is written directly.
				if (AppConfig.UseSameFolder)
				{
					if (FormEnvironment.Appeared(TextReadForm.Instance))
					{
						TextReadForm.Instance.EdtFolder._StrVal = EdtFolder._StrVal;
						TextReadForm.Instance.EdtFolder_KeyDown(TextReadForm.Instance.EdtFolder.TEditBtnBtn0, null);
						TextReadForm.Instance.BtnKaijyo_Click(sender, e);
					}
					else
					{
						AppConfig.ReadFolder = EdtFolder._StrVal;
					}
				}
			}
		}
		#endregion

        #region EdtFolder_KeyDown (ETxtWrite.cs)
        // フォルダの変更を対象メモリに反映
        public void EdtFolder_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts on the folder button or Return. Unless called from an action button, it
            // rebuilds the table list from the stored ticked names. It then writes the edit's
            // folder into the setting matching the mode, changing it only when it differs.
            if (sender == EdtFolder.TEditBtnBtn0
                || e.KeyCode == Keys.Return)
            {
                if (sender != BtnDo && sender != BtnWriteXml && sender != BtnMemoryDisp)
                {
                    tableTxtList.Clear();

                    string WTextName;
                    if(transMode)
                    {
                        WTextName = AppConfig.WriteTransTextFiles;
                    }
                    else
                    {
                        WTextName = AppConfig.WriteTextFiles;
                    }
                    CreateTabelList(tableTxtList,  WTextName);
                    GridTxt.Refresh();
                }
                if (this is TextExportForm && !AppConfig.UseSameFolderTextWrite)
                {
                    if (AppConfig.TranTextWriteFolder != EdtFolder._StrVal)
                    {
                        AppConfig.TranTextWriteFolder = EdtFolder._StrVal;
                        return;
                    }
                }
                else if (AppConfig.UseSameFolder)
                {
                    if (AppConfig.ReadFolder != EdtFolder._StrVal)
                    {
                        AppConfig.ReadFolder = EdtFolder._StrVal;
                        return;
                    }
                }
                else
                {
                    if (AppConfig.WriteFolder != EdtFolder._StrVal)
                    {
                        AppConfig.WriteFolder = EdtFolder._StrVal;
                    }
                }
            }
        }
        #endregion
        #region ETxtWrite_KeyDown (ETxtWrite.cs)
        // Ctrl+Alt+W　全テーブルの一括出力
        private void ETxtWrite_KeyDown(object sender, KeyEventArgs e)
		{
			// The configured main key clicks BtnDo, and Return is forwarded to the folder handler.
			if (TextExtensions.In(e.KeyCode, AppConfig.KeyMainBtn))
			{
				FormEnvironment.ClickV(BtnDo, ref e);
			}
			else if (sender == EdtFolder.TEditBtnBtn0 || e.KeyCode == Keys.Return)
			{
				EdtFolder_KeyDown(sender, e);
			}



			// Hidden bulk export on the main form for users with the secret-command right. It
			// ticks all four category boxes, adjusts a few rows, asks for confirmation, deletes
			// existing files with the CSV extension in the folder, and exports everything as CSV
			// without skipping.
			if (this == MainForm && e.Alt && e.Control && e.KeyCode == Keys.W && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSecretCommand))
			{
				cBxMaster.Checked = true;
				cBxKanri.Checked = true;
				cBxTrans.Checked = true;
				cBxShuukei.Checked = true;
				string wMsg = MessageTranslator.TransMsg(34346);
				foreach (ExportTask wF in tableTxtList)
				{
					if (TextExtensions.NotIn(wF.Name, cTana, cIdou))
					{
						#region
						// In develop mode, XCONT is added and a different confirmation text is
						// used; otherwise XCALE is left out.
						if (AppConfig.DevelopMode)
						{
							if (TextExtensions.In(wF.Name, "XCONT"))
							{
								wF.Checked = true;
							}
							wMsg = MessageTranslator.TransMsg(46079);
						}
						else
						{
							if (TextExtensions.In(wF.Name, "XCALE"))
							{
								wF.Checked = false;
							}
						}
						// Develop and check modes also tick every unfinished table and view kind.
						if (AppConfig.DevelopMode || AppConfig.CheckMode)
						{
							if (AppStartup.Teigi.GetTable(wF.Name) != null && TextExtensions.In(AppStartup.Teigi.GetTable(wF.Name).TableKind, TTableKind.MikanLog, TTableKind.MikanMst, TTableKind.MikanTran, TTableKind.MikanView))
							{
								wF.Checked = true;
							}
						}
                        #endregion
                    }
				}

				GridTxt.Refresh();
				if (!Dialogs.MsgDlg(wMsg)) { return; }
                
                string z=EdtFolder._StrVal;
				string TextFileExtDef = "CSV";
				if (!transMode && AppConfig.UseDefaultExt)
				{
					TextFileExtDef = AppConfig.TextFileExt;
					if (TextFileExtDef.StartsWith("."))
					{
						TextFileExtDef = TextExtensions.RemoveStart(TextFileExtDef, 1);
					}
				}
                DeleteAllFile(z, TextFileExtDef);
                WriteText(true, false, false);
                if (AppConfig.DevelopMode)
                {
                    // In develop mode, clicking BtnTitle then closes the form through
                    // BtnExit_Click.
                    FormEnvironment.Click(BtnTitle, true);
                }
			}
		}
		#endregion

        #region cBxKensaku_CheckedChanged (ETxtWrite.cs)
        // チェックを入れるたびに更新
        private void cBxKensaku_CheckedChanged(object sender, EventArgs e)
        {
            RefreshTableSelection("");
        }
        #endregion

        // 全て選択
        private void cBxAllTbl_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking clears everything through BtnKaijyo_Click. Ticking sets the four category
            // boxes, each re-ticking rows, and then also ticks XCONT and XMNGE for users with the
            // system-table right.
            if (!cBxAllTbl.Checked)
            {
                BtnKaijyo_Click(sender, e);
                return;
            }
            cBxMaster.Checked = true;
            cBxKanri.Checked = true;
            cBxTrans.Checked = true;
            cBxShuukei.Checked = true;

            foreach (ExportTask wF in tableTxtList)
            {
                if(TextExtensions.NotIn(wF.Name,cTana,cIdou)
                   && Permissions.MyKengenRW(FieldList.fcTxtReadWriteSystemTables)
                   && TextExtensions.In(wF.Name, "XCONT", "XMNGE"))
                {
                    wF.Checked = true;
                }
            }   
            GridTxt.Refresh();
        }

        /// <summary>
        /// Each encoding handler stores its name in CSVFileEncode, unticks every item in the menu
        /// and ticks its own, so exactly one item shows as ticked.
        /// </summary>
        public void Shift_JIS_Click(object sender, EventArgs e)
        {
            AppConfig.CSVFileEncode = "Shift_JIS";
            for (int i = 0; i < menuMojiCode.DropDownItems.Count;i++)
            {
                ((ToolStripMenuItem)menuMojiCode.DropDownItems[i]).Checked = false;
            }
            menuShiftJis.Checked = true;
        }
        public void UTF8_Click(object sender, EventArgs e)
        {
            AppConfig.CSVFileEncode = "UTF-8";
            for (int i = 0; i < menuMojiCode.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)menuMojiCode.DropDownItems[i]).Checked = false;
            }
            menuUtf8.Checked = true;
        }
        public void Unicode_Click(object sender, EventArgs e)
        {
            AppConfig.CSVFileEncode = "Unicode";
            for (int i = 0; i < menuMojiCode.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)menuMojiCode.DropDownItems[i]).Checked = false;
            }
            menuUnicode.Checked = true;
        }
        public void GB2312_Click(object sender, EventArgs e)
        {
            AppConfig.CSVFileEncode = "GB2312";
            for (int i = 0; i < menuMojiCode.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)menuMojiCode.DropDownItems[i]).Checked = false;
            }
            menuGb2312.Checked = true;
        }
        public void Big5_Click(object sender, EventArgs e)
        {
            AppConfig.CSVFileEncode = "Big5";
            for (int i = 0; i < menuMojiCode.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)menuMojiCode.DropDownItems[i]).Checked = false;
            }
            menuBig5.Checked = true;
        }

        #region フィールドのキャプション出力管理
        private void cBxWriteCaption_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the preference that Load applies to the box the next time it opens.
            AppConfig.WriteFieldCaption = cBxWriteCaption.Checked;
        }
        #endregion

        #region チェックボタン横のラジオチェックでテキスト出力時のフォルダ参照設定変更
        /// <summary>
        /// Raised when the button is checked and when it is unchecked. It rebinds the folder edit:
        /// the export form uses ReadFolder or WriteFolder by UseSameFolder, and the main form uses
        /// ReadFolder. It then stores the button state in the form's own flag.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            EdtFolder.DataBindings.Clear();
            if (this is TextExportForm)
            {
                if (AppConfig.UseSameFolder)
                {
                    EdtFolder._PropertyName = "ReadFolder";
                }
                else
                {
                    EdtFolder._PropertyName = "WriteFolder";
                }
            }
            else
            {
                EdtFolder._PropertyName = "ReadFolder";
            }
            EdtFolder.Do_UseBinding();

            if (this is TextExportForm)
            {
                AppConfig.UseSameFolderTextWrite = radioButton1.Checked;
            }
            else
            {
                AppConfig.UseSameFolder = radioButton1.Checked;
            }

            // When the main form switches to the shared folder while a visible export form also
            // uses its first option, that form's folder edit is rebound to ReadFolder too.
            if (TextExtensions.isNotNull(MainForm) && this == MainForm && MainForm.radioButton1.Checked && TextExtensions.isNotNull(TextExportForm.Current) && TextExportForm.Current.Visible && TextExportForm.Current.radioButton1.Checked)
            {
                TextExportForm.Current.EdtFolder.DataBindings.Clear();
                TextExportForm.Current.EdtFolder._PropertyName = "ReadFolder";
                TextExportForm.Current.EdtFolder.Do_UseBinding();
            }
        }
        /// <summary>
        /// Binds the folder edit to the form's separate write folder setting. The stored flag is
        /// written by radioButton1's handler, which runs when that button is unchecked.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            EdtFolder.DataBindings.Clear();
            if (this is TextExportForm)
            {
                EdtFolder._PropertyName = "TranTextWriteFolder";
            }
            else
            {
                EdtFolder._PropertyName = "WriteFolder";
            }
            
            EdtFolder.Do_UseBinding();

            // When the main form moves to its separate folder while a visible export form uses its
            // first option, that form is rebound to WriteFolder.
            if (TextExtensions.isNotNull(MainForm) && this == MainForm && MainForm.radioButton2.Checked && TextExtensions.isNotNull(TextExportForm.Current) && TextExportForm.Current.Visible && TextExportForm.Current.radioButton1.Checked)
            {
                TextExportForm.Current.EdtFolder.DataBindings.Clear();
                TextExportForm.Current.EdtFolder._PropertyName = "WriteFolder";
                TextExportForm.Current.EdtFolder.Do_UseBinding();
            }
        }
        #endregion
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out the toolbar, the option panel and the two grids, and wires the events. BtnTitle
		/// closes the form, and BtnDo, BtnMemoryDisp and BtnWriteXml share BtnDo_Click, which tells
		/// them apart by sender. The four category boxes share cBxKensaku_CheckedChanged. CBxSkip
		/// starts ticked and EdtFolder starts bound by name to WriteFolder.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextWriteForm));
			this.BarHeader = new StatefulToolStrip();
			this.BtnTitle = new MacroButton(this.components);
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.BtnDo = new MacroButton(this.components);
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.BtnMemoryDisp = new MacroButton(this.components);
			this.BtnWriteXml = new MacroButton(this.components);
			this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
			this.BtnKaijyo = new MacroButton(this.components);
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.Container1 = new System.Windows.Forms.SplitContainer();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.EdtFolder = new TextBoxWithButton();
			this.cBxWriteCaption = new BindingCheckBox();
			this.cBxAllTbl = new BindingCheckBox();
			this.cBxKanri = new BindingCheckBox();
			this.CBxSkip = new BindingCheckBox();
			this.cBxShuukei = new BindingCheckBox();
			this.cBxMaster = new BindingCheckBox();
			this.cBxTrans = new BindingCheckBox();
			this.Container2 = new System.Windows.Forms.SplitContainer();
			this.GridTxt = new System.Windows.Forms.DataGridView();
			this.Grid = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
			this.BarHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Container1)).BeginInit();
			this.Container1.Panel1.SuspendLayout();
			this.Container1.Panel2.SuspendLayout();
			this.Container1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Container2)).BeginInit();
			this.Container2.Panel1.SuspendLayout();
			this.Container2.Panel2.SuspendLayout();
			this.Container2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridTxt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// BarHeader
			// 
			this.BarHeader._AllUpOnClosing = true;
			this.BarHeader.ClickThrough = false;
			this.BarHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.BarHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BtnTitle,
			this.toolStripLabel1,
			this.BtnDo,
			this.toolStripLabel3,
			this.BtnMemoryDisp,
			this.BtnWriteXml,
			this.toolStripLabel4,
			this.BtnKaijyo,
			this.toolStripLabel2});
			this.BarHeader.Location = new System.Drawing.Point(0, 0);
			this.BarHeader.Name = "BarHeader";
			this.BarHeader.Size = new System.Drawing.Size(666, 25);
			this.BarHeader.TabIndex = 95;
			// 
			// BtnTitle
			// 
			this.BtnTitle._WriteSelectedRows = true;
			this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.BtnTitle.ForeColor = System.Drawing.Color.Teal;
			this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTitle.Name = "BtnTitle";
			this.BtnTitle.Size = new System.Drawing.Size(150, 22);
			this.BtnTitle.Text = MessageTranslator.TransMsg(26240);
			this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
			this.BtnTitle.Click += new System.EventHandler(this.BtnExit_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(12, 22);
			this.toolStripLabel1.Text = " ";
			// 
			// BtnDo
			// 
			this.BtnDo._WriteSelectedRows = true;
			this.BtnDo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnDo.ForeColor = System.Drawing.Color.Maroon;
			this.BtnDo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnDo.Name = "BtnDo";
			this.BtnDo.Size = new System.Drawing.Size(96, 22);
			this.BtnDo.Text = MessageTranslator.TransMsg(26241);
			this.BtnDo.ToolTipText = MessageTranslator.TransMsg(26242);
			this.BtnDo.Click += new System.EventHandler(this.BtnDo_Click);
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(12, 22);
			this.toolStripLabel3.Text = " ";
			// 
			// BtnMemoryDisp
			// 
			this.BtnMemoryDisp._WriteSelectedRows = true;
			this.BtnMemoryDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnMemoryDisp.Image = ((System.Drawing.Image)(resources.GetObject("GridHyouji.Image")));
			this.BtnMemoryDisp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnMemoryDisp.Name = "GridHyouji";
			this.BtnMemoryDisp.Size = new System.Drawing.Size(96, 22);
			this.BtnMemoryDisp.Text = MessageTranslator.TransMsg(35909);
			this.BtnMemoryDisp.Click += new System.EventHandler(this.BtnDo_Click);
			// 
			// BtnWriteXml
			// 
			this.BtnWriteXml._WriteSelectedRows = true;
			this.BtnWriteXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnWriteXml.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnWriteXml.Name = "BtnXML";
			this.BtnWriteXml.Size = new System.Drawing.Size(97, 22);
			this.BtnWriteXml.Text = MessageTranslator.TransMsg(26243);
			this.BtnWriteXml.ToolTipText = MessageTranslator.TransMsg(26244);
			this.BtnWriteXml.Click += new System.EventHandler(this.BtnDo_Click);
			// 
			// toolStripLabel4
			// 
			this.toolStripLabel4.Name = "toolStripLabel4";
			this.toolStripLabel4.Size = new System.Drawing.Size(12, 22);
			this.toolStripLabel4.Text = " ";
			// 
			// BtnKaijyo
			// 
			this.BtnKaijyo._WriteSelectedRows = true;
			this.BtnKaijyo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKaijyo.Image = ((System.Drawing.Image)(resources.GetObject("BtnKaijyo.Image")));
			this.BtnKaijyo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKaijyo.Name = "BtnKaijyo";
			this.BtnKaijyo.Size = new System.Drawing.Size(60, 22);
			this.BtnKaijyo.Text = MessageTranslator.TransMsg(26223);
			this.BtnKaijyo.ToolTipText = MessageTranslator.TransMsg(26224);
			this.BtnKaijyo.Click += new System.EventHandler(this.BtnKaijyo_Click);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(12, 22);
			this.toolStripLabel2.Text = " ";
			// 
			// Container1
			// 
			this.Container1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.Container1.Location = new System.Drawing.Point(39, 42);
			this.Container1.Name = "Container1";
			this.Container1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// Container1.Panel1
			// 
			this.Container1.Panel1.Controls.Add(this.radioButton2);
			this.Container1.Panel1.Controls.Add(this.radioButton1);
			this.Container1.Panel1.Controls.Add(this.panel2);
			this.Container1.Panel1.Controls.Add(this.cBxWriteCaption);
			this.Container1.Panel1.Controls.Add(this.cBxAllTbl);
			this.Container1.Panel1.Controls.Add(this.cBxKanri);
			this.Container1.Panel1.Controls.Add(this.CBxSkip);
			this.Container1.Panel1.Controls.Add(this.cBxShuukei);
			this.Container1.Panel1.Controls.Add(this.cBxMaster);
			this.Container1.Panel1.Controls.Add(this.cBxTrans);
			// 
			// Container1.Panel2
			// 
			this.Container1.Panel2.Controls.Add(this.Container2);
			this.Container1.Size = new System.Drawing.Size(800, 334);
			this.Container1.SplitterDistance = 128;
			this.Container1.TabIndex = 97;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.radioButton2.Location = new System.Drawing.Point(455, 19);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(141, 15);
			this.radioButton2.TabIndex = 16;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = MessageTranslator.TransMsg(36335);
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.radioButton1.Location = new System.Drawing.Point(455, 3);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(198, 15);
			this.radioButton1.TabIndex = 15;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = MessageTranslator.TransMsg(35611);
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.EdtFolder);
			this.panel2.Location = new System.Drawing.Point(455, 35);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(292, 38);
			this.panel2.TabIndex = 14;
			// 
			// EdtFolder
			// 
			this.EdtFolder.EditorWidth = 265;
			this.EdtFolder._Caption = MessageTranslator.TransMsg(26217);
			this.EdtFolder._DefNum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.EdtFolder._FieldType = AppGlobals.TFieldType.ftUnknown;
			this.EdtFolder._HintMsg = null;
			this.EdtFolder._Image = global::BRABERIO.Properties.Resources.Ten3;
			this.EdtFolder._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtFolder._LblPos = AppGlobals.EditLabelPos.Upper;
			this.EdtFolder.MaxValue = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.EdtFolder.MinValue = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.EdtFolder._PropertyName = "WriteFolder";
			this.EdtFolder._RowCount = 0;
			this.EdtFolder._StrVal = "";
			this.EdtFolder._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.EdtFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.EdtFolder.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtFolder.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.EdtFolder.Location = new System.Drawing.Point(3, 0);
			this.EdtFolder.Name = "EdtFolder";
			this.EdtFolder.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.EdtFolder.Size = new System.Drawing.Size(287, 33);
			this.EdtFolder.TabIndex = 8;
			this.EdtFolder.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.EdtFolder.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtFolder.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			this.EdtFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EdtFolder_KeyDown);
			// 
			// cBxWriteCaption
			// 
			this.cBxWriteCaption._PropertyName = "";
			this.cBxWriteCaption._Text = MessageTranslator.TransMsg(39408);
			this.cBxWriteCaption._UseSSBinding = false;
			this.cBxWriteCaption.AutoSize = true;
			this.cBxWriteCaption.Location = new System.Drawing.Point(455, 114);
			this.cBxWriteCaption.Name = "cBxWriteCaption";
			this.cBxWriteCaption.Size = new System.Drawing.Size(115, 16);
			this.cBxWriteCaption.TabIndex = 13;
			this.cBxWriteCaption.Text = MessageTranslator.TransMsg(39408);
			this.cBxWriteCaption.UseVisualStyleBackColor = true;
			this.cBxWriteCaption.CheckedChanged += new System.EventHandler(this.cBxWriteCaption_CheckedChanged);
			// 
			// cBxAllTbl
			// 
			this.cBxAllTbl._PropertyName = "";
			this.cBxAllTbl._Text = MessageTranslator.TransMsg(40183);
			this.cBxAllTbl._UseSSBinding = false;
			this.cBxAllTbl.AutoSize = true;
			this.cBxAllTbl.Location = new System.Drawing.Point(455, 96);
			this.cBxAllTbl.Name = "cBxAllTbl";
			this.cBxAllTbl.Size = new System.Drawing.Size(319, 16);
			this.cBxAllTbl.TabIndex = 12;
			this.cBxAllTbl.Text = MessageTranslator.TransMsg(40183);
			this.cBxAllTbl.UseVisualStyleBackColor = true;
			this.cBxAllTbl.CheckedChanged += new System.EventHandler(this.cBxAllTbl_CheckedChanged);
			// 
			// cBxKanri
			// 
			this.cBxKanri._PropertyName = "";
			this.cBxKanri._Text = MessageTranslator.TransMsg(32442);
			this.cBxKanri._UseSSBinding = false;
			this.cBxKanri.AutoSize = true;
			this.cBxKanri.Location = new System.Drawing.Point(23, 43);
			this.cBxKanri.Name = "cBxKanri";
			this.cBxKanri.Size = new System.Drawing.Size(120, 16);
			this.cBxKanri.TabIndex = 5;
			this.cBxKanri.Text = MessageTranslator.TransMsg(32442);
			this.cBxKanri.UseVisualStyleBackColor = true;
			this.cBxKanri.CheckedChanged += new System.EventHandler(this.cBxKensaku_CheckedChanged);
			// 
			// CBxSkip
			// 
			this.CBxSkip._PropertyName = "";
			this.CBxSkip._Text = MessageTranslator.TransMsg(29700);
			this.CBxSkip._UseSSBinding = false;
			this.CBxSkip.AutoSize = true;
			this.CBxSkip.Checked = true;
			this.CBxSkip.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CBxSkip.Location = new System.Drawing.Point(455, 78);
			this.CBxSkip.Name = "CBxSkip";
			this.CBxSkip.Size = new System.Drawing.Size(194, 16);
			this.CBxSkip.TabIndex = 11;
			this.CBxSkip.Text = MessageTranslator.TransMsg(29700);
			this.Hint.SetToolTip(this.CBxSkip, MessageTranslator.TransMsg(26247));
			this.CBxSkip.UseVisualStyleBackColor = true;
			// 
			// cBxShuukei
			// 
			this.cBxShuukei._PropertyName = "";
			this.cBxShuukei._Text = MessageTranslator.TransMsg(26231);
			this.cBxShuukei._UseSSBinding = false;
			this.cBxShuukei.AutoSize = true;
			this.cBxShuukei.Location = new System.Drawing.Point(23, 79);
			this.cBxShuukei.Name = "cBxShuukei";
			this.cBxShuukei.Size = new System.Drawing.Size(124, 16);
			this.cBxShuukei.TabIndex = 7;
			this.cBxShuukei.Text = MessageTranslator.TransMsg(26231);
			this.cBxShuukei.UseVisualStyleBackColor = true;
			this.cBxShuukei.CheckedChanged += new System.EventHandler(this.cBxKensaku_CheckedChanged);
			// 
			// cBxMaster
			// 
			this.cBxMaster._PropertyName = "";
			this.cBxMaster._Text = MessageTranslator.TransMsg(33979);
			this.cBxMaster._UseSSBinding = false;
			this.cBxMaster.AutoSize = true;
			this.cBxMaster.Location = new System.Drawing.Point(23, 23);
			this.cBxMaster.Name = "cBxMaster";
			this.cBxMaster.Size = new System.Drawing.Size(228, 16);
			this.cBxMaster.TabIndex = 4;
			this.cBxMaster.Text = MessageTranslator.TransMsg(33979);
			this.cBxMaster.UseVisualStyleBackColor = true;
			this.cBxMaster.CheckedChanged += new System.EventHandler(this.cBxKensaku_CheckedChanged);
			// 
			// cBxTrans
			// 
			this.cBxTrans._PropertyName = "";
			this.cBxTrans._Text = MessageTranslator.TransMsg(26218);
			this.cBxTrans._UseSSBinding = false;
			this.cBxTrans.AutoSize = true;
			this.cBxTrans.Location = new System.Drawing.Point(23, 61);
			this.cBxTrans.Name = "cBxTrans";
			this.cBxTrans.Size = new System.Drawing.Size(126, 16);
			this.cBxTrans.TabIndex = 6;
			this.cBxTrans.Text = MessageTranslator.TransMsg(26218);
			this.cBxTrans.UseVisualStyleBackColor = true;
			this.cBxTrans.CheckedChanged += new System.EventHandler(this.cBxKensaku_CheckedChanged);
			// 
			// Container2
			// 
			this.Container2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Container2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.Container2.Location = new System.Drawing.Point(0, 0);
			this.Container2.Name = "Container2";
			// 
			// Container2.Panel1
			// 
			this.Container2.Panel1.Controls.Add(this.GridTxt);
			// 
			// Container2.Panel2
			// 
			this.Container2.Panel2.Controls.Add(this.Grid);
			this.Container2.Size = new System.Drawing.Size(800, 202);
			this.Container2.SplitterDistance = 253;
			this.Container2.TabIndex = 0;
			// 
			// GridTxt
			// 
			this.GridTxt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.GridTxt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridTxt.Location = new System.Drawing.Point(0, 0);
			this.GridTxt.Name = "GridTxt";
			this.GridTxt.RowTemplate.Height = 21;
			this.GridTxt.Size = new System.Drawing.Size(253, 202);
			this.GridTxt.TabIndex = 1;
			this.GridTxt.SizeChanged += new System.EventHandler(this.GridTxt_SizeChanged);
			// 
			// Grid
			// 
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.Location = new System.Drawing.Point(0, 0);
			this.Grid.Name = "Grid";
			this.Grid.RowTemplate.Height = 21;
			this.Grid.Size = new System.Drawing.Size(543, 202);
			this.Grid.TabIndex = 0;
			// 
			// ETxtWrite
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1022, 514);
			this.Controls.Add(this.Container1);
			this.Controls.Add(this.BarHeader);
			this.Name = "ETxtWrite";
			this.Text = "ETxtWrite";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ETxtWrite_FormClosing);
			this.Load += new System.EventHandler(this.ETxtWrite_Load);
			this.Shown += new System.EventHandler(this.ETxtWrite_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ETxtWrite_KeyDown);
			this.Controls.SetChildIndex(this.BarHeader, 0);
			this.Controls.SetChildIndex(this.Container1, 0);
			((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
			this.BarHeader.ResumeLayout(false);
			this.BarHeader.PerformLayout();
			this.Container1.Panel1.ResumeLayout(false);
			this.Container1.Panel1.PerformLayout();
			this.Container1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Container1)).EndInit();
			this.Container1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.Container2.Panel1.ResumeLayout(false);
			this.Container2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Container2)).EndInit();
			this.Container2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridTxt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Static type handle for this form class.
		/// </summary>
		public static Type FormType = typeof(TextWriteForm);
    }
}
