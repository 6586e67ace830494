/*
 * Builds and configures a grid-based data control for a data-entry form, and saves the control's
 * search history. The constructor reads the owning form's settings and this grid's SQL definition.
 * It splits the main table text into a table name, a column prefix and a key field, creates the
 * row editors that suit that table, appends default attribute entries and wires the search panel
 * and toolbars. TDataHouse_Load runs once and finishes the setup that needs the grid and form in
 * place: field lists, read-only lists, splitter layout, tooltips, stored search history and column
 * positions looked up by name. WriteSearchHistory stores the history list inside a client-store
 * transaction, trimmed to the storage column's length.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using AlneNix;
using System.Reflection;
using static AlneNix.TextExtensions;

#endregion

namespace OrderEntry
{
	public partial class DataHouseControl : UserControl
	{
		public SortedList<string, TUserSQL> UserSQLList = new SortedList<string, TUserSQL>();
		public SortedList<string, ImeMode> ImeList = new SortedList<string, ImeMode>();

		public string KeyWord = "";
		public string SelectWorkStr = "";
		public string FromWorkStr = "";
		public string WhereWorkStr = "";
		public string OrderByWorkStr = "";
		public string GroupByWorkStr = "";
		public string UnionOrgStr = "";
		public string UnionActStr = "";
		public string HavingOrgStr = "";
		public string HavingWorkStr = "";
		public string FamilyStr1 = "";
		public string FamilyStr2 = "";
		public string FamilyStr3 = "";
		public string NoDispStr = "";

		public bool CanChangeSQL = true;
		public bool CanChangeUserWhere = true;
		public List<string> NoDispList = new List<string>();

		public List<string> RequiredList = new List<string> { };
		public SortedList<string, string> FieldtypeList = new SortedList<string, string>();

		public List<string> OrgFieldList = new List<string> { };
		public string WhereAddStr = "";
		public string LinkSQL = "";

		public int FixCol = 1;

		/// <summary>
		/// The position fields stay -1 until TDataHouse_Load finds both the named grid column and
		/// the matching flag column in Database.Table, so -1 means that feature is off for this
		/// grid.
		/// </summary>
		public int HyoujiRow = -1;
		public int BunrPos = -1;
		public int SeibPos = -1;
		public int KSeibPos = -1;
		/// <summary>
		/// Unlike the other positions, this and KVol0Pos are set to 999 rather than a column index,
		/// only as a marker that HVOL and KVOL (or KVOL0) exist alongside a seiban column.
		/// </summary>
		public int KVolPos = -1; // KVOL
		public int KVol0Pos = -1; // KVOL0
		public int FukusuuPos = -1;
		public int NextBumoPos = -1;
		public int LinkSlipPos = -1;
		public int KLinkSlipPos = -1;
		public int KoRirekiPos = -1;
		public int KKoRirekiPos = -1;
		public int KBanPos1 = -1;
		public int KBanPos2 = -1;
		public int KouteiPos = -1;

		public List<string> LstMainTblField = new List<string> { };
		public bool isFirst = true;
		public string FilterAriJogaiStr = "";
		public bool ClearLinkSQLByHeaderWhereStr = true;

		/// <summary>
		/// Checked at the top of TDataHouse_Load and cleared inside it, so later Load calls return
		/// at once instead of wiring the handlers again.
		/// </summary>
		private bool loadPending = true;

		public bool CommitOnDoSQL = true;

		public SortedList<string, TFrmMsgRc> SearchFieldListOfEfld = new SortedList<string, TFrmMsgRc>();
		public List<string> CalendarBtnTypeFieldListOfEfld = new List<string>();
		public List<string> TenKeyBtnTypeFieldListOfEfld = new List<string>();
		public SortedList<string, TFrmMsgRc> UserSearchFormFieldListOfEfld = new SortedList<string, TFrmMsgRc>();

		public QueryState Flags = new QueryState();
		public List<string> ColumnsReadOnlyList = new List<string>();
		public List<string> MeisaiReadOnlyList = new List<string>();
		public List<string> BaseReadOnlyList = new List<string>();

		/// <summary>
		/// The condition 1=2 matches no row, so a query built from this default returns an empty
		/// result until a real condition replaces it.
		/// </summary>
		public string OrgWhereStr = "WHERE 1=2";

		public bool isTxTable = true;
		public bool NoWritePos = true;

		/// <summary>
		/// These helpers are taken from AlneNix.AppStartup and SharedState when the control is
		/// created, not passed in by the caller.
		/// </summary>
		public InventoryCalculator Sql = AlneNix.AppStartup.LedgerDb;
		private AlneNix.ContStore IdGenerator = AlneNix.AppStartup.ClientDb;
		private AppUtilities Messenger = AlneNix.AppStartup.Ui;
		private FormManager ColumnHelper = SharedState.Vocabulary;
		private FunctionCatalog logger = AlneNix.AppStartup.FileLib;
		/// <summary>
		/// Created disabled; the constructor's last step attaches OnEditTimerTick, and the timer
		/// does nothing until something enables it.
		/// </summary>
		private System.Windows.Forms.Timer editTimer = new System.Windows.Forms.Timer() { Enabled = false };
		/// <summary>
		/// Filled by LoadSearchHistory during load and written back by WriteSearchHistory.
		/// </summary>
		private List<SearchCondition> searchHistory = new List<SearchCondition>();
		private string lastKeyWhere = "";
		public string[] NoWriteFields = new string[] { "PORDER", "PEDA", "KBAN", "BUN", "CODE", "NAME" };
		/// <summary>
		/// Without a form, only a plain DataRowEditor bound to the grid is set up and the
		/// constructor returns early. With a form, it also names the parts, loads the SQL
		/// definition, picks the row editor types and wires the events.
		/// </summary>
		public DataHouseControl(DataEntryForm _Frm = null, bool _UseMei = false, Panel _PnlM = null, Panel _PnlG = null, SplitPanelControl _PnlBase = null, bool UseBtnAll = false, int _gNum = 0, DataHouseControl aDh = null, InventoryCalculator LL_Dh = null)
		{
			if (DesignMode) return;

			InitializeComponent();
			SuspendLayout();
			Grid.OwnerDh = this;
			// A null LL_Dh falls back to the shared ledger database, so later calls such as DhName
			// and X_TblHenkan always have an instance.
			if (LL_Dh == null) LL_Dh = AlneNix.AppStartup.LedgerDb;
			if (_Frm != null)
			{
				ConfigSettings = _Frm.SystemSettings;
			}
			else
			{
				ConfigSettings = AlneNix.AppStartup.Network;
				Database = new DataRowEditor(LL_Dh);
				Database.Grid = Grid;
				Flags = new QueryState();
				return;
			}

			Location = new Point(100, 100);
			Dock = DockStyle.None;
			Size = new Size(10, 10);

			Grid.OwnerDh = this;

			FrmName = _Frm.Name;
			OwnerFrm = _Frm;

			gNum = _gNum;
			// Name comes from the form name and gNum, and it is then used as the prefix for child
			// control names and as a key for stored settings.
			Name = LL_Dh.DhName(FrmName, gNum);
			IsUserForm = _Frm.IsUserForm;

			Grid.Name = _Frm.Name + "_" + Name + "_grid";
			Navigator.BindingSource = bSrc;

			// Tab indexes count up from AppGlobals.tabi, e.g. 5 gives the navigator 5, the search
			// strip 6 and the sort bar 7; the local counter is not written back.
			int _tabindex = AlneNix.AppGlobals.tabi;
			Navigator.Name = Name + "_" + Navigator.Name;
			Navigator.TabIndex = _tabindex; ++_tabindex;
			SearchStrip.Name = Name + "_" + SearchStrip.Name;
			SearchStrip.TabIndex = _tabindex; ++_tabindex;
			BarSort.Name = Name + "_" + BarSort.Name;
			CmbSort.Name = Name + "_" + CmbSort.Name;
			BarSort.TabIndex = _tabindex; ++_tabindex;

			Permissions = AlneNix.AppStartup.Sessions;

			if (_UseMei)
			{
				if (_PnlM == null) Messenger.MsgS("UseMei daga _PnlM ga null desu", null);
				MeisaiPanel = _PnlM;
			}
			else
			{
				MeisaiPanel = null;
			}

			GridPanel = _PnlG;
			PnlBase = _PnlBase;
			this.UseBtnAll = UseBtnAll;
			BtnAll.Visible = UseBtnAll;

			AlterDh = aDh;
			// The SQL text for this grid is loaded before the string normalising below, and
			// MemoSQL keeps it for later comparison with AlterDh.
			MemoSQL.Text = FormFieldConfig.EachDataHouse(FrmName, this, _gNum, true, 0, LL_Dh, false);
			if (TextExtensions.isNotNull(MemoSQL.Text.Trim()) && AlterDh != null) { Messenger.MsgS("AlterDh ga setteisareteirunoni SQL bun mo Settei sareteimasu", null); }


			// A leading space keeps these pieces from running into the preceding keyword when they
			// are joined into a statement; the ORDER BY text only gets one when it is not empty.
			if (!FromOrgStr.StartsWith(" ")) FromOrgStr = @" " + FromOrgStr;
			if (!WhereOrgStr.StartsWith(" ")) WhereOrgStr = @" " + WhereOrgStr;
			if (TextExtensions.isNotNull(OrderByOrgStr) && !OrderByOrgStr.StartsWith(" ")) OrderByOrgStr = @" " + OrderByOrgStr;

			// One occurrence of the word where is removed, so WhereOrgStr holds only the condition
			// text.
			WhereOrgStr = TextExtensions.ReplaceOnce(WhereOrgStr, @"where", @"", true);
			// The raw table text is cut into pieces: the first piece before a space goes through
			// X_TblHenkan to become MainTblStr, and the next piece becomes Betumei. What remains
			// is KeyField.
			KeyField = MainTblStr;
			MainTblStr = LL_Dh.X_TblHenkan(Messenger.CutStr(@" ", ref KeyField), true, true);
			Betumei = Messenger.CutStr(ref KeyField);
			// Betumei gets a trailing dot so it can prefix column names, e.g. "T" becomes "T.";
			// KeyWord is then "T." + "ID" = "T.ID" when KeyField is "ID".
			if (TextExtensions.isNotNull(Betumei) && !Betumei.EndsWith(".")) Betumei += ".";
			if (TextExtensions.isNotNull(KeyField)) KeyWord = Betumei + KeyField;

			var CheckMultiPlant = AlneNix.AppStartup.Opt.MultiPlant;
			// For tables in the local set, a USERID condition for the current user is joined to
			// the where text, so each user sees only their own rows.
			if (TextExtensions.In(MainTblStr, AppGlobals.LocalTblSet))
			{
				isLocal = true;
				WhereOrgStr = LL_Dh.SQL.BetweenAnd(WhereOrgStr, " " + Betumei + "USERID=" + LL_Dh.QuoteValue(AlneNix.AppGlobals.MyUserID));
			}

			// WhereActStr starts as a copy of the normalised original condition, including any
			// user restriction added just above.
			WhereActStr = WhereOrgStr;

			// The navigator buttons are removed when the user lacks read-write rights for the
			// form's function, the form is view-only, or both grid and detail are read-only
			// (except on DictionaryForm).
			if (!AlneNix.AppStartup.Sessions.MyKengenRW(OwnerFrm.ThisFunc)
				|| AppGlobals.ViewFrmList.Contains(OwnerFrm.Name)
				|| (ReadOnlyMei && ReadOnlyGrid && !ReferenceEquals(OwnerFrm, DictionaryForm.Frm))
				)
			{
				DeleteNVBtns();
			}

			// AlterDh supplies the whole query definition instead; this happens after WhereActStr
			// was set, so WhereActStr keeps the value computed above.
			if (AlterDh != null)
			{
				SelectOrgStr = AlterDh.SelectOrgStr;
				FromOrgStr = AlterDh.FromOrgStr;
				MainTblStr = AlterDh.MainTblStr;
				WhereOrgStr = AlterDh.WhereOrgStr;
				OrderByOrgStr = AlterDh.OrderByOrgStr;
				MemoSQL.Text = AlterDh.MemoSQL.Text;
				MemoWhere.Text = AlterDh.MemoWhere.Text;
				Betumei = AlterDh.Betumei;
				KeyField = AlterDh.KeyField;
				KeyWord = AlterDh.KeyWord;
			}

			Type tt;
			if (!DesignMode)
			{
				tt = null;
				// Three separate editors are made for the same table: Database for the displayed
				// rows, AddDb and DelDb, each given the table name.
				if (MainTblStr == AlneNix.AppStartup.MngeTbl)
				{
					Database = new MngeData2(AlneNix.AppStartup.ReportDb);
					Database.tName = MainTblStr;
					AddDb = new MngeData2(AlneNix.AppStartup.ReportDb);
					AddDb.tName = MainTblStr;
					DelDb = new MngeData2(AlneNix.AppStartup.ReportDb);
					DelDb.tName = MainTblStr;
				}
				else
				{
					// The editor type is looked up by table name and created with
					// Activator.CreateInstance, which needs a public parameterless constructor;
					// the cast throws if the type does not derive from DataRowEditor.
					if (MainTblStr != "") tt = Messenger.GetAllDataType(MainTblStr);
					if (tt != null)
					{
						Database = (DataRowEditor)Activator.CreateInstance(tt);
						Database.tName = MainTblStr;
						AddDb = (DataRowEditor)Activator.CreateInstance(tt);
						AddDb.tName = MainTblStr;
						DelDb = (DataRowEditor)Activator.CreateInstance(tt);
						DelDb.tName = MainTblStr;
					}
					else
					{
						// When no type is found, a message is shown unless this is a user form,
						// the table view form, the main form, or the table name is empty. A
						// generic DataRowEditor is used and isTxTable becomes false.
						if (!IsUserForm && !(ReferenceEquals(OwnerFrm, TableViewForm.Frm) || ReferenceEquals(OwnerFrm, MainForm7.Instance)) && MainTblStr != "")
						{
							Messenger.MsgS(AlneNix.MessageTranslator.TransMsg(30005) + MainTblStr + "\r\n" + AlneNix.MessageTranslator.TransMsg(30006), null);
						}
						Database = new DataRowEditor(LL_Dh);
						Database.tName = MainTblStr;
						AddDb = new DataRowEditor();
						AddDb.tName = MainTblStr;
						DelDb = new DataRowEditor();
						DelDb.tName = MainTblStr;
						isTxTable = false;
					}
				}
			}

			// The database connection is chosen by table name: the management table uses ReportDb,
			// the cont table ClientDb, the journal table GeneralDb and every other table LL_Dh.
			// This also runs for the MngeData2 editors built above.
			if (MainTblStr == AlneNix.AppStartup.MngeTbl)
			{
				Database.SetDBCtrl(AlneNix.AppStartup.ReportDb);
			}
			else if (MainTblStr == AlneNix.AppStartup.ContTbl)
			{
				Database.SetDBCtrl(AlneNix.AppStartup.ClientDb);
			}
			else if (MainTblStr == AlneNix.AppStartup.JrnlTbl)
			{
				Database.SetDBCtrl(AlneNix.AppStartup.GeneralDb);
			}
			else
			{
				Database.SetDBCtrl(LL_Dh);
			}

			Database.Betumei = Betumei;
			Database.Grid = Grid;

			// For each listed field present in GrdFieldStr with no entry yet in ZokuseiStr, a
			// ",FIELD=n;U" entry is appended. E.g. an empty ZokuseiStr with GrdFieldStr
			// ",CODE,NOTE" becomes ",NOTE=2;U", then "NOTE=2;U" after the leading comma is
			// removed.
			var bAttrib = false;
			if (TextExtensions.Pos(ZokuseiStr, @"NOTE=", false) < 0 && GrdFieldStr.Contains(@",NOTE"))
			{
				ZokuseiStr = ZokuseiStr + @",NOTE=2" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"ANOTE=", false) < 0 && GrdFieldStr.Contains(@",ANOTE"))
			{
				ZokuseiStr = ZokuseiStr + @",ANOTE=2" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"ERESULT=", false) < 0 && GrdFieldStr.Contains("ERESULT"))
			{
				ZokuseiStr = ZokuseiStr + @",ERESULT=5" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"ANSERR=", false) < 0 && GrdFieldStr.Contains("ANSERR"))
			{
				ZokuseiStr = ZokuseiStr + @",ANSERR=3" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"ERRSTATE=", false) < 0 && GrdFieldStr.Contains("ERRSTATE"))
			{
				ZokuseiStr = ZokuseiStr + @",ERRSTATE=3" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"USERNOTE=", false) < 0 && GrdFieldStr.Contains("USERNOTE"))
			{
				ZokuseiStr = ZokuseiStr + @",USERNOTE=5" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"SYSNOTE=", false) < 0 && GrdFieldStr.Contains("SYSNOTE"))
			{
				ZokuseiStr = ZokuseiStr + @",SYSNOTE=2" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.Pos(ZokuseiStr, @"ASYSNOTE=", false) < 0 && GrdFieldStr.Contains("ASYSNOTE"))
			{
				ZokuseiStr = ZokuseiStr + @",ASYSNOTE=2" + @";U";
				bAttrib = true;
			}
			if (TextExtensions.isNotNull(ZokuseiStr))
			{
				if (ZokuseiStr.StartsWith(","))
				{
					ZokuseiStr = ZokuseiStr.Remove(0, 1);
				}

				// Written only when something was appended, as a public attribute under "ALL",
				// together with the item count of GrdFieldStr.
				if (bAttrib) IdGenerator.WriteCnt(@"ALL", FrmName, Name, @"Zokusei", gNum.ToString(), 0, Messenger.ConvD(Messenger.GetItemsCount(GrdFieldStr)), ZokuseiStr, AlneNix.AppGlobals.AttribType.pub);
			}
			bAttrib = false;

			// Three integers are cut from EditSizeStr in order: width, height, left. Any of them
			// read as 0 falls back to the matching ConfigSettings value.
			EditWidth = Messenger.CutInt(ref EditSizeStr);
			EditHeight = Messenger.CutInt(ref EditSizeStr);
			EditLeft = Messenger.CutInt(ref EditSizeStr);

			if (EditWidth == 0) EditWidth = ConfigSettings.EditWidth;
			if (EditHeight == 0) EditHeight = ConfigSettings.EditHeight;
			if (EditLeft == 0) EditLeft = ConfigSettings.EditBxLeft;


			Dict = new Dictionary<string, EditDbControl>();

			SearchPanel.Name = Name + "_" + SearchPanel.Name;
			SearchPanel._HeaderText = SearchPanel._HeaderText + @"(" + TabTitleStr + @")";

			SearchPanel.BtnDo.Click += On_spBtnDoKaijyo_Click;
			SearchPanel.BtnClear.Click += On_spClear_Click;

			// All ten selection rows share the same handler.
			SearchPanel.Select0.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select1.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select2.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select3.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select4.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select5.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select6.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select7.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select8.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;
			SearchPanel.Select9.BtnSelectTorikomi.Click += On_BtnTorikomi_Click;

			// Needs Database to exist, so it must stay after the editor selection above.
			AlneNix.AppStartup.Transactions.InitializeKanzan(Database);

			SearchStrip.BtnV.Image = global::BRABERIO.Properties.Resources.Kensaku;
			SearchStrip.BtnV.Click += OnSelectToolBarChanged;
			BarSort.BtnV.Image = global::BRABERIO.Properties.Resources.Sort;

			BtnSibori.Image = global::BRABERIO.Properties.Resources.Siborikomi;
			BtnQuick.Image = global::BRABERIO.Properties.Resources.Quick;
			BtnQuick.CheckedChanged += On_BtnQuick_CheckedChanged;

			BarUser.Name = Name + "_" + BarUser.Name;
			BarUser.BtnV.Image = global::BRABERIO.Properties.Resources.User;
			OwnerFrm.SetHint((ToolStripItem)BarUser.BtnV, AlneNix.MessageTranslator.TransMsg(30007) + AlneNix.MessageTranslator.TransMsg(2174) + AlneNix.MessageTranslator.TransMsg(30008));
			BarUser.BtnV.Click += OnUserBarClick;

			BarDesName.Name = Name + "_" + BarDesName.Name;
			BarDesName.BtnV.Image = global::BRABERIO.Properties.Resources.DesName;
			OwnerFrm.SetHint((ToolStripItem)BarDesName.BtnV, AlneNix.MessageTranslator.TransMsg(30009) + AlneNix.MessageTranslator.TransMsg(2174) + AlneNix.MessageTranslator.TransMsg(28221));
			BarDesName.BtnV.Click += OnUserBarClick;

			// Required fields come from RequiredFieldStr when set, otherwise from the table
			// definition's required list; GetFieldRequiredOfEfld then updates the list by
			// reference for this form and grid.
			if (TextExtensions.isNotNull(RequiredFieldStr)) TextExtensions.MakeListFrom(RequiredList, RequiredFieldStr);
			else if (TextExtensions.isNotNull(Database.tName))
			{
				var itms = AlneNix.AppStartup.Teigi.GetTable(Database.tName);
				if (TextExtensions.isNotNull(itms)) RequiredList = itms.GetFieldRequiredList;
			}
			Messenger.GetFieldRequiredOfEfld(ref RequiredList, FrmName, gNum);

			editTimer.Tick += OnEditTimerTick;
		}

		/// <summary>
		/// Setup that needs the finished form. ReadPos, LoadUserSql, AddSearchFieldList and
		/// MakeColumnsReadOnlyList run in this order, and AddSearchFieldList runs again after
		/// SetMeiPnl when a detail panel exists.
		/// </summary>
		public void TDataHouse_Load(object sender, EventArgs e)
		{
			if (!loadPending) return;

			// Alternating row colouring is cleared when the form does not use it or the table is
			// the Cst2 table.
			if (!OwnerFrm.FrmCnt.SetColor2Rows || TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.Cst2Tbl }))
			{
				Grid.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;
			}

			LstMainTblField.Clear();
			if (TextExtensions.isNotNull(Database.tName))
			{
				// Field names are loaded only for transaction tables or user forms; otherwise
				// LstMainTblField stays empty.
				if (isTxTable || IsUserForm)
				{
					LstMainTblField = AlneNix.AppStartup.Teigi.GetTable(Database.tName).GetFieldNameList;
				}
			}

			// A non-empty SelectOrgStr makes the main select list "*".
			if (SelectOrgStr != "") SelectStrMain = "*";

			if (GridPanel != null)
			{
				ColumnHelper.SetFill(Grid, GridPanel);
			}
			else
			{
				Grid.Dock = DockStyle.Fill;
			}

			ReadPos();
			LoadUserSql();

			AddSearchFieldList();
			MakeColumnsReadOnlyList();

			if (MeisaiPanel != null)
			{
				SetMeiPnl(FrmName, MeisaiPanel);
				AddSearchFieldList();
			}

			Grid.CellValueChanged += OnCellValueChanged;
			Grid.CellEnter += On_g_CellEnter;
			EditField.VisibleChanged += UpdateEditFieldCaption;
			EditField.Host = this;

			SetReadOnlyAndColor(OwnerFrm.ThisFunc);

			// Cleared before the remaining steps, so an exception after this point does not make
			// the next Load call repeat the work above.
			loadPending = false;


			SearchStrip.BtnV.ToolTipText = AlneNix.MessageTranslator.TransMsg(30010) + AlneNix.MessageTranslator.TransMsg(2174) + AlneNix.MessageTranslator.TransMsg(30011);
			BarSort.BtnV.ToolTipText = AlneNix.MessageTranslator.TransMsg(36818) + AlneNix.MessageTranslator.TransMsg(2174) + AlneNix.MessageTranslator.TransMsg(36819);

			ComboOpe.Items.AddRange(new object[] { AppGlobals.cEQStr, AppGlobals.cPEQStr, AppGlobals.cIncStr, AppGlobals.cLGStr, AppGlobals.cSMLStr });
			ComboOpe.Text = AlneNix.AppGlobals.cPEQStr;
			BtnNot.Text = AppGlobals.cNotStr;

			MemoSQL.KeyDown += OnSearchKeyDown2;
			MemoWhere.KeyDown += OnSearchKeyDown2;

			// With a detail panel, the splitter position is restored from private settings (200 if
			// none is stored). Without one, the first panel and the splitter are collapsed and
			// hidden.
			if (PnlBase != null)
			{
				if (MeisaiPanel != null)
				{
					PnlBase.SplitterDistance = IdGenerator.GetInt(FrmName, Name, @"SplitterDistance" ,200 ,AlneNix.AppGlobals.AttribType.prv);
				}
				else
				{
					PnlBase.SplitterDistance = 0;
					PnlBase.Splitter.Height = 0;
					PnlBase.Panel2.Top = 0;
					if (PnlBase.Panel1 != null) PnlBase.Panel1.Visible = false;
					PnlBase.Splitter.Visible = false;
				}
			}

			if (Grid != null)
			{
				Grid.ColumnWidthChanged += OnColumnDisplayIndexChanged;
				Grid.ColumnDisplayIndexChanged += OnColumnWidthChanged;

				Grid.EditingControlShowing += ApplyEditingControlState;
			}

			if (PnlBase != null)
			{
				PnlBase.Splitter.Move += OnSplitterMoved;
			}

			Navigator.Tag = this;
			nvAdd.Tag = this;
			nvCancel.Tag = this;
			nvCopy.Tag = this;
			nvDel.Tag = this;
			nvPut.Tag = this;
			EditField.Tag = this;
			BtnAll.Tag = this;

			ConfigSettings.SetHint(nvAdd, "Insert");
			var strPostfix = "";
			var sTemp = "";
			// The Ctrl+Delete hint and the setting note are appended to the delete tooltip only
			// when HideDeleteButton is 0.
			if (ConfigSettings.HideDeleteButton == 0)
			{
				sTemp = "\r\n" + Messenger.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(43830) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43831), AlneNix.AppStartup.Pipeline.HideDeleteButton);
				strPostfix = "<Ctrl + Delete>" + sTemp;
			}
			else
			{
				strPostfix = "";
				sTemp = "";
			}
			nvDel.ToolTipText = nvDel.ToolTipText + strPostfix;
			ConfigSettings.SetHint(nvPut, ConfigSettings.KeyPost);
			ConfigSettings.SetHint(nvCopy, ConfigSettings.KeyCopy);
			ConfigSettings.SetHint(nvCancel, ConfigSettings.KeyCancel);
			ConfigSettings.SetHint(BtnAll, ConfigSettings.KeyAll);

			// When the form does not use BarDesName, the bar is removed from the header and
			// disposed, so it must not be used after this.
			if (!OwnerFrm.FrmCnt.UseBarDesName)
			{
				BarDesName.Visible = false;
				OwnerFrm.PnlHeader.Controls.Remove(BarDesName);
				BarDesName.Dispose();
			}
			else
			{
				BarDesName.Visible = true;
				ConfigSettings.SetHint(BtnDesKansei, ConfigSettings.KeyKansei);
				ConfigSettings.SetHint(BtnDesKout, ConfigSettings.KeyKout);
				ConfigSettings.SetHint(BtnDesShousai, ConfigSettings.KeyShousai);
				ConfigSettings.SetHint(BtnDesHatu, ConfigSettings.KeyHatu);
				ConfigSettings.SetHint(BtnDesGai, ConfigSettings.KeyGai);
				ConfigSettings.SetHint(BtnDesShikyu, ConfigSettings.KeyShikyu);
			}

			#region EditVal

			EditVal.Name = "EditVal";
			EditVal.valueCombo.ToolTipText = AlneNix.MessageTranslator.TransMsg(30012) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43734);
			EditVal.valueCombo.KeyDown += OnSearchKeyDown;
			EditVal.TextBox.Width = ConfigSettings.EditSearchWidth;
			EditVal.valueCombo.Width = ConfigSettings.EditSearchWidth;
			EditVal.MouseDown += OnSearchMouseUp;
			EditVal.GotFocus += OnSearchEnter;
			EditVal.LostFocus += OnHistoryLeave;

			#endregion

			filterCombo.Visible = false;
			filterCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			filterCombo.BackColor = Color.Ivory;
			filterCombo.SelectionChangeCommitted += OnSearchItemChanged;

			// The stored history is read first and then shown in the list.
			LoadSearchHistory();
			RefreshHistoryList(searchHistory);

			// Grid and detail read-only settings are applied again after the rest of the setup.
			if (ReadOnlyGrid || ReadOnlyMei)
			{
				SetReadOnlyAndColor(true, ReadOnlyGrid, true, ReadOnlyMei);
			}

			// Each position is the grid column's index, set only when the table also has the flag
			// column, e.g. DOSEIBAN for the seiban columns.
			if (Grid.Columns.Contains(AlneNix.AppGlobals.KSeibanFld) && Database.Table.Columns.Contains("DOSEIBAN")) KSeibPos = Grid.Columns[AlneNix.AppGlobals.KSeibanFld].Index;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.SeibanFld) && Database.Table.Columns.Contains("DOSEIBAN")) SeibPos = Grid.Columns[AlneNix.AppGlobals.SeibanFld].Index;
			if (SeibPos >= 0 && Database.Table.Columns.Contains("HVOL") && Database.Table.Columns.Contains("KVOL")) KVolPos = 999;
			if (SeibPos >= 0 && Database.Table.Columns.Contains("HVOL") && Database.Table.Columns.Contains("KVOL0")) KVol0Pos = 999;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.FukusuuFld) && Database.Table.Columns.Contains("DOFUKUSUU")) FukusuuPos = Grid.Columns[AlneNix.AppGlobals.FukusuuFld].Index;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.NextBumoFld) && Database.Table.Columns.Contains("DOFUKUSUU")) NextBumoPos = Grid.Columns[AlneNix.AppGlobals.NextBumoFld].Index;

			if (Grid.Columns.Contains(AlneNix.AppGlobals.KLinkFld) && Database.Table.Columns.Contains("LINKSLIP")) KLinkSlipPos = Grid.Columns[AlneNix.AppGlobals.KLinkFld].Index;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.LinkFld) && Database.Table.Columns.Contains("LINKSLIP")) LinkSlipPos = Grid.Columns[AlneNix.AppGlobals.LinkFld].Index;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.KRirekiFld) && Database.Table.Columns.Contains("DORIREKIKO")) KKoRirekiPos = Grid.Columns[AlneNix.AppGlobals.KRirekiFld].Index;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.RirekiFld) && Database.Table.Columns.Contains("DORIREKIKO")) KoRirekiPos = Grid.Columns[AlneNix.AppGlobals.RirekiFld].Index;

			if (Grid.Columns.Contains(AlneNix.AppGlobals.KBan1Fld) && Database.Table.Columns.Contains("KBAN")) KBanPos1 = Grid.Columns[AlneNix.AppGlobals.KBan1Fld].Index;
			if (Grid.Columns.Contains(AlneNix.AppGlobals.KBan2Fld) && Database.Table.Columns.Contains("KBAN")) KBanPos2 = Grid.Columns[AlneNix.AppGlobals.KBan2Fld].Index;

			// KouteiPos is set only on these four forms and only when the grid has the process
			// column.
			if (TextExtensions.In(OwnerFrm, new Form[] { JikaForm.Instance, TankForm.Instance, ApplyOrderForm.Instance, AllocationForm3.Current })
				&& Grid.Columns.Contains(AlneNix.AppGlobals.KouteiFld))
				KouteiPos = Grid.Columns[AlneNix.AppGlobals.KouteiFld].Index;

			if (ConfigSettings.ColorRequiredField)
			{
				SetRequiredColor(false);
			}

			// With a positive maximum, the all-data button text includes the count.
			if (ConfigSettings.MaxDataCount > 0)
			{
				BtnAll.Text = AlneNix.MessageTranslator.TransMsg(39496) + ConfigSettings.MaxDataCount + AlneNix.MessageTranslator.TransMsg(385);
			}

			// When display values may not be copied, grid copying to the clipboard is turned off
			// entirely.
			if (!ConfigSettings.CopyDisplayValue)
			{
				Grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
			}
		}

		private void OnSearchItemChanged(object sender, EventArgs e)
		{
			ApplySearchItem();
		}

		/// <summary>
		/// Restores a saved search condition: field, value, operator and NOT flag. A negative
		/// SelectedIndex means nothing is chosen and nothing changes.
		/// </summary>
		private void ApplySearchItem()
		{
			if (filterCombo.SelectedIndex < 0) return;
			var gg = (SearchCondition)filterCombo.SelectedItem;
			EditVal.SetEdt(this, gg.fld);
			EditField.Text = gg.fld;
			if (EditVal._isCombo)
			{
				// The selected index is saved before the value combo takes focus and put back
				// afterwards, so filterCombo stays on the chosen entry.
				var c = filterCombo.SelectedIndex;
				EditVal.valueCombo.Text = gg.val;
				EditVal.valueCombo.Focus();
				filterCombo.SelectedIndex = c;
			}
			else
			{
				EditVal.Text = gg.val;
				EditVal.Focus();
			}
			EditVal.Text = gg.val;
			ComboOpe.Text = gg.jouken;
			BtnNot.Checked = gg.isNot;
		}

		#region WriteSearchHistory
		/// <summary>
		/// Saves the history for the current user, form and control in one client-store
		/// transaction. A DbOperationException rolls it back and shows an error; other exceptions
		/// are not caught.
		/// </summary>
		public void WriteSearchHistory()
		{
			// An empty history writes nothing, so any value already stored stays as it was.
			if (TextExtensions.isNull(searchHistory) || searchHistory.Count == 0) return;

			string id = @"WriteHistory";

			try
			{
				IdGenerator.BeginTrans(id);

				var ss = new StringBuilder();

				var cnt = 0;
				// The limit is the defined length of the TEXTVAL field of the cont table, the
				// column that holds the joined text.
				var maxlen = AlneNix.AppStartup.Teigi.GetField(AlneNix.AppStartup.ContTbl, @"TEXTVAL").Length;
				foreach (var itm in searchHistory)
				{
					// Line breaks inside an entry are replaced by a [CrLf] token, so each entry
					// stays on one stored line.
					var v = itm.ItemValue.Replace("\r\n", @"[CrLf]");
					// The +2 counts the line break AppendLine adds. With a limit of 100 and
					// entries of 40, 50 and 10 characters: 42 fits, 42+52=94 fits, 94+12=106
					// stops. The loop breaks at the first entry that does not fit, and later
					// entries are dropped.
					if (cnt + v.Length + 2 >= maxlen) break;
					ss.AppendLine(v);
					cnt += v.Length + 2;
				}

				// Stored as a private value keyed by user, form, "PNLHEADER" and Name plus
				// "_SEARCH_HISTORY", so each grid keeps its own history.
				IdGenerator.WriteCnt(AlneNix.AppGlobals.MyUserID, FrmName, "PNLHEADER", Name + "_SEARCH_HISTORY", "", 0, 0, ss.ToString(), AlneNix.AppGlobals.AttribType.prv);

				IdGenerator.EndTrans(id);
			}
			catch (DbOperationException e)
			{
				((AlneNix.SqlBuilder)IdGenerator).RBTrans(id);
				AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(43735), e, 0);
			}
		}
		#endregion
	}
}
