/*
 * Edits and tests two database connection settings and manages the tables that Teigi defines.
 * Combos and text boxes are data-bound to FontHelper.DataConn and FontHelper.MngeConn, so user
 * edits flow into those objects; the code calls Validate before any handler reads them. The
 * connect handlers test a setting with a throwaway connection, save FontHelper and offer
 * LayoutManager.Saikidou. createList backs GridCreate: RebuildTableList fills it, FDrawCheck
 * rebuilds it after each change, and CreateTables and DropTables act on its checked rows.
 * UpdateDbCaptions and CtrlManageSettingEnable adjust field captions and enabling when the type
 * combos or chkUseManageConn change.
 */
namespace OrderEntry {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Linq;

	using AlneNix;

	// 40 database connection setting child window
	public class DbSettingsForm : BaseDockForm {
		public static DbSettingsForm Instance; //the only instance
		public static System.Type FormType = typeof(DbSettingsForm);

		/// <summary>
		/// One grid row. Check is the only value the user edits. Name is the SchemaTable text that
		/// is later passed to Teigi.GetTable. IsExist, copied from IsCreated, decides whether a
		/// drop comes before a create. AdjustGridColumns titles columns 0 to 4 as create, table
		/// name, physical name, present and sql, which matches these properties as declared.
		/// </summary>
		public class TableItem {
			bool fCheck; string fCaption; string fName;
			bool fIsExist; string fSql;
			public TableItem(bool check, string caption, string name, bool isexist, string sql) {
				Check = check; Caption = caption; Name = name;
				IsExist = isexist; SQL = sql;
			}
			public bool Check { get { return fCheck; } set { fCheck = value; } }
			public string Caption { get { return fCaption; } set { fCaption = value; } }
			public string Name { get { return fName; } set { fName = value; } }
			public bool IsExist { get { return fIsExist; } set { fIsExist = value; } }
			public string SQL { get { return fSql; } set { fSql = value; } }
		}

		/// <summary>
		/// One list object lives as long as the form. RebuildTableList clears and refills it in
		/// place so GridCreate.DataSource keeps pointing at the same list. A plain List raises no
		/// change events, so each rebuild is followed by GridCreate.Refresh.
		/// </summary>
		List<TableItem> createList = new List<TableItem>();
		/// <summary>
		/// Translated once and shared by CreateTables and DropTables.
		/// </summary>
		string noSelectionMsg = AlneNix.MessageTranslator.TransMsg(29159); //no table (or view) selected

		/// <summary>
		/// Set from outside the form. When it is true, FBtnConnect_Click adds one extra translated
		/// line to the restart prompt.
		/// </summary>
		public bool isFirst;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TabControl TabContDB;
		public System.Windows.Forms.TabPage TabPageDbConn;
		public HeaderStrip HeaderDbConn;
		private MacroButton BtnConnect;
		private TextBoxWithLabel EdtServer;
		private TextBoxWithLabel EdtDatabase;
		private TextBoxWithLabel EdtSchema;
		public TextBoxWithLabel EdtPassword;
		private TextBoxWithLabel EdtUser;
		private LabeledComboBox CmbDBAuth;
		private LabeledComboBox CmbDBType;
		private System.Windows.Forms.Label label15;
		public System.Windows.Forms.TabPage TabPageMngConn;
		public HeaderStrip HeaderMngConn;
		private MacroButton BtnConnectMnge;
		private BindingCheckBox chkUseManageConn;
		private TextBoxWithLabel EdtServerManage;
		private TextBoxWithLabel EdtDatabaseManage;
		private TextBoxWithLabel EdtSchemaManage;
		private TextBoxWithLabel EdtPasswordManage;
		private TextBoxWithLabel EdtUserManage;
		private LabeledComboBox CmbDBAuthManage;
		private LabeledComboBox CmbDBTypeManage;
		public TransactionPanel PnlCreate;
		private System.Windows.Forms.DataGridView GridCreate;
		private System.Windows.Forms.Panel panel2;
		private BindingCheckBox cBxUniCode;
		private BindingCheckBox cBxSelectViewType;
		private BindingCheckBox cBxSelectTableType;
		public TransactionPanel dPnlDemo;
		private BindingCheckBox cBxReMakeDBRyouikiIfExist;
		private System.Windows.Forms.Label label515;
		private System.Windows.Forms.Label label516;
		private System.Windows.Forms.Label label517;
		private System.Windows.Forms.Label label518;
		public TransactionPanel dPnlCons;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private BindingCheckBox cBxConsCust;
		private System.Windows.Forms.Label label2;
		private MacroButton2 BtnDoCons;
		private BindingCheckBox cBxConsBumo;
		private BindingCheckBox cBxConsItem;
		private MacroButton BtnDBInfo;
		private System.Windows.Forms.Label label1;
		public DbSettingsForm() {
			InitializeComponent(); //part of Windows Form Designer
		}

		//Event handler
		private void DbSettingsForm_Load(object sender, EventArgs e) { //this is before this.Show()
			// The designer places TabContDB at a fixed anchored position. Here it is switched to
			// fill the form instead.
			TabContDB.Anchor = AnchorStyles.None; TabContDB.Dock = DockStyle.Fill;
			// The title buttons of both tab headers close the whole form.
			HeaderDbConn.BtnTitle.Click += new EventHandler(FBtnClose_Click);
			HeaderMngConn.BtnTitle.Click += new EventHandler(FBtnClose_Click);
			// The offset passed is the header's bottom plus panel2's height, which is 30 in the
			// designer, so the grid is laid out under the filter check boxes.
			LayoutManager.SetFill(GridCreate, PnlCreate,
				PnlCreate.Header.Bottom + panel2.Height, 0);
			PnlCreate.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(4127); //Create
			PnlCreate.BtnDo.Click += new EventHandler(FBtnDo_Create);
			PnlCreate.BtnDo.ToolTipText = AlneNix.MessageTranslator.TransMsg(29138); //to create table, check the check and use this button
			// An empty binding list on the Unicode box is the once-only guard. Without it, a
			// repeated Load would add a second binding to the same property, which WinForms
			// rejects, and would refill the list.
			if (cBxUniCode.DataBindings.Count == 0) {
				// Both filter boxes start unchecked in the designer, so every row starts with
				// Check false.
				RebuildTableList(createList,
					cBxSelectTableType.Checked, cBxSelectViewType.Checked);
				GridCreate.DataSource = createList;
				cBxUniCode.DataBindings.Add("Checked", FontHelper, "UseUnicode");
			}
			// The extra header button, wired to FBtnAll_Click, and the hidden Unicode box apply
			// only outside develop mode.
			if (!DisplaySettings.DevelopMode) {
				MacroButton tBtnAll = new MacroButton();
				tBtnAll.Click += new EventHandler(FBtnAll_Click);
				tBtnAll.ToolTipText = AlneNix.MessageTranslator.TransMsg(29139); //sets the all check statuses
				PnlCreate.Header.AddBtn(tBtnAll, AlneNix.MessageTranslator.TransMsg(623)); //All
				cBxUniCode.Visible = false;
			}
			//Conn.DB setting display
			SetConn();
			// SetConn has just bound EdtServer, so an empty ServerFuku or ServerFMRP falls back to
			// the DataConn server value.
			if (AlneNix.TextExtensions.isNull(DisplaySettings.ServerFuku)) {
				DisplaySettings.ServerFuku = EdtServer._StrVal;
			}
			if (AlneNix.TextExtensions.isNull(DisplaySettings.ServerFMRP)) {
				DisplaySettings.ServerFMRP = EdtServer._StrVal;
			}
			// Outside Normal mode, the management tab is locked and the checkbox is cleared. Its
			// CheckedChanged handler then disables the management fields.
			if (AlneNix.AppGlobals.SystemMode != AlneNix.TSystemMode.Normal) {
				TabPageMngConn.Enabled = false;
				chkUseManageConn.Checked = false;
			}
			// These handlers are attached after SetConn, so the SelectedIndex = 0 assignments made
			// while binding do not reach UpdateDbCaptions.
			CmbDBType.ComboCbx0.SelectedIndexChanged += new EventHandler(UpdateDbCaptions);
			CmbDBTypeManage.ComboCbx0.SelectedIndexChanged += new EventHandler(UpdateDbCaptions);
			//refresh the captions when Oracle is in use
			if (listHelper.DBType == AlneNix.TDBType.OracleType || 
				AlneNix.AppStartup.ReportDb.DBType == AlneNix.TDBType.OracleType) {
				// The arguments are unused, so passing nulls runs the same caption refresh that a
				// combo change would.
				UpdateDbCaptions(null, null); //manually
			}
		}
		/// <summary>
		/// Validate runs first so that DataConn.DBConnType and MngeConn.DBConnType hold the types
		/// just picked. Enabling is decided from the combos' selected values, and captions are
		/// decided from the FontHelper objects. For example, MSSQLType gives "Server name" and
		/// "Database name", OracleType gives "Owner name" and "schema name", and any other type
		/// gives "Oracle service name" and "schema name".
		/// </summary>
		private void UpdateDbCaptions(object sender, EventArgs e) {
			string label_owner = AlneNix.MessageTranslator.TransMsg(35291); //Owner name
			string label_server = AlneNix.MessageTranslator.TransMsg(6453); //Server name
			string label_service_ora = AlneNix.MessageTranslator.TransMsg(42290);//Oracle service name
			string label_schema = AlneNix.MessageTranslator.TransMsg(35359); //schema name
			string label_database = AlneNix.MessageTranslator.TransMsg(4128); //Database name
			base.Validate(); //force a data update (update the binding source to the data source referred to in the binding object)
			//EdtDatabase is enabled only for MSSQL and Oracle ODP
			bool isDBase = AlneNix.TextExtensions.In((AlneNix.TDBConnType)CmbDBType.ComboCbx0.SelectedValue,
				new object[] { AlneNix.TDBConnType.MSSQLType, AlneNix.TDBConnType.OracleODPType, });
			// Like the main combo, this value is cast to TDBConnType and compared against
			// TDBConnType members.
			bool isDBaseMnge = AlneNix.TextExtensions.In((AlneNix.TDBConnType)CmbDBTypeManage.ComboCbx0.SelectedValue,
				new object[] { AlneNix.TDBConnType.MSSQLType, AlneNix.TDBConnType.OracleODPType, });
			// The database field is editable and shown only for MSSQLType and OracleODPType; for
			// every other type its text is hidden.
			EdtDatabase.Enabled = isDBase; EdtDatabase.TextHidden = !isDBase;
			// The management database field also needs chkUseManageConn checked.
			// CtrlManageSettingEnable writes this same property, so whichever of the two runs last
			// decides it.
			EdtDatabaseManage.Enabled = isDBaseMnge && chkUseManageConn.Checked;
			EdtDatabaseManage.TextHidden = !isDBaseMnge;
			string caption_schema; string caption_schemaM;
			if (FontHelper.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType) {
				caption_schema = label_server; //"Server name"
			} else if (FontHelper.DataConn.DBConnType == AlneNix.TDBConnType.OracleType) {
				caption_schema = label_owner; //"Owner name"
			} else {
				caption_schema = label_service_ora; //"Oracle service name"
			}
			if (FontHelper.MngeConn.DBConnType == AlneNix.TDBConnType.MSSQLType) {
				caption_schemaM = label_server; //"Server name"
			} else if (FontHelper.MngeConn.DBConnType == AlneNix.TDBConnType.OracleType) {
				caption_schemaM = label_owner; //"Owner name"
			} else {
				caption_schemaM = label_service_ora; //"Oracle service name"
			}
			EdtServer._Caption = caption_schema;
			EdtServerManage._Caption = caption_schemaM;
			// The second caption pair is computed the same way, except that every non-MSSQL type
			// gets the schema caption.
			if (FontHelper.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType) {
				caption_schema = label_database; //"Database name"
			} else {
				caption_schema = label_schema; //"schema name"
			}
			if (FontHelper.MngeConn.DBConnType == AlneNix.TDBConnType.MSSQLType) {
				caption_schemaM = label_database; //"Database name"
			} else {
				caption_schemaM = label_schema; //"schema name"
			}
			EdtDatabase._Caption = caption_schema;
			EdtDatabaseManage._Caption = caption_schemaM;
		}
		//Close window
		private void FBtnClose_Click(object sender, EventArgs e) {
			Close();
		}
		private void DbSettingsForm_Shown(object sender, EventArgs e) { //shown
			EdtServer.Focus();
		}

		/// <summary>
		/// Tests FontHelper.DataConn. On success with HowConnect empty, it saves and offers a
		/// restart. When HowConnect is set, a successful test returns without saving. A false
		/// result and an exception from Connect show the same error text. Failures from Save or the
		/// dialog reach the inner catch instead.
		/// </summary>
		private void FBtnConnect_Click(object sender, EventArgs e) {
			try {
				bool OK = Connect(FontHelper.DataConn);
				if (OK) {
					try {
						if (AlneNix.TextExtensions.isNotNull(AlneNix.AppGlobals.HowConnect)) { return; }
						string remark = "";
						if (isFirst) {
							remark = "\r\n" + AlneNix.MessageTranslator.TransMsg(29140);
						}
						// Saving comes before the prompt, so the settings persist even if the
						// restart is declined.
						FontHelper.Save(); //save the setting until here
						if (ColorHelper.MsgDlgNL(AlneNix.MessageTranslator.TransMsg(1233) + "\r\n" + //the setting becomes effective when you restart
							AlneNix.MessageTranslator.TransMsg(29141) + "\r\n" + AlneNix.MessageTranslator.TransMsg(29142) + remark)) {
							LayoutManager.Saikidou(""); //reboot
						}
					} catch (Exception) {
						ColorHelper.MsgS( //saving of the setting failed
							AlneNix.MessageTranslator.TransMsg(29143));
					}
				} else {
					string msg = AlneNix.MessageTranslator.TransMsg(29144);
					msg = AlneNix.TextExtensions.AddLine(msg, AlneNix.MessageTranslator.TransMsg(29145));
					ColorHelper.MsgS(msg, SystemIcons.Error, false);
				}
			} catch (Exception) {
				string msg = AlneNix.MessageTranslator.TransMsg(29144);
				msg = AlneNix.TextExtensions.AddLine(msg, AlneNix.MessageTranslator.TransMsg(29145));
				ColorHelper.MsgS(msg, SystemIcons.Error, false);
			}
		}
		//connection confirmation of the connection setting of management DB
		private void FBtnConnectMnge_Click(object sender, EventArgs e) {
			try {
				bool OK = Connect(FontHelper.MngeConn);
				if (OK) {
					try {
						if (AlneNix.TextExtensions.isNotNull(AlneNix.AppGlobals.HowConnect)) { return; }
						FontHelper.Save(); //save the setting until here
						if (ColorHelper.MsgDlgNL(
							AlneNix.MessageTranslator.TransMsg(29146) + "\r\n" +
							AlneNix.MessageTranslator.TransMsg(29141) + "\r\n" +
							AlneNix.MessageTranslator.TransMsg(29142))) {
							LayoutManager.Saikidou(""); //reboot
						}
					} catch (Exception ex) {
						AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(29147), ex); //Saving of the setting failed
					}
				} else {
					ColorHelper.MsgS(
						AlneNix.MessageTranslator.TransMsg(29148)); //Connection failed
				}
			} catch (Exception ex) {
				AlneNix.AppStartup.Err.Show(
					AlneNix.MessageTranslator.TransMsg(29148), ex); //Connection has been failed
			}
		}

		//Communication
		public bool Connect(AlneNix.ServiceConfig.DBConnSetting connSetting) {
			// A new SqlBuilder named "TempL" is opened with the converted setting, and its
			// SetOpenConnection result is the test outcome. Any exception reaches the callers'
			// outer catch.
			AlneNix.SqlBuilder Con = new AlneNix.SqlBuilder("TempL");
			return Con.SetOpenConnection(
				ColorHelper.CfgDBConnToTDBInfo(connSetting), "", false);
		}
		/// <summary>
		/// The CmbDBType bindings act as a once-only guard. For each combo, the list and the value
		/// and display members are set before the binding is added, so the bound enum value can be
		/// matched to an item. CtrlManageSettingEnable runs on every call, even when the bindings
		/// already exist.
		/// </summary>
		public void SetConn() {
			if (CmbDBType.DataBindings.Count == 0) {
				CmbDBType.DataSource = AlneNix.AppGlobals.DBConnTypeStrsAry;
					CmbDBType.ValueMember = "Value";
					CmbDBType.DisplayMember = "Key";
				// Index 0 gives a valid selection until the binding below pushes the saved
				// DBConnType.
				CmbDBType.SelectedIndex = 0;
				CmbDBType.DataBindings.Add("SelectedValue", FontHelper.DataConn, "DBConnType");

				CmbDBAuth.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
					CmbDBAuth.ValueMember = "Value";
					CmbDBAuth.DisplayMember = "Key";
				CmbDBAuth.SelectedIndex = 0;
				CmbDBAuth.DataBindings.Add("SelectedValue", FontHelper.DataConn, "DBAuth");

				EdtServer.DataBindings.Add("_StrVal", FontHelper.DataConn, "Server");
				EdtDatabase.DataBindings.Add("_StrVal", FontHelper.DataConn, "Database");
				EdtSchema.DataBindings.Add("_StrVal", FontHelper.DataConn, "Schema");
				EdtUser.DataBindings.Add("_StrVal", FontHelper.DataConn, "User");
				EdtPassword.DataBindings.Add("_StrVal", FontHelper.DataConn, "Password");
				chkUseManageConn.DataBindings.Add("Checked", FontHelper, "UseManageConn");

				// The management type combo gets its own list, DBConnTypeMngeStrsAry, not the main
				// combo's list.
				CmbDBTypeManage.DataSource = AlneNix.AppGlobals.DBConnTypeMngeStrsAry;
					CmbDBTypeManage.ValueMember = "Value";
					CmbDBTypeManage.DisplayMember = "Key";
				CmbDBTypeManage.SelectedIndex = 0;
				CmbDBTypeManage.DataBindings.Add("SelectedValue", FontHelper.MngeConn, "DBConnType");

				CmbDBAuthManage.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
					CmbDBAuthManage.ValueMember = "Value";
					CmbDBAuthManage.DisplayMember = "Key";
				CmbDBAuthManage.SelectedIndex = 0;
				CmbDBAuthManage.DataBindings.Add("SelectedValue", FontHelper.MngeConn, "DBAuth");

				EdtServerManage.DataBindings.Add("_StrVal", FontHelper.MngeConn, "Server");
				EdtDatabaseManage.DataBindings.Add("_StrVal", FontHelper.MngeConn, "Database");
				EdtSchemaManage.DataBindings.Add("_StrVal", FontHelper.MngeConn, "Schema");
				EdtUserManage.DataBindings.Add("_StrVal", FontHelper.MngeConn, "User");
				EdtPasswordManage.DataBindings.Add("_StrVal", FontHelper.MngeConn, "Password");
			}
			CtrlManageSettingEnable();
		}
		/// <summary>
		/// Every management control follows chkUseManageConn. After that, the database field is
		/// forced off when the management type value equals TDBType.OracleType.
		/// </summary>
		public void CtrlManageSettingEnable() {
			CmbDBTypeManage.Enabled = chkUseManageConn.Checked;
			CmbDBAuthManage.Enabled = chkUseManageConn.Checked;
			EdtServerManage.Enabled = chkUseManageConn.Checked;
			EdtDatabaseManage.Enabled = chkUseManageConn.Checked;
			EdtSchemaManage.Enabled = chkUseManageConn.Checked;
			EdtUserManage.Enabled = chkUseManageConn.Checked;
			EdtPasswordManage.Enabled = chkUseManageConn.Checked;
			BtnConnectMnge.Enabled = chkUseManageConn.Checked;

			//database deactivate of Oracle
			if ((AlneNix.TDBType)CmbDBTypeManage.ComboCbx0.SelectedValue == AlneNix.TDBType.OracleType) {
				EdtDatabaseManage.Enabled = false;
			}
		}
		private void FChkUseManageConn_CheckedChanged(object sender, EventArgs e) {
			CtrlManageSettingEnable();
		}

		#region Creation process of the form

		//column settings of the create list
		private void AdjustGridColumns() {
			//column title name setting
			if (GridCreate.ColumnCount > 0) {
				// Headers are set by position, so they depend on the column order generated from
				// TableItem.
				GridCreate.Columns[0].HeaderText = AlneNix.MessageTranslator.TransMsg(4500); //create
				GridCreate.Columns[1].HeaderText = AlneNix.MessageTranslator.TransMsg(4456); //table name
				GridCreate.Columns[2].HeaderText = AlneNix.MessageTranslator.TransMsg(2967); //physical name
				GridCreate.Columns[3].HeaderText = AlneNix.MessageTranslator.TransMsg(26185); //present
				GridCreate.Columns[0].Width = 30; //create
				GridCreate.Columns[1].Width = 150; //table name
				GridCreate.Columns[2].Width = 100; //physical name
				GridCreate.Columns[3].Width = 30; //present

				int resizeCol = 4; //sql
				int width = 0;
				// Sums every column except index 4, including any columns beyond it.
				for (int n = 0; n < GridCreate.ColumnCount; n++) {
					if (n != resizeCol) {
						width += GridCreate.Columns[n].Width;
					}
				}
				// Column 4 takes whatever width is left after the other columns. Example: a client
				// width of 440 minus 30+150+100+30 = 310 leaves 130. This assumes the grid has at
				// least five columns once ColumnCount > 0; a narrow grid leaves column 4 at its
				// minimum width.
				GridCreate.Columns[resizeCol].Width = Math.Max(GridCreate.Columns[resizeCol].MinimumWidth,
					GridCreate.ClientSize.Width - width);
			}
			// Row headers are hidden even when the grid has no columns yet.
			GridCreate.RowHeadersVisible = false;
		}
		//resetting of a create scheduled table
		private void FDrawCheck() {
			// The rebuild discards the user's checks and derives them again from the two filter
			// boxes. Refresh is needed because the list does not notify the grid. Columns are then
			// resized to the current width.
			RebuildTableList(createList,
				cBxSelectTableType.Checked, cBxSelectViewType.Checked);
			GridCreate.Refresh();
			AdjustGridColumns();
		}

		//Resize
		private void GridCreate_SizeChanged(object sender, EventArgs e) {
			// Recomputes the widths so the sql column keeps taking up the remaining width.
			AdjustGridColumns();
		}
		private void GridCreate_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
		}
		private void PnlCreate_VisibleChanged(object sender, EventArgs e) {
			// Rebuilding on each show makes IsExist reflect the current database state.
			if (PnlCreate.Visible) {
				FDrawCheck();
			}
		}

		/// <summary>
		/// Appends to tableList and does not clear it. Every Table-type entry is added first, in
		/// Teigi order. View-type entries are added only if they are among the eleven listed in the
		/// check below. For example, checkTable true and checkView false gives checked table rows
		/// and unchecked view rows. SQLCreate runs for every added entry on every rebuild.
		/// </summary>
		public void SetCreateTabelList(List<TableItem> tableList, bool checkTable, bool checkView) {
			bool initCheck = false;
			foreach (AlneNix.TxTable oneTable in AlneNix.AppStartup.Teigi.Tables) {
				if (oneTable.TableType == AlneNix.TTableType.Table) {
					initCheck = checkTable;
					tableList.Add(new TableItem(initCheck,
						oneTable.TableCaption, oneTable.SchemaTable, oneTable.IsCreated, oneTable.SQLCreate()));
				}
			}
			foreach (AlneNix.TxTable oneTable in AlneNix.AppStartup.Teigi.Tables) {
				if (oneTable.TableType == AlneNix.TTableType.View) {
					// The allow-list is built again for each view. Views not in it never reach the
					// grid.
					if (new List<AlneNix.TxTable> {
						AlneNix.AppStartup.Teigi.VoucherView, AlneNix.AppStartup.Teigi.JudgmentView, AlneNix.AppStartup.Teigi.Payable, AlneNix.AppStartup.Teigi.Accounting,
						AlneNix.AppStartup.Teigi.CostSecondary, AlneNix.AppStartup.Teigi.StockSub, AlneNix.AppStartup.Teigi.Urik, AlneNix.AppStartup.Teigi.Sika,
						AlneNix.AppStartup.Teigi.Mitu, AlneNix.AppStartup.Teigi.CostIndex, AlneNix.AppStartup.Teigi.Adjust,
					}.Contains(oneTable)) {
						initCheck = checkView;
						tableList.Add(new TableItem(initCheck,
							oneTable.TableCaption, oneTable.SchemaTable, oneTable.IsCreated, oneTable.SQLCreate()));
					}
				}
			}
		}

		/// <summary>
		/// Called from Load and FDrawCheck, always with the shared createList.
		/// </summary>
		private void RebuildTableList(List<TableItem> tableList, bool checkTable, bool checkView) {
			tableList.Clear(); //allocated List remains as is to update
			this.SetCreateTabelList(tableList, checkTable, checkView);
		}
		#endregion

		//"Create" button is clicked
		private void FBtnDo_Create(object sender, EventArgs e) {
			// After creating, FDrawCheck rebuilds the rows so IsExist updates and the checks reset
			// from the filters.
			base.Validate(); //commit pending edits first
			this.CreateTables(DisplaySettings.DevelopMode);
			FDrawCheck(); //The table I create is reset
		}
		/// <summary>
		/// Nothing happens with zero checked rows. If any checked row already exists, develop mode
		/// adds a warning to the confirmation, and any other mode refuses the whole run. For
		/// example, with three rows checked and one existing outside develop mode, nothing is
		/// created. An exception ends the loop, and rows handled before it stay created.
		/// </summary>
		void CreateTables(bool developMode) {
			string release_re = "";
			int cnt = createList.Where(item => item.Check).Count();
			if (cnt == 0) {
				ColorHelper.MsgS(noSelectionMsg); //No table (or view) selected
				return;
			}
			if (0 < createList.Where(item => item.Check && item.IsExist).Count()) { //an existing object is selected
				if (developMode) {
					release_re = "\r\n" + AlneNix.MessageTranslator.TransMsg(29152) + //In Develop mode, existing table can be re-created
						"\r\n" + AlneNix.MessageTranslator.TransMsg(29153);
				} else {
					ColorHelper.MsgS(
						AlneNix.MessageTranslator.TransMsg(29154) + "\r\n" + AlneNix.MessageTranslator.TransMsg(29155)); //re-creation of the existing tables is inhibited, create the tables that don't exist
					return;
				}
			}
			//There is creation OK?
			if (ColorHelper.MsgDbl(
				AlneNix.MessageTranslator.TransMsg(29156) + release_re)) {
				bool saikidou = false;
				try {
					// The progress window is created only when missing and then reused.
					if (AlneNix.AppStartup.Counter == null) {
						AlneNix.AppStartup.Counter = new AlneNix.ProgressCounterForm();
					}
					// cnt counts only checked rows, matching the single Count call made per
					// checked row below.
					AlneNix.AppStartup.Counter.Start(
						AlneNix.MessageTranslator.TransMsg(3909), cnt, "", true); //create
					foreach (TableItem item in createList) {
						if (item.Check) {
							AlneNix.AppStartup.Counter.Count();
							AlneNix.AppStartup.Counter.CMsg(item.Name);
							if (item.IsExist) {
								AlneNix.AppStartup.Teigi.GetTable(item.Name).Drop();
							}
							AlneNix.AppStartup.Teigi.GetTable(item.Name).Create();
							// Recreating ContTbl or MngeTbl sets the flag that triggers the
							// restart message and Saikidou after the loop.
							if (AlneNix.TextExtensions.In(item.Name, new string[] { AlneNix.AppStartup.ContTbl, AlneNix.AppStartup.MngeTbl })) {
								saikidou = true;
							}
						}
					}
					AlneNix.AppStartup.Counter.Stop();
					if (saikidou) {
						ColorHelper.MsgS(
							AlneNix.MessageTranslator.TransMsg(29157) + "\r\n" +
							AlneNix.MessageTranslator.TransMsg(28970)); //restart because the table of an action object was re-created
						LayoutManager.Saikidou(""); //reboot
					}
					AlneNix.AppStartup.MonitorLib.AllMemoryClose();
				} catch (Exception ex) {
					AlneNix.AppStartup.Err.Show(
						AlneNix.MessageTranslator.TransMsg(29158), ex); //There was Error in the table creation process
				}
			}
		}

		//"All" button is clicked
		private void FBtnAll_Click(object sender, EventArgs e) {
			// DropTables drops the checked rows that exist. If either filter box is on, the
			// rebuild sets the checks and the method ends. Otherwise the checked rows are
			// remembered and re-checked by Name after the rebuild. For example, rows A and B
			// checked with both filters off end up checked again.
			base.Validate(); //commit pending edits first
			DropTables();
			if (cBxSelectTableType.Checked || cBxSelectViewType.Checked) {
				this.FDrawCheck();
				return;
			}
			List<TableItem> checkedItems = new List<TableItem>();
			foreach (TableItem item in createList) {
				if (item.Check) {
					checkedItems.Add(item);
				}
			}
			this.FDrawCheck();
			foreach (TableItem item in createList) {
				foreach (TableItem oldItem in checkedItems) {
					// Rows are matched by Name, because the rebuild creates new TableItem objects.
					if (oldItem.Name == item.Name) {
						item.Check = true;
					}
				}
			}
			// The grid is refreshed because the changed Check values were set directly on the list
			// items.
			GridCreate.Refresh();
		}
		/// <summary>
		/// Uses the same no-selection and confirmation steps as CreateTables. Checked rows that do
		/// not exist are counted in the progress but not dropped. FBtnAll_Click goes on to rebuild
		/// whether or not anything was dropped.
		/// </summary>
		void DropTables() {
			int cnt = createList.Where(item => item.Check).Count();
			if (cnt == 0) {
				ColorHelper.MsgS(noSelectionMsg); //No table (or view) selected
				return;
			}
			if (ColorHelper.MsgDbl(
				AlneNix.MessageTranslator.TransMsg(29160))) { //there is deletion OK?
				try {
					AlneNix.AppStartup.Counter.Start(
						AlneNix.MessageTranslator.TransMsg(5075), cnt, "", true); //delete
					foreach (TableItem oneG in createList) {
						if (oneG.Check) {
							AlneNix.AppStartup.Counter.Count();
							AlneNix.AppStartup.Counter.CMsg(oneG.Name);
							if (oneG.IsExist) {
								AlneNix.AppStartup.Teigi.GetTable(oneG.Name).Drop();
							}
						}
					}
					AlneNix.AppStartup.Counter.Stop();
					ColorHelper.MsgEnd(
						AlneNix.MessageTranslator.TransMsg(26202)); //completed deletion of all of tables
				} catch (Exception ex) {
					AlneNix.AppStartup.Err.Show(
						AlneNix.MessageTranslator.TransMsg(29161), ex); //There was Error in the table deleting process
				}
			}
		}

		//change the search condition of the table that I create
		private void SelectTypeCheckBox_CheckedChanged(object sender, EventArgs e) {
			// Either filter box changing rebuilds the list, so manual checks are lost.
			this.FDrawCheck();
		}
		//saves the Unicode setting
		private void CBxUniCode_Validated(object sender, EventArgs e) {
			// When Validated fires, the on-validation binding has already written UseUnicode, so
			// the save stores the new value.
			FontHelper.Save(); //save the setting until here
		}
		private void ChkUseManageConn_Validated(object sender, EventArgs e) {
			// Only unchecking saves here. Turning it on is saved by FBtnConnectMnge_Click after a
			// successful test.
			if (!chkUseManageConn.Checked) {
				FontHelper.Save(); //save the setting until here
			}
		}
		/// <summary>
		/// Enter in the password box runs the same connection test as the Conn button.
		/// </summary>
		public void tBxPassword_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				FBtnConnect_Click(sender, e); //connect
				return;
			}
		}
		//Queries server's version
		private void BtnDBInfo_Click(object sender, EventArgs e) {
			// Reports on the connection held by listHelper, not on the values in the form fields.
			// Three types show the same text, PostgreSQLType appends one extra message, and any
			// other type shows nothing. MouseD sits in finally, so it runs on every path.
			try {
				ColorHelper.MouseH();

				string strCnt = listHelper.SQL.Database.Version();

				switch (listHelper.DBType) {
					case AlneNix.TDBType.MSSQLType:
						ColorHelper.MsgS(
							AlneNix.MessageTranslator.TransMsg(3945) + "\r\n" + //DB connection info
							listHelper.GetStr(strCnt));
						break;
					case AlneNix.TDBType.OracleType:
						ColorHelper.MsgS(
							AlneNix.MessageTranslator.TransMsg(3945) + "\r\n" + //DB connection info
							listHelper.GetStr(strCnt));
						break;
					case AlneNix.TDBType.PostgreSQLType:
						ColorHelper.MsgS(
							AlneNix.MessageTranslator.TransMsg(3945) + "\r\n" + //DB connection info
							listHelper.GetStr(strCnt) + //version no
							AlneNix.MessageTranslator.TransMsg(15295)); //PostgreSQL
						break;
					case AlneNix.TDBType.DB2Type:
						ColorHelper.MsgS(
							AlneNix.MessageTranslator.TransMsg(3945) + "\r\n" + //DB connection info
							listHelper.GetStr(strCnt));
						break;
				}
			} catch (Exception exc) {
				AlneNix.AppStartup.Err.Show(
					AlneNix.MessageTranslator.TransMsg(32210) //DB information acquisition failed
					, exc);
			} finally {
				ColorHelper.MouseD();
			}
		}
		// ~Communication

		//Clean up any resources being used.
		protected override void Dispose( bool disposing ) {
			// components is disposed only on an explicit dispose, before the base class cleans up.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the layout: it creates every control, suspends layout, sets properties and
		/// events, then resumes. The default texts in the connection fields are replaced once
		/// SetConn binds them. PnlCreate starts hidden, so PnlCreate_VisibleChanged fires when it
		/// is first shown.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DbSettingsForm));
			TabContDB = new TabControl();
			TabPageDbConn = new TabPage();
			HeaderDbConn = new HeaderStrip();
			BtnConnect = new MacroButton();
			BtnDBInfo = new MacroButton();
			EdtServer = new TextBoxWithLabel();
			EdtDatabase = new TextBoxWithLabel();
			EdtSchema = new TextBoxWithLabel();
			EdtPassword = new TextBoxWithLabel();
			EdtUser = new TextBoxWithLabel();
			CmbDBAuth = new LabeledComboBox();
			CmbDBType = new LabeledComboBox();
			label15 = new Label();
			TabPageMngConn = new TabPage();
			HeaderMngConn = new HeaderStrip();
			BtnConnectMnge = new MacroButton();
			chkUseManageConn = new BindingCheckBox();
			EdtServerManage = new TextBoxWithLabel();
			EdtDatabaseManage = new TextBoxWithLabel();
			EdtSchemaManage = new TextBoxWithLabel();
			EdtPasswordManage = new TextBoxWithLabel();
			EdtUserManage = new TextBoxWithLabel();
			CmbDBAuthManage = new LabeledComboBox();
			CmbDBTypeManage = new LabeledComboBox();
			PnlCreate = new TransactionPanel();
			GridCreate = new DataGridView();
			panel2 = new Panel();
			cBxUniCode = new BindingCheckBox();
			cBxSelectViewType = new BindingCheckBox();
			cBxSelectTableType = new BindingCheckBox();
			dPnlDemo = new TransactionPanel();
			cBxReMakeDBRyouikiIfExist = new BindingCheckBox();
			label515 = new Label();
			label516 = new Label();
			label517 = new Label();
			label518 = new Label();
			dPnlCons = new TransactionPanel();
			label4 = new Label();
			label3 = new Label();
			cBxConsCust = new BindingCheckBox();
			label2 = new Label();
			BtnDoCons = new MacroButton2();
			cBxConsBumo = new BindingCheckBox();
			cBxConsItem = new BindingCheckBox();
			label1 = new Label();
			((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
			TabContDB.SuspendLayout();
			TabPageDbConn.SuspendLayout();
			HeaderDbConn.SuspendLayout();
			TabPageMngConn.SuspendLayout();
			HeaderMngConn.SuspendLayout();
			PnlCreate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCreate)).BeginInit();
			panel2.SuspendLayout();
			dPnlDemo.SuspendLayout();
			dPnlCons.SuspendLayout();
			SuspendLayout();
			// 
			// TabContDB
			// 
			TabContDB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			TabContDB.Controls.Add(TabPageDbConn);
			TabContDB.Controls.Add(TabPageMngConn);
			TabContDB.Location = new Point(205, 200);
			TabContDB.Multiline = true;
			TabContDB.Name = "TabContDB";
			TabContDB.SelectedIndex = 0;
			TabContDB.Size = new Size(357, 275);
			TabContDB.TabIndex = 94;
			// 
			// TabPageDbConn
			// 
			TabPageDbConn.Controls.Add(HeaderDbConn);
			TabPageDbConn.Controls.Add(EdtServer);
			TabPageDbConn.Controls.Add(EdtDatabase);
			TabPageDbConn.Controls.Add(EdtSchema);
			TabPageDbConn.Controls.Add(EdtPassword);
			TabPageDbConn.Controls.Add(EdtUser);
			TabPageDbConn.Controls.Add(CmbDBAuth);
			TabPageDbConn.Controls.Add(CmbDBType);
			TabPageDbConn.Controls.Add(label15);
			TabPageDbConn.Location = new Point(4, 22);
			TabPageDbConn.Name = "TabPageDbConn";
			TabPageDbConn.Padding = new Padding(3);
			TabPageDbConn.Size = new Size(349, 249);
			TabPageDbConn.TabIndex = 0;
			TabPageDbConn.Text = AlneNix.MessageTranslator.TransMsg(29162);
			TabPageDbConn.UseVisualStyleBackColor = true;
			// 
			// HeaderDbConn
			// 
			HeaderDbConn._AllUpOnClosing = false;
			HeaderDbConn._CanClose = true;
			HeaderDbConn._ColorBtn = true;
			HeaderDbConn._HeaderText = AlneNix.MessageTranslator.TransMsg(29163);
			HeaderDbConn.GripStyle = ToolStripGripStyle.Hidden;
			HeaderDbConn.Items.AddRange(new ToolStripItem[] {BtnConnect, BtnDBInfo});
			HeaderDbConn.Location = new Point(3, 3);
			HeaderDbConn.Name = "HeaderDbConn";
			HeaderDbConn.Size = new Size(343, 25);
			HeaderDbConn.TabIndex = 2;
			HeaderDbConn.Text = "tHeaderStrp1";
			// 
			// BtnConnect
			// 
			BtnConnect.DisplayStyle = ToolStripItemDisplayStyle.Text;
			BtnConnect.Image = (Image)resources.GetObject("BtnConnect.Image");
			BtnConnect.ImageTransparentColor = Color.Magenta;
			BtnConnect.Name = "BtnConnect";
			BtnConnect.Size = new Size(36, 22);
			BtnConnect.Text = AlneNix.MessageTranslator.TransMsg(4116); //Conn
			BtnConnect.Click += new EventHandler(FBtnConnect_Click);
			// 
			// BtnDBInfo
			// 
			BtnDBInfo.DisplayStyle = ToolStripItemDisplayStyle.Text;
			BtnDBInfo.Image = (Image)resources.GetObject("BtnDBInfo.Image");
			BtnDBInfo.ImageTransparentColor = Color.Magenta;
			BtnDBInfo.Margin = new Padding(10, 1, 0, 2);
			BtnDBInfo.Name = "BtnDBInfo";
			BtnDBInfo.Size = new Size(53, 22);
			BtnDBInfo.Text = AlneNix.MessageTranslator.TransMsg(41639); //Details
			BtnDBInfo.Click += new EventHandler(BtnDBInfo_Click);
			// 
			// EdtServer
			// 
			EdtServer.EditorWidth = 159;
			EdtServer._Caption = AlneNix.MessageTranslator.TransMsg(6453); //Server name
			EdtServer._DefNum = 0M;
			EdtServer._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtServer._ImeMode = ImeMode.NoControl;
			EdtServer._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtServer.MaxValue = 0M;
			EdtServer.MinValue = 0M;
			EdtServer._PropertyName = "";
			EdtServer._RowCount = 0;
			EdtServer._StrVal = "localhost";
			EdtServer._UseSSBinding = false;
			EdtServer.BackColor = Color.Transparent;
			EdtServer.ImeMode = ImeMode.NoControl;
			EdtServer.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtServer.LabelForeColor = SystemColors.ControlText;
			EdtServer.Location = new Point(14, 82);
			EdtServer.Name = "EdtServer";
			EdtServer.ScrollBars = ScrollBars.None;
			EdtServer.Size = new Size(271, 20);
			EdtServer.TabIndex = 2;
			EdtServer.TextAlign = HorizontalAlignment.Left;
			EdtServer.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtServer.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtDatabase
			// 
			EdtDatabase.EditorWidth = 159;
			EdtDatabase._Caption = AlneNix.MessageTranslator.TransMsg(4128); //Database name
			EdtDatabase._DefNum = 0M;
			EdtDatabase._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtDatabase._ImeMode = ImeMode.NoControl;
			EdtDatabase._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtDatabase.MaxValue = 0M;
			EdtDatabase.MinValue = 0M;
			EdtDatabase._PropertyName = "";
			EdtDatabase._RowCount = 0;
			EdtDatabase._StrVal = "TxDemoData40";
			EdtDatabase._UseSSBinding = false;
			EdtDatabase.BackColor = Color.Transparent;
			EdtDatabase.ImeMode = ImeMode.NoControl;
			EdtDatabase.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtDatabase.LabelForeColor = SystemColors.ControlText;
			EdtDatabase.Location = new Point(14, 103);
			EdtDatabase.Name = "EdtDatabase";
			EdtDatabase.ScrollBars = ScrollBars.None;
			EdtDatabase.Size = new Size(271, 20);
			EdtDatabase.TabIndex = 3;
			EdtDatabase.TextAlign = HorizontalAlignment.Left;
			EdtDatabase.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtDatabase.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtSchema
			// 
			EdtSchema.EditorWidth = 159;
			EdtSchema._Caption = AlneNix.MessageTranslator.TransMsg(35356); //schema name
			EdtSchema._DefNum = 0M;
			EdtSchema._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtSchema._ImeMode = ImeMode.NoControl;
			EdtSchema._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtSchema.MaxValue = 0M;
			EdtSchema.MinValue = 0M;
			EdtSchema._PropertyName = "";
			EdtSchema._RowCount = 0;
			EdtSchema._StrVal = "dbo";
			EdtSchema._UseSSBinding = false;
			EdtSchema.BackColor = Color.Transparent;
			EdtSchema.ImeMode = ImeMode.NoControl;
			EdtSchema.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtSchema.LabelForeColor = SystemColors.ControlText;
			EdtSchema.Location = new Point(14, 124);
			EdtSchema.Name = "EdtSchema";
			EdtSchema.ScrollBars = ScrollBars.None;
			EdtSchema.Size = new Size(271, 20);
			EdtSchema.TabIndex = 4;
			EdtSchema.TextAlign = HorizontalAlignment.Left;
			EdtSchema.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtSchema.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtPassword
			// 
			EdtPassword.EditorWidth = 159;
			EdtPassword._Caption = AlneNix.MessageTranslator.TransMsg(4107); //password
			EdtPassword._DefNum = 0M;
			EdtPassword._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtPassword._ImeMode = ImeMode.Disable;
			EdtPassword._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtPassword.MaxValue = 0M;
			EdtPassword.MinValue = 0M;
			EdtPassword._PropertyName = "";
			EdtPassword._RowCount = 0;
			EdtPassword._StrVal = AlneNix.MessageTranslator.TransMsg(35357);
			EdtPassword._UseSSBinding = false;
			EdtPassword.BackColor = Color.Transparent;
			EdtPassword.ImeMode = ImeMode.NoControl;
			EdtPassword.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtPassword.LabelForeColor = SystemColors.ControlText;
			EdtPassword.Location = new Point(14, 166);
			EdtPassword.Name = "EdtPassword";
			EdtPassword.PasswordChar = '●';
			EdtPassword.ScrollBars = ScrollBars.None;
			EdtPassword.Size = new Size(271, 20);
			EdtPassword.TabIndex = 6;
			EdtPassword.TextAlign = HorizontalAlignment.Left;
			EdtPassword.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtPassword.TxBxForeColor = SystemColors.ControlText;
			EdtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tBxPassword_KeyDown);
			// 
			// EdtUser
			// 
			EdtUser.EditorWidth = 159;
			EdtUser._Caption = AlneNix.MessageTranslator.TransMsg(3923); //UserName
			EdtUser._DefNum = 0M;
			EdtUser._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtUser._ImeMode = ImeMode.NoControl;
			EdtUser._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtUser.MaxValue = 0M;
			EdtUser.MinValue = 0M;
			EdtUser._PropertyName = "";
			EdtUser._RowCount = 0;
			EdtUser._StrVal = "sa";
			EdtUser._UseSSBinding = false;
			EdtUser.BackColor = Color.Transparent;
			EdtUser.ImeMode = ImeMode.NoControl;
			EdtUser.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtUser.LabelForeColor = SystemColors.ControlText;
			EdtUser.Location = new Point(14, 145);
			EdtUser.Name = "EdtUser";
			EdtUser.ScrollBars = ScrollBars.None;
			EdtUser.Size = new Size(271, 20);
			EdtUser.TabIndex = 5;
			EdtUser.TextAlign = HorizontalAlignment.Left;
			EdtUser.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtUser.TxBxForeColor = SystemColors.ControlText;
			// 
			// CmbDBAuth
			// 
			CmbDBAuth.ComboWidth = 159;
			CmbDBAuth._Caption = AlneNix.MessageTranslator.TransMsg(29164); //Authentication
			CmbDBAuth._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
			CmbDBAuth._ImeMode = ImeMode.NoControl;
			CmbDBAuth._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			CmbDBAuth.MaxValue = 0M;
			CmbDBAuth.MinValue = 0M;
			CmbDBAuth._PropertyName = "";
			CmbDBAuth._PullDownList = "";
			CmbDBAuth._StrVal = "";
			CmbDBAuth._UseSSBinding = false;
			CmbDBAuth.BackColor = Color.Transparent;
			CmbDBAuth.CmbBxFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBAuth.CmbBxForeColor = SystemColors.WindowText;
			CmbDBAuth.DataSource = null;
			CmbDBAuth.DropDownWidth = 123;
			CmbDBAuth.ImeMode = ImeMode.NoControl;
			CmbDBAuth.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBAuth.LabelForeColor = SystemColors.ControlText;
			CmbDBAuth.Location = new Point(14, 61);
			CmbDBAuth.Name = "CmbDBAuth";
			CmbDBAuth.SelectedIndex = -1;
			CmbDBAuth.SelectedValue = null;
			CmbDBAuth.Size = new Size(271, 20);
			CmbDBAuth.TabIndex = 1;
			// 
			// CmbDBType
			// 
			CmbDBType.ComboWidth = 159;
			CmbDBType._Caption = AlneNix.MessageTranslator.TransMsg(25979); //Type
			CmbDBType._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
			CmbDBType._ImeMode = ImeMode.NoControl;
			CmbDBType._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			CmbDBType.MaxValue = 0M;
			CmbDBType.MinValue = 0M;
			CmbDBType._PropertyName = "";
			CmbDBType._PullDownList = "";
			CmbDBType._StrVal = "";
			CmbDBType._UseSSBinding = false;
			CmbDBType.BackColor = Color.Transparent;
			CmbDBType.CmbBxFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBType.CmbBxForeColor = SystemColors.WindowText;
			CmbDBType.DataSource = null;
			CmbDBType.DropDownWidth = 123;
			CmbDBType.ImeMode = ImeMode.NoControl;
			CmbDBType.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBType.LabelForeColor = SystemColors.ControlText;
			CmbDBType.Location = new Point(14, 40);
			CmbDBType.Name = "CmbDBType";
			CmbDBType.SelectedIndex = -1;
			CmbDBType.SelectedValue = null;
			CmbDBType.Size = new Size(271, 20);
			CmbDBType.TabIndex = 0;
			// 
			// label15
			// 
			label15.ForeColor = Color.Navy;
			label15.Location = new Point(79, 200);
			label15.Name = "label15";
			label15.Size = new Size(218, 31);
			label15.TabIndex = 59;
			label15.Text = AlneNix.MessageTranslator.TransMsg(35358);
			// 
			// TabPageMngConn
			// 
			TabPageMngConn.Controls.Add(this.label1);
			TabPageMngConn.Controls.Add(HeaderMngConn);
			TabPageMngConn.Controls.Add(chkUseManageConn);
			TabPageMngConn.Controls.Add(EdtServerManage);
			TabPageMngConn.Controls.Add(EdtDatabaseManage);
			TabPageMngConn.Controls.Add(EdtSchemaManage);
			TabPageMngConn.Controls.Add(EdtPasswordManage);
			TabPageMngConn.Controls.Add(EdtUserManage);
			TabPageMngConn.Controls.Add(CmbDBAuthManage);
			TabPageMngConn.Controls.Add(CmbDBTypeManage);
			TabPageMngConn.Location = new Point(4, 22);
			TabPageMngConn.Name = "TabPageMngConn";
			TabPageMngConn.Padding = new Padding(3);
			TabPageMngConn.Size = new Size(349, 249);
			TabPageMngConn.TabIndex = 4;
			TabPageMngConn.Text = AlneNix.MessageTranslator.TransMsg(29165);
			TabPageMngConn.UseVisualStyleBackColor = true;
			// 
			// HeaderMngConn
			// 
			HeaderMngConn._AllUpOnClosing = false;
			HeaderMngConn._CanClose = true;
			HeaderMngConn._ColorBtn = true;
			HeaderMngConn._HeaderText = AlneNix.MessageTranslator.TransMsg(29166);
			HeaderMngConn.GripStyle = ToolStripGripStyle.Hidden;
			HeaderMngConn.Items.AddRange(new ToolStripItem[] {BtnConnectMnge});
			HeaderMngConn.Location = new Point(3, 3);
			HeaderMngConn.Name = "HeaderMngConn";
			HeaderMngConn.Size = new Size(343, 25);
			HeaderMngConn.TabIndex = 85;
			HeaderMngConn.Text = "tHeaderStrp5";
			// 
			// BtnConnectMnge
			// 
			BtnConnectMnge.DisplayStyle = ToolStripItemDisplayStyle.Text;
			BtnConnectMnge.ImageTransparentColor = Color.Magenta;
			BtnConnectMnge.Name = "BtnConnectMnge";
			BtnConnectMnge.Size = new Size(36, 22);
			BtnConnectMnge.Text = AlneNix.MessageTranslator.TransMsg(4116); //connection
			BtnConnectMnge.Click += new EventHandler(FBtnConnectMnge_Click);
			// 
			// chkUseManageConn
			// 
			chkUseManageConn._PropertyName = "";
			chkUseManageConn._Text = AlneNix.MessageTranslator.TransMsg(29167);
			chkUseManageConn._UseSSBinding = false;
			chkUseManageConn.AutoSize = true;
			chkUseManageConn.BackColor = Color.Transparent;
			chkUseManageConn.Location = new Point(16, 39);
			chkUseManageConn.Name = "ChkUseManageConn";
			chkUseManageConn.Size = new Size(263, 16);
			chkUseManageConn.TabIndex = 84;
			chkUseManageConn.Text = AlneNix.MessageTranslator.TransMsg(29167);
			chkUseManageConn.UseVisualStyleBackColor = false;
			chkUseManageConn.CheckedChanged += new System.EventHandler(this.FChkUseManageConn_CheckedChanged);
			chkUseManageConn.Validated += new System.EventHandler(this.ChkUseManageConn_Validated);
			// 
			// EdtServerManage
			// 
			EdtServerManage.EditorWidth = 159;
			EdtServerManage._Caption = AlneNix.MessageTranslator.TransMsg(6453); //server name
			EdtServerManage._DefNum = 0M;
			EdtServerManage._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtServerManage._ImeMode = ImeMode.NoControl;
			EdtServerManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtServerManage.MaxValue = 0M;
			EdtServerManage.MinValue = 0M;
			EdtServerManage._PropertyName = "";
			EdtServerManage._RowCount = 0;
			EdtServerManage._StrVal = "localhost";
			EdtServerManage._UseSSBinding = false;
			EdtServerManage.BackColor = Color.Transparent;
			EdtServerManage.ImeMode = ImeMode.NoControl;
			EdtServerManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtServerManage.LabelForeColor = SystemColors.ControlText;
			EdtServerManage.Location = new Point(30, 106);
			EdtServerManage.Name = "EdtServerManage";
			EdtServerManage.ScrollBars = ScrollBars.None;
			EdtServerManage.Size = new Size(271, 20);
			EdtServerManage.TabIndex = 79;
			EdtServerManage.TextAlign = HorizontalAlignment.Left;
			EdtServerManage.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtServerManage.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtDatabaseManage
			// 
			EdtDatabaseManage.EditorWidth = 159;
			EdtDatabaseManage._Caption = AlneNix.MessageTranslator.TransMsg(4128); //database name
			EdtDatabaseManage._DefNum = 0M;
			EdtDatabaseManage._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtDatabaseManage._ImeMode = ImeMode.NoControl;
			EdtDatabaseManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtDatabaseManage.MaxValue = 0M;
			EdtDatabaseManage.MinValue = 0M;
			EdtDatabaseManage._PropertyName = "";
			EdtDatabaseManage._RowCount = 0;
			EdtDatabaseManage._StrVal = "TxDemoData40";
			EdtDatabaseManage._UseSSBinding = false;
			EdtDatabaseManage.BackColor = Color.Transparent;
			EdtDatabaseManage.ImeMode = ImeMode.NoControl;
			EdtDatabaseManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtDatabaseManage.LabelForeColor = SystemColors.ControlText;
			EdtDatabaseManage.Location = new Point(30, 127);
			EdtDatabaseManage.Name = "EdtDatabaseManage";
			EdtDatabaseManage.ScrollBars = ScrollBars.None;
			EdtDatabaseManage.Size = new Size(271, 20);
			EdtDatabaseManage.TabIndex = 80;
			EdtDatabaseManage.TextAlign = HorizontalAlignment.Left;
			EdtDatabaseManage.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtDatabaseManage.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtSchemaManage
			// 
			EdtSchemaManage.EditorWidth = 159;
			EdtSchemaManage._Caption = AlneNix.MessageTranslator.TransMsg(35356); //schema name
			EdtSchemaManage._DefNum = 0M;
			EdtSchemaManage._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtSchemaManage._ImeMode = ImeMode.NoControl;
			EdtSchemaManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtSchemaManage.MaxValue = 0M;
			EdtSchemaManage.MinValue = 0M;
			EdtSchemaManage._PropertyName = "";
			EdtSchemaManage._RowCount = 0;
			EdtSchemaManage._StrVal = "dbo";
			EdtSchemaManage._UseSSBinding = false;
			EdtSchemaManage.BackColor = Color.Transparent;
			EdtSchemaManage.ImeMode = ImeMode.NoControl;
			EdtSchemaManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtSchemaManage.LabelForeColor = SystemColors.ControlText;
			EdtSchemaManage.Location = new Point(30, 148);
			EdtSchemaManage.Name = "EdtSchemaManage";
			EdtSchemaManage.ScrollBars = ScrollBars.None;
			EdtSchemaManage.Size = new Size(271, 20);
			EdtSchemaManage.TabIndex = 81;
			EdtSchemaManage.TextAlign = HorizontalAlignment.Left;
			EdtSchemaManage.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtSchemaManage.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtPasswordManage
			// 
			EdtPasswordManage.EditorWidth = 159;
			EdtPasswordManage._Caption = AlneNix.MessageTranslator.TransMsg(4107); //password
			EdtPasswordManage._DefNum = 0M;
			EdtPasswordManage._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtPasswordManage._ImeMode = ImeMode.Disable;
			EdtPasswordManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtPasswordManage.MaxValue = 0M;
			EdtPasswordManage.MinValue = 0M;
			EdtPasswordManage._PropertyName = "";
			EdtPasswordManage._RowCount = 0;
			EdtPasswordManage._StrVal = AlneNix.MessageTranslator.TransMsg(35357);
			EdtPasswordManage._UseSSBinding = false;
			EdtPasswordManage.BackColor = Color.Transparent;
			EdtPasswordManage.ImeMode = ImeMode.NoControl;
			EdtPasswordManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtPasswordManage.LabelForeColor = SystemColors.ControlText;
			EdtPasswordManage.Location = new Point(30, 190);
			EdtPasswordManage.Name = "EdtPasswordManage";
			EdtPasswordManage.PasswordChar = '●';
			EdtPasswordManage.ScrollBars = ScrollBars.None;
			EdtPasswordManage.Size = new Size(271, 20);
			EdtPasswordManage.TabIndex = 83;
			EdtPasswordManage.TextAlign = HorizontalAlignment.Left;
			EdtPasswordManage.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtPasswordManage.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtUserManage
			// 
			EdtUserManage.EditorWidth = 159;
			EdtUserManage._Caption = AlneNix.MessageTranslator.TransMsg(3923); //acount
			EdtUserManage._DefNum = 0M;
			EdtUserManage._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			EdtUserManage._ImeMode = ImeMode.NoControl;
			EdtUserManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			EdtUserManage.MaxValue = 0M;
			EdtUserManage.MinValue = 0M;
			EdtUserManage._PropertyName = "";
			EdtUserManage._RowCount = 0;
			EdtUserManage._StrVal = "sa";
			EdtUserManage._UseSSBinding = false;
			EdtUserManage.BackColor = Color.Transparent;
			EdtUserManage.ImeMode = ImeMode.NoControl;
			EdtUserManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtUserManage.LabelForeColor = SystemColors.ControlText;
			EdtUserManage.Location = new Point(30, 169);
			EdtUserManage.Name = "EdtUserManage";
			EdtUserManage.ScrollBars = ScrollBars.None;
			EdtUserManage.Size = new Size(271, 20);
			EdtUserManage.TabIndex = 82;
			EdtUserManage.TextAlign = HorizontalAlignment.Left;
			EdtUserManage.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			EdtUserManage.TxBxForeColor = SystemColors.ControlText;
			// 
			// CmbDBAuthManage
			// 
			CmbDBAuthManage.ComboWidth = 159;
			CmbDBAuthManage._Caption = AlneNix.MessageTranslator.TransMsg(29164); //認証
			CmbDBAuthManage._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
			CmbDBAuthManage._ImeMode = ImeMode.NoControl;
			CmbDBAuthManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			CmbDBAuthManage.MaxValue = 0M;
			CmbDBAuthManage.MinValue = 0M;
			CmbDBAuthManage._PropertyName = "";
			CmbDBAuthManage._PullDownList = "";
			CmbDBAuthManage._StrVal = "";
			CmbDBAuthManage._UseSSBinding = false;
			CmbDBAuthManage.BackColor = Color.Transparent;
			CmbDBAuthManage.CmbBxFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBAuthManage.CmbBxForeColor = SystemColors.WindowText;
			CmbDBAuthManage.DataSource = null;
			CmbDBAuthManage.DropDownWidth = 123;
			CmbDBAuthManage.ImeMode = ImeMode.NoControl;
			CmbDBAuthManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBAuthManage.LabelForeColor = SystemColors.ControlText;
			CmbDBAuthManage.Location = new Point(30, 85);
			CmbDBAuthManage.Name = "CmbDBAuthManage";
			CmbDBAuthManage.SelectedIndex = -1;
			CmbDBAuthManage.SelectedValue = null;
			CmbDBAuthManage.Size = new Size(271, 20);
			CmbDBAuthManage.TabIndex = 78;
			// 
			// CmbDBTypeManage
			// 
			CmbDBTypeManage.ComboWidth = 159;
			CmbDBTypeManage._Caption = AlneNix.MessageTranslator.TransMsg(25979); //type
			CmbDBTypeManage._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
			CmbDBTypeManage._ImeMode = ImeMode.NoControl;
			CmbDBTypeManage._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			CmbDBTypeManage.MaxValue = 0M;
			CmbDBTypeManage.MinValue = 0M;
			CmbDBTypeManage._PropertyName = "";
			CmbDBTypeManage._PullDownList = "";
			CmbDBTypeManage._StrVal = "";
			CmbDBTypeManage._UseSSBinding = false;
			CmbDBTypeManage.BackColor = Color.Transparent;
			CmbDBTypeManage.CmbBxFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBTypeManage.CmbBxForeColor = SystemColors.WindowText;
			CmbDBTypeManage.DataSource = null;
			CmbDBTypeManage.DropDownWidth = 123;
			CmbDBTypeManage.ImeMode = ImeMode.NoControl;
			CmbDBTypeManage.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
			CmbDBTypeManage.LabelForeColor = SystemColors.ControlText;
			CmbDBTypeManage.Location = new Point(30, 64);
			CmbDBTypeManage.Name = "CmbDBTypeManage";
			CmbDBTypeManage.SelectedIndex = -1;
			CmbDBTypeManage.SelectedValue = null;
			CmbDBTypeManage.Size = new Size(271, 20);
			CmbDBTypeManage.TabIndex = 77;
			// 
			// PnlCreate
			// 
			PnlCreate._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770); //cancel
			PnlCreate._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852); //OK
			PnlCreate._CanClose = true;
			PnlCreate._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
			PnlCreate._HeaderText = AlneNix.MessageTranslator.TransMsg(3909); //create
			PnlCreate.AutoSize = true;
			PnlCreate.BorderStyle = BorderStyle.FixedSingle;
			PnlCreate.Controls.Add(GridCreate);
			PnlCreate.Controls.Add(panel2);
			PnlCreate.Location = new Point(251, 121);
			PnlCreate.MinimumSize = new Size(100, 28);
			PnlCreate.Name = "PnlCreate";
			PnlCreate.OriginalHeight = 0;
			PnlCreate.Padding = new Padding(0, 4, 0, 0);
			PnlCreate.Size = new Size(694, 733);
			PnlCreate.TabIndex = 96;
			PnlCreate.TabStop = true;
			PnlCreate.Visible = false;
			PnlCreate.VisibleChanged += new System.EventHandler(this.PnlCreate_VisibleChanged);
			// 
			// GridCreate
			// 
			GridCreate.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridCreate.Location = new Point(3, 100);
			GridCreate.Name = "GridCreate";
			GridCreate.RowTemplate.Height = 21;
			GridCreate.Size = new Size(440, 207);
			GridCreate.TabIndex = 1;
			GridCreate.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.GridCreate_ColumnWidthChanged);
			GridCreate.SizeChanged += new System.EventHandler(this.GridCreate_SizeChanged);
			// 
			// panel2
			// 
			panel2.Controls.Add(cBxUniCode);
			panel2.Controls.Add(cBxSelectViewType);
			panel2.Controls.Add(cBxSelectTableType);
			panel2.Location = new Point(15, 30);
			panel2.Name = "panel2";
			panel2.Size = new Size(417, 30);
			panel2.TabIndex = 2;
			// 
			// cBxUniCode
			// 
			cBxUniCode._PropertyName = "";
			cBxUniCode._Text = AlneNix.MessageTranslator.TransMsg(29168);
			cBxUniCode._UseSSBinding = false;
			cBxUniCode.AutoSize = true;
			cBxUniCode.BackColor = Color.Transparent;
			cBxUniCode.Checked = true;
			cBxUniCode.CheckState = CheckState.Checked;
			cBxUniCode.Location = new Point(228, 28);
			cBxUniCode.Name = "cBxUniCode";
			cBxUniCode.Size = new Size(173, 16);
			cBxUniCode.TabIndex = 8;
			cBxUniCode.Text = AlneNix.MessageTranslator.TransMsg(29168);
			cBxUniCode.UseVisualStyleBackColor = false;
			cBxUniCode.Validated += new System.EventHandler(this.CBxUniCode_Validated);
			// 
			// cBxSelectViewType
			// 
			cBxSelectViewType.AutoSize = true;
			cBxSelectViewType.Location = new Point(228, 6);
			cBxSelectViewType.Name = "cBxSelectViewType";
			cBxSelectViewType.Size = new Size(74, 16);
			cBxSelectViewType.TabIndex = 1;
			cBxSelectViewType.Text = AlneNix.MessageTranslator.TransMsg(29169);
			cBxSelectViewType.UseVisualStyleBackColor = true;
			cBxSelectViewType.CheckedChanged += new System.EventHandler(this.SelectTypeCheckBox_CheckedChanged);
			// 
			// cBxSelectTableType
			// 
			cBxSelectTableType.AutoSize = true;
			cBxSelectTableType.Location = new Point(26, 6);
			cBxSelectTableType.Name = "cBxSelectTableType";
			cBxSelectTableType.Size = new Size(86, 16);
			cBxSelectTableType.TabIndex = 0;
			cBxSelectTableType.Text = AlneNix.MessageTranslator.TransMsg(29170);
			cBxSelectTableType.UseVisualStyleBackColor = true;
			cBxSelectTableType.CheckedChanged += new System.EventHandler(this.SelectTypeCheckBox_CheckedChanged);
			// 
			// dPnlDemo
			// 
			dPnlDemo._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770); //cancel
			dPnlDemo._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852); //OK
			dPnlDemo._CanClose = true;
			dPnlDemo._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
			dPnlDemo._HeaderText = AlneNix.MessageTranslator.TransMsg(19357); //demo data
			dPnlDemo.AutoSize = true;
			dPnlDemo.BorderStyle = BorderStyle.FixedSingle;
			dPnlDemo.Controls.Add(cBxReMakeDBRyouikiIfExist);
			dPnlDemo.Controls.Add(label515);
			dPnlDemo.Controls.Add(label516);
			dPnlDemo.Controls.Add(label517);
			dPnlDemo.Controls.Add(label518);
			dPnlDemo.Location = new Point(302, 80);
			dPnlDemo.MinimumSize = new Size(100, 28);
			dPnlDemo.Name = "dPnlDemo";
			dPnlDemo.OriginalHeight = 0;
			dPnlDemo.Padding = new Padding(0, 4, 0, 0);
			dPnlDemo.Size = new Size(484, 156);
			dPnlDemo.TabIndex = 95;
			dPnlDemo.TabStop = true;
			dPnlDemo.Visible = false;
			// 
			// cBxReMakeDBRyouikiIfExist
			// 
			cBxReMakeDBRyouikiIfExist.AutoSize = true;
			cBxReMakeDBRyouikiIfExist.Location = new Point(16, 126);
			cBxReMakeDBRyouikiIfExist.Name = "cBxReMakeDBRyouikiIfExist";
			cBxReMakeDBRyouikiIfExist.Size = new Size(223, 16);
			cBxReMakeDBRyouikiIfExist.TabIndex = 17;
			cBxReMakeDBRyouikiIfExist.Text = AlneNix.MessageTranslator.TransMsg(19566);
			cBxReMakeDBRyouikiIfExist.UseVisualStyleBackColor = true;
			// 
			// label515
			// 
			label515.AutoSize = true;
			label515.ForeColor = Color.Navy;
			label515.Location = new Point(16, 104);
			label515.Name = "label515";
			label515.Size = new Size(290, 12);
			label515.TabIndex = 16;
			label515.Text = AlneNix.MessageTranslator.TransMsg(19452);
			// 
			// label516
			// 
			label516.AutoSize = true;
			label516.ForeColor = Color.Navy;
			label516.Location = new Point(16, 88);
			label516.Name = "label516";
			label516.Size = new Size(282, 12);
			label516.TabIndex = 15;
			label516.Text = AlneNix.MessageTranslator.TransMsg(19451);
			// 
			// label517
			// 
			label517.AutoSize = true;
			label517.ForeColor = Color.Navy;
			label517.Location = new Point(16, 72);
			label517.Name = "label517";
			label517.Size = new Size(238, 12);
			label517.TabIndex = 14;
			label517.Text = AlneNix.MessageTranslator.TransMsg(19450);
			// 
			// label518
			// 
			label518.Location = new Point(16, 40);
			label518.Name = "label518";
			label518.Size = new Size(449, 28);
			label518.TabIndex = 12;
			label518.Text = AlneNix.MessageTranslator.TransMsg(19449);
			// 
			// dPnlCons
			// 
			dPnlCons._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770); //cancel
			dPnlCons._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852); //OK
			dPnlCons._CanClose = true;
			dPnlCons._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
			dPnlCons._HeaderText = AlneNix.MessageTranslator.TransMsg(5126); //table consistency
			dPnlCons.AutoSize = true;
			dPnlCons.BorderStyle = BorderStyle.FixedSingle;
			dPnlCons.Controls.Add(label4);
			dPnlCons.Controls.Add(label3);
			dPnlCons.Controls.Add(cBxConsCust);
			dPnlCons.Controls.Add(label2);
			dPnlCons.Controls.Add(BtnDoCons);
			dPnlCons.Controls.Add(cBxConsBumo);
			dPnlCons.Controls.Add(cBxConsItem);
			dPnlCons.Location = new Point(153, 278);
			dPnlCons.MinimumSize = new Size(100, 28);
			dPnlCons.Name = "dPnlCons";
			dPnlCons.OriginalHeight = 0;
			dPnlCons.Padding = new Padding(0, 4, 0, 0);
			dPnlCons.Size = new Size(270, 187);
			dPnlCons.TabIndex = 93;
			dPnlCons.TabStop = true;
			dPnlCons.Visible = false;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new Point(16, 35);
			label4.Name = "label4";
			label4.Size = new Size(114, 12);
			label4.TabIndex = 10;
			label4.Text = AlneNix.MessageTranslator.TransMsg(12030);
			// 
			// label3
			// 
			label3.Location = new Point(16, 124);
			label3.Name = "label3";
			label3.Size = new Size(210, 50);
			label3.TabIndex = 9;
			label3.Text = AlneNix.MessageTranslator.TransMsg(25398);
			// 
			// cBxConsCust
			// 
			cBxConsCust.AutoSize = true;
			cBxConsCust.Checked = true;
			cBxConsCust.CheckState = CheckState.Checked;
			cBxConsCust.Location = new Point(29, 84);
			cBxConsCust.Name = "cBxConsCust";
			cBxConsCust.Size = new Size(60, 16);
			cBxConsCust.TabIndex = 2;
			cBxConsCust.Text = AlneNix.MessageTranslator.TransMsg(3316);
			cBxConsCust.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(16, 104);
			label2.Name = "label2";
			label2.Size = new Size(88, 12);
			label2.TabIndex = 7;
			label2.Text = AlneNix.MessageTranslator.TransMsg(12558);
			// 
			// BtnDoCons
			// 
			BtnDoCons.Location = new Point(164, 80);
			BtnDoCons.Name = "BtnDoCons";
			BtnDoCons.Size = new Size(53, 20);
			BtnDoCons.TabIndex = 3;
			BtnDoCons.Text = AlneNix.MessageTranslator.TransMsg(3988);
			BtnDoCons.UseVisualStyleBackColor = true;
			// 
			// cBxConsBumo
			// 
			cBxConsBumo.AutoSize = true;
			cBxConsBumo.Checked = true;
			cBxConsBumo.CheckState = CheckState.Checked;
			cBxConsBumo.Location = new Point(29, 68);
			cBxConsBumo.Name = "cBxConsBumo";
			cBxConsBumo.Size = new Size(72, 16);
			cBxConsBumo.TabIndex = 1;
			cBxConsBumo.Text = AlneNix.MessageTranslator.TransMsg(1916);
			cBxConsBumo.UseVisualStyleBackColor = true;
			// 
			// cBxConsItem
			// 
			cBxConsItem.AutoSize = true;
			cBxConsItem.Checked = true;
			cBxConsItem.CheckState = CheckState.Checked;
			cBxConsItem.Location = new Point(29, 52);
			cBxConsItem.Name = "cBxConsItem";
			cBxConsItem.Size = new Size(88, 16);
			cBxConsItem.TabIndex = 0;
			cBxConsItem.Text = AlneNix.MessageTranslator.TransMsg(1739);
			cBxConsItem.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			label1.ForeColor = Color.Navy;
			label1.Location = new Point(91, 213);
			label1.Name = "label1";
			label1.Size = new Size(218, 31);
			label1.TabIndex = 86;
			label1.Text = AlneNix.MessageTranslator.TransMsg(35358);
			// 
			// EnvDatabase
			// 
			AutoScaleDimensions = new SizeF(6F, 12F);
			ClientSize = new Size(1141, 673);
			Controls.Add(dPnlCons);
			Controls.Add(TabContDB);
			Controls.Add(PnlCreate);
			Controls.Add(dPnlDemo);
			Name = "EnvDatabase";
			Text = "EnvDatabase";
			Load += new System.EventHandler(this.DbSettingsForm_Load);
			Shown += new System.EventHandler(this.DbSettingsForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
			TabContDB.ResumeLayout(false);
			TabPageDbConn.ResumeLayout(false);
			TabPageDbConn.PerformLayout();
			HeaderDbConn.ResumeLayout(false);
			HeaderDbConn.PerformLayout();
			TabPageMngConn.ResumeLayout(false);
			TabPageMngConn.PerformLayout();
			HeaderMngConn.ResumeLayout(false);
			HeaderMngConn.PerformLayout();
			PnlCreate.ResumeLayout(false);
			PnlCreate.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCreate)).EndInit();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			dPnlDemo.ResumeLayout(false);
			dPnlDemo.PerformLayout();
			dPnlCons.ResumeLayout(false);
			dPnlCons.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}

	}
}
