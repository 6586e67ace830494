/*
 * Handles the connection side of the database tool form: binding the connection inputs to the
 * configuration, applying and testing connections, and preparing each tab when it is selected.
 * SetConn binds the boxes and combos to ConfigFile.DataConn, ConfigFile.MngeConn and AppState
 * once, so the apply and test handlers can call Validate and then read those objects instead of
 * the boxes. ApplyDataConnection and ApplyManageConnection connect through Connect, save the
 * configuration file, run AppStartup and then unlock tabs with SetTabsEnabled. What SetTabsEnabled
 * unlocks depends on AppState.IsReadyMnge and on whether the Cont definition has been created.
 * OnTabSelectedChanged refreshes whatever the newly selected tab shows and, on the first visit to
 * the list tab with management ready, builds the table-kind drop-down.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Inventory;
using AlneNix;

namespace RaldaVel0
{
    /// <summary>
    /// データベースツールのメインフォーム
    /// </summary>
    public partial class DbToolForm : Form
    {
        /// <summary>
        /// Returns the translated label for a table kind. A kind not listed in the switch falls to
        /// the default and gets formTitle, which OnTabSelectedChanged treats as "no own label" and
        /// extends with the enum member's name.
        /// </summary>
        private static String GetTableKindText(TTableKind TableKind)
        {
            String Str = formTitle;
            switch (TableKind)
            {
                case AlneNix.TTableKind.System: { Str = MessageTranslator.TransMsg(3395); break; }

                case AlneNix.TTableKind.LicenseKanri: { Str = MessageTranslator.TransMsg(31807); break; }

                case AlneNix.TTableKind.MikanMst: { Str = MessageTranslator.TransMsg(40925); break; }

                case AlneNix.TTableKind.MikanTran: { Str = MessageTranslator.TransMsg(40926); break; }

                case AlneNix.TTableKind.MikanLog: { Str = MessageTranslator.TransMsg(40464); break; }

                case AlneNix.TTableKind.MikanView: { Str = MessageTranslator.TransMsg(40465); break; }

                case AlneNix.TTableKind.Master: { Str = MessageTranslator.TransMsg(38327); break; }

                case AlneNix.TTableKind.MasterLog: { Str = MessageTranslator.TransMsg(40770); break; }

                case AlneNix.TTableKind.MasterView: { Str = MessageTranslator.TransMsg(40771); break; }

                case AlneNix.TTableKind.Kanri: { Str = MessageTranslator.TransMsg(32365); break; }

                case AlneNix.TTableKind.KanriLog: { Str = MessageTranslator.TransMsg(40772); break; }

                case AlneNix.TTableKind.KanriView: { Str = MessageTranslator.TransMsg(40773); break; }

                case AlneNix.TTableKind.Transaction: { Str = MessageTranslator.TransMsg(38329); break; }

                case AlneNix.TTableKind.TransactionLog: { Str = MessageTranslator.TransMsg(40774); break; }

                case AlneNix.TTableKind.TransactionView: { Str = MessageTranslator.TransMsg(40775); break; }

                case AlneNix.TTableKind.ViewTransaction: { Str = MessageTranslator.TransMsg(38880); break; }

                case AlneNix.TTableKind.ViewKanri: { Str = MessageTranslator.TransMsg(39486); break; }

                case AlneNix.TTableKind.ViewShuukei: { Str = MessageTranslator.TransMsg(38446); break; }

                case AlneNix.TTableKind.Shuukei: { Str = MessageTranslator.TransMsg(38330); break; }

                case AlneNix.TTableKind.HaisMst: { Str = MessageTranslator.TransMsg(40714); break; }

                // HaisTran shares HaisMst's label and SrvcTran shares SrvcMst's; the drop-down
                // built in OnTabSelectedChanged gives neither Tran kind an item.
                case AlneNix.TTableKind.HaisTran: { Str = MessageTranslator.TransMsg(40714); break; }

                case AlneNix.TTableKind.HaisLog: { Str = MessageTranslator.TransMsg(40715); break; }

                case AlneNix.TTableKind.HaisView: { Str = MessageTranslator.TransMsg(40716); break; }

                case AlneNix.TTableKind.DBoard: { Str = MessageTranslator.TransMsg(40927); break; }

                case AlneNix.TTableKind.SrvcMst: { Str = MessageTranslator.TransMsg(40717); break; }

                case AlneNix.TTableKind.SrvcTran: { Str = MessageTranslator.TransMsg(40717); break; }

                case AlneNix.TTableKind.SrvcLog: { Str = MessageTranslator.TransMsg(40718); break; }

                case AlneNix.TTableKind.SrvcView: { Str = MessageTranslator.TransMsg(40719); break; }

                case AlneNix.TTableKind.ShuukeiLog: { Str = MessageTranslator.TransMsg(46148); break; }

                case AlneNix.TTableKind.ShuukeiView: { Str = MessageTranslator.TransMsg(46149); break; }

                default:
                    {
                        Str = formTitle;
                        break;
                    }
            }
            return Str;
        }

        /// <summary>
        /// Reports the Checked state of the first drop-down item tagged with the kind, or false
        /// when no item carries it, as before the drop-down has been built. Every item must be a
        /// MacroMenuItem with a TTableKind tag, or the loop's casts fail.
        /// </summary>
        private bool IsTableKindChecked(TTableKind TableKind)
        {
            bool Ret = false;
            foreach (MacroMenuItem ToolStripMenuItem in ReCreateDropDown.DropDownItems)
            {
                if ((TTableKind)ToolStripMenuItem.Tag == TableKind)
                {
                    Ret = ToolStripMenuItem.Checked;
                    break;
                }
            }
            return Ret;
        }

        /// <summary>
        /// 引数より、該当のテーブル種別のメニューにチェックマークをつける。
        /// </summary>
        /// <param name="TableKind">指定のテーブル種別</param>
        private void SetTableKindChecked(TTableKind TableKind, bool Bool)
        {
            // Only the first item whose tag matches is updated; a kind with no item leaves the
            // menu unchanged.
            foreach (MacroMenuItem ToolStripMenuItem in ReCreateDropDown.DropDownItems)
            {
                if ((TTableKind)ToolStripMenuItem.Tag == TableKind)
                {
                    ToolStripMenuItem.Checked = Bool;
                    // While AppGlobals.IsLoaded is false, setting the System item also passes it
                    // to OnTabChanged, the same handler the items' Click events use, with null
                    // event arguments; the return ends the method just as the break would.
                    if (AppGlobals.IsLoaded == false && TableKind == TTableKind.System)
                    {
                        OnTabChanged(ToolStripMenuItem, null);
                        return;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 引数より、該当の種別以外のチェックを外す。
        /// </summary>
        /// <param name="TableKind">指定のテーブル種別</param>
        private void ClearCheckedExcept(TTableKind TableKind = TTableKind.UnKind)
        {
            // With the default UnKind, every item except the UnKind entry at the top of the
            // drop-down is unchecked. Matching is by tag, so any item carrying the kept kind is
            // left as it is.
            foreach (MacroMenuItem ToolStripMenuItem in ReCreateDropDown.DropDownItems)
            {
                if ((TTableKind)ToolStripMenuItem.Tag != TableKind)
                {
                    ToolStripMenuItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// フォームイベント：［タブの変更］
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void OnTabSelectedChanged(object sender, EventArgs e)
        {
            // Nothing is prepared while AppGlobals.LL.OOPdce is null.
            if (AppGlobals.LL.OOPdce == null)
            {
                return;
            }

            // While IsReadyMnge is false, only the list tab and the management connection tab get
            // past here; every other tab is left as it was.
            if (TextExtensions.NotIn(TabContDB.SelectedTab, TabPageMngConn,
                                                CreateTab) &&
                (AppState.IsReadyMnge == false))
            {
                return;
            }

            // 一覧表
            if (TabContDB.SelectedTab == CreateTab)
            {
                // The grid is shown only while isDefaultLanguage is set; SetTabsEnabled sets that
                // flag when it enables or disables this tab.
                CreateGrid.Visible = isDefaultLanguage;
                if (AppState.IsReadyMnge == true)
                {
                    if (AppGlobals.IsLoaded)
                    {
                        // Reloaded only once loading has finished. The two false arguments and the
                        // final true differ from RefreshGrid, which passes the add and delete
                        // button states and a final false.
                        ReloadTableList(FieldItemList, false, false, LicenseButton.Checked, true);
                        // A BindingSource: Mono's grid takes a bare list for read-only (no tick box would tick).
                        CreateGrid.DataSource = new BindingSource(FieldItemList, null);
                        ResizeGridColumns();
                    }
                    // The drop-down is built on the first visit only; later visits just update the
                    // check marks below.
                    if (ReCreateDropDown.DropDownItems.Count == 0)
                    {
                        // Enum.GetNames and Enum.GetValues return members in the same order, so
                        // one counter, tmpn, indexes both arrays for the same member.
                        String[] tmpAry = Enum.GetNames(typeof(AlneNix.TTableKind));
                        Array tmpAry2 = Enum.GetValues(typeof(AlneNix.TTableKind));

                        // The first entry is the UnKind item. With CheckOnClick false, clicking it
                        // runs OnTabChanged but never ticks it.
                        MacroMenuItem ToolStripMenuItem = new MacroMenuItem();

                        ToolStripMenuItem.Text = MessageTranslator.TransMsg(40776);
                        ToolStripMenuItem.Tag = AlneNix.TTableKind.UnKind;
                        ToolStripMenuItem.CheckOnClick = false;
                        ToolStripMenuItem.Click += new EventHandler(OnTabChanged);
                        ReCreateDropDown.DropDownItems.Add(ToolStripMenuItem);
                        Int32 tmpn = -1;
                        foreach (AlneNix.TTableKind tmp in tmpAry2)
                        {
                            // tmpn is advanced before any skip, so it stays equal to tmp's
                            // position in both arrays even when members are left out.
                            tmpn += 1;

                            // 単位テーブルを通常の開発モードでは表示しない
                            if (tmp == AlneNix.TTableKind.MikanMst ||
                                tmp == AlneNix.TTableKind.MikanTran ||
                                tmp == AlneNix.TTableKind.MikanLog ||
                                tmp == AlneNix.TTableKind.MikanView)
                            {
                                // Mikan kinds get an item only in develop mode or check mode.
                                if ((AppState.DevelopMode == false) && (AppState.CheckMode == false)) { continue; }
                            }

                            // UnKind already has the first entry, and the Hais and Srvc Log, Tran
                            // and View kinds get no item; their Mst kinds do.
                            if (TextExtensions.In(tmp, AlneNix.TTableKind.UnKind,
                                TTableKind.HaisLog,
                                TTableKind.HaisTran,
                                TTableKind.HaisView,
                                TTableKind.SrvcLog,
                                TTableKind.SrvcTran,
                                TTableKind.SrvcView))
                            {
                                continue;
                            }

                            ToolStripMenuItem = new MacroMenuItem();

                            ToolStripMenuItem.Text = GetTableKindText(tmp);
                            // A kind without its own label shows formTitle followed by its enum
                            // name: a member named X becomes formTitle + "  <X>".
                            if (ToolStripMenuItem.Text == formTitle) { ToolStripMenuItem.Text = ToolStripMenuItem.Text + "  <" + tmpAry[tmpn] + ">"; }
                            // tmpAry2.GetValue(tmpn) is the same value as tmp, because tmpn tracks
                            // tmp's position.
                            ToolStripMenuItem.Tag = tmpAry2.GetValue(tmpn);
                            ToolStripMenuItem.CheckOnClick = true;
                            ToolStripMenuItem.Click += new EventHandler(OnTabChanged);
                            ReCreateDropDown.DropDownItems.Add(ToolStripMenuItem);
                        }
                    }

                    // Ticks mark what is still missing: each item or button below is checked when
                    // its definition has not been created. While loading is unfinished, setting
                    // System also calls OnTabChanged through SetTableKindChecked.
                    SetTableKindChecked(AlneNix.TTableKind.System, !AppGlobals.Teigi.Cont.IsCreated);
                    CreateAddButton.Checked = !AppGlobals.Teigi.Item.IsCreated;
                    CreateDeleteButton.Checked = !AppGlobals.Teigi.VoucherView.IsCreated;
                    // LicenseKanri is ticked when management is not ready or the Mnge definition
                    // does not exist.
                    SetTableKindChecked(AlneNix.TTableKind.LicenseKanri, (AppState.IsReadyMnge == false) || (!AppGlobals.Teigi.Mnge.IsCreated));

                    // DBoard is ticked when SyncProductView has not been created.
                    SetTableKindChecked(AlneNix.TTableKind.DBoard, (!AppGlobals.Teigi.SyncProductView.IsCreated));
                }
                // Turning LicenseButton off and back on changes its Checked value twice, so any
                // handler on that change runs again for the freshly bound rows.
                if (isDefaultLanguage && (CreateGrid.Rows.Count > 0 && LicenseButton.Checked == true))
                {
                    LicenseButton.Checked = false;
                    LicenseButton.Checked = true;
                }
                // Clears the selection of the first cell; the Rows.Count test guards an empty
                // list.
                if (CreateGrid.Rows.Count > 0) { CreateGrid.Rows[0].Cells[0].Selected = false; }
                // Hiding and showing the grid again makes it lay itself out and repaint.
                CreateGrid.Visible = false;
                CreateGrid.Visible = true;
                if (isDefaultLanguage == false)
                {   // 何も表示したくないとき（定義の読み込み前などに見せない）
                    // Both the data source and any remaining rows are removed, so nothing from an
                    // earlier load stays visible.
                    CreateGrid.DataSource = null;
                    CreateGrid.Rows.Clear();
                }
            }
            // マネージメント設定
            else if (TabContDB.SelectedTab == TabPageMngConn)
            {
                // These four buttons follow the management check box, as in
                // CtrlManageSettingEnable.
                MngeSaveButton.Enabled = ManageConnCheck.Checked;
                MngeRunButton.Enabled = ManageConnCheck.Checked;
                FieldToolButton2.Enabled = ManageConnCheck.Checked;
                FieldToolButton3.Enabled = ManageConnCheck.Checked;
            }
            else if (TabContDB.SelectedTab == TabPageOptions)
            {
                // Because of the guard above, this tab and those after it are reached only when
                // IsReadyMnge is true. The grid is filled with sys attributes only when the Cont
                // definition exists; otherwise its rows are cleared.
                if (AppGlobals.Teigi.Cont.IsCreated == true)
                {
                    Grid.GridInitialize(AlneNix.AppGlobals.AttribType.sys);
                }
                else
                {
                    Grid.ClearRows();
                }
            }
            else if (TabContDB.SelectedTab == FieldAddTab)
            {
                // Tables are reloaded on every visit, and the previous selection is cleared
                // through OnClearSelectionClick with this event's arguments.
                LoadTables();
                OnClearSelectionClick(sender, e);
            }
            else if (TabContDB.SelectedTab == FieldDelTab)
            {
                // Same as the add tab, but the target is cleared through OnClearTargetClick.
                LoadTables();
                OnClearTargetClick(sender, e);
            }
            else if (TabContDB.SelectedTab == ReCreateTab)
            {
                // All tables are reloaded and both ReCreate lists start empty on each visit.
                this.LoadAllTables();
                ReCreateTargetList.Items.Clear();
                ReCreateSourceList.Items.Clear();
            }

        }

        /// <summary>
        /// コンフィグレーションファイルを選択する。
        /// ［コンフィグレーション選択ボタン］
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void BrowseConfigFolder(object sender, EventArgs e)
        {
            // The dialog picks a folder while ConfigPathBox holds a file path: the current file's
            // directory is the starting folder, and the chosen folder gets a fixed file name
            // appended.
            FolderBrowserDialog OpenDialog = new FolderBrowserDialog();
            OpenDialog.Description = MessageTranslator.TransMsg(32202);
            OpenDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (TextExtensions.isNotNull(ConfigPathBox.Text))
            {
                OpenDialog.SelectedPath = Path.GetDirectoryName(ConfigPathBox.Text);
            }
            if (OpenDialog.ShowDialog() == DialogResult.OK)
            {
                // Choosing a folder named Cfg sets the box to Cfg\Tx41.cfg under that folder's
                // full path.
                ConfigPathBox.Text = OpenDialog.SelectedPath + "\\Tx41.cfg";
            }
        }

        /// <summary>
        /// Empty body: any event attached to it is accepted with no action.
        /// </summary>
        private void HandleNoOp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets Enabled on every tab except TabPageDbConn, which is never changed here, and sets
        /// isDefaultLanguage for the list tab. Traced: with IsReadyMnge false, both true and false
        /// leave only TabPageMngConn enabled and the flag false; with IsReadyMnge true, false
        /// disables every other tab and clears the flag, while true enables the list tab, sets the
        /// flag, and enables the rest only when the Cont definition exists.
        /// </summary>
        private void SetTabsEnabled(bool Bool)
        {
            foreach (TabPage rSearch in TabContDB.TabPages)
            {
                if (rSearch != TabPageDbConn)
                {
                    if (Bool == true)
                    {
                        if (AppState.IsReadyMnge == false)
                        {
                            if (rSearch == TabPageMngConn)
                            {
                                rSearch.Enabled = Bool;
                            }
                            else
                            {
                                rSearch.Enabled = !Bool;
                                if (rSearch == CreateTab)
                                {
                                    isDefaultLanguage = !Bool;
                                }
                            }
                        }
                        else// 管理テーブルが使える場合
                        {
                            // 一覧表では、値が設定されているかを判定しない
                            if (rSearch == CreateTab)
                            {
                                rSearch.Enabled = Bool;
                                isDefaultLanguage = Bool;
                            }
                            else
                            {
                                // This branch also covers TabPageMngConn, so with management ready
                                // it is enabled only when Cont exists.
                                rSearch.Enabled = AppGlobals.Teigi.Cont.IsCreated;
                            }
                        }
                    }
                    else
                    {
                        if (AppState.IsReadyMnge == false)
                        {
                            if (rSearch == TabPageMngConn)
                            {
                                rSearch.Enabled = !Bool;
                            }
                            else
                            {
                                rSearch.Enabled = Bool;
                            }
                        }
                        else
                        {
                            rSearch.Enabled = Bool;
                        }
                        // 一覧表では、値が設定されているかを判定しない
                        if (rSearch == CreateTab)
                        {
                            isDefaultLanguage = Bool;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// データベースの情報を取得する
        /// （接続方法を含む）
        /// ［ボタン「データベースへの接続」イベント］
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ApplyDataConnection(object sender, EventArgs e)
        {
            try
            {
                // Errors recorded by an earlier attempt are cleared first.
                AppGlobals.Err.Clear();
                // Snapshot taken before this.Validate() below, so values still waiting to be
                // written through the bindings are not in it; it is compared with the saved
                // settings after a successful connect.
                DbConnectionSettings OldDataConn = Dialogs.CfgDBConnToTDBInfo(ConfigFile.DataConn);
                String ShortMsg = "";

                // For both Oracle types the values bound to Schema and User are upper-cased in the
                // boxes and in ConfigFile.DataConn; the comparison further down ignores case for
                // the same two fields.
                if (TextExtensions.In(ConfigFile.DataConn.DBConnType
                    , TDBConnType.OracleType
                    , TDBConnType.OracleODPType))
                {
                    ServerPasswordBox._StrVal = ServerPasswordBox._StrVal.ToUpper();
                    ConfigFile.DataConn.Schema = ServerPasswordBox._StrVal.ToUpper();
                    DatabaseNameBox._StrVal = DatabaseNameBox._StrVal.ToUpper();
                    ConfigFile.DataConn.User = DatabaseNameBox._StrVal.ToUpper();
                }
                // Validate commits the bound boxes into ConfigFile.DataConn, so Connect sees the
                // edited values.
                this.Validate();

                SqlBuilder NewDataConnL;
                // Connect opens a separate SqlBuilder, used here only to check that the schema
                // exists.
                if (Connect(ConfigFile.DataConn, out NewDataConnL))
                {
                    try
                    {
                        // A missing schema locks the tabs and returns before the configuration is
                        // saved.
                        if (NewDataConnL.IsExistSchema(ConfigFile.DataConn.Schema) == false)
                        {
                            Dialogs.MsgBox(MessageTranslator.TransMsg(35455)
                                + "\r\n" + MessageTranslator.TransMsg(35557),
                                null);

                            SetTabsEnabled(false);
                            return;
                        }
                        else
                        {
                            // When AppGlobals.HowConnect is set, the method returns right after
                            // the schema check, without saving or starting anything.
                            if (TextExtensions.isNotNull(AlneNix.AppGlobals.HowConnect))
                            {
                                return;
                            }
                        }

                        // 表示されているコンフィギュレーションファイルの情報と、
                        // 現状のコンフィギュレーション情報を比較
                        if (TextExtensions.In(OldDataConn.DBConnType
                            , TDBConnType.OracleType
                            , TDBConnType.OracleODPType))
                        {
                            // タイプ：オラクル
                            // タイプ：ｵﾗｸﾙ（ODP.NET Managed Driver）
                            if (((OldDataConn.DBConnType != ConfigFile.DataConn.DBConnType)
                                || (OldDataConn.Server != ConfigFile.DataConn.Server)
                                || (OldDataConn.Database != ConfigFile.DataConn.Database)
                                || (OldDataConn.Schema.ToUpper() != ConfigFile.DataConn.Schema.ToUpper())
                                || (OldDataConn.User.ToUpper() != ConfigFile.DataConn.User.ToUpper())
                                || (OldDataConn.Password != ConfigFile.DataConn.Password)))
                            {
                                // For Oracle, a change in type, server, database or password, or
                                // in schema or user ignoring case, adds the extra note to the
                                // success message below.
                                ShortMsg = "\r\n\r\n" + MessageTranslator.TransMsg(45855);
                            }
                        }
                        else if (OldDataConn.DBConnType == TDBConnType.MSSQLType)
                        {
                            // タイプ：SQLサーバ
                            if (((OldDataConn.DBConnType != ConfigFile.DataConn.DBConnType)
                                || (OldDataConn.Server != ConfigFile.DataConn.Server)
                                || (OldDataConn.Database != ConfigFile.DataConn.Database)
                                || (OldDataConn.Schema != ConfigFile.DataConn.Schema)
                                || (OldDataConn.User != ConfigFile.DataConn.User)
                                || (OldDataConn.Password != ConfigFile.DataConn.Password)))
                            {
                                // For SQL Server all six fields are compared exactly; other
                                // connection types never get the note.
                                ShortMsg = "\r\n\r\n" + MessageTranslator.TransMsg(45855);
                            }
                        }


                        // 上書き保存
                        String PathString = ConfigPathBox.Text;
                        // The file is saved to the path in ConfigPathBox, which also becomes
                        // ConfigFile.ConfigFilePath.
                        ConfigFile.ConfigFilePath = PathString;
                        ConfigFile.Save();

                        // The test tabs' connection type combos and server fields are copied from
                        // the data connection inputs.
                        FukuConnTypeCombo._StrVal = ConnTypeCombo._StrVal;
                        FmrpConnTypeCombo._StrVal = ConnTypeCombo._StrVal;
                        DbNameBox._StrVal = ServerNameBox._StrVal;
                        ColumnBox._StrVal = ServerNameBox._StrVal;

                        // Changing the type away from a known AppGlobals.OrgDBConnType shows the
                        // message and ends the process with exit code 0; the return after it is
                        // not reached.
                        if (AppGlobals.OrgDBConnType != TDBConnType.UnKnownDBType && AppGlobals.OrgDBConnType != ConfigFile.DataConn.DBConnType)
                        {
                            Dialogs.MsgBox(MessageTranslator.TransMsg(32203)
                                + "\r\n\r\n" + MessageTranslator.TransMsg(35458)
                                + "\r\n" + MessageTranslator.TransMsg(35294), null);
                            System.Environment.Exit(0);
                            return;
                        }

                        // Tabs stay locked while the message is shown and until AppStartup
                        // succeeds; if AppStartup throws, they remain locked.
                        SetTabsEnabled(false);
                        Dialogs.MsgBox(MessageTranslator.TransMsg(32203) + ShortMsg, null);

                        BuildConnectionDescription();
                        // The window title joins a fixed prefix, a translated caption, the
                        // connection description just built and the executable's compile date.
                        this.Text = AlneNix.AppGlobals.NotNandokukaStr + MessageTranslator.TransMsg(32228) + "  " + connectionDescription + "  " + Dialogs.GetExeCompileDateStr();

                        try
                        {
                            // ロガー接続
                            new AppStartup(2, PathString);

                            // Tabs are unlocked only after AppStartup returns; IsReadyMnge and the
                            // Cont definition decide which ones inside SetTabsEnabled.
                            SetTabsEnabled(true);

                            //////////////////////////////////////////////////////////////
                            // ［管理テーブル］の利用ON、管理テーブルの存在チェック
                            //////////////////////////////////////////////////////////////
                            if ((AppState.IsReadyMnge == true) && AppGlobals.Teigi.Mnge.IsCreated)
                            {
                                // The license instance, function list and FuncPermissionManager
                                // are created only when management is ready and its Mnge
                                // definition exists.
                                AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.DBSetting, "");
                                AppGlobals.FL.MakeFunctionList(LicenseManager.ClientManager.LicenseDb, AppGlobals.Teigi.Mnge.IsCreated);
                                AppGlobals.RR = new FuncPermissionManager(LicenseManager.ClientManager.LicenseDb, false);
                            }

                            // Runs after the tabs are unlocked and before the tab choice below
                            // reads CollationFixButton.Visible.
                            CheckCaseInsensitiveCollation();

                            LoadAutoUpdateStatsSetting();
                            //////////////////////////////////////////////////////////////

                            if (AppGlobals.Teigi.Cont.IsCreated == false)
                            {
                                // ［データベース設定］タブ以外の呼び元からなら
                                if (TextExtensions.isNull(AlneNix.AppGlobals.HowConnect) && !CollationFixButton.Visible)
                                {
                                    // Without the Cont definition the list tab is selected, unless
                                    // HowConnect is set or CollationFixButton is visible; setting
                                    // SelectedTab raises the tab control's selection event.
                                    TabContDB.SelectedTab = CreateTab;
                                }
                            }
                            else
                            {

                                // 管理情報接続の利用可不可 
                                TabPageMngConn.Enabled = AppGlobals.NN.IsReady;

                                // With Cont created, both test targets take the data connection
                                // type and the servers copied into DbNameBox and ColumnBox;
                                // TabPageMngConn follows AppGlobals.NN.IsReady.
                                AppState.DBTypeFuku = ConfigFile.DataConn.DBConnType;
                                AppState.DBTypeFMRP = ConfigFile.DataConn.DBConnType;
                                AppGlobals.NN.ServerFuku = DbNameBox._StrVal;
                                AppGlobals.NN.ServerFMRP = ColumnBox._StrVal;

                                // Toggle buttons are reset and the options grid loses its columns;
                                // OnTabSelectedChanged calls Grid.GridInitialize again when the
                                // options tab is next selected.
                                KetaCalcButton.Checked = false;
                                MojiKetaButton.Checked = false;
                                DecimalPointButton.Checked = false;
                                MngeRefreshButton.Checked = false;

                                Grid.Columns.Clear();
                                AppGlobals.PP.ResetSetAll();
                            }

                            // Runs on both branches once startup has succeeded.
                            AppGlobals.UL.SetIsolationLvl();
                        }
                        catch (Exception ex)
                        {
                            // AppStartup or a later step failed after the file was saved; the tabs
                            // stay as the last SetTabsEnabled call left them.
                            Dialogs.MsgBox(MessageTranslator.TransMsg(32204)
                                + "\r\n" + ex.Message,
                                SystemIcons.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure between the schema check and startup, including while saving,
                        // lands here.
                        Dialogs.MsgBox(MessageTranslator.TransMsg(29143)
                                   + "\r\n" + ex.Message, SystemIcons.Error);
                    }

                }
                else
                {
                    // Connect returned false: tabs are locked and the failure message is shown.
                    SetTabsEnabled(false);

                    String TmpMsg = MessageTranslator.TransMsg(29144);
                    TmpMsg = TextExtensions.AddLine(TmpMsg, MessageTranslator.TransMsg(29145));
                    Dialogs.MsgBox(TmpMsg, SystemIcons.Error);
                }
            }
            catch (Exception)
            {
                // Any exception outside the inner handlers, such as one from Validate or Connect,
                // gives the same result as a failed connect.
                SetTabsEnabled(false);
                String TmpMsg = MessageTranslator.TransMsg(29144);
                TmpMsg = TextExtensions.AddLine(TmpMsg, MessageTranslator.TransMsg(29145));
                Dialogs.MsgBox(TmpMsg, SystemIcons.Error);
            }
        }

        /// <summary> 管理情報設定を、管理情報テーブルへ設定を行う。
        ///           ［管理情報テーブル設定］クリックイベント</summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ApplyManageConnection(object sender, EventArgs e)
        {
            // Upper-casing here applies to OracleType only, not to OracleODPType as in
            // ApplyDataConnection.
            if (ConfigFile.MngeConn.DBConnType == TDBConnType.OracleType)
            {
                MngPasswordBox._StrVal = MngPasswordBox._StrVal.ToUpper();
                ConfigFile.MngeConn.Schema = MngPasswordBox._StrVal.ToUpper();
                MngSchemaBox._StrVal = MngSchemaBox._StrVal.ToUpper();
                ConfigFile.MngeConn.User = MngSchemaBox._StrVal.ToUpper();
            }
            // Commits the bound management boxes into ConfigFile.MngeConn.
            this.Validate();

            // A management connection with the same server, database and schema as the data
            // connection is refused before any connect.
            if (ConfigFile.MngeConn.Database == ConfigFile.DataConn.Database &&
                ConfigFile.MngeConn.Database == ConfigFile.DataConn.Database &&
                ConfigFile.MngeConn.Server == ConfigFile.DataConn.Server &&
                ConfigFile.MngeConn.Schema == ConfigFile.DataConn.Schema)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(35295), null);
                return;
            }

            try
            {
                // IsReadyMnge is cleared before connecting, so every SetTabsEnabled call below
                // sees it false; traced through SetTabsEnabled, that leaves only TabPageMngConn
                // enabled whatever is passed.
                AppState.IsReadyMnge = false;
                SqlBuilder TempL;
                if (Connect(ConfigFile.MngeConn, out TempL))
                {
                    // A missing schema locks the tabs and returns before saving.
                    if (TempL.IsExistSchema(ConfigFile.MngeConn.Schema) == false)
                    {
                        Dialogs.MsgBox(MessageTranslator.TransMsg(35455)
                            + "\r\n" + MessageTranslator.TransMsg(35557),
                            null);
                        SetTabsEnabled(false);
                        return;
                    }

                    try
                    {
                        // With HowConnect set, the method returns before saving.
                        if (TextExtensions.isNotNull(AlneNix.AppGlobals.HowConnect)) { return; }

                        // 上書き保存
                        ConfigFile.ConfigFilePath = ConfigPathBox.Text;
                        // Saved to the path in ConfigPathBox, which also becomes
                        // ConfigFile.ConfigFilePath.
                        ConfigFile.Save();

                        Dialogs.MsgBox(MessageTranslator.TransMsg(29146), null);

                        // ロガー接続
                        try
                        {
                            // AppStartup runs with the configuration path; the tabs are unlocked
                            // only if it returns.
                            new AppStartup(2, ConfigPathBox.Text);
                            SetTabsEnabled(true);
                        }
                        catch (Exception ex)
                        {
                            Dialogs.MsgBox(MessageTranslator.TransMsg(32204)
                                + "\r\n" + ex.Message, SystemIcons.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while saving or showing the confirmation lands here.
                        Dialogs.MsgBox(MessageTranslator.TransMsg(29147)
                            + "\r\n" + ex.Message, SystemIcons.Error);
                    }
                }
                else
                {
                    // Connect returned false: tabs are locked and the error is shown.
                    SetTabsEnabled(false);
                    Dialogs.MsgBox(MessageTranslator.TransMsg(29148), SystemIcons.Error);
                }
            }
            catch (Exception ex)
            {
                SetTabsEnabled(false);
                Dialogs.MsgBox(MessageTranslator.TransMsg(29148) + "\r\n" + ex.Message, SystemIcons.Error);
            }
        }

        /// <summary> 管理情報設定の情報を初期化して、管理情報を使わないように設定する。
        ///           ［ボタン「管理情報テーブルの使用中止」クリックイベント］</summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ClearManageConnection(object sender, EventArgs e)
        {

            // Continues only when the user confirms the dialog.
            if (Dialogs.MsgDlgBox(MessageTranslator.TransMsg(32205)
                + "\r\n" + MessageTranslator.TransMsg(32206)) == false)
            { return; }

            // Both the boxes and the MngeConn fields are emptied; the connection type and
            // authentication combos keep their values.
            MngServerNameBox._StrVal = "";
            MngUserBox._StrVal = "";
            MngPasswordBox._StrVal = "";
            MngSchemaBox._StrVal = "";
            MngDatabaseBox._StrVal = "";

            ConfigFile.MngeConn._Server = "";
            ConfigFile.MngeConn._Database = "";
            ConfigFile.MngeConn._Schema = "";
            ConfigFile.MngeConn._User = "";
            ConfigFile.MngeConn._Password = "";

            try
            {
                // The file is written to the path in ConfigPathBox.
                ConfigFile.ConfigFilePath = ConfigPathBox.Text;

                // Focusing the check box, unchecking it and moving focus away lets Validate write
                // the new Checked value through its binding to ConfigFile.UseManageConn before
                // Save.
                ManageConnCheck.Focus();
                ManageConnCheck.Checked = false;
                MngServerNameBox.Focus();
                this.Validate();
                // Mono's Validate does nothing (and the boxes the focus would move to are now disabled): the box's binding is written here.
                if (Type.GetType("Mono.Runtime") != null) ManageConnCheck.DataBindings["Checked"].WriteValue();
                ConfigFile.Save();
                Dialogs.MsgBox(MessageTranslator.TransMsg(32207), null);
            }
            catch (Exception ex)
            {
                // Errors go to AppGlobals.Err.Show instead of a plain message box.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(32208), ex, 0);
            }
        }

        /// <summary> 接続テスト失敗時のメッセージを表示する。</summary>
        private void ShowConnectionTestFailure(String FromName, String ToName, String Note)
        {
            // Builds three lines: FromName with one message, FromName and ToName joined by two
            // messages, and ToName with a message followed by Note. Callers pass an empty Note
            // unless the server is localhost.
            Dialogs.MsgBox(FromName + MessageTranslator.TransMsg(35713)
                + "\r\n" + FromName + MessageTranslator.TransMsg(35714) + ToName + MessageTranslator.TransMsg(35715)
                + "\r\n" + ToName + MessageTranslator.TransMsg(38918) + Note, null);
        }

        /// <summary> 接続テストを行う。</summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void TestFukuConnection(object sender, EventArgs e)
        {
            // For both Oracle types the schema and user values are upper-cased in the boxes and in
            // AppState; the test uses the type held in AppState.DBTypeFuku before the next step
            // refreshes it.
            if (TextExtensions.In(AppState.DBTypeFuku, TDBConnType.OracleType, TDBConnType.OracleODPType))
            {
                FukuPasswordBox._StrVal = FukuPasswordBox._StrVal.ToUpper();
                AppState.SchemaFuku = FukuPasswordBox._StrVal.ToUpper();
                FukuSchemaBox._StrVal = FukuSchemaBox._StrVal.ToUpper();
                AppState.UserFuku = FukuSchemaBox._StrVal.ToUpper();
            }
            // Type and authentication are read from ConnTypeCombo and DbTypeCombo into AppState.
            AppState.DBTypeFuku = AppGlobals.CL.StrToTDBConnType(ConnTypeCombo._StrVal);
            AppState.DBAuthFuku = AppGlobals.CL.StrToTDBAuth(DbTypeCombo._StrVal);
            // Commits pending bound values before the comparison.
            this.Validate();

            // A target with the same server, database and schema as AppGlobals.FF.DataConn is
            // rejected.
            if (AppGlobals.FF.DataConn.Server == AppState.ServerFuku &&
                AppGlobals.FF.DataConn.Database == AppState.DatabaseFuku &&
                AppGlobals.FF.DataConn.Schema == AppState.SchemaFuku)
            {
                Dialogs.MsgBox(MessageTranslator.TransMsg(29149), SystemIcons.Error);
                return;
            }

            // A temporary InventoryCalculator connects by the name "Fuku"; if ConnectDB returns
            // false, nothing is shown.
            InventoryCalculator TmpConn = new InventoryCalculator("tmp");
            if (TmpConn.ConnectDB("Fuku", ""))
            {
                try
                {
                    try
                    {
                        // The first query counts CODE in XHEAD of TmpConn's schema; any exception
                        // shows the failure and ends the test.
                        Database.GetInt("select count(CODE) from " + TmpConn.Info.SchemaName + ".XHEAD");
                    }
                    catch (Exception)
                    {
                        String Note = "";
                        // Note gets ReleaseNoteText only when the server name is localhost in any
                        // letter case.
                        if (TmpConn.Info.Server.ToLower() == "localhost")
                        {
                            Note = ReleaseNoteText;
                        }
                        ShowConnectionTestFailure(MessageTranslator.TransMsg(35718), MessageTranslator.TransMsg(35719), Note);
                        return;
                    }
                    // The second query runs on TmpConn against AppGlobals.HeadTbl; the success
                    // message shows only when both counts succeed.
                    TmpConn.GetInt("select count(CODE) from " + AppGlobals.HeadTbl);
                    Dialogs.MsgBox(MessageTranslator.TransMsg(29150), null);
                }
                catch (Exception)
                {
                    // A failure of the second query or of the success message swaps the from and
                    // to texts and checks Database.Info.Server for localhost instead.
                    String Note = "";
                    if (Database.Info.Server.ToLower() == "localhost")
                    {
                        Note = ReleaseNoteText;
                    }
                    ShowConnectionTestFailure(MessageTranslator.TransMsg(35719), MessageTranslator.TransMsg(35718), Note);
                }
            }
        }

        /// <summary> 接続テストを行う。</summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void TestFMRPConnection(object sender, EventArgs e)
        {
            // Same steps as TestFukuConnection, using the FMRP boxes and AppState values and the
            // name "FMRP" for the temporary connection.
            if (TextExtensions.In(AppState.DBTypeFMRP, TDBConnType.OracleType, TDBConnType.OracleODPType))
            {
                FmrpPasswordBox._StrVal = FmrpPasswordBox._StrVal.ToUpper();
                AppState.SchemaFMRP = FmrpPasswordBox._StrVal.ToUpper();
                FmrpSchemaBox._StrVal = FmrpSchemaBox._StrVal.ToUpper();
                AppState.UserFMRP = FmrpSchemaBox._StrVal.ToUpper();
            }
            AppState.DBTypeFMRP = AppGlobals.CL.StrToTDBConnType(ConnTypeCombo._StrVal);
            AppState.DBAuthFMRP = AppGlobals.CL.StrToTDBAuth(DbTypeCombo._StrVal);
            this.Validate();

            if (AppGlobals.FF.DataConn.Server == AppState.ServerFMRP &&
                AppGlobals.FF.DataConn.Database == AppState.DatabaseFMRP &&
                AppGlobals.FF.DataConn.Schema == AppState.SchemaFMRP)
            {
                // Rejects a target equal to AppGlobals.FF.DataConn, as in the Fuku test.
                Dialogs.MsgBox(MessageTranslator.TransMsg(29151), SystemIcons.Error);
                return;
            }

            InventoryCalculator TmpConn = new InventoryCalculator("tmp");
            if (TmpConn.ConnectDB("FMRP", ""))
            {
                try
                {
                    try
                    {
                        Database.GetInt("select count(CODE) from " + TmpConn.Info.SchemaName + ".XHEAD");
                    }
                    catch (Exception)
                    {
                        String Note = "";
                        if (TmpConn.Info.Server.ToLower() == "localhost")
                        {
                            Note = ReleaseNoteText;
                        }
                        // A first-query failure uses the same from text as the Fuku test with the
                        // FMRP to text.
                        ShowConnectionTestFailure(MessageTranslator.TransMsg(35718), MessageTranslator.TransMsg(35720), Note);
                        return;
                    }
                    TmpConn.GetInt("select count(CODE) from " + AppGlobals.HeadTbl);
                    Dialogs.MsgBox(MessageTranslator.TransMsg(29150), null);
                }
                catch (Exception)
                {
                    String Note = "";
                    if (Database.Info.Server.ToLower() == "localhost")
                    {
                        Note = ReleaseNoteText;
                    }
                    // As in the Fuku test, the texts are swapped and Database.Info.Server is
                    // checked for localhost.
                    ShowConnectionTestFailure(MessageTranslator.TransMsg(35720), MessageTranslator.TransMsg(35718), Note);
                }
            }
        }

        /// <summary> 指定の接続情報でデータベースへ接続する。</summary>
        public bool Connect(AlneNix.ServiceConfig.DBConnSetting OOPdce, out SqlBuilder TempL)
        {
            // TempL is assigned before opening, so callers get a SqlBuilder named "TempL" whether
            // or not the open succeeds; the result is SetOpenConnection's return for the converted
            // settings.
            TempL = new SqlBuilder("TempL");
            return TempL.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(OOPdce), "", false);
        }

        /// <summary> 接続情報の入力欄をコンフィギュレーションと結び付ける。</summary>
        public void SetConn()
        {
            // Bindings are added only on the first call; later calls go straight to the enable and
            // layout steps at the end.
            if (ConnTypeCombo.DataBindings.Count == 0)
            {
                // データベース設定
                ConnTypeCombo.DataSource = AlneNix.AppGlobals.DBConnTypeStrsAry;
                // Each combo gets its data source, value and display members and a starting index
                // before SelectedValue is bound, so the binding matches against the list's Value
                // entries.
                ConnTypeCombo.ValueMember = "Value";
                ConnTypeCombo.DisplayMember = "Key";
                ConnTypeCombo.SelectedIndex = 0;
                ConnTypeCombo.DataBindings.Add("SelectedValue", ConfigFile.DataConn, "DBConnType");

                DbTypeCombo.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
                DbTypeCombo.ValueMember = "Value";
                DbTypeCombo.DisplayMember = "Key";
                DbTypeCombo.SelectedIndex = 0;
                DbTypeCombo.DataBindings.Add("SelectedValue", ConfigFile.DataConn, "DBAuth");

                // Each box is bound to the field named beside it: ServerPasswordBox writes Schema
                // and DatabaseNameBox writes User, the fields ApplyDataConnection upper-cases for
                // Oracle.
                ServerNameBox.DataBindings.Add("_StrVal", ConfigFile.DataConn, "Server");
                ServerUserBox.DataBindings.Add("_StrVal", ConfigFile.DataConn, "Database");
                ServerPasswordBox.DataBindings.Add("_StrVal", ConfigFile.DataConn, "Schema");
                DatabaseNameBox.DataBindings.Add("_StrVal", ConfigFile.DataConn, "User");
                EdtPassword.DataBindings.Add("_StrVal", ConfigFile.DataConn, "Password");

                // マネージメント設定
                MngConnTypeCombo.DataSource = AlneNix.AppGlobals.DBConnTypeMngeStrsAry;
                MngConnTypeCombo.ValueMember = "Value";
                MngConnTypeCombo.DisplayMember = "Key";
                MngConnTypeCombo.SelectedIndex = 0;
                // The check box's change handler reads the type combo's value: it is bound once
                // the combo has its data source.
                ManageConnCheck.DataBindings.Add("Checked", ConfigFile, "UseManageConn");
                MngConnTypeCombo.DataBindings.Add("SelectedValue", ConfigFile.MngeConn, "DBConnType");

                MngDbTypeCombo.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
                MngDbTypeCombo.ValueMember = "Value";
                MngDbTypeCombo.DisplayMember = "Key";
                MngDbTypeCombo.SelectedIndex = 0;
                MngDbTypeCombo.DataBindings.Add("SelectedValue", ConfigFile.MngeConn, "DBAuth");

                // Same pattern for ConfigFile.MngeConn: MngPasswordBox writes Schema and
                // MngSchemaBox writes User.
                MngServerNameBox.DataBindings.Add("_StrVal", ConfigFile.MngeConn, "Server");
                MngUserBox.DataBindings.Add("_StrVal", ConfigFile.MngeConn, "Database");
                MngPasswordBox.DataBindings.Add("_StrVal", ConfigFile.MngeConn, "Schema");
                MngSchemaBox.DataBindings.Add("_StrVal", ConfigFile.MngeConn, "User");
                MngDatabaseBox.DataBindings.Add("_StrVal", ConfigFile.MngeConn, "Password");

                // オラクルではデータベース名を使わない
                ServerUserBox.Enabled = TextExtensions.NotIn(ConfigFile.DataConn.DBConnType, TDBConnType.OracleType);
                // ServerUserBox is bound to Database. For OracleType it is disabled and its text
                // hidden, decided once from the type at binding time.
                ServerUserBox.TextHidden = !ServerUserBox.Enabled;

                // 接続テスト
                FukuConnTypeCombo.DataSource = AlneNix.AppGlobals.DBConnTypeStrsAry;
                FukuConnTypeCombo.ValueMember = "Value";
                FukuConnTypeCombo.DisplayMember = "Key";
                // Both test connection type combos start at the data connection type's index and
                // are bound to AppState, not to the configuration.
                FukuConnTypeCombo.SelectedIndex = ConnTypeCombo.SelectedIndex;
                FukuConnTypeCombo.DataBindings.Add("SelectedValue", AppState, "DBTypeFuku");

                FukuDbTypeCombo.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
                FukuDbTypeCombo.ValueMember = "Value";
                FukuDbTypeCombo.DisplayMember = "Key";
                FukuDbTypeCombo.SelectedIndex = 0;
                FukuDbTypeCombo.DataBindings.Add("SelectedValue", AppState, "DBAuthFuku");

                FmrpConnTypeCombo.DataSource = AlneNix.AppGlobals.DBConnTypeStrsAry;
                FmrpConnTypeCombo.ValueMember = "Value";
                FmrpConnTypeCombo.DisplayMember = "Key";
                FmrpConnTypeCombo.SelectedIndex = ConnTypeCombo.SelectedIndex;
                FmrpConnTypeCombo.DataBindings.Add("SelectedValue", AppState, "DBTypeFMRP");

                FmrpDbTypeCombo.DataSource = AlneNix.AppGlobals.DBAuthStrsAry;
                FmrpDbTypeCombo.ValueMember = "Value";
                FmrpDbTypeCombo.DisplayMember = "Key";
                FmrpDbTypeCombo.SelectedIndex = 0;
                FmrpDbTypeCombo.DataBindings.Add("SelectedValue", AppState, "DBAuthFMRP");
            }
            // Runs on every call, so the management inputs always match the check box.
            CtrlManageSettingEnable();
            StaticLoader.MainLibrary.SetFill(MngSplitter, MngConnTab, HeaderVer.Bottom, 0);
        }

        /// <summary> 管理情報接続の利用有無に合わせて入力欄の有効・無効を切り替える。</summary>
        public void CtrlManageSettingEnable()
        {
            // Every control on TabPageMngConn except the check box and its header follows the
            // check box, so the box itself stays usable to turn management back on; the four
            // buttons follow it too.
            bool UseManage = ManageConnCheck.Checked;
            foreach (Control Ctrl in TabPageMngConn.Controls)
            {
                if (Ctrl != ManageConnCheck && Ctrl != HeaderMnge)
                {
                    Ctrl.Enabled = UseManage;
                }
            }
            MngeSaveButton.Enabled = ManageConnCheck.Checked;
            MngeRunButton.Enabled = ManageConnCheck.Checked;
            FieldToolButton2.Enabled = ManageConnCheck.Checked;
            FieldToolButton3.Enabled = ManageConnCheck.Checked;
        }

        private void OnManageToggled(object sender, EventArgs e)
        {
            // Enablement is updated first, then OnConnectionTypeChanged runs with the same sender
            // and arguments.
            CtrlManageSettingEnable();
            OnConnectionTypeChanged(sender, e);
        }

        /// <summary> 一覧表グリッドの列見出しと幅を設定する。</summary>
        private void ResizeGridColumns()
        {
            // MainLibrary's width setup runs only when it is present.
            if (TextExtensions.isNotNull(StaticLoader.MainLibrary))
            {
                StaticLoader.MainLibrary.SetWidth(CreateGrid);
            }
            // Once the grid has columns it needs at least six, because indexes 1 to 5 are used
            // below.
            if (CreateGrid.ColumnCount > 0)
            {
                CreateGrid.Columns[0].HeaderText = MessageTranslator.TransMsg(4500);
                CreateGrid.Columns[1].HeaderText = MessageTranslator.TransMsg(4456);
                CreateGrid.Columns[2].HeaderText = MessageTranslator.TransMsg(2967);
                CreateGrid.Columns[3].HeaderText = MessageTranslator.TransMsg(3050);
                CreateGrid.Columns[4].HeaderText = MessageTranslator.TransMsg(26185);

                // Fixed widths for the first five columns; columns 1 to 3 are made read-only
                // below.
                CreateGrid.Columns[0].Width = 30;
                CreateGrid.Columns[1].Width = 150;
                CreateGrid.Columns[2].Width = 150;
                CreateGrid.Columns[3].Width = 150;
                CreateGrid.Columns[4].Width = 30;

                CreateGrid.Columns[1].ReadOnly = true;
                CreateGrid.Columns[2].ReadOnly = true;
                CreateGrid.Columns[3].ReadOnly = true;

                // 残りの幅は最後の列に割り当てる
                int FillCol = 5;
                int UsedWidth = Grid.RowHeadersWidth;
                for (int Cnt = 0; Cnt < CreateGrid.ColumnCount; Cnt++)
                {
                    if (Cnt != FillCol)
                    {
                        UsedWidth += CreateGrid.Columns[Cnt].Width;
                    }
                    // Every column becomes sortable by clicking its header.
                    CreateGrid.Columns[Cnt].SortMode = DataGridViewColumnSortMode.Automatic;
                }
                CreateGrid.Columns[FillCol].Width = CreateGrid.ClientSize.Width - UsedWidth;
            }
            // Row headers are hidden whether or not the grid has columns.
            CreateGrid.RowHeadersVisible = false;
        }

        /// <summary> 一覧表グリッドを再表示する。</summary>
        private void RefreshGrid()
        {
            // Does nothing until AppGlobals.GL.IsOpened is true.
            if (AppGlobals.GL.IsOpened == false)
            {
                return;
            }
            // Passes the current checked states of the add, delete and license buttons.
            ReloadTableList(FieldItemList, CreateAddButton.Checked, CreateDeleteButton.Checked, LicenseButton.Checked, false);
            CreateGrid.Refresh();
            // Column headers and widths are reapplied after each reload.
            ResizeGridColumns();
        }

        private void OnGridResize(object sender, EventArgs e)
        {
            // Keeps the fill column matched to the new client width.
            ResizeGridColumns();
        }

        /// <summary>
        /// Empty body: the column event is accepted with no action.
        /// </summary>
        private void OnGridColumnsChanged(object sender, DataGridViewColumnEventArgs e)
        {
        }
    }
}
