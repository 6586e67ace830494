/*
 * Edits item template trees. MainDh shows template rows, and each row's SAIKILVL path (a
 * five-digit root, then a colon and three digits per level) gives its place under its OYACODE
 * parent. SubDh shows the process rows of the current record. On row validation and on delete,
 * those process rows are copied into MainData's KOUT-prefixed columns, numbered 1 to
 * AppGlobals.KouteiSuu. EachValidatingChk fills dependent fields from master tables as fields
 * change, EachCheckUpdateRecord pools rule errors before a save, and EachCheckAfterUpdate carries
 * a code change through the tree. BtnDataTuika_Click copies a whole tree into TogoTbl with a
 * recursive query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {
	/// <summary>
	/// Form whose tree operations read and write AppStartup.TmplTbl rows through the SAIKILVL path.
	/// Its DataEntryForm overrides add tree-aware insert and delete, per-field lookups and save
	/// checks on top of the base grid editing.
	/// </summary>
	public class ItemMasterForm : DataEntryForm {

		public static Type FormType = typeof(ItemMasterForm);
		public static new ItemMasterForm Current;
		public DefaultComponent3 FrmLib;
		/// <summary>
		/// Reusable query holders. Each GetSQL call reloads the holder, so its properties reflect
		/// the last query run through it. MyKout.Next() steps through all rows that a query
		/// returned.
		/// </summary>
		HeadRecordTable MyHead = new HeadRecordTable();
		ItemTable MyIt = new ItemTable();
		TankTable MyTank = new TankTable();
		SectionTable MySect = new SectionTable();
		PrtsTable MyMdtbl = new PrtsTable();
		ProcessTimeTable MyJik = new ProcessTimeTable();
		OutputTable MyKout = new OutputTable();
		WorkTable MyWrk = new WorkTable();
		/// <summary>
		/// TankData and JikaData hold whole-row lookups (select *) for the record's own vendor
		/// price and time. MyTank and MyJik receive column lists aliased into numbered KOUT slots.
		/// Because they are separate holders, a slot lookup does not replace the rows held by the
		/// other.
		/// </summary>
		TankTable TankData = new TankTable();
		ProcessTimeTable JikaData = new ProcessTimeTable();
		/// <summary>
		/// Tree-position field list, filled once in Each_Load. It holds the LVL columns for levels
		/// 1 to AppGlobals.KaisouSuu, then TREE, SAIKILVL, TSTATUS, CID and ENDITEM. It is passed
		/// to CopyDt2Dt when the edited row itself is written back to the template table.
		/// </summary>
		List<string> siyouHensu = new List<string>();
		/// <summary>
		/// siyouHensu plus the XPRTS field names, after the KCODE/FURYOU and OYACODE/PRTSFURYOU
		/// adjustments, with BUMO taken out. It is used for the other template rows that share a
		/// code, and when an existing template is loaded under a newly entered CODE.
		/// </summary>
		List<string> tmplHensu = new List<string>();
		/// <summary>
		/// Tmpl walks every template row with the edited CODE after an update. ex loads an existing
		/// template row when a CODE is typed.
		/// </summary>
		TemplateTable Tmpl = new TemplateTable();
		TemplateTable ex = new TemplateTable();
		/// <summary>
		/// Built in BtnDataTuika_Click with one CASE column per level. The level-1 step assigns
		/// rather than appends, so each click starts from an empty string.
		/// </summary>
		string lvlColumnSQL = "";
		string viewSQL = "";
		/// <summary>
		/// Date window used on price queries. It keeps rows whose TDATE..EDATE range contains
		/// today's yyyymmdd text followed by "1". A null bound is replaced by a constant string
		/// before the text comparison.
		/// </summary>
		string SaikiSQL = "";

		/// <summary>
		/// Sets the FrmCnt switches so that only the main detail panel and the action buttons are
		/// used, and installs DefaultComponent3 as the form library through Lib.
		/// </summary>
		public ItemMasterForm() {
			InitializeComponent();
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = false;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = false;
			FrmCnt.UseBtnMultiSelect = false;
			FrmCnt.UseDousaBtn = true;
			FrmLib = new DefaultComponent3();
			this.Lib = FrmLib;

		}

		/// <summary>
		/// Builds the two-pane layout. SPnlSyousai fills PnlBaseMain.Panel1; its Panel1 hosts
		/// MainDh's detail editors and its Panel2 hosts SubDh's grid. SubDh's validation and
		/// navigator buttons are rerouted to the SubDh_* handlers before base.Each_Load runs.
		/// Afterwards the field lists and SQL date filters are prepared.
		/// </summary>
		public override void Each_Load(object sender,System.EventArgs e) {

			SPnlSyousai.Parent = PnlBaseMain.Panel1;
			SPnlSyousai.Dock = DockStyle.Fill;

			// MainDh's editor dictionary is cleared and then rebuilt into SPnlSyousai.Panel1 by
			// SetMeiPnl.
			MainDh.Dict.Clear();
			MainDh.MeisaiPanel = this.SPnlSyousai.Panel1;
			MainDh.SetMeiPnl(MessageTranslator.TransMsg(44044), this.SPnlSyousai.Panel1);

			// Re-sorts the detail editors whenever Panel1 is resized, including the resize caused
			// by the splitter restore in Each_AfterShown.
			SPnlSyousai.Panel1.SizeChanged += (_ax, _bx) => ClickInvoker.SortEditDb(SPnlSyousai.Panel1, 0, true, false);

			foreach (string e1 in MainDh.BaseReadOnlyList) {
				MainDh.SetReadOnlyAndColor(false, e1, true);
			}

			// Creates SubDh in SPnlSyousai.Panel2. SubData refers to its Database, which
			// GetSubData, EachValidatingChk and the SubDh handlers all use.
			this.SetAllDh(ref SubDh, null, 1, null, false, null, SPnlSyousai.Panel2, null, false, true);
			this.SubData = SubDh.Database;

			// The default row validation is unhooked and SubDh_Grid_RowValidating takes its place.
			// That handler copies the process rows into MainData's KOUT slot columns.
			SubDh.Grid.RowValidating -= SubDh.On_g_RowValidating;
			SubDh.Grid.RowValidating += new DataGridViewCellCancelEventHandler(SubDh_Grid_RowValidating);

			SubDh.Grid.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			SubDh.Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

			// Docks the navigator at the top of Panel2, hides and removes its visibility toggle,
			// and puts a caption label first. The parent panel takes SPnlSyousai's name.
			SubDh.Navigator.Parent = SPnlSyousai.Panel2;
			SubDh.Navigator.Parent.Name = SubDh.Navigator.Parent.Parent.Name;
			SubDh.Navigator.Visible = true;
			SubDh.Navigator.Dock = DockStyle.Top;
			SubDh.BtnNavVisible.Checked = true;
			StatefulToolStrip.SetBtnsVisible(SubDh.BtnNavVisible, false);
			SubDh.Navigator.Items.Remove(SubDh.BtnNavVisible);
			ToolStripLabel tsl = new ToolStripLabel();
			tsl.Text = MessageTranslator.TransMsg(44126);
			SubDh.Navigator.Items.Insert(0, tsl);
			SubDh.Navigator.GripStyle = ToolStripGripStyle.Hidden;

			// Each navigator button loses the generic Dh_* handler and gets the matching SubDh_*
			// handler. The Dh_Add_Click and Dh_Del_Click overrides here work on MainDh's tree
			// through ActiveData, not on process rows.
			SubDh.nvAdd.Click -= this.Dh_Add_Click;
			SubDh.nvAdd.Click += new EventHandler(SubDh_Add_Click);
			SubDh.nvDel.Click -= this.Dh_Del_Click;
			SubDh.nvDel.Click += new EventHandler(SubDh_Del_Click);
			SubDh.nvPut.Click -= this.Dh_Put_Click;
			SubDh.nvPut.Click += new EventHandler(SubDh_Put_Click);
			SubDh.nvCancel.Click -= this.Dh_Cancel_Click;
			SubDh.nvCancel.Click += new EventHandler(SubDh_Cancel_Click);
			
			base.Each_Load(sender,e);

			SPnlSyousai.BringToFront();

			SubDh.Navigator.Items.Remove(SubDh.nvCopy);
			MainDh.Navigator.Items.Remove(MainDh.nvCopy);

			// Clicking the main grid reloads the process rows for the clicked record.
			MainDh.Grid.Click += new EventHandler(MainDh_Grid_Click);

			//開閉機能は使用しない
			BtnKaisou.Visible = false;

			String tmpStr = "";

			MenuDataKanri.Visible = false;

			BtnAdd00.ToolTipText = MessageTranslator.TransMsg(32367);

			// XPRTS field names feed tmplHensu. KCODE and FURYOU are dropped, and OYACODE and
			// PRTSFURYOU are added. The Contains checks make each adjustment do nothing when the
			// list already matches.
			List<string> FieldNameList = AppStartup.Teigi.GetTable("XPRTS").GetFieldNameList;

			if (FieldNameList.Contains("KCODE")) {
				FieldNameList.Remove("KCODE");
			}
			if (!FieldNameList.Contains("OYACODE")) {
				FieldNameList.Add("OYACODE");
			}
			if (FieldNameList.Contains("FURYOU")) {
				FieldNameList.Remove("FURYOU");
			}
			if (!FieldNameList.Contains("PRTSFURYOU")) {
				FieldNameList.Add("PRTSFURYOU");
			}

			// CutStr takes the next comma-separated name off the front of tmpStr. The loop
			// therefore splits MakeLVLStr's list into one entry per level and stops when tmpStr is
			// empty.
			tmpStr = SqlHelper.MakeLVLStr(1, AppGlobals.KaisouSuu, ",", true);
			do {
				siyouHensu.Add(UiMessages.CutStr(ref tmpStr));
			} while (TextExtensions.isNotNull(tmpStr));
			siyouHensu.Add("TREE");
			siyouHensu.Add("SAIKILVL");
			siyouHensu.Add("TSTATUS");
			siyouHensu.Add("CID");
			siyouHensu.Add("ENDITEM");

			tmplHensu.AddRange(siyouHensu);
			tmplHensu.AddRange(FieldNameList);
			tmplHensu.Remove("BUMO");

			// Two dialect versions of the same date window. SQL Server formats today with CONVERT
			// style 112; the other database type uses to_char with yyyymmdd. Both append "1"
			// through SQL.Joint and compare both bounds as text.
			if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType){
				this.SaikiSQL = 
					" ((case when("+SqlHelper.IsNull("TDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false)+" else TDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " +
					SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					") \r\n and (CONVERT(nvarchar, current_timestamp, 112) " +
					SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					") <= (case when("+SqlHelper.IsNull("EDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false)+" else EDATE end)) \r\n";
				this.viewSQL = 
					" ((case when("+SqlHelper.IsNull("SDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false)+" else SDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " +
					SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					") \r\n and (CONVERT(nvarchar, current_timestamp, 112) " +
					SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					") <= (case when("+SqlHelper.IsNull("EDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false)+" else EDATE end)) \r\n";
			}else{
				this.SaikiSQL = 
					" ((case when("+SqlHelper.IsNull("TDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false)+" else TDATE end)<= (to_char(current_timestamp, " +
					SqlHelper.MojiIns("yyyymmdd")+") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					")\r\nand (to_char(current_timestamp, " +
					SqlHelper.MojiIns("yyyymmdd")+") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					") <= (case when("+SqlHelper.IsNull("EDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false)+" else EDATE end))\r\n";
				this.viewSQL = 
					" ((case when("+SqlHelper.IsNull("SDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false)+" else SDATE end)<= (to_char(current_timestamp, " +
					SqlHelper.MojiIns("yyyymmdd")+") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					")\r\nand (to_char(current_timestamp, " +
					SqlHelper.MojiIns("yyyymmdd")+") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
					") <= (case when("+SqlHelper.IsNull("EDATE", false)+") then "+SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false)+" else EDATE end))\r\n";
			}

			BtnAddSeihin.Tag = MainDh;
		}

		/// <summary>
		/// Reloads SubDh for whichever MainDh row is now current.
		/// </summary>
		void MainDh_Grid_Click(object sender, EventArgs e) {
			this.GetSubData();
		}

		/// <summary>
		/// After any scroll, only a MainDh move reloads the process rows; scrolling SubDh leaves
		/// them alone.
		/// </summary>
		public override void On_AfterScroll(DataHouseControl Dh,DataGridViewCellEventArgs e) {
			base.On_AfterScroll(Dh,e);
			if (Dh == this.MainDh) {
				this.GetSubData();
			}
		}

		/// <summary>
		/// Set by MentBtnsChecked and cleared by GetSubData. As a result, AfterGetData reloads the
		/// process rows only on the first data load after MentBtnsChecked.
		/// </summary>
		private bool memo_Getinglist;

		/// <summary>
		/// Loads SubDh filtered so that t2.CID equals the current record's ContractId. With no
		/// current row, no records, or a current record in Deleted state, the always-false filter
		/// 1=2 empties the grid instead. This keeps process rows from showing under the wrong
		/// record.
		/// </summary>
		private void GetSubData() {
			memo_Getinglist = false;
			if (MainDh.Grid.CurrentRow != null
				&& MainData.RecordCount != 0
				&& TextExtensions.NotIn(MainData.DbState, DataRowState.Deleted)) {
				SubDh.GetSiboriData(" t2.CID=" + MainData.ContractId.ToString(), "", true, null);
			} else {
				SubDh.GetSiboriData(" 1=2", "", true, null);
			}
		}

		/// <summary>
		/// Replaces SubDh's default row validation. Unchanged rows, and rows without KOUTKBAN,
		/// leave MainData alone. For other Added, Modified or Deleted rows, all process rows are
		/// copied into MainData's slots, the current sub row is marked unchanged and MainDh is
		/// redisplayed. Any other row state falls through without effect.
		/// </summary>
		private void SubDh_Grid_RowValidating(object sender, DataGridViewCellCancelEventArgs e) {
			// EndEditAll commits the cell being edited first, so DbState includes the pending
			// value.
			SubDh.EndEditAll();
			if (SubDh.Database.DbState == DataRowState.Unchanged) {
				return;
			} else if (TextExtensions.In(SubDh.Database.DbState, DataRowState.Added,
						DataRowState.Modified, DataRowState.Deleted)) {
				// A row without KOUTKBAN has no place in the KOUTKBAN sort that CopyKoutRowsToMain
				// uses, so nothing is copied until it is filled.
				if (TextExtensions.isNull(SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex]["KOUTKBAN"])) {
					return;
				}
				try {
					CopyKoutRowsToMain();

					// AcceptChanges resets the row to Unchanged, so the next validation of the
					// same row returns at the first check until the row is edited again.
					SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].AcceptChanges();

					// Redisplay(0) followed by MeisaiHyouji refreshes MainDh from the slot values
					// just written.
					this.Redisplay(0);
					MainDh.MeisaiHyouji();
				} catch (Exception) {
					throw;
				}
			}
		}

		/// <summary>
		/// Flattens SubDh's rows into MainData's numbered columns. Rows are taken in KOUTKBAN
		/// order, and DataTable.Select leaves out Deleted rows; row n fills the KOUT columns ending
		/// in n. Numeric fields that are null become 0, while text fields pass through unchanged.
		/// Rows beyond AppGlobals.KouteiSuu are ignored, and every slot after the last row is
		/// reset. Example: with KouteiSuu 5 and three rows, slots 1 to 3 are filled, and slots 4
		/// and 5 are cleared.
		/// </summary>
		private void CopyKoutRowsToMain() {
			// zeroIfNull maps a null value to a boxed 0 and passes every other value through.
			Func<object, object> zeroIfNull = v => TextExtensions.isNull(v) ? (object)0 : v;
			int i = 0;
			foreach (DataRow dr in SubDh.Database.Table.Select("", "KOUTKBAN")) {
				i++;
				// The break happens with i one past the limit. For example, six rows with
				// KouteiSuu 5 leave i at 6, the later increment makes it 7, and no slot is
				// cleared.
				if (i > AppGlobals.KouteiSuu) {
					break;
				}
				this.MainData.SetVal("KOUTKBAN" + i, zeroIfNull(dr["KOUTKBAN"]), null);
				this.MainData.SetVal("KOUTWCODE" + i, dr["KOUTWCODE"], null);
				this.MainData.SetVal("KOUTWNAME" + i, dr["KOUTWNAME"], null);
				this.MainData.SetVal("KOUTVENDOR" + i, dr["KOUTVENDOR"], null);
				this.MainData.SetVal("KOUTLEAD" + i, zeroIfNull(dr["KOUTLEAD"]), null);
				this.MainData.SetVal("KOUTKOUKI" + i, zeroIfNull(dr["KOUTKOUKI"]), null);
				this.MainData.SetVal("KOUTTANIKOUKI" + i, zeroIfNull(dr["KOUTTANIKOUKI"]), null);
				this.MainData.SetVal("KOUTFURYOU" + i, zeroIfNull(dr["KOUTFURYOU"]), null);
				this.MainData.SetVal("KOUTDTIME" + i, zeroIfNull(dr["KOUTDTIME"]), null);
				this.MainData.SetVal("KOUTSTIME" + i, zeroIfNull(dr["KOUTSTIME"]), null);
				this.MainData.SetVal("KOUTTID" + i, zeroIfNull(dr["KOUTTID"]), null);
				this.MainData.SetVal("KOUTVCODE" + i, dr["KOUTVCODE"], null);
				this.MainData.SetVal("KOUTTDATE" + i, dr["KOUTTDATE"], null);
				this.MainData.SetVal("KOUTEDATE" + i, dr["KOUTEDATE"], null);
				this.MainData.SetVal("KOUTTVOL" + i, zeroIfNull(dr["KOUTTVOL"]), null);
				this.MainData.SetVal("KOUTSPRICE" + i, zeroIfNull(dr["KOUTSPRICE"]), null);
				this.MainData.SetVal("KOUTPRICE" + i, zeroIfNull(dr["KOUTPRICE"]), null);
				this.MainData.SetVal("KOUTTAXRATE" + i, zeroIfNull(dr["KOUTTAXRATE"]), null);
				this.MainData.SetVal("KOUTTAXKUBU" + i, zeroIfNull(dr["KOUTTAXKUBU"]), null);
			}

			// i becomes the first unused slot number. When every slot was filled it exceeds
			// KouteiSuu and the clearing loop is skipped.
			i++;
			if (i <= AppGlobals.KouteiSuu) {
				for (int j = i; j <= AppGlobals.KouteiSuu; j++) {
					this.MainData.SetVal("KOUTKBAN" + j, 0, null);
					this.MainData.SetVal("KOUTWCODE" + j, "", null);
					this.MainData.SetVal("KOUTWNAME" + j, "", null);
					this.MainData.SetVal("KOUTVENDOR" + j, "", null);
					this.MainData.SetVal("KOUTLEAD" + j, 0, null);
					this.MainData.SetVal("KOUTKOUKI" + j, 0, null);
					this.MainData.SetVal("KOUTTANIKOUKI" + j, 0, null);
					this.MainData.SetVal("KOUTFURYOU" + j, 0, null);
					this.MainData.SetVal("KOUTDTIME" + j, 0, null);
					this.MainData.SetVal("KOUTSTIME" + j, 0, null);
					this.MainData.SetVal("KOUTTID" + j, 0, null);
					this.MainData.SetVal("KOUTVCODE" + j, "", null);
					this.MainData.SetVal("KOUTTDATE" + j, "", null);
					this.MainData.SetVal("KOUTEDATE" + j, "", null);
					this.MainData.SetVal("KOUTTVOL" + j, 0, null);
					this.MainData.SetVal("KOUTSPRICE" + j, 0, null);
					this.MainData.SetVal("KOUTPRICE" + j, 0, null);
					this.MainData.SetVal("KOUTTAXRATE" + j, 0, null);
					this.MainData.SetVal("KOUTTAXKUBU" + j, 0, null);
				}
			}
		}

		/// <summary>
		/// Restores the two splitter positions that TX00_FormClosing saved in the per-user client
		/// settings; a stored 0 means nothing was saved. The outer splitter then defaults to 250,
		/// and the inner one to a distance that leaves 500 pixels for SubDh's Panel2.
		/// </summary>
		public override void Each_AfterShown() {
			base.Each_AfterShown();
			int sd = AppStartup.ClientDb.GetInt(this.Name, "SplitterDistance2", 0, AppGlobals.AttribType.prv);
			if (sd != 0) {
				this.PnlBaseMain.SplitterDistance = sd;
			} else {
				this.PnlBaseMain.SplitterDistance = 250;
			}
			// Moving the splitter by one and back produces two real changes. SPnlSyousai is
			// therefore resized, and the SizeChanged sort hook from Each_Load runs, even when the
			// restored distance equals the current one.
			this.PnlBaseMain.SplitterDistance = this.PnlBaseMain.SplitterDistance + 1;
			this.PnlBaseMain.SplitterDistance = this.PnlBaseMain.SplitterDistance - 1;

			int sds = AppStartup.ClientDb.GetInt(this.Name, "SplitterDistance1", 0, AppGlobals.AttribType.prv);
			if (sds != 0) {
				SPnlSyousai.SplitterDistance = sds;
			} else {
				SPnlSyousai.SplitterDistance = SPnlSyousai.Width - 500;
			}

			this.BtnTouroku00.ForeColor = SystemColors.ControlText;
		}

		/// <summary>
		/// Pre-save rule checks for MainDh records; SubDh saves return at once. A broken rule adds
		/// a message to AppStartup.Err.Pool, while softer rules only warn through MsgCheckLog or
		/// MsgSW. In TextReadWrite mode, AddStr appends the code and name so that pooled messages
		/// identify the record. SharedState.ErrF.Return(null) is called after every rule has run.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh,bool NewRecord,ref AppGlobals.TKoushinMode koushinMode) {
			if (Dh == SubDh) {
				return;
			}
			string AddStr;
			if (AppGlobals.TextReadWrite) {
				AddStr = MessageTranslator.TransMsg(1739) + "=" + Dh.Database.Code + " " + MessageTranslator.TransMsg(1740) + "=" + Dh.Database.Name;
			} else {
				AddStr = "";
			}

			//必須入力
			if(TextExtensions.isNull(Dh.Database.Name)) {
				// Name is required.
				AppStartup.Err.Pool(MessageTranslator.TransMsg(13398) + AddStr);
			}

			//業務関連チェック
			if (TextExtensions.isDefaultAllBumo(Dh.Database.MainBumo, false)) {
				// MainBumo may not be the network-wide default department; the default's name is
				// quoted in the message.
				AppStartup.Err.Pool(MessageTranslator.TransMsg(44029) + AppStartup.Network.DefaultAllBumo + MessageTranslator.TransMsg(17332) + AddStr);
			}
			// Conflicting settings, checked pair by pair: DoRirekiKo 1 with HikiKu 9; NoExpand
			// with NoKanri other than 0; a seiban setting with NoKanri outside 0, 2 and 9; and
			// NoKanri 2 with a seiban setting or with a non-zero DoRirekiOya or DoRirekiKo. Taken
			// together, a value in fbjs_SeibanSet leaves only NoKanri 0 or 9.
			if (Dh.Database.DoRirekiKo == 1 && Dh.Database.HikiKu == 9) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33231) + AddStr);
			}
			if (Dh.Database.DoRirekiOya == (int)AppGlobals.DoRirekiOya.NoExpand && Dh.Database.NoKanri != 0) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33232) + AddStr);
			}
			if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbjs_SeibanSet)
				&& TextExtensions.NotIn(Dh.Database.NoKanri, new int[] { 0, 2, 9 })) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33233) + AddStr);
			}

			if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbjs_SeibanSet) && Dh.Database.NoKanri == 2){
				AppStartup.Err.Pool(MessageTranslator.TransMsg(37413) + AddStr);
			}
			if (Dh.Database.DoRirekiOya != 0 && Dh.Database.NoKanri == 2){
				AppStartup.Err.Pool(MessageTranslator.TransMsg(37414) + AddStr);
			}
			if (Dh.Database.DoRirekiKo != 0 && Dh.Database.NoKanri == 2){
				AppStartup.Err.Pool(MessageTranslator.TransMsg(37415) + AddStr);
			}
			// Without the Rireki option, DoRirekiOya IsExpand or AddRirekiKara, or DoRirekiKo Yes,
			// is rejected.
			if (!AppStartup.Opt.Rireki && (TextExtensions.In(Dh.Database.DoRirekiOya, (int)AppGlobals.DoRirekiOya.IsExpand, (int)AppGlobals.DoRirekiOya.AddRirekiKara)
				|| Dh.Database.DoRirekiKo == (int)AppGlobals.DoRirekiKo.Yes)) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(1769) + "\r\n" + MessageTranslator.TransMsg(33242) + AddStr);
			}

			// PickKu 2 or 3 needs DoSeiban 0, DoRirekiOya 0, and DoRirekiKo 0 or 2. Each failing
			// part pools its own message.
			if (TextExtensions.In(Dh.Database.PickKu, 2, 3)) { //引当区分：所要量複写、所要量無しの場合
				if (Dh.Database.DoSeiban != 0) { //製番発行 <> ”しない”
					AppStartup.Err.Pool(MessageTranslator.TransMsg(33993) + AddStr);
				}
				if (Dh.Database.DoRirekiOya != 0 || TextExtensions.NotIn(Dh.Database.DoRirekiKo, new int[] { 0, 2 })) {
					//子品目の展開履歴 not in（すべて、一つ上のみ）の場合はエラー　		
					AppStartup.Err.Pool(MessageTranslator.TransMsg(34801) + AddStr);
				}
			}			

			// ProductionClass 1 requires a DoSeiban value in bs_SeibanSet, and a bs_SeibanSet
			// value in turn forbids a positive LinkSlip. Neither of these messages carries AddStr.
			if (TextExtensions.In(Dh.Database.ProductionClass, 1) && !TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.bs_SeibanSet)) {
				//・製品区分=”製品構成表示画面にて出力”の場合
				//・製番発行≠”する（製番発行）”の場合　のみエラーとする。
				AppStartup.Err.Pool(MessageTranslator.TransMsg(35531));
			}
			if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.bs_SeibanSet) && Dh.Database.LinkSlip > 0) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33250));
			}
			//製品部署チェック
			if (TextExtensions.isDefaultAllBumo(Dh.Database.Bumo, false)) {
				// Bumo has the same default-department restriction as MainBumo, and Vendor may not
				// equal AppGlobals.NotNextBumo.
				AppStartup.Err.Pool(MessageTranslator.TransMsg(21655) + AppStartup.Network.DefaultAllBumo + MessageTranslator.TransMsg(32469) + AddStr);
			}
			if (Dh.Database.Vendor == AppGlobals.NotNextBumo) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(17331) + AppGlobals.NotNextBumo + MessageTranslator.TransMsg(32469) + AddStr);
			}

			//開始経過日数以上でないとエラー
			if (Dh.Database.NoKanri != 9){
				// Only checked when NoKanri is not 9. DisplayRounding may not exceed Rounding.
				// Without MakeDenpByPDate, PeriodCode + Kouki2 must not exceed DisplayRounding (3
				// + 2 against 4 fails). With it, DisplayRounding + PeriodCode + Kouki2 must not
				// exceed Rounding (2 + 3 + 2 = 7 against 6 fails). A negative DisplayRounding
				// skips both period checks.
				if (Dh.Database.DisplayRounding > Dh.Database.Rounding){
					AppStartup.Err.Pool(MessageTranslator.TransMsg(32470));
				}
				if (!AppStartup.Network.MakeDenpByPDate){
					//開始経過日数≧”0”の場合、必要な予測日数よりも開始経過日数が大きくないかチェック
					if (Dh.Database.DisplayRounding >= 0 && Dh.Database.PeriodCode + Dh.Database.Kouki2 > Dh.Database.DisplayRounding){
						AppStartup.Err.Pool(MessageTranslator.TransMsg(20401));
					}
				}else{
					if (Dh.Database.DisplayRounding >= 0 && Dh.Database.DisplayRounding + Dh.Database.PeriodCode + Dh.Database.Kouki2 > Dh.Database.Rounding){
						AppStartup.Err.Pool(MessageTranslator.TransMsg(32471));
					}
				}
			}

			//換算比
			if (Dh.Database.KanzanK != 1 && !AppStartup.Network.DoKanzan) {
				// A KanzanK other than 1 only produces a warning, and only when Network.DoKanzan
				// is off.
				UiMessages.MsgCheckLog(!AppGlobals.TextReadWrite, "MItem", "Kanzank", MessageTranslator.TransMsg(32472) + "\r\n" + MessageTranslator.TransMsg(32473) + AddStr);
			}

			//番号発効桁数
			if (Dh.Database.PieceDigits != AppStartup.Network.PeriodVol && !AppStartup.Network.UseItemPeriodVol) {
				// A PieceDigits that differs from Network.PeriodVol only warns, and only when
				// UseItemPeriodVol is off. A PieceDigits larger than PeriodVol is always pooled as
				// an error, with the limit quoted in the message.
				UiMessages.MsgCheckLog(!AppGlobals.TextReadWrite, "MItem", "PKet", MessageTranslator.TransMsg(32474) + "\r\n" + MessageTranslator.TransMsg(32475) + AddStr);
			}
			if (Dh.Database.PieceDigits > AppStartup.Network.PeriodVol) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(32476) + "\r\n" + MessageTranslator.TransMsg(32477) + "  = " + AppStartup.Network.PeriodVol);
			}

			// NoKanri Input requires the Pull option.
			if (Dh.Database.NoKanri == (int)AppGlobals.NoKanri.Input && !AppStartup.Opt.Pull) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(34355) + AddStr);
			}
			// When set, DefaultAKu and DefaultJKu must convert through UiMessages.Character to a
			// member of SeikiKubuSet and jSeikiKubuSet respectively.
			if (TextExtensions.isNotNull(Dh.Database.DefaultAKu) && !TextExtensions.In(UiMessages.Character(Dh.Database.DefaultAKu), AppGlobals.SeikiKubuSet)) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33263) + AddStr);
			}
			if (TextExtensions.isNotNull(Dh.Database.DefaultJKu) && !TextExtensions.In(UiMessages.Character(Dh.Database.DefaultJKu), AppGlobals.jSeikiKubuSet)) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33264) + AddStr);
			}
			
			// A MaxZaik of 0 skips the comparison; otherwise MaxZaik may not be below MinZaik.
			if (Dh.Database.MaxZaik != 0 && Dh.Database.MaxZaik < Dh.Database.MinZaik) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33265));
			}
			// For NoKanri 1 or 9, non-zero leads are not an error. After a warning, Lead and Lead2
			// are both zeroed in the record being saved.
			if (TextExtensions.In(Dh.Database.NoKanri, 1, 9)){
				if (Dh.Database.Lead != 0 || Dh.Database.Lead2 != 0){
					UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(37416) + AddStr);
					Dh.Database.Lead = 0;
					Dh.Database.Lead2 = 0;
				}
			}
			// A LotHT without a LotKikan only warns. The two PerOrder kinds need a LotH. A LotHT
			// equal to either EqualMoneyMinute value of LotHKind needs a LotS2.
			if (Dh.Database.LotHT != 0 && Dh.Database.LotKikan == 0) {
				UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(1767) + "\r\n"
										+ MessageTranslator.TransMsg(1768) + AddStr);
			}
			if (TextExtensions.In(Dh.Database.LotHT, (int)AppGlobals.LotHTKind.PerOrder, (int)AppGlobals.LotHTKind.PerOrderWithoutTanka)
				&& Dh.Database.LotH == 0) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33267) + "\r\n"
										+ MessageTranslator.TransMsg(33268) + AddStr);
			}
			if (TextExtensions.In(Dh.Database.LotHT, (int)AppGlobals.LotHKind.EqualMoneyMinute, (int)AppGlobals.LotHKind.EqualMoneyMinuteWithoutTanka)
				&& Dh.Database.LotS2 == 0) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(33269));
			}
		
			// MinZaik above StockQuantity is only a warning, and CaleM may not exceed
			// Network.CaleCnt.
			if (Dh.Database.MinZaik > Dh.Database.StockQuantity) {
				UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(32481) + "\r\n" + MessageTranslator.TransMsg(1783));
			}
			if (Dh.Database.CaleM > AppStartup.Network.CaleCnt) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(40091));
			}

			//転入品の場合、まとめ購入依頼区分は”指定しない”でなければならない
			if (TextExtensions.In(Dh.Database.NoKanri, new int[] { (int)AppGlobals.NoKanri.Move })
				&& TextExtensions.In(Dh.Database.MatomeH, new int[] { (int)AppGlobals.MatomeH.IsRegister, (int)AppGlobals.MatomeH.AfterRegisterSiyo })
				) {
				// NoKanri Move rejects the MatomeH values IsRegister and AfterRegisterSiyo.
				AppStartup.Err.Pool(MessageTranslator.TransMsg(45842));
			}
			SharedState.ErrF.Return(null);

		}

		/// <summary>
		/// Runs after a record is written. If an existing MainDh record's CODE changed, the new
		/// code is pushed into the tree: a root (one with no OyaCode) rewrites ENDITEM on every row
		/// under its SAIKILVL path, and its direct children get the new OYACODE. Afterwards, every
		/// template row holding the record's code is refreshed from MainDh.
		/// </summary>
		public override void EachCheckAfterUpdate(DataHouseControl Dh,bool NewRecord,ref bool Cancel) {
			base.EachCheckAfterUpdate(Dh,NewRecord,ref Cancel);
			if (!NewRecord){
				if (Dh == this.MainDh){
					if (UiMessages.ConvS(Dh.Database.OrgVal("CODE")) != Dh.Database.Code) {
						if (TextExtensions.isNull(Dh.Database.OyaCode)) {
							// Path segments have constant width, so LIKE path% matches the row
							// itself and all its descendants and no other rows. For example,
							// 00003% reaches 00003:001:002 but no other root.
							SqlHelper.ExeSQLNoInputDate(@"update " + AppStartup.TmplTbl + " set ENDITEM=" + SqlHelper.MojiIns_Cast(Dh.Database.Code)
												+ " where SAIKILVL LIKE " + SqlHelper.MojiIns_Cast(Dh.Database.GetStr("SAIKILVL") + "%"));
						}
						// Direct children are the rows whose path is exactly four characters
						// longer (one colon plus three digits). Parent 00003:001 has length 9, so
						// 00003:001:004 (length 13) qualifies, while its children (length 17) do
						// not.
						SqlHelper.ExeSQLNoInputDate(@"update " + AppStartup.TmplTbl + " set OYACODE=" + SqlHelper.MojiIns_Cast(Dh.Database.Code)
												+ " where (SAIKILVL LIKE " + SqlHelper.MojiIns_Cast(Dh.Database.GetStr("SAIKILVL") + "%")
												+ ") and " + Dh.Database.GetStr("SAIKILVL").Length + "+" + 4 + " = " + SqlHelper.SQL.Len("SAIKILVL"));
					}
				}
			}
			// Every occurrence of the code in the template table is rewritten and updated, both
			// the saved row and copies under other parents.
			if (Tmpl.GetSQL("select * from " + AppStartup.TmplTbl + " where CODE=" + SqlHelper.MojiIns(MainDh.Database.Code))) {
				do {
					// The row with the same OyaCode and KBranchNumber as MainDh's record gets the
					// siyouHensu list; every other occurrence gets tmplHensu.
					if (Tmpl.OyaCode == MainDh.Database.OyaCode && Tmpl.KBranchNumber == MainDh.Database.KBranchNumber) {
						SqlHelper.CopyDt2Dt(MainDh.Database, Tmpl, siyouHensu);
						Tmpl.Update();
					} else {
						SqlHelper.CopyDt2Dt(MainDh.Database, Tmpl, tmplHensu);
						Tmpl.Update();
					}
				} while (Tmpl.Next());		
			}

		}

		/// <summary>
		/// Redisplay runs before the base commit hook and, through the Redisplay override, also
		/// reloads the process rows.
		/// </summary>
		public override void EachCheckAfterCommit(DataHouseControl Dh,bool NewRecord) {
			this.Redisplay(0);
			base.EachCheckAfterCommit(Dh,NewRecord);
		}

		/// <summary>
		/// Per-field hook, called when FName takes the value FVal on AllData; it fills dependent
		/// fields from master tables. RetBool is never assigned, so the result is always null, and
		/// all effects are writes to AllData, SubData or LegacyMenuManager. CODE loads a template
		/// or item defaults, MAINBUMO cascades default departments, and BUMO, VENDOR and HOKAN
		/// refresh names and prices. JCODE and KOUTWCODEn fill process slots, while DKAKU and
		/// SPRICE adjust related values.
		/// </summary>
		public override bool? EachValidatingChk(DataRowEditor AllData,string FName,object FVal,ref string ErrStr) {
			bool? RetBool = null;
			// Builds an aliased column list for one slot. Fields DTIME and STIME with suffix "3"
			// give "DTIME as KOUTDTIME3,STIME as KOUTSTIME3", so the result columns are named like
			// MainData's slot columns. The leading comma is stripped, and an empty list gives an
			// empty string.
			Func<List<string>, string, string> buildKoutSelectList = (fields, suffix) => {
				string cols = "";
				foreach (string field in fields) {
					cols = cols + "," + field + " as KOUT" + field + suffix;
				}
				if (cols.StartsWith(",")) {
					cols = TextExtensions.RemoveStart(cols, 1);
				}
				return cols;
			};
			// In TextReadWrite mode, the SaikiSQL and viewSQL filters are rebuilt on every call
			// with the same text that Each_Load produces.
			if (AppGlobals.TextReadWrite) {
				if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType) {
					this.SaikiSQL =
						" ((case when(" + SqlHelper.IsNull("TDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else TDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " +
						SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						") \r\n and (CONVERT(nvarchar, current_timestamp, 112) " +
						SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end)) \r\n";
					this.viewSQL =
						" ((case when(" + SqlHelper.IsNull("SDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else SDATE end)<= (CONVERT(nvarchar, current_timestamp, 112) " +
						SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						") \r\n and (CONVERT(nvarchar, current_timestamp, 112) " +
						SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end)) \r\n";
				} else {
					this.SaikiSQL =
						" ((case when(" + SqlHelper.IsNull("TDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else TDATE end)<= (to_char(current_timestamp, " +
						SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						")\r\nand (to_char(current_timestamp, " +
						SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end))\r\n";
					this.viewSQL =
						" ((case when(" + SqlHelper.IsNull("SDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("000000011"), false) + " else SDATE end)<= (to_char(current_timestamp, " +
						SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						")\r\nand (to_char(current_timestamp, " +
						SqlHelper.MojiIns("yyyymmdd") + ") " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("1") +
						") <= (case when(" + SqlHelper.IsNull("EDATE", false) + ") then " + SqlHelper.SQL.Cast(SqlHelper.MojiIns("999999991"), false) + " else EDATE end))\r\n";
				}
			}

			// When CODE is entered on a new root record (LVL01 set, EndItem still empty), EndItem
			// becomes the code. An existing template row for the code is then copied. Otherwise
			// the item head, the item for MainBumo and everything that depends on it are loaded.
			if (FName == "CODE") {
				if (AllData.DbState == DataRowState.Added && TextExtensions.isNull(AllData.EndItem)
						&& TextExtensions.isNotNull(AllData.GetStr("LVL01"))) {
					AllData.EndItem = FVal.ToString();
				}
				if (ex.GetSQL("select * from " + AppStartup.TmplTbl + " where CODE=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal)))) {
					SqlHelper.CopyDt2Dt(ex, AllData, tmplHensu);
				} else if (MyHead.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal)))) {
					SqlHelper.CopyDt2Dt(MyHead, AllData, new List<string> { "INPUTUSER", "NOTE" });
					if (MyIt.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal))
						+ " and BUMO=" + SqlHelper.MojiIns(AllData.MainBumo))) {
						SqlHelper.CopyDt2Dt(MyIt, AllData, new List<string> { "INPUTUSER", "NOTE" });
						// Price row: at most one row (MakeLimitRowCount 1) for this code and
						// vendor, inside the SaikiSQL window and with TEMA 0, taking the lowest
						// TVOL first. Its EDATE and HOKAN are mapped to TANKEDATE and TANKHOKAN
						// rather than to the record's own EDATE and HOKAN.
						if (TankData.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select * from " + AppStartup.TankTbl + " where CODE=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal))
											+ " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor) + " and " + SaikiSQL
											+ " and TEMA = 0 order by TVOL", 1))) {
							SqlHelper.CopyDt2Dt(TankData, AllData, new List<string> { "INPUTUSER", "NOTE" }, false, new Dictionary<string, string> { { "EDATE", "TANKEDATE" }, { "HOKAN", "TANKHOKAN" } });
						}
						// The MySect holder is reused three times: once for the record's BUMO,
						// then for VENDOR and HOKAN lookups that supply only BName and DesName.
						if (MySect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(AllData.Bumo))) {
							SqlHelper.CopyDt2Dt(MySect, AllData, new List<string> { "INPUTUSER", "NOTE" });
						}
						if (MySect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(AllData.Vendor))) {
							AllData.VendorName = MySect.BName;
							AllData.SetVal("VENDORDESNAME", MySect.DesName);
						}
						if (MySect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(AllData.Hokan))) {
							AllData.HokanName = MySect.BName;
							AllData.SetVal("HOKANDESNAME", MySect.DesName);
						}
						// The item-level process time comes from the JikaTbl row whose WCODE is
						// the literal NONE.
						if (JikaData.GetSQL("select * from " + AppStartup.JikaTbl + " where CODE=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal))
											+ " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor) + " and WCODE=" + SqlHelper.MojiIns("NONE"))) {
							AllData.DTime = JikaData.DTime;
							AllData.STime = JikaData.STime;
						}

						//構成情報もコピー
						if (TextExtensions.isNotNull(AllData.JCode) && MyKout.GetSQL(@"select * from " + AppStartup.KoutTbl + @" where JCODE=" + SqlHelper.MojiIns(AllData.JCode.ToString()) + @" order by KBAN")) {
							// With a JCode, each KoutTbl row in KBAN order fills the next slot,
							// counting from 1. Without a JCode, or when no rows are found, all
							// KouteiSuu slots are cleared.
							int i = 0;
							 //工程一覧の工程
							do {
								i++;
								AllData.SetStr("KOUTWCODE" + i, MyKout.WCode);
								AllData.SetInt("KOUTKBAN" + i, MyKout.BatchNumber);

								string wrkstr = buildKoutSelectList(new List<string> { "WNAME", "VENDOR", "LEAD", "KOUKI", "TANIKOUKI", "FURYOU" }, i.ToString());
								string jikastr = buildKoutSelectList(new List<string> { "DTIME", "STIME" }, i.ToString());
								string kyoustr = buildKoutSelectList(new List<string> { "TID", "VCODE", "TDATE", "EDATE", "TVOL", "SPRICE", "PRICE", "TAXRATE", "TAXKUBU" }, i.ToString());

								// The work-center lookup must run first, because it fills
								// KOUTVENDOR plus i, which the time and price lookups below filter
								// on.
								if (MyWrk.GetSQL("select " + wrkstr + " from " + AppStartup.WorkTbl + " where WCODE=" + SqlHelper.MojiIns(MyKout.WCode))) {
									SqlHelper.CopyDt2Dt(MyWrk, AllData);
								}

								// Interactive edits key the time and price rows on MainData.Code;
								// TextReadWrite runs key them on AllData.Code.
								String tmpStrC = "";
								if (!AppGlobals.TextReadWrite) {
									tmpStrC = MainData.Code;
								} else {
									tmpStrC = AllData.Code;
								}

								// A missing time row zeroes DTIME and STIME for the slot, and a
								// missing price row zeroes or blanks all nine price fields. Values
								// from an earlier process in the same slot therefore do not
								// remain.
								if (MyJik.GetSQL("select " + jikastr + " from " + AppStartup.JikaTbl + " where WCODE=" + SqlHelper.MojiIns(MyKout.WCode)
												 + " and CODE=" + SqlHelper.MojiIns(tmpStrC) + " and VENDOR=" + SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR" + i)))) {
									SqlHelper.CopyDt2Dt(MyJik, AllData);
								} else {
									AllData.SetInt("KOUTDTIME" + i, 0);
									AllData.SetInt("KOUTSTIME" + i, 0);
								}

								if (MyTank.GetSQL("select " + kyoustr + " from " + AppStartup.TankTbl + " where WCODE=" + SqlHelper.MojiIns(MyKout.WCode)
												 + " and CODE=" + SqlHelper.MojiIns(tmpStrC) + " and VENDOR=" + SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR" + i)))) {
									SqlHelper.CopyDt2Dt(MyTank, AllData);
								} else {
									AllData.SetInt("KOUTTID" + i, 0);
									AllData.SetStr("KOUTVCODE" + i, "");
									AllData.SetStr("KOUTTDATE" + i, "");
									AllData.SetStr("KOUTEDATE" + i, "");
									AllData.SetInt("KOUTTVOL" + i, 0);
									AllData.SetInt("KOUTSPRICE" + i, 0);
									AllData.SetInt("KOUTPRICE" + i, 0);
									AllData.SetInt("KOUTTAXRATE" + i, 0);
									AllData.SetInt("KOUTTAXKUBU" + i, 0);
								}

								// Outside TextReadWrite, each filled slot is also added as a new
								// row to SubData's table, so the process grid mirrors the slots.
								if (!AppGlobals.TextReadWrite) {
									DataRow dr = this.SubData.Table.NewRow();
									dr["KOUTWCODE"] = AllData.GetStr("KOUTWCODE" + i);
									dr["KOUTKBAN"] = AllData.GetInt("KOUTKBAN" + i);
									dr["KOUTWNAME"] = AllData.GetStr("KOUTWNAME" + i);
									dr["KOUTVENDOR"] = AllData.GetStr("KOUTVENDOR" + i);
									dr["KOUTLEAD"] = AllData.GetInt("KOUTLEAD" + i);
									dr["KOUTKOUKI"] = AllData.GetInt("KOUTKOUKI" + i);
									dr["KOUTTANIKOUKI"] = AllData.GetInt("KOUTTANIKOUKI" + i);
									dr["KOUTFURYOU"] = AllData.GetInt("KOUTFURYOU" + i);
									dr["KOUTDTIME"] = AllData.GetInt("KOUTDTIME" + i);
									dr["KOUTSTIME"] = AllData.GetInt("KOUTSTIME" + i);
									dr["KOUTTID"] = AllData.GetInt("KOUTTID" + i);
									dr["KOUTVCODE"] = AllData.GetStr("KOUTVCODE" + i);
									dr["KOUTTDATE"] = AllData.GetStr("KOUTTDATE" + i);
									dr["KOUTEDATE"] = AllData.GetStr("KOUTEDATE" + i);
									dr["KOUTTVOL"] = AllData.GetInt("KOUTTVOL" + i);
									dr["KOUTSPRICE"] = AllData.GetInt("KOUTSPRICE" + i);
									dr["KOUTPRICE"] = AllData.GetInt("KOUTPRICE" + i);
									dr["KOUTTAXRATE"] = AllData.GetInt("KOUTTAXRATE" + i);
									dr["KOUTTAXKUBU"] = AllData.GetInt("KOUTTAXKUBU" + i);
									this.SubData.Table.Rows.Add(dr);
								}

							} while (MyKout.Next());
							// Slots after the last process row are cleared; for example, two rows
							// with KouteiSuu 5 clear slots 3 to 5.
							if (i < AppGlobals.KouteiSuu) {
								for (int i2 = i + 1; i2 <= AppGlobals.KouteiSuu; i2++) {
									AllData.SetStr("KOUTWCODE" + i2, "");
									AllData.SetInt("KOUTKBAN" + i2, 0);
									AllData.SetStr("KOUTWNAME" + i2, "");
									AllData.SetStr("KOUTVENDOR" + i2, "");
									AllData.SetInt("KOUTLEAD" + i2, 0);
									AllData.SetInt("KOUTKOUKI" + i2, 0);
									AllData.SetInt("KOUTTANIKOUKI" + i2, 0);
									AllData.SetInt("KOUTFURYOU" + i2, 0);
									AllData.SetInt("KOUTDTIME" + i2, 0);
									AllData.SetInt("KOUTSTIME" + i2, 0);
									AllData.SetInt("KOUTTID" + i2, 0);
									AllData.SetStr("KOUTVCODE" + i2, "");
									AllData.SetStr("KOUTTDATE" + i2, "");
									AllData.SetStr("KOUTEDATE" + i2, "");
									AllData.SetInt("KOUTTVOL" + i2, 0);
									AllData.SetInt("KOUTSPRICE" + i2, 0);
									AllData.SetInt("KOUTPRICE" + i2, 0);
									AllData.SetInt("KOUTTAXRATE" + i2, 0);
									AllData.SetInt("KOUTTAXKUBU" + i2, 0);
								}
							}
						} else {
							for (int i2 = 1; i2 <= AppGlobals.KouteiSuu; i2++) {
								AllData.SetStr("KOUTWCODE" + i2, "");
								AllData.SetInt("KOUTKBAN" + i2, 0);
								AllData.SetStr("KOUTWNAME" + i2, "");
								AllData.SetStr("KOUTVENDOR" + i2, "");
								AllData.SetInt("KOUTLEAD" + i2, 0);
								AllData.SetInt("KOUTKOUKI" + i2, 0);
								AllData.SetInt("KOUTTANIKOUKI" + i2, 0);
								AllData.SetInt("KOUTFURYOU" + i2, 0);
								AllData.SetInt("KOUTDTIME" + i2, 0);
								AllData.SetInt("KOUTSTIME" + i2, 0);
								AllData.SetInt("KOUTTID" + i2, 0);
								AllData.SetStr("KOUTVCODE" + i2, "");
								AllData.SetStr("KOUTTDATE" + i2, "");
								AllData.SetStr("KOUTEDATE" + i2, "");
								AllData.SetInt("KOUTTVOL" + i2, 0);
								AllData.SetInt("KOUTSPRICE" + i2, 0);
								AllData.SetInt("KOUTPRICE" + i2, 0);
								AllData.SetInt("KOUTTAXRATE" + i2, 0);
								AllData.SetInt("KOUTTAXKUBU" + i2, 0);
							}
						}
					}
				}

			}

			// Only in interactive use, and only when MAINBUMO changes away from
			// AppGlobals.cDefBumo. BUMO, VENDOR and HOKAN whose original value was cDefBumo follow
			// the new value, and their lookups rerun as in the single-field branches below. Fields
			// whose original value was something else keep it.
			if (!AppGlobals.TextReadWrite && FName == "MAINBUMO") {
				if (AllData.OrgVal("MAINBUMO").ToString() == AppGlobals.cDefBumo && FVal.ToString() != AppGlobals.cDefBumo) {
					if (AllData.OrgVal("BUMO").ToString() == AppGlobals.cDefBumo) {
						AllData.Bumo = FVal.ToString();
						if (MySect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(FVal.ToString()))) {
							SqlHelper.CopyDt2Dt(MySect, AllData, new List<string> { "INPUTUSER", "NOTE" });
						}
					}
					if (AllData.OrgVal("VENDOR").ToString() == AppGlobals.cDefBumo) {
						AllData.Vendor = FVal.ToString();
						if (MySect.GetSQL("select BNAME,DESNAME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(FVal.ToString()))) {
							AllData.VendorName = MySect.BName;
							AllData.SetVal("VENDORDESNAME", MySect.DesName);
						}
						if (TextExtensions.isNotNull(AllData.Code)) {
							if (TankData.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select * from " + AppStartup.TankTbl + " where CODE=" + SqlHelper.MojiIns(AllData.Code)
										+ " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor) + " and " + SaikiSQL
										+ " and TEMA = 0 order by TVOL", 1))) {
								SqlHelper.CopyDt2Dt(TankData, AllData, new List<string> { "INPUTUSER", "NOTE" }, false, new Dictionary<string, string> { { "EDATE", "TANKEDATE" }, { "HOKAN", "TANKHOKAN" } });
							}
						}
						if (JikaData.GetSQL("select * from " + AppStartup.JikaTbl + " where CODE=" + SqlHelper.MojiIns(AllData.Code) + " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor)
						 + " and WCODE=" + SqlHelper.MojiIns("NONE"))) {
							AllData.DTime = JikaData.DTime;
							AllData.STime = JikaData.STime;
						}
					}
					if (AllData.OrgVal("HOKAN").ToString() == AppGlobals.cDefBumo) {
						AllData.Hokan = FVal.ToString();
						if (MySect.GetSQL("select BNAME,DESNAME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(FVal.ToString()))) {
							AllData.HokanName = MySect.BName;
							AllData.SetVal("HOKANDESNAME", MySect.DesName);
						}
					}
				}
			}
			// BUMO copies department details from the section table, and HOKAN further down
			// refreshes only the storage names.
			if (FName == "BUMO") {
				if (MySect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(FVal.ToString()))) {
					SqlHelper.CopyDt2Dt(MySect, AllData, new List<string> { "INPUTUSER", "NOTE" });
				}
			}

			// VENDOR refreshes the vendor names, then the price row (only once a code exists),
			// then the NONE process time for the new vendor.
			if (FName == "VENDOR") {
				if (MySect.GetSQL("select BNAME,DESNAME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(FVal.ToString()))) {
					AllData.VendorName = MySect.BName;
					AllData.SetVal("VENDORDESNAME", MySect.DesName);
				}
				if (TextExtensions.isNotNull(AllData.Code)) {
					if (TankData.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select * from " + AppStartup.TankTbl + " where CODE=" + SqlHelper.MojiIns(AllData.Code)
							+ " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor) + " and " + SaikiSQL
							+ " and TEMA = 0 order by TVOL", 1))) {
						SqlHelper.CopyDt2Dt(TankData, AllData, new List<string> { "INPUTUSER", "NOTE" }, false, new Dictionary<string, string> { { "EDATE", "TANKEDATE" }, { "HOKAN", "TANKHOKAN" } });
					}
				}
				if (JikaData.GetSQL("select * from " + AppStartup.JikaTbl + " where CODE=" + SqlHelper.MojiIns(AllData.Code) + " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor)
				 + " and WCODE=" + SqlHelper.MojiIns("NONE"))) {
					AllData.DTime = JikaData.DTime;
					AllData.STime = JikaData.STime;
				}
			}

			if (FName == "HOKAN") {
				if (MySect.GetSQL("select BNAME,DESNAME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(FVal.ToString()))) {
					AllData.HokanName = MySect.BName;
					AllData.SetVal("HOKANDESNAME", MySect.DesName);
				}
			}

			// JCODE replaces the whole process list; KOUTWCODEn refreshes only slot n.
			if (FName == "JCODE" || FName.StartsWith("KOUTWCODE")) {
				if (FName == "JCODE") {
					if (TextExtensions.isNotNull(SubDh) && SubDh.Grid.RowCount != 0) {
						// Rows are removed from last to first, so each remaining index stays
						// valid. AcceptChanges then leaves SubDh with no pending changes before it
						// is refilled.
						for (int rc = SubDh.Grid.RowCount - 1; rc >= 0; rc--) {
							SubDh.Grid.Rows.Remove(SubDh.Grid.Rows[rc]);
						}
						SubDh.EndEditAll();
						SubDh.Database.AcceptChanges();
					}

					// Same slot filling as in the CODE branch, but keyed on the new job code FVal.
					// A null FVal, or no KoutTbl rows, clears every slot.
					if (TextExtensions.isNotNull(FVal) && MyKout.GetSQL("select * from " + AppStartup.KoutTbl + " where JCODE=" + SqlHelper.MojiIns(FVal.ToString()) + " order by KBAN")) {
						int i = 0; //工程一覧の工程
						do {
							i++;
							AllData.SetStr("KOUTWCODE" + i, MyKout.WCode);
							AllData.SetInt("KOUTKBAN" + i, MyKout.BatchNumber);

							string wrkstr = buildKoutSelectList(new List<string> { "WNAME", "VENDOR", "LEAD", "KOUKI", "TANIKOUKI", "FURYOU" }, i.ToString());
							string jikastr = buildKoutSelectList(new List<string> { "DTIME", "STIME" }, i.ToString());
							string kyoustr = buildKoutSelectList(new List<string> { "TID", "VCODE", "TDATE", "EDATE", "TVOL", "SPRICE", "PRICE", "TAXRATE", "TAXKUBU" }, i.ToString());

							if (MyWrk.GetSQL("select " + wrkstr + " from " + AppStartup.WorkTbl + " where WCODE=" + SqlHelper.MojiIns(MyKout.WCode))) {
								SqlHelper.CopyDt2Dt(MyWrk, AllData);
							}

							String tmpStrC = "";
							if (!AppGlobals.TextReadWrite) {
								tmpStrC = MainData.Code;
							} else {
								tmpStrC = AllData.Code;
							}

							if (MyJik.GetSQL("select " + jikastr + " from " + AppStartup.JikaTbl + " where WCODE=" + SqlHelper.MojiIns(MyKout.WCode)
											 + " and CODE=" + SqlHelper.MojiIns(tmpStrC) + " and VENDOR=" + SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR" + i)))) {
								SqlHelper.CopyDt2Dt(MyJik, AllData);
							} else {
								AllData.SetInt("KOUTDTIME" + i, 0);
								AllData.SetInt("KOUTSTIME" + i, 0);
							}

							if (MyTank.GetSQL("select " + kyoustr + " from " + AppStartup.TankTbl + " where WCODE=" + SqlHelper.MojiIns(MyKout.WCode)
											 + " and CODE=" + SqlHelper.MojiIns(tmpStrC) + " and VENDOR=" + SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR" + i)))) {
								SqlHelper.CopyDt2Dt(MyTank, AllData);
							} else {
								AllData.SetInt("KOUTTID" + i, 0);
								AllData.SetStr("KOUTVCODE" + i, "");
								AllData.SetStr("KOUTTDATE" + i, "");
								AllData.SetStr("KOUTEDATE" + i, "");
								AllData.SetInt("KOUTTVOL" + i, 0);
								AllData.SetInt("KOUTSPRICE" + i, 0);
								AllData.SetInt("KOUTPRICE" + i, 0);
								AllData.SetInt("KOUTTAXRATE" + i, 0);
								AllData.SetInt("KOUTTAXKUBU" + i, 0);
							}

							if (!AppGlobals.TextReadWrite) {
								DataRow dr = this.SubData.Table.NewRow();
								dr["KOUTWCODE"] = AllData.GetStr("KOUTWCODE" + i);
								dr["KOUTKBAN"] = AllData.GetInt("KOUTKBAN" + i);
								dr["KOUTWNAME"] = AllData.GetStr("KOUTWNAME" + i);
								dr["KOUTVENDOR"] = AllData.GetStr("KOUTVENDOR" + i);
								dr["KOUTLEAD"] = AllData.GetInt("KOUTLEAD" + i);
								dr["KOUTKOUKI"] = AllData.GetInt("KOUTKOUKI" + i);
								dr["KOUTTANIKOUKI"] = AllData.GetInt("KOUTTANIKOUKI" + i);
								dr["KOUTFURYOU"] = AllData.GetInt("KOUTFURYOU" + i);
								dr["KOUTDTIME"] = AllData.GetInt("KOUTDTIME" + i);
								dr["KOUTSTIME"] = AllData.GetInt("KOUTSTIME" + i);
								dr["KOUTTID"] = AllData.GetInt("KOUTTID" + i);
								dr["KOUTVCODE"] = AllData.GetStr("KOUTVCODE" + i);
								dr["KOUTTDATE"] = AllData.GetStr("KOUTTDATE" + i);
								dr["KOUTEDATE"] = AllData.GetStr("KOUTEDATE" + i);
								dr["KOUTTVOL"] = AllData.GetInt("KOUTTVOL" + i);
								dr["KOUTSPRICE"] = AllData.GetInt("KOUTSPRICE" + i);
								dr["KOUTPRICE"] = AllData.GetInt("KOUTPRICE" + i);
								dr["KOUTTAXRATE"] = AllData.GetInt("KOUTTAXRATE" + i);
								dr["KOUTTAXKUBU"] = AllData.GetInt("KOUTTAXKUBU" + i);
								this.SubData.Table.Rows.Add(dr);
							}

						} while (MyKout.Next());

						if (i < AppGlobals.KouteiSuu) {
							for (int i2 = i + 1; i2 <= AppGlobals.KouteiSuu; i2++) {
								AllData.SetStr("KOUTWCODE" + i2, "");
								AllData.SetInt("KOUTKBAN" + i2, 0);
								AllData.SetStr("KOUTWNAME" + i2, "");
								AllData.SetStr("KOUTVENDOR" + i2, "");
								AllData.SetInt("KOUTLEAD" + i2, 0);
								AllData.SetInt("KOUTKOUKI" + i2, 0);
								AllData.SetInt("KOUTTANIKOUKI" + i2, 0);
								AllData.SetInt("KOUTFURYOU" + i2, 0);
								AllData.SetInt("KOUTDTIME" + i2, 0);
								AllData.SetInt("KOUTSTIME" + i2, 0);
								AllData.SetInt("KOUTTID" + i2, 0);
								AllData.SetStr("KOUTVCODE" + i2, "");
								AllData.SetStr("KOUTTDATE" + i2, "");
								AllData.SetStr("KOUTEDATE" + i2, "");
								AllData.SetInt("KOUTTVOL" + i2, 0);
								AllData.SetInt("KOUTSPRICE" + i2, 0);
								AllData.SetInt("KOUTPRICE" + i2, 0);
								AllData.SetInt("KOUTTAXRATE" + i2, 0);
								AllData.SetInt("KOUTTAXKUBU" + i2, 0);
							}
						}
					} else {
						for (int i2 = 1; i2 <= AppGlobals.KouteiSuu; i2++) {
							AllData.SetStr("KOUTWCODE" + i2, "");
							AllData.SetInt("KOUTKBAN" + i2, 0);
							AllData.SetStr("KOUTWNAME" + i2, "");
							AllData.SetStr("KOUTVENDOR" + i2, "");
							AllData.SetInt("KOUTLEAD" + i2, 0);
							AllData.SetInt("KOUTKOUKI" + i2, 0);
							AllData.SetInt("KOUTTANIKOUKI" + i2, 0);
							AllData.SetInt("KOUTFURYOU" + i2, 0);
							AllData.SetInt("KOUTDTIME" + i2, 0);
							AllData.SetInt("KOUTSTIME" + i2, 0);
							AllData.SetInt("KOUTTID" + i2, 0);
							AllData.SetStr("KOUTVCODE" + i2, "");
							AllData.SetStr("KOUTTDATE" + i2, "");
							AllData.SetStr("KOUTEDATE" + i2, "");
							AllData.SetInt("KOUTTVOL" + i2, 0);
							AllData.SetInt("KOUTSPRICE" + i2, 0);
							AllData.SetInt("KOUTPRICE" + i2, 0);
							AllData.SetInt("KOUTTAXRATE" + i2, 0);
							AllData.SetInt("KOUTTAXKUBU" + i2, 0);
						}
					}
				}
				if (FName.StartsWith("KOUTWCODE")) {
					// WKCODE is used as the slot suffix that follows KOUTWCODE, so KOUTWCODE3
					// refreshes the columns ending in 3.
					string WKCODE = FName;
					UiMessages.CutStr("KOUTWCODE", ref WKCODE);

					String tmpStrC = "";
					if (!AppGlobals.TextReadWrite) {
						tmpStrC = MainData.Code;
					} else {
						tmpStrC = AllData.Code;
					}

					string wrkstr = buildKoutSelectList(new List<string> { "WNAME", "VENDOR", "LEAD", "KOUKI", "TANIKOUKI", "FURYOU" }, WKCODE);
					string jikastr = buildKoutSelectList(new List<string> { "DTIME", "STIME" }, WKCODE);
					string kyoustr = buildKoutSelectList(new List<string> { "TID", "VCODE", "TDATE", "EDATE", "TVOL", "SPRICE", "PRICE", "TAXRATE", "TAXKUBU" }, WKCODE);

					// The lookups here use the newly typed work code FVal, and the price query
					// also applies the SaikiSQL date window in parentheses.
					if (MyWrk.GetSQL("select " + wrkstr + " from " + AppStartup.WorkTbl + " where WCODE=" + SqlHelper.MojiIns(FVal.ToString()))) {
						SqlHelper.CopyDt2Dt(MyWrk, AllData);
					}

					if (MyJik.GetSQL("select " + jikastr + " from " + AppStartup.JikaTbl + " where WCODE=" + SqlHelper.MojiIns(FVal.ToString())
									 + " and CODE=" + SqlHelper.MojiIns(tmpStrC) + " and VENDOR=" + SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR" + WKCODE)))) {
						SqlHelper.CopyDt2Dt(MyJik, AllData);
					} else {
						AllData.SetInt("KOUTDTIME" + WKCODE, 0);
						AllData.SetInt("KOUTSTIME" + WKCODE, 0);
					}

					if (MyTank.GetSQL("select " + kyoustr + " from " + AppStartup.TankTbl + " where WCODE=" + SqlHelper.MojiIns(FVal.ToString())
									 + " and CODE=" + SqlHelper.MojiIns(tmpStrC) + " and VENDOR=" + SqlHelper.MojiIns(AllData.GetStr("KOUTVENDOR" + WKCODE)) + " and " + UiMessages.Kakko(SaikiSQL))) {
						SqlHelper.CopyDt2Dt(MyTank, AllData);
					} else {
						AllData.SetInt("KOUTTID" + WKCODE, 0);
						AllData.SetStr("KOUTVCODE" + WKCODE, "");
						AllData.SetStr("KOUTTDATE" + WKCODE, "");
						AllData.SetStr("KOUTEDATE" + WKCODE, "");
						AllData.SetInt("KOUTTVOL" + WKCODE, 0);
						AllData.SetInt("KOUTSPRICE" + WKCODE, 0);
						AllData.SetInt("KOUTPRICE" + WKCODE, 0);
						AllData.SetInt("KOUTTAXRATE" + WKCODE, 0);
						AllData.SetInt("KOUTTAXKUBU" + WKCODE, 0);
					}
				}
			}

			// A DKAKU above the current Rounding pulls Rounding up to it, both on screen and in
			// AllData. Entering 5 with Rounding 3 sets KAKU to 5; a smaller value leaves Rounding
			// unchanged.
			if (FName == "DKAKU" && UiMessages.ConvD(FVal) > AllData.Rounding) {
				LegacyMenuManager.InpVal("KAKU", FVal);
				AllData.Rounding = UiMessages.ConvD(FVal);
			}

			// A positive SPRICE is copied into PRICE only while PRICE is 0. Convert.ToDecimal
			// turns a null FVal into 0, which skips this step.
			if (FName == "SPRICE" && Convert.ToDecimal(FVal) > 0 && AllData.Price == 0) {
				LegacyMenuManager.SetVal("PRICE", FVal);
				AllData.Price = UiMessages.ConvD(FVal);
			}

			return RetBool;
		}

		/// <summary>
		/// Adds a MainDh row as a child of the current record. The current row is copied to OyaData
		/// before base.Dh_Add_Click moves to the new row. With a parent, the new row inherits
		/// OyaCode, EndItem and a C flag, and gets an indented tree mark, the next LVL number at
		/// its depth and the next free SAIKILVL segment. With no rows, it becomes a new root
		/// instead.
		/// </summary>
		public override void Dh_Add_Click(object sender,System.EventArgs e) {
			TemplateTable OyaData = new TemplateTable();
			if (ActiveData.RecordCount > 0) {
				SqlHelper.CopyDt2Dt(ActiveData, OyaData);
			}
			base.Dh_Add_Click(sender,e);

			if (OyaData.RecordCount > 0) {
				ActiveData.OyaCode = OyaData.Code;
				// The tree mark is the parent's mark, trimmed by RemoveLast, followed by three
				// spaces and a corner branch.
				ActiveData.Tree = TextExtensions.RemoveLast(TextExtensions.RemoveLast(OyaData.Tree, " "), 1) + "   ┗ ";
				ActiveData.EndItem = OyaData.EndItem;
				string OyaSaikilvl = OyaData.GetStr("SAIKILVL");
				// Depth of the child is the number of colons in the parent path plus 2. Parent
				// 00003:002 has one colon, so the child is level 3 and writes LVL03.
				int OyaKaisou = OyaSaikilvl.Length - OyaSaikilvl.Replace(":", "").Length + 2;
				string KaisouStr = "";
				if (OyaKaisou < 10) {
					KaisouStr = "0" + UiMessages.ConvS(OyaKaisou);
				} else {
					KaisouStr = UiMessages.ConvS(OyaKaisou);
				}
				// Only levels up to KaisouSuu have an LVL column. The value is one more than the
				// highest in the same root, matched on the first five path characters.
				if (OyaKaisou <= AppGlobals.KaisouSuu) {
					ActiveData.SetVal("LVL" + KaisouStr, SqlHelper.GetInt("select MAX(CAST(LVL" + KaisouStr + " as int)) from " + AppStartup.TmplTbl
							+ " where SAIKILVL LIKE " + SqlHelper.MojiIns(TextExtensions.Substr(OyaSaikilvl, 0, 5) + "%")) + 1);
				}
				// Finds the highest existing direct child (path length of the parent plus 4) and
				// increments its last three digits, so 00003:002:004 becomes 00003:002:005.
				// RemoveStart drops as many leading characters of 0005 as the number has digits. A
				// parent without children gets its own path plus :001.
				string saikilvl = SqlHelper.GetStr("select MAX(SAIKILVL) from " + AppStartup.TmplTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(OyaSaikilvl + "%")
						+ " and " + SqlHelper.SQL.Len("SAIKILVL") + "=" + (OyaSaikilvl.Length + 4));
				if (TextExtensions.isNotNull(saikilvl)) {
					int lvl = UiMessages.ConvI(UiMessages.LastStr(saikilvl, 3)) + 1;
					saikilvl = TextExtensions.RemoveLast(saikilvl, 3) + TextExtensions.RemoveStart("000" + UiMessages.ConvS(lvl), UiMessages.ConvS(lvl).Length);
				} else {
					saikilvl = OyaSaikilvl + ":001";
				}
				ActiveData.SetVal("SAIKILVL", saikilvl);
				if (OyaData.Flag == "C") {
					ActiveData.Flag = "C";
				}
			} else {
				// Root: LVL01 is one more than the highest in the template table, and SAIKILVL is
				// that number padded to five digits (7 gives 00007). Usage amounts start at 0.
				int maxLvl01 = SqlHelper.GetInt("select MAX(CAST(LVL01 as int)) from " + AppStartup.TmplTbl) + 1; //新規登録の際にはLVL1に最大値+1を入力しておく。
				ActiveData.SetVal("LVL01", maxLvl01);
				ActiveData.Tree = "━";
				ActiveData.SetVal("SAIKILVL", TextExtensions.RemoveStart("00000" + UiMessages.ConvS(maxLvl01), UiMessages.ConvS(maxLvl01).Length));
				ActiveData.UsageAmount = 0;
				ActiveData.UsageAmountF = 0;
			}
			// Focus moves to the CODE editor, whose validation fills in the rest of the record.
			this.MainDh.FindEditDb("CODE", true).SetFocus();
		}

		/// <summary>
		/// After a confirmation, deletes the current record and its whole subtree from the template
		/// table in one statement, then reloads the grid. Without a code, it only shows a message.
		/// </summary>
		public override void Dh_Del_Click(object sender,System.EventArgs e) {
			if (TextExtensions.isNull(ActiveData.Code)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(44169));
				return;
			}
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(10823) + "\r\n" + MessageTranslator.TransMsg(1612) + " " + ActiveData.Code)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(22929));
				return;
			}
			// The LIKE prefix on SAIKILVL selects the node and every descendant.
			SqlHelper.ExeSQL("delete from " + AppStartup.TmplTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(ActiveData.GetStr("SAIKILVL") + "%"));
			this.Redisplay(0);
		}

		/// <summary>
		/// The toolbar add, register and cancel buttons press MainDh's navigator buttons, so they
		/// run through the same handlers as the navigator.
		/// </summary>
		public override void On_BtnAdd_Click(object sender,EventArgs e) {
			ClickInvoker.Click(MainDh.nvAdd, true);
		}

		public override void On_BtnTouroku_Click(object sender,EventArgs e) {
			ClickInvoker.Click( MainDh.nvPut, true);
		}

		public override void On_BtnCancel_Click(object sender, EventArgs e) {
			ClickInvoker.Click(MainDh.nvCancel, true);
		}

		/// <summary>
		/// Adds a process row. The pending row is validated first, which copies the process rows
		/// into MainData; SkipDataKoushinFlg is set while the add runs.
		/// </summary>
		public void SubDh_Add_Click(object sender, EventArgs e) {
			if (IsDetail(sender)) {
				SubDh.SkipDataKoushinFlg = true;
				if (SubDh.Grid.CurrentCell != null) {
					SubDh_Grid_RowValidating(sender, new DataGridViewCellCancelEventArgs(SubDh.Grid.CurrentCell.ColumnIndex, SubDh.Grid.CurrentCell.RowIndex));
				}
				SubDh.On_nvAdd_Click(sender, e, true);
				SubDh.SkipDataKoushinFlg = false;
				SubDh.Grid.Focus();
			}
		}

		/// <summary>
		/// Registers the current process row. It validates the row into MainData and stops with
		/// SubDh's error text when its Database reports errors; otherwise it saves through the
		/// navigator logic and marks the row unchanged.
		/// </summary>
		public void SubDh_Put_Click(object sender, EventArgs e) {
			if (IsDetail(sender)) {
				SubDh.SkipDataKoushinFlg = true;
				if (SubDh.Grid.CurrentCell != null) {
					SubDh_Grid_RowValidating(sender, new DataGridViewCellCancelEventArgs(SubDh.Grid.CurrentCell.ColumnIndex, SubDh.Grid.CurrentCell.RowIndex));
				}
				if (SubDh.Database.Err_Have) {
					UiMessages.MsgS(MessageTranslator.TransMsg(30017) + SubDh.Database.Err_Naiyou);
					return;
				}
				SubDh.On_nvPut_Click(sender, e);
				// AcceptChanges keeps the next RowValidating from copying the same row again.
				SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].AcceptChanges();
				SubDh.SkipDataKoushinFlg = false;
				SubDh.Grid.Focus();
			}
		}

		/// <summary>
		/// Cancels the process edit and clears SubDh's pooled errors.
		/// </summary>
		public void SubDh_Cancel_Click(object sender, EventArgs e) {
			if (IsDetail(sender)) {
				SubDh.On_nvCancel_Click(sender, e);
				SubDh.Database.Err_Clear();
				SubDh.Grid.Focus();
			}
		}

		/// <summary>
		/// Removes the current process row. A row that was added but never saved is simply deleted,
		/// since an Added DataRow leaves the table on Delete. Otherwise, inside the named
		/// transaction, the row is copied to DelDb when MainTblStr is set, then deleted and
		/// accepted. The remaining rows then shift down: with rows in slots 1 to 3 and slot 2
		/// deleted, the old slot 3 moves to slot 2 and slot 3 is cleared.
		/// </summary>
		public void SubDh_Del_Click(object sender, EventArgs e) {
			SubDh.EndEditAll();
			int crnt = SubDh.Database.CurrentIndex;
			if (SubDh.Database.Table.Rows[crnt].RowState == DataRowState.Added) {
				SubDh.Database.Table.Rows[crnt].Delete();
				SubDh.result = AppGlobals.KoushinResult.Succeed;
				return;
			}
			try {
				// AppGlobals.cDhDelTransName links this BeginTrans to the RBTrans and EndTrans
				// calls below.
				SubDh.Database.DbControl.BeginTrans(AppGlobals.cDhDelTransName, true);
				if (!AppGlobals.TextReadWrite && TextExtensions.isNull(SubDh.Database.DbControl.UnderLockWith)) {
					SubDh.Database.DbControl.UnderLockWith = "NoCheck";
				}
				if (SubDh.Database.Table.Rows.Count == 0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(35099));
					return;
				}
				// Without a primary-key WHERE clause the row cannot be identified, so the
				// transaction is rolled back and the result is Warn.
				if (TextExtensions.isNull(SubDh.Database.MakeWhereByPrimaryKey(true, null, "", false).Trim())) {
					SubDh.Database.DbControl.RBTrans(AppGlobals.cDhDelTransName, MessageTranslator.TransMsg(30025));
					AppStartup.Err.Exit(MessageTranslator.TransMsg(30025));
					SubDh.result = AppGlobals.KoushinResult.Warn;
					return;
				}
				if (TextExtensions.isNotNull(SubDh.MainTblStr)) {
					SubDh.Database.DbControl.CopyDt2Dt(SubDh.Database, SubDh.DelDb);
				}
				// SkipValidateFlg suppresses validation while the row is deleted and the index is
				// restored.
				SubDh.SkipValidateFlg = true;
				int delIndex = SubDh.Database.CurrentIndex;
				SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].Delete();
				SubDh.Database.CurrentIndex = delIndex;
				SubDh.SkipValidateFlg = false;
				// AcceptChanges on a Deleted row removes it from the table.
				SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].AcceptChanges();
				if (SubDh.Database.Table.GetChanges(DataRowState.Deleted) != null && SubDh.Database.Table.GetChanges(DataRowState.Deleted).Rows.Count > 0) {
					SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex + 1].AcceptChanges();
				}
				SubDh.Database.Ment_Eof();
				SubDh.Grid.Focus();
				SubDh.result = AppGlobals.KoushinResult.Succeed;
				SubDh.Database.DbControl.EndTrans(AppGlobals.cDhDelTransName);
			} catch (Exception ex) {
				SubDh.Database.DbControl.RBTrans(AppGlobals.cDhDelTransName, MessageTranslator.TransMsg(28243));
				AppStartup.Err.Show(MessageTranslator.TransMsg(29504), ex, 0);
				SubDh.result = AppGlobals.KoushinResult.Failed;
				return;
			}
			// Reselects the first cell at the binding position, then reruns the row-enter logic
			// for the new current cell.
			if (SubDh.Grid.CurrentRow != null && SubDh.Database.Table.Rows.Count > 0) {
				SubDh.SkipValidateFlg = true;
				SubDh.Grid[0, SubDh.bSrc.Position].Selected = true;
				SubDh.SkipValidateFlg = false;
			}
			if (SubDh.Grid.CurrentCell != null) {
				On_g_RowEnter(null, new DataGridViewCellEventArgs(SubDh.Grid.CurrentCell.ColumnIndex, SubDh.Grid.CurrentCell.RowIndex));
			}
			// Only this path rewrites the MainData slots; the early return for an Added row does
			// not.
			CopyKoutRowsToMain();
			this.Redisplay(0);
			MainDh.MeisaiHyouji();
		}

		/// <summary>
		/// Saves both splitter positions per user, under the keys that Each_AfterShown reads,
		/// before the base closing logic runs.
		/// </summary>
		public override void TX00_FormClosing(object sender,System.Windows.Forms.FormClosingEventArgs e) {

			int sds = this.SPnlSyousai.SplitterDistance;
			AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, this.Name, "SplitterDistance1", "NONE", "", sds, 0, "", AppGlobals.AttribType.prv);

			int sd = this.PnlBaseMain.SplitterDistance;
			AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, this.Name, "SplitterDistance2", "NONE", "", sd, 0, "", AppGlobals.AttribType.prv);

			base.TX00_FormClosing(sender,e);
		}

		private void kaisouRirekiShow(object sender, EventArgs e) {

		}

		/// <summary>
		/// Opens the add panel if it is hidden and prefills the product field with the current
		/// record's EndItem, or blanks it.
		/// </summary>
		private void BtnTuika_Click(object sender, EventArgs e) {
			if (!PnlTuika.Visible) {
				PnlTuika.Switch();
			}
			if (TextExtensions.isNotNull(ActiveData.EndItem)) {
				EdtSeihin.SetStrVal(ActiveData.EndItem);
			} else {
				EdtSeihin.SetStrVal("");
			}
		}

		/// <summary>
		/// Copies the whole tree of the product in EdtSeihin into TogoTbl, appending EdtCodeStr's
		/// text to every code. A product is required, it must have template rows, and the user must
		/// confirm. If any new code already exists in HeadTbl or TogoTbl, the clashing codes are
		/// listed and the copy stops. The insert runs in a transaction that RBTransErr rolls back
		/// on any exception.
		/// </summary>
		private void BtnDataTuika_Click(object sender, EventArgs e) {
			string hcode = EdtCodeStr._Value;
			string endItem = EdtSeihin._Value;

			if (TextExtensions.isNull(endItem)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(44701));
				return;
			}
			if (SqlHelper.GetInt("select count(*) from " + AppStartup.TmplTbl + " where ENDITEM=" + SqlHelper.MojiIns_Cast(endItem)) <= 0) {
				UiMessages.MsgS(MessageTranslator.TransMsg(44702));
				return;
			}
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44703))) {
				return;
			}
			try {
				// Each new code is the old code joined with hcode, so P100 and -A give P100-A;
				// every clashing new code is listed once.
				TemplateTable ex = new TemplateTable();
				//既にある品目は選択させない
				if (ex.GetSQL("select distinct CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(hcode) + " as CODE from " + AppStartup.TmplTbl + " where ENDITEM=" + SqlHelper.MojiIns_Cast(endItem) + @" and CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(hcode) + @" in (select CODE from " + AppStartup.HeadTbl + ")")) {
					
					string str = "";
					do {
						str = str + ex.Code + "\r\n";
					} while (ex.Next());
					UiMessages.MsgS(MessageTranslator.TransMsg(44687) + "\r\n" + str);
					return;
				}

				// Same clash check, this time against TogoTbl.
				if (ex.GetSQL("select distinct CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(hcode) + " as CODE from " + AppStartup.TmplTbl + " where ENDITEM=" + SqlHelper.MojiIns_Cast(endItem) + @" and CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(hcode) + @" in (select CODE from " + AppStartup.TogoTbl + ")")) {

					string str = "";
					do {
						str = str + ex.Code + "\r\n";
					} while (ex.Next());
					UiMessages.MsgS(MessageTranslator.TransMsg(44688) + "\r\n" + str);
					return;
				}

				SqlHelper.BeginTrans(MessageTranslator.TransMsg(44704));

				// New roots are numbered after the highest LVL01 already in TogoTbl.
				int maxLvl01 = SqlHelper.GetInt("select MAX(CAST(LVL01 as int)) from " + AppStartup.TogoTbl); //追加する品目の最大LVL1を求める
				// Builds one CASE column per level. Level 1 numbers the root after maxLvl01, and
				// deeper levels number nodes per end item and depth in path order. A row at
				// another depth gets an empty string. Levels below 10 are named LVL0n, the rest
				// LVLn.
				for (int i = 1; i <= AppGlobals.KaisouSuu; i++) {
					if (i == 1) {
						lvlColumnSQL = @",(case kai when 1 then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.kai order by saiki.lvl) +" + maxLvl01 + @" ) ", false) + " else " + SqlHelper.MojiIns_Cast("") + " end) as LVL01\r\n";
					} else if (i < 10) {
						lvlColumnSQL = lvlColumnSQL + @",(case kai when " + i + " then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ", false) + " else " + SqlHelper.MojiIns_Cast("") + @" end) as LVL0" + i + "\r\n";
					} else {
						lvlColumnSQL = lvlColumnSQL + @",(case kai when " + i + " then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ", false) + " else " + SqlHelper.MojiIns_Cast("") + @" end) as LVL" + i + "\r\n";
					}
				}

				//日付のフィールド追加用
				string addFld = this.MakeFldStr("", false, false) + @",TSTATUS,FLAG,TREE,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10,OYACODE,ENDITEM,SAIKILVL" + SqlHelper.DateUserStr(false);
				// addFld and view must list their columns in the same order: the TogoTbl fields,
				// then TSTATUS (set to 1), FLAG, TREE, LVL01 to LVL10, OYACODE, ENDITEM, SAIKILVL
				// and the date/user columns. In view, CODE, OYACODE (unless null) and ENDITEM get
				// hcode appended, and TID becomes 0. LVL01 to LVL10 are named directly, so
				// saikilvl needs at least ten LVL columns.
				string view = this.MakeFldStr("t", false, false).ReplaceOnce(@"t.CODE,", @"(t.CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(hcode) + @") as CODE,", true).ReplaceOnce(@"t.TID,", @"0,", true) +
				  @",1,saikilvl.FLAG,saikilvl.tree,saikilvl.LVL01,saikilvl.LVL02,saikilvl.LVL03,saikilvl.LVL04,saikilvl.LVL05,saikilvl.LVL06,saikilvl.LVL07,saikilvl.LVL08,saikilvl.LVL09,saikilvl.LVL10,(case when " + SqlHelper.IsNull("saikilvl.oya", false) + @" then saikilvl.oya else (saikilvl.oya " + SqlHelper.SQL.Joint() + " " +
				  SqlHelper.MojiIns_Cast(hcode) + @") end) as OYACODE,saikilvl.ENDITEM " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(hcode) + @" as ENDITEM,saikilvl.lvl as SAIKILVL" + SqlHelper.DateUserVal(false);

				// This local holds the recursive WITH clause; the field of the same name, the date
				// filter, is left as it is.
				string SaikiSQL = ""; //再起SELECT文

				if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType) {
					// SQL Server form. head is the product's root row (CODE equal to endItem, no
					// OYACODE). In saiki, the first member yields no rows (1 = 2), but its casts
					// set the column types that the recursive member must match. The second member
					// makes the new root, with lvl equal to maxLvl01 + 1 padded to five digits (41
					// gives 00042). Each recursion adds children of kocode, with lvl equal to the
					// parent lvl plus a colon and a three-digit row number ordered by OYACODE and
					// CODE.
					SaikiSQL = @"with head as 
(
 select CODE,MAINBUMO,SAIKILVL
 from "+AppStartup.TmplTbl+@"
where CODE=" + SqlHelper.MojiIns(endItem) + " and "+SqlHelper.IsNull("OYACODE", false)+@"
)
,prts as
(
select *
from "+AppStartup.TmplTbl+@"
)
,saiki as
(
select
cast(" + AppStartup.LedgerDb.MojiIns("") + @" as nvarchar(512)) as lvl
,1 as kai
,h.CODE as ENDITEM
,h.CODE as oya
,h.CODE as kocode
,cast(" + AppStartup.LedgerDb.MojiIns("") + @" as nvarchar(512)) as tree
,h.MAINBUMO as bumo
,cast(" + AppStartup.LedgerDb.MojiIns("") + @" as nvarchar(8)) as FLAG
from head h, prts p
where h.CODE = p.CODE
and 1 = 2
union all
select
cast(replicate(" + AppStartup.LedgerDb.MojiIns("0") + @", 5 - Len(cast(1 +" + maxLvl01 + @" as nvarchar(512)))) + cast(1 +" + maxLvl01 + @" as nvarchar(512)) as nvarchar(512)) as lvl
,1 as kai
,CODE as ENDITEM
," + AppStartup.LedgerDb.MojiIns("") + @" as oya
,h.CODE as kocode
," + AppStartup.LedgerDb.MojiIns("━") + @" as tree
,h.MAINBUMO as bumo
,cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(8)) as FLAG" + @"
from head h
union all
select
  cast(saiki.lvl + " + AppStartup.LedgerDb.MojiIns(":") + @" + cast(replicate(" + AppStartup.LedgerDb.MojiIns("0") + @", 3 - Len(cast((row_number() over(order by p.OYACODE, p.CODE)) as nvarchar(512)))) + cast(row_number() over(order by p.OYACODE, p.CODE) as nvarchar(512)) as nvarchar(512)) as nvarchar(512)) as lvl
  ,saiki.kai + 1 as kai
,saiki.ENDITEM
,p.OYACODE as oya
,p.CODE as kocode
,cast(replicate(" + AppStartup.LedgerDb.MojiIns("   ") + @", saiki.kai) + (case row_number() over(order by p.OYACODE, p.CODE desc) when 1 then " + AppStartup.LedgerDb.MojiIns("┗ ") + " else " + AppStartup.LedgerDb.MojiIns("┣ ") + @" end) as nvarchar(512)) as tree
,p.BUMO
,cast((case when saiki.FLAG = " + AppStartup.LedgerDb.MojiIns("C") + @" then saiki.FLAG when exists(Select t1.CODE From " + AppStartup.TmplTbl + " t1 Where t1.CODE=p.CODE and t1.OYACODE!=p.OYACODE and t1.ENDITEM=" + SqlHelper.MojiIns(endItem) + @") then " + AppStartup.LedgerDb.MojiIns("C") + " else " + AppStartup.LedgerDb.MojiIns("") + @" end) as nvarchar(8)) as FLAG
from saiki,prts p
where saiki.kocode = p.OYACODE 
)
,saikilvl as
(
select *
" + lvlColumnSQL + @"from saiki
)
";
				} else {
					// Other database form. dumsaiki builds the root with lpad to five digits, and
					// saiki recurses from it. A child's position is counted rather than numbered:
					// 1 plus the number of same-parent rows in the product that sort before it by
					// CODE, BUMO and KEDA, padded to three digits. The corner mark goes to the
					// child that no sibling sorts after, and the indent is three spaces padded to
					// kai × 2 characters.
					SaikiSQL = @"with head as 
(
 select CODE,MAINBUMO,SAIKILVL
 from "+AppStartup.TmplTbl+@"
where CODE=" + SqlHelper.MojiIns(endItem) + " and "+SqlHelper.IsNull("OYACODE", false)+@"
)
,prts as
(
select *
from "+AppStartup.TmplTbl+@"
)
,dumsaiki (lvl,kai,ENDITEM,oya,kocode,tree,bumo,FLAG) as 
(
select
" + SqlHelper.MojiIns_Cast("") + @" as lvl
,1 as kai
,h.CODE as ENDITEM
,h.CODE as oya
,h.CODE as kocode
," + SqlHelper.MojiIns_Cast("") + @" as tree
,h.MAINBUMO as bumo
," + SqlHelper.MojiIns_Cast("") + @" as FLAG
from head h, prts p
where h.CODE = p.CODE
and 1 = 2
union all
select
" + AppStartup.LedgerDb.SQL.Cast("lpad(" + AppStartup.LedgerDb.SQL.Cast("1 +" + maxLvl01, false) + @", 5,'0')", false) + @" as lvl
,1 as kai
,CODE as ENDITEM
," + SqlHelper.MojiIns_Cast("") + @" as oya
,h.CODE as kocode
," + SqlHelper.MojiIns_Cast("━") + @" as tree
,h.MAINBUMO as bumo
," + SqlHelper.MojiIns_Cast("") + @" as FLAG
from head h
)
,saiki (lvl,kai,ENDITEM,oya,kocode,tree,bumo,FLAG) as
(
select
lvl
,1 as kai
,ENDITEM
," + SqlHelper.MojiIns_Cast("") + @" as oya
,kocode
," + SqlHelper.MojiIns_Cast("━") + @" as tree
,bumo
," + SqlHelper.MojiIns_Cast("") + @" as FLAG
from dumsaiki h
union all
select
" + AppStartup.LedgerDb.SQL.Cast("(saiki.lvl " + AppStartup.LedgerDb.SQL.Joint() + " " + AppStartup.LedgerDb.MojiIns(":") + " " + AppStartup.LedgerDb.SQL.Joint() + " " + AppStartup.LedgerDb.SQL.Cast("(lpad((select count(*)+1 from "+AppStartup.TmplTbl+" t2 where p.OYACODE=t2.OYACODE and t2.ENDITEM=" + SqlHelper.MojiIns_Cast(endItem)
								+ " and (p.CODE>t2.CODE or (p.CODE=t2.CODE and p.BUMO>t2.BUMO) or (p.CODE=t2.CODE and p.BUMO=t2.BUMO and p.KEDA>t2.KEDA))), 3, " + AppStartup.LedgerDb.MojiIns("0") + @")))", false), false) + @" as lvl
  ,saiki.kai + 1 as kai
,saiki.ENDITEM
,p.OYACODE as oya
,p.CODE as kocode
," + AppStartup.LedgerDb.SQL.Cast("(lpad(" + AppStartup.LedgerDb.MojiIns("   ") + ", saiki.kai * 2) " + AppStartup.LedgerDb.SQL.Joint() + " (case (select count(*)+1 from "+AppStartup.TmplTbl+" t3 where p.OYACODE=t3.OYACODE and t3.ENDITEM=" + SqlHelper.MojiIns_Cast(endItem)
								+ " and ((p.CODE<t3.CODE) or (p.CODE=t3.CODE and p.BUMO<t3.BUMO) or (p.CODE=t3.CODE and p.BUMO=t3.BUMO and p.KEDA<t3.KEDA))) when 1 then " + AppStartup.LedgerDb.MojiIns("┗ ") + " else " + AppStartup.LedgerDb.MojiIns("┣ ") + @" end)) ", false) + @" as tree
,p.BUMO
," + AppStartup.LedgerDb.SQL.Cast("(case when saiki.FLAG = " + AppStartup.LedgerDb.MojiIns("C") + " then saiki.FLAG when  exists(Select t1.CODE From "+AppStartup.TmplTbl+" t1 Where t1.CODE=p.CODE and t1.OYACODE!=p.OYACODE and ENDITEM=" + SqlHelper.MojiIns_Cast(endItem) + @")  then " + AppStartup.LedgerDb.MojiIns("C") + " else " + AppStartup.LedgerDb.MojiIns("") + @" end)", false) + @" as FLAG
from saiki,prts p
where saiki.kocode = p.OYACODE 
)
,saikilvl as
(
select saiki.*
" + lvlColumnSQL + @"from saiki
)
";
				}
				// SQL Server puts the WITH clause before INSERT, while the other form places it
				// after the column list. Each saikilvl node is joined to its template row by code,
				// parent and product; the other form also pairs a null parent with a null OYACODE.
				if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType) {
					SqlHelper.ExeSQL(SaikiSQL + @" insert into " + AppStartup.TogoTbl + @"
" + UiMessages.Kakko(addFld) + @"
(select distinct " + view + @"
from saikilvl,"+AppStartup.TmplTbl+@" t 
where saikilvl.kocode=t.CODE and saikilvl.oya=t.OYACODE and saikilvl.ENDITEM=t.ENDITEM and t.ENDITEM=" + SqlHelper.MojiIns_Cast(endItem) + @" )");
				} else {
					SqlHelper.ExeSQL(" insert into " + AppStartup.TogoTbl + @"
" + UiMessages.Kakko(addFld) + @"
" + SaikiSQL + @"
(select distinct " + view + @"
from saikilvl,"+AppStartup.TmplTbl+@" t 
where saikilvl.kocode=t.CODE and (saikilvl.oya=t.OYACODE or (" + SqlHelper.IsNull("saikilvl.oya", false) + " and " + SqlHelper.IsNull("t.OYACODE", false) + @")) and saikilvl.ENDITEM=t.ENDITEM and t.ENDITEM=" + SqlHelper.MojiIns_Cast(endItem) + @" )");
				}

				// The commit, the completion message and closing the panel are reached only when
				// the insert succeeded.
				SqlHelper.EndTrans(MessageTranslator.TransMsg(44704));
				UiMessages.MsgS(AppGlobals.EndMsg);
				if (PnlTuika.Visible) {
					PnlTuika.Switch();
				}
			} catch (Exception ex) {
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(44704), ex);
			}
		}

		/// <summary>
		/// Returns TogoTbl's field list, prefixed with betumei, without the columns in
		/// FieldStrWithOut. Both variants leave out the tree columns. WithoutPrts also leaves out
		/// PrtsTbl's fields other than CODE and BUMO; otherwise CID, INPUTUSER and INPUTDATE are
		/// left out. With isEq it returns assignment pairs instead: alias t gives F=t.F for each
		/// field, with the trailing comma removed.
		/// </summary>
		public string MakeFldStr(string betumei, bool isEq = false, bool WithoutPrts = true) {
			string str = "";
			string FieldStrWithOut = "";
			if (WithoutPrts) {
				FieldStrWithOut = AppStartup.Teigi.GetTable(AppStartup.PrtsTbl).GetFieldStrWithOut("", "CODE,BUMO", true) + @"FLAG,TSTATUS,TREE,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10,OYACODE,ENDITEM,SAIKILVL,CID";
			} else {
				FieldStrWithOut = "FLAG,TSTATUS,TREE,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10,OYACODE,ENDITEM,SAIKILVL,CID,INPUTUSER,INPUTDATE";
			}
			
			if (!isEq) {
				return AppStartup.Teigi.GetTable(AppStartup.TogoTbl).GetFieldStrWithOut(betumei, FieldStrWithOut, false);
			} else {
				str = AppStartup.Teigi.GetTable(AppStartup.TogoTbl).GetFieldStrWithOut("", FieldStrWithOut, false);
				string str2 = "";
				string str3 = "";
				while (TextExtensions.isNotNull(str)) {
					str3 = UiMessages.CutStr(ref str);
					str2 = str2 + str3 + "=" + betumei + "." + str3 + ",";
				}
				str2 = TextExtensions.RemoveLast(str2, ",");
				return str2;
			}
		}
		
		/// <summary>
		/// Runs the base redisplay, then reloads the process rows when MainDh is the active grid.
		/// </summary>
		public override void Redisplay(int i = 0) {
			base.Redisplay(i);
			if (this.ActiveDh == this.MainDh) {
				this.GetSubData();
			}
		}

		/// <summary>
		/// Marks the next AfterGetData to reload the process rows.
		/// </summary>
		public override void MentBtnsChecked(object obj,bool SelectChecked,bool OnClick,DataHouseControl MyDh = null) {
			base.MentBtnsChecked(obj,SelectChecked,OnClick,MyDh);
			memo_Getinglist = true;

		}

		public override void AfterGetData(DataHouseControl Dh) {
			base.AfterGetData(Dh);
			if (memo_Getinglist) {
				GetSubData();
			}
		}

		/// <summary>
		/// Adds a new product root whatever the current row is. The process grid is emptied with 1
		/// = 2, and base.Dh_Add_Click is called directly, so the override's parent logic is
		/// bypassed. The root then gets the next LVL01, its SAIKILVL and the root tree mark, as in
		/// Dh_Add_Click.
		/// </summary>
		private void button1_Click(object sender, EventArgs e) {
			this.SubDh.GetSiboriData(" 1=2", "", true);

			new TogoTable();
			base.Dh_Add_Click(sender, e);
			int maxLvl01 = SqlHelper.GetInt("select MAX(CAST(LVL01 as int)) from " + AppStartup.TmplTbl) + 1; //新規登録の際にはLVL1に最大値+1を入力しておく。
			ActiveData.SetVal("LVL01", maxLvl01);
			ActiveData.Tree = "━";
			ActiveData.SetVal("SAIKILVL", TextExtensions.RemoveStart("00000" + UiMessages.ConvS(maxLvl01), UiMessages.ConvS(maxLvl01).Length));
			ActiveData.UsageAmount = 0;
			ActiveData.UsageAmountF = 0;
			this.MainDh.FindEditDb("CODE", true).SetFocus();
		}

		/// <summary>
		/// Presses MainDh's delete navigator button programmatically.
		/// </summary>
		private void BtnDelData_Click(object sender, EventArgs e) {
			ClickInvoker.Click(MainDh.nvDel, true);
		}


		#region デザイナ生成コード
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Each_Load moves SPnlSyousai into PnlBaseMain.Panel1. Its Panel1 holds MainDh's editors
		/// and its Panel2 holds SubDh.
		/// </summary>
		public SplitContainer SPnlSyousai;
		StatefulToolStrip BarSyutoku;
		private MacroButton BtnTuika;
		private ToolStripSeparator toolStripSeparator1;
		private MacroButton BtnKaisou;
		/// <summary>
		/// PnlTuika holds the inputs for BtnDataTuika_Click: EdtSeihin supplies the end item and
		/// EdtCodeStr the text appended to codes. BtnTuika_Click opens the panel, and a successful
		/// copy closes it.
		/// </summary>
		TransactionPanel PnlTuika;
		private MacroButton2 BtnDataTuika;
		private MacroButton BtnAddSeihin;
		private MacroButton BtnDelData;
		private EditDbControl EdtSeihin;
		private EditDbControl EdtCodeStr;
		private Label label3;
		private Label label2;
		private ToolStripSeparator toolStripSeparator2;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			// Disposes the designer container before the base form releases its own resources.
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemMasterForm));
			this.SPnlSyousai = new System.Windows.Forms.SplitContainer();
			this.BarSyutoku = new OrderEntry.StatefulToolStrip();
			this.BtnTuika = new OrderEntry.MacroButton(this.components);
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnKaisou = new OrderEntry.MacroButton(this.components);
			this.PnlTuika = new OrderEntry.TransactionPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.EdtSeihin = new OrderEntry.EditDbControl();
			this.EdtCodeStr = new OrderEntry.EditDbControl();
			this.BtnDataTuika = new OrderEntry.MacroButton2();
			this.BtnAddSeihin = new OrderEntry.MacroButton(this.components);
			this.BtnDelData = new OrderEntry.MacroButton(this.components);
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.Pnl00Sita.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SPnlSyousai)).BeginInit();
			this.SPnlSyousai.SuspendLayout();
			this.BarSyutoku.SuspendLayout();
			this.PnlTuika.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarSyutoku);
			this.PnlHeader.Controls.SetChildIndex(this.BarSyutoku, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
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
			// SPnlSyousai
			// 
			this.SPnlSyousai.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SPnlSyousai.Location = new System.Drawing.Point(394, 180);
			this.SPnlSyousai.Name = "SPnlSyousai";
			this.SPnlSyousai.Size = new System.Drawing.Size(150, 100);
			this.SPnlSyousai.TabIndex = 50;
			// 
			// BarSyutoku
			// 
			this.BarSyutoku._AllUpOnClosing = false;
			this.BarSyutoku.ClickThrough = false;
			this.BarSyutoku.Dock = System.Windows.Forms.DockStyle.None;
			this.BarSyutoku.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTuika,
            this.toolStripSeparator1,
            this.BtnAddSeihin,
            this.BtnDelData,
            this.toolStripSeparator2,
            this.BtnKaisou});
			this.BarSyutoku.Location = new System.Drawing.Point(850, 2);
			this.BarSyutoku.Name = "BarSyutoku";
			this.BarSyutoku.Size = new System.Drawing.Size(300, 25);
			this.BarSyutoku.TabIndex = 20;
			this.BarSyutoku.Text = "BarSyutoku";
			// 
			// BtnTuika
			// 
			this.BtnTuika._WriteSelectedRows = true;
			this.BtnTuika.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTuika.ForeColor = System.Drawing.Color.Maroon;
			this.BtnTuika.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTuika.Name = "BtnTuika";
			this.BtnTuika.Size = new System.Drawing.Size(104, 22);
			this.BtnTuika.Text = MessageTranslator.TransMsg(44690);
			this.BtnTuika.Click += new System.EventHandler(this.BtnTuika_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnKaisou
			// 
			this.BtnKaisou._WriteSelectedRows = true;
			this.BtnKaisou.CheckOnClick = true;
			this.BtnKaisou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKaisou.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKaisou.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKaisou.Name = "BtnKaisou";
			this.BtnKaisou.Size = new System.Drawing.Size(59, 22);
			this.BtnKaisou.Text = MessageTranslator.TransMsg(44146);
			this.BtnKaisou.Click += new System.EventHandler(this.kaisouRirekiShow);
			// 
			// PnlTuika
			// 
			this.PnlTuika._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.PnlTuika._BtnDoText = MessageTranslator.TransMsg(44691);
			this.PnlTuika._CanClose = true;
			this.PnlTuika._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			this.PnlTuika._HeaderText = MessageTranslator.TransMsg(44690);
			this.PnlTuika.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PnlTuika.Controls.Add(this.label3);
			this.PnlTuika.Controls.Add(this.label2);
			this.PnlTuika.Controls.Add(this.EdtSeihin);
			this.PnlTuika.Controls.Add(this.EdtCodeStr);
			this.PnlTuika.Controls.Add(this.BtnDataTuika);
			this.PnlTuika.Location = new System.Drawing.Point(612, 446);
			this.PnlTuika.MinimumSize = new System.Drawing.Size(100, 28);
			this.PnlTuika.Name = "PnlTuika";
			this.PnlTuika.OriginalHeight = 0;
			this.PnlTuika.Size = new System.Drawing.Size(497, 211);
			this.PnlTuika.TabIndex = 52;
			this.PnlTuika.Visible = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 144);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(457, 12);
			this.label3.TabIndex = 14;
			this.label3.Text = MessageTranslator.TransMsg(44695);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 113);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(329, 12);
			this.label2.TabIndex = 13;
			this.label2.Text = MessageTranslator.TransMsg(44694);
			// 
			// EdtSeihin
			// 
			this.EdtSeihin._BackColor = System.Drawing.Color.White;
			this.EdtSeihin._BxLeft = 123;
			this.EdtSeihin._Caption = MessageTranslator.TransMsg(44692);
			this.EdtSeihin._DataField = null;
			this.EdtSeihin._DspOrder = 0;
			this.EdtSeihin._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtSeihin._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtSeihin._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtSeihin._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtSeihin._MaxLen = 0;
			this.EdtSeihin._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtSeihin._OrgBxWidth = 0;
			this.EdtSeihin._OrgReadOnly = false;
			this.EdtSeihin._PullDownList = "";
			this.EdtSeihin._ReadOnly = false;
			this.EdtSeihin._RowCount = 0;
			this.EdtSeihin._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
			this.EdtSeihin._StrVal = "";
			this.EdtSeihin._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.EdtSeihin._UseSearchBtn = false;
			this.EdtSeihin.BackColor = System.Drawing.SystemColors.Control;
			this.EdtSeihin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtSeihin.Location = new System.Drawing.Point(52, 40);
			this.EdtSeihin.Name = "EdtSeihin";
			this.EdtSeihin.Size = new System.Drawing.Size(273, 21);
			this.EdtSeihin.TabIndex = 10;
			// 
			// EdtCodeStr
			// 
			this.EdtCodeStr._BackColor = System.Drawing.Color.White;
			this.EdtCodeStr._BxLeft = 123;
			this.EdtCodeStr._Caption = MessageTranslator.TransMsg(44693);
			this.EdtCodeStr._DataField = null;
			this.EdtCodeStr._DspOrder = 0;
			this.EdtCodeStr._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtCodeStr._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtCodeStr._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtCodeStr._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtCodeStr._MaxLen = 0;
			this.EdtCodeStr._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtCodeStr._OrgBxWidth = 0;
			this.EdtCodeStr._OrgReadOnly = false;
			this.EdtCodeStr._PullDownList = "";
			this.EdtCodeStr._ReadOnly = false;
			this.EdtCodeStr._RowCount = 0;
			this.EdtCodeStr._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
			this.EdtCodeStr._StrVal = "";
			this.EdtCodeStr._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.EdtCodeStr._UseSearchBtn = false;
			this.EdtCodeStr.BackColor = System.Drawing.SystemColors.Control;
			this.EdtCodeStr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtCodeStr.Location = new System.Drawing.Point(52, 72);
			this.EdtCodeStr.Name = "EdtCodeStr";
			this.EdtCodeStr.Size = new System.Drawing.Size(273, 21);
			this.EdtCodeStr.TabIndex = 11;
			// 
			// BtnDataTuika
			// 
			this.BtnDataTuika.Location = new System.Drawing.Point(136, 171);
			this.BtnDataTuika.Name = "BtnDataTuika";
			this.BtnDataTuika.Size = new System.Drawing.Size(73, 27);
			this.BtnDataTuika.TabIndex = 12;
			this.BtnDataTuika.Text = MessageTranslator.TransMsg(3988);
			this.BtnDataTuika.UseVisualStyleBackColor = true;
			this.BtnDataTuika.Click += new System.EventHandler(this.BtnDataTuika_Click);
			// 
			// BtnAddSeihin
			// 
			this.BtnAddSeihin._WriteSelectedRows = true;
			this.BtnAddSeihin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAddSeihin.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddSeihin.Image")));
			this.BtnAddSeihin.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAddSeihin.Name = "BtnAddSeihin";
			this.BtnAddSeihin.Size = new System.Drawing.Size(47, 22);
			this.BtnAddSeihin.Text = MessageTranslator.TransMsg(45169);
			this.BtnAddSeihin.Click += new System.EventHandler(this.button1_Click);
			// 
			// BtnDelData
			// 
			this.BtnDelData._WriteSelectedRows = true;
			this.BtnDelData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnDelData.Image = ((System.Drawing.Image)(resources.GetObject("BtnDelData.Image")));
			this.BtnDelData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnDelData.Name = "BtnDelData";
			this.BtnDelData.Size = new System.Drawing.Size(35, 22);
			this.BtnDelData.Text = MessageTranslator.TransMsg(623);
			this.BtnDelData.Click += new System.EventHandler(this.BtnDelData_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// ItemMasterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1257, 640);
			this.Controls.Add(this.PnlTuika);
			this.Controls.Add(this.SPnlSyousai);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name = "MTmpl";
			this.Text = "MTmpl";
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SPnlSyousai, 0);
			this.Controls.SetChildIndex(this.PnlTuika, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
			this.Pnl00Sita.ResumeLayout(false);
			this.Pnl00Sita.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SPnlSyousai)).EndInit();
			this.SPnlSyousai.ResumeLayout(false);
			this.BarSyutoku.ResumeLayout(false);
			this.BarSyutoku.PerformLayout();
			this.PnlTuika.ResumeLayout(false);
			this.PnlTuika.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		#endregion
	}
}
