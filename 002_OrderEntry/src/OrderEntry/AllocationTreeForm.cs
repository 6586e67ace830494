/*
 * Runs an order-entry form that arranges several data handlers, trees and grids around a main
 * order grid and wires their buttons and menus to handlers. Each_Load builds the layout once: it
 * attaches six data handlers to tab pages and panels, builds a detail grid from the main grid's
 * columns, and restores the mode item that was checked when the form last closed. Three master
 * menu items open picker forms that share one drag record with allocationTree, and
 * OnTreeBeforeSelect can pin that tree's selection to pendingNode. LoadSeibanRows and
 * OnCancelSearch fill currentSlip for detailGrid, and OnConfirmRenumber writes that table back in
 * a single transaction.
 */
using System;
using System.Collections.Generic ;
using System.Data;
using System.Windows.Forms;
using System.Drawing ;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class AllocationTreeForm : DataEntryForm
    {
        public static AllocationTreeForm Instance ;
        public static Type FormType = typeof(AllocationTreeForm);
        /// <summary>
        /// Created in the constructor and also assigned to the base form's Lib, so both names refer
        /// to the same object.
        /// </summary>
        public CJm_CJFtq FrmLib ;
        public bool OrgBtnMitenkaiChecked;
        public bool OrgBtnSumiChecked;
        public bool OrgBtnMihikiateChecked;
        AlneNix.ReceManager seibanChecker ;
        AlneNix.AllocationManager hikiateEngine ;
        AlneNix.SlipProcessor closeOperations ;
        private AlneNix.OrderDataExchange hostChecker ;
        AlneNix.TReceRc seibanReceipt ;
        private AlneNix.TItemMemoryRc itemMemory;
        public DataHouseControl LinkPDataHandler ;
        public DataHouseControl ChildDataHandler ;
        public DataHouseControl ManufactureDataHandler ;
        public AlneNix.TSeibRc OrgSeibRc;
        public AlneNix.TSeibRc NewSeibRc;
        DataHouseControl unallocatedDh ;
        DataHouseControl allocatedDh;
        DataHouseControl orderDh;
        AlneNix.TSeibRc seibanRecord;
        public AlneNix.TMakeSeibanMode MakeSeibanMode ;
        bool subLoaded ;
        /// <summary>
        /// Created on first use by OnNavigateButtonClick and passed to whichever picker form opens,
        /// so all three pickers share this one object.
        /// </summary>
        AlneNix.DataRowEditor dragSourceRecord;
        private string commonSelectSql ;
        string hikiateSelectSql ;
        string linkSelectSql ;
        bool isTenkaiRunning ;
        /// <summary>
        /// While this is non-null and SlipTreeForm.Frm is visible, allocationTree refuses to select
        /// any other node. It is cleared on the first selection attempt made while that form is
        /// hidden.
        /// </summary>
        TreeNode pendingNode ;
        AlneNix.TreeRecord dragTreeItem ;
        TreeNode dragNode;
        int savedSeibDDMode ;
        bool isSyncing ;
        private System.ComponentModel.IContainer components;
        private StatefulToolStrip generalBar;
        private MacroButton btnMainAction;
        private MacroButton unsettledFilterButton;
        private MacroButton btnLinkAdd;
        private TabPage linkSTabPage;
        private SplitPanelControl seibanPanel;
        private MacroButton btnPrint;
        private MacroButton settledFilterButton;
        private MacroButton btnSubAction;
        private MacroButton btnClearFilter;
        private TransactionPanel actionPanel;
        private SplitContainer outerSplit;
        private TreeView hikiateTree;
        private SplitContainer innerSplit;
        private EnhancedGrid targetGrid;
        private MacroButton receButton;
        private TransactionPanel linkSearchPanel;
        private SplitContainer compareSplit;
        private Panel oldHeaderPanel;
        private TTextBox leftNumberBox;
        private TTextBox leftSeibanBox;
        private Label oldLabel;
        private TreeView leftTree;
        private Panel newHeaderPanel;
        private TTextBox mainBedaBox;
        private TTextBox mainSeibanBox;
        private Label newLabel;
        private TreeView mainTree;
        private MacroButton2 setMainSeibanButton;
        private MacroButton2 newButton;
        private ToolStripSeparator toolStripSeparator1;
        private MacroButton compareButton;
        private TransactionPanel siboriPanel;
        private MacroDropDownButton modeMenu;
        private MacroMenuItem autoSeibanItem;
        private MacroMenuItem autoAutoSeibanItem;
        private MacroMenuItem noHikiMakeItem;
        private MacroMenuItem hikiateAutoItem;
        private MacroMenuItem chkHikiateOnly;
        int imgSeibanNodeOpen = 8;
        int imgUnmatchedNode = 9;
        int imgKoNode = 6;
        int imgKoMatchedNode = 7;
        int imgChangedNodeA = 4;
        int imgChangedNodeB = 5;
        int imgNoneMark = 13;
        int magoKind = 14;
        private MacroTreeView allocationTree;
        private StatefulToolStrip treeProjectBar;
        private MacroButton chkExpandTree;
        public StatefulToolStrip BarTreeHeader;
        public MacroButton BtnTreeTenkai;
        public TToolStripTextBox EditTreeSeib;
        public TToolStripTextBox EditTreeBEda;
        public MacroButton BtnTreeOpen;
        private MacroMenuItem printTreeItem;
        private MacroDropDownButton masterMenu;
        private MacroMenuItem tankaItem;
        private MacroMenuItem jikaItem;
        private MacroMenuItem itemMasterItem;
        public ContextMenuStrip MenuTree;
        private MacroMenuItem deleteNodeItem;
        private TabPage linkPTabPage;
        private SplitPanelControl linkPanel;
        private MacroDropDownButton modeSelector;
        private MacroMenuItem normalSeibanTenkaiItem;
        private MacroMenuItem noHikiateSeibanTenkaiItem;
        private MacroMenuItem manualSeibanTenkaiItem;
        private TransactionPanel mainButtonPanel;
        private EnhancedGrid detailGrid;
        private MacroButton btnHistory;
        private MacroMenuItem seibChangeItem;
        public TransactionPanel dPnlChangeSeib;
        public EnhancedGrid GridChgSeib;
        private MacroMenuItem releaseNodeItem;
        private MacroMenuItem hikiateNodeItem;
        private MacroButton unallocatedFilterButton;
        /// <summary>
        /// Placeholder until Each_Load finds the control bound to SEIBAN, disposes this instance
        /// and takes that control instead. If no such control exists, the placeholder stays.
        /// </summary>
        EditDbControl lastOrderField = new EditDbControl();
        string currentSeiban = "";
        MacroButton chkTreeOpen = new MacroButton();
        MacroButton useRequestedButton = new MacroButton();
        MacroButton chkSearchDone = new MacroButton();
        MacroButton newNumberButton = new MacroButton();
        ToolStripLabel lblSelected = new ToolStripLabel();
        ToolStripLabel spacerLabel1 = new ToolStripLabel();
        ToolStripLabel spacerLabel2 = new ToolStripLabel();
        ToolStripSeparator separator1 = new ToolStripSeparator();
        ToolStripSeparator separator2 = new ToolStripSeparator();
        ToolStripSeparator separator3 = new ToolStripSeparator();
        ToolStripSeparator sepManual = new ToolStripSeparator();
        MacroButton modeButton = new MacroButton();
        bool pendingManualReset = true;
        MacroButton runButton = new MacroButton();
        ToolStripComboBox splitModeCombo = new ToolStripComboBox();
        TToolStripTextBox splitCountBox = new TToolStripTextBox();
        TToolStripTextBox splitVolumeBox = new TToolStripTextBox();
        ToolStripLabel infoLabel1 = new ToolStripLabel();
        ToolStripLabel infoLabel2 = new ToolStripLabel();
        ToolStripLabel splitVolumeLabel = new ToolStripLabel();
        TToolStripComboBox cboManualMode = new TToolStripComboBox();
        AlneNix.MultiValueMap valueMap = new AlneNix.MultiValueMap();
        /// <summary>
        /// Holds the rows that detailGrid shows. LoadSeibanRows and OnCancelSearch fill it, and
        /// OnConfirmRenumber writes it back.
        /// </summary>
        AlneNix.SeibanTable currentSlip = new AlneNix.SeibanTable();

        /// <summary>
        /// Sets which base-form areas this form uses through FrmCnt before InitializeComponent
        /// runs. It then creates the form library and gives allocationTree the main form's tree
        /// image list.
        /// </summary>
        public AllocationTreeForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = true;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseNaviPanel = true;
            FrmCnt.UseBtnKousei = false;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            FrmLib = new CJm_CJFtq();
            Lib = FrmLib;
            allocationTree.ImageList = MainForm6.Instance.ImageForTreeView;
        }

        /// <summary>
        /// フォームを開いた時の処理。
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Built when the form loads, from SystemSettings as they are at that moment, so it is
            // null until Each_Load has run.
            hikiateEngine = new AlneNix.AllocationManager(SystemSettings);
            LblUeTitle.Text = AlneNix.MessageTranslator.TransMsg(32861);

            if (SystemSettings.SpeedTestMode)
            {
                DebEdit.Visible = true;
            }

            // Each call binds one handler, identified by the numbers 2 to 7, to the tab page and
            // panels passed. The last three handlers get no tab page and sit only in panels of
            // this form.
            SetAllDh(ref LinkPDataHandler, null, 2, linkPTabPage, true, linkPanel.Panel1, linkPanel.Panel2, linkPanel, true, true, null);
            SetAllDh(ref ChildDataHandler, null, 3, linkSTabPage, true, seibanPanel.Panel1, seibanPanel.Panel2, seibanPanel, true, true, null);
            SetAllDh(ref ManufactureDataHandler, null, 4, null, true, PnlNaviMeisai, null, null, false, true, null);
            SetAllDh(ref unallocatedDh, null, 5, null, false, null, innerSplit.Panel1, null, false, true, null);
            SetAllDh(ref allocatedDh, null, 6, null, false, null, innerSplit.Panel2, null, false, true, null);
            SetAllDh(ref orderDh, null, 7, null, false, null, siboriPanel, null, false, true, null);

            unallocatedDh.Grid.MultiSelect = true;  //受注:複数選択可能
            // The manufacture handler holds only the dummy row added next, so its update flag is
            // skipped.
            ManufactureDataHandler.SkipDataKoushinFlg = true;  //※ダミーdatasetのDataKoushinフラグを落とす。
            ManufactureDataHandler.Database.AddRow(true);  //※ダミーDatasetにダミーrを出力。

            BarNaviPnl.Items.Remove(BtnKoNavi);
            BarNaviPnl.Items.Remove(BtnFukushaNavi);  //指定データのみなので、表示不要。

            // Moves the mode drop-down from the general toolbar into the filter panel header.
            // OnFormClosing reads this same menu back when saving the mode.
            generalBar.Items.Remove(modeMenu);
            siboriPanel.Header.Items.Add(modeMenu);
            runButton.Text = AlneNix.MessageTranslator.TransMsg(41043);  //受注単位機能
            // The run button and the volume box sit in the header of mainButtonPanel. Its Do and
            // Cancel buttons are wired just below to OnConfirmRenumber and OnCancelSearch.
            runButton.Click += new EventHandler(SplitOrderRows);
            mainButtonPanel.Header.Items.Add(runButton);
            splitVolumeLabel.Text = AlneNix.MessageTranslator.TransMsg(42270);
            mainButtonPanel.Header.Items.Add(splitVolumeLabel);
            mainButtonPanel.Header.Items.Add(splitVolumeBox);
            mainButtonPanel.BtnCancel.Click += new EventHandler(this.OnCancelSearch);
            mainButtonPanel.BtnDo.Click += new EventHandler(this.OnConfirmRenumber);

            ClickInvoker.MoveBtnTo(orderDh.Navigator, siboriPanel.Header, false, false);

            orderDh.Grid.MultiSelect = true;  //履歴:複数選択可能

            // Restores the SeibanAutoMode index saved by OnFormClosing, with 0 as the default. The
            // value is used directly as an item index, so it must name an existing menu item.
            int autoModeIndex = CommonLib.GetInt(Name, "SeibanAutoMode", "", 0, AlneNix.AppGlobals.AttribType.prv);
            ((MacroMenuItem)modeMenu.DropDownItems[autoModeIndex]).Checked = true;
            modeMenu.Text = ((MacroMenuItem)modeMenu.DropDownItems[autoModeIndex]).Text;

            #region EnvConfig

            ((MacroMenuItem)modeSelector.DropDownItems[SystemSettings.SeibTenkaiMode]).Checked = true;
            // The tenkai mode from SystemSettings is also used as a direct index: that item is
            // checked, its text is copied into the selector, and it is applied through
            // SetSeibanTenkaiMode.
            modeSelector.Text = ((MacroMenuItem)modeSelector.DropDownItems[SystemSettings.SeibTenkaiMode]).Text;
            SetSeibanTenkaiMode((MacroMenuItem)modeSelector.DropDownItems[SystemSettings.SeibTenkaiMode]);  //処理呼出し

            #endregion EnvConfig

            ////order dataGrid RowEnter
            MainDh.Grid.RowEnter += new DataGridViewCellEventHandler(OnLinkCellClick);
            MainDh.Grid.Click += new EventHandler(LoadSeibanFields);

            //Nav
            BasePnlLeft.Controls.Add(BarTreeHeader);
            BarTreeHeader.Dock = DockStyle.Top;

            MenuPrint.DropDownItems.Insert(3, printTreeItem);
            printTreeItem.Click += new EventHandler(PrintSeibanTree);

            // The foreach casts every control in this panel to EditDbControl, so a control of any
            // other type there would throw InvalidCastException. The control bound to SEIBAN
            // replaces lastOrderField, and its search button is rewired to ClickAddButton with a
            // new-order image and a hint. If several controls match, the last one wins.
            foreach (EditDbControl editControl in PnlBaseMain.Panel1.Controls)
            {
                if (editControl._DataField == "SEIBAN")
                {
                    lastOrderField.Dispose();
                    lastOrderField = editControl;
                    lastOrderField._UseSearchBtn = true;
                    lastOrderField.EditDbBtn0.Click -= new EventHandler(editControl.On_btn0_Click);  //一旦クリックイべントを外す
                    lastOrderField.EditDbBtn0.Click -= new EventHandler(editControl.On_btn0_Click);  //一旦クリックイべントを外す
                    lastOrderField.EditDbBtn0.Click += new EventHandler(ClickAddButton);
                    lastOrderField.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
                    lastOrderField._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.NewOrder;
                    SetHint(lastOrderField.EditDbBtn0, AlneNix.MessageTranslator.TransMsg(32854));
                }
            }

            this.chkExpandTree.Image = BRABERIO.Properties.Resources.TreeView ;

            this.BtnAdd00.ToolTipText = AlneNix.MessageTranslator.TransMsg(34502);

            SystemSettings.SetHint(this.btnMainAction, SystemSettings.KeyMainBtn);
            SystemSettings.SetHint(this.btnSubAction, SystemSettings.KeySubBtn);

            // Builds detailGrid's columns from the main grid, skipping the fifteen names listed
            // below. Text box columns are copied as text box columns, and every other column type
            // becomes a combo box column.
            for (int columnIndex = 0; columnIndex < MainDh.Grid.Columns.Count; columnIndex++)
            {
                if (AlneNix.TextExtensions.In(MainDh.Grid.Columns[columnIndex].Name, new string[] {"SGAKU"
                            , "MGAKU"
                            , "HDATE"
                            , "AGAKU"
                            , "JYUCHUGAKU"
                            , "ZAN"
                            , "TAX"
                            , "MYSGAKU"
                            , "INPUTDATE"
                            , "INPUTUSER"
                            , "MYMGAKU"
                            , "MYAGAKU"
                            , "CUST"
                            , "CUSTNAME"
                            , "PHVOL"}))
                {
                    continue;
                }

                if (MainDh.Grid.Columns[columnIndex] is DataGridViewTextBoxColumn)
                {
                    DataGridViewTextBoxColumn clm = new System.Windows.Forms.DataGridViewTextBoxColumn();
                    DataGridViewCellStyle cs = new DataGridViewCellStyle();

                    string fieldName = MainDh.Grid.Columns[columnIndex].Name;  //fieldName
                    string headerText = MainDh.Grid.Columns[columnIndex].HeaderText; //Japanese

                    // The copy reuses the source column's cell template and header text, but gets
                    // its own empty style and sorting is turned off, so the source's formatting is
                    // not carried over.
                    clm.CellTemplate = MainDh.Grid.Columns[columnIndex].CellTemplate;
                    //クリック時ソートアイコンを非表示にする
                    clm.SortMode = DataGridViewColumnSortMode.NotSortable;
                    //セルはフォーマットをしない
                    clm.DefaultCellStyle = cs;
                    // For text columns, DataPropertyName is set before the upper-casing below, so
                    // binding uses the name as it is spelled in the main grid.
                    clm.Name = fieldName;

                    //DataGridViewとDataTableとのデータのやりとり用にカラム名を設定
                    clm.DataPropertyName = fieldName;

                    fieldName = fieldName.ToUpper();
                    //行ヘッダとReadOnlyにできる項目は編集不可
                    clm.ReadOnly = MainDh.OrgFieldList.Contains(fieldName) && AlneNix.TextExtensions.NotIn(fieldName, new string[] { "KVOL", "OPT", "FDATE", "HAND", "NOTE" });
                    if (clm.ReadOnly)
                    {
                        clm.DefaultCellStyle.BackColor = AlneNix.AppGlobals.ReadOnlyForeColor;
                    }

                    //DataGridViewのヘッダに表示されるテキストの設定
                    clm.HeaderText = headerText;

                    detailGrid.Columns.Add(clm);

                }
                else
                {
                    // Every non-text column is copied as a combo box column with the same cell
                    // template.
                    DataGridViewComboBoxColumn clm = new System.Windows.Forms.DataGridViewComboBoxColumn();
                    DataGridViewCellStyle cs = new DataGridViewCellStyle();

                    string fieldName = MainDh.Grid.Columns[columnIndex].Name; //fieldName
                    string headerText = MainDh.Grid.Columns[columnIndex].HeaderText;  //Japanese

                    clm.CellTemplate = MainDh.Grid.Columns[columnIndex].CellTemplate;
                    //クリック時ソートアイコンを非表示にする
                    clm.SortMode = DataGridViewColumnSortMode.NotSortable;
                    //セルはフォーマットをしない
                    clm.DefaultCellStyle = cs;
                    clm.Name = fieldName;
                    clm.ReadOnly = MainDh.Grid.Columns[columnIndex].ReadOnly;
                    fieldName = fieldName.ToUpper();
                    //行ヘッダとReadOnlyにできる項目は編集不可
                    clm.ReadOnly = MainDh.OrgFieldList.Contains(fieldName) && AlneNix.TextExtensions.NotIn(fieldName, new string[] { "KVOL", "OPT", "FDATE", "HAND", "NOTE" });
                    if (clm.ReadOnly)
                    {
                        clm.DefaultCellStyle.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                    }
                    //DataGridViewとDataTableとのデータのやりとり用にカラム名を設定
                    clm.DataPropertyName = fieldName;
                    //DataGridViewのヘッダに表示されるテキストの設定
                    clm.HeaderText = headerText;

                    detailGrid.Columns.Add(clm);
                }
            }

            actionPanel.BtnDo.ForeColor = Color.Maroon;
            actionPanel.BtnDo.Name = "NoColor";

            actionPanel.Spacer1.Text = "    ";
            actionPanel.Spacer2.Text = " ";
            spacerLabel1.Text = "  ";
            spacerLabel2.Text = "  ";

            chkTreeOpen.Text = AlneNix.MessageTranslator.TransMsg(30634);  //全選択
            chkTreeOpen.Name = "NoColor";
            chkTreeOpen.CheckOnClick = true;
            chkTreeOpen.Click += new EventHandler(this.ToggleTreeView);  //全選択
            useRequestedButton.Text = AlneNix.MessageTranslator.TransMsg(37955);  //希望を使う
            useRequestedButton.Name = "NoColor";
            newNumberButton.Text = AlneNix.MessageTranslator.TransMsg(680);  //新規に採番
            newNumberButton.Name = "NoColor";
            chkSearchDone.Text = AlneNix.MessageTranslator.TransMsg(43539);  //入力日でSortする
            chkSearchDone.ToolTipText = AlneNix.MessageTranslator.TransMsg(43540);  //連続入力時、同じ入力日で複数あった時、ピンクに表示しなくする。
            chkSearchDone.Name = "NoColor";
            chkSearchDone.CheckOnClick = true;
            this.chkSearchDone.AccessibleName = ((string)("NA9UP"));

            useRequestedButton.ForeColor = Color.Maroon;
            chkSearchDone.ForeColor = Color.MediumBlue;

            // ToolStrip items appear in the order they are added: spacer, tree toggle, separator,
            // the two numbering buttons, separator, then the sort toggle. Spacer2 is then removed,
            // and the manual-mode combo and the selection label are appended.
            actionPanel.Header.Items.Add(this.spacerLabel1);
            actionPanel.Header.Items.Add(this.chkTreeOpen);
            actionPanel.Header.Items.Add(this.separator1);
            actionPanel.Header.Items.Add(this.useRequestedButton);
            actionPanel.Header.Items.Add(this.newNumberButton);
            actionPanel.Header.Items.Add(this.separator2);
            actionPanel.Header.Items.Add(this.chkSearchDone);

            actionPanel.Header.Items.Remove(actionPanel.Spacer2);

            this.actionPanel.Header.Items.Add(this.separator3);
            this.actionPanel.Header.Items.Add(this.cboManualMode);
            this.actionPanel.Header.Items.Add(this.sepManual);
            this.actionPanel.Header.Items.Add(this.spacerLabel2);
            this.actionPanel.Header.Items.Add(this.lblSelected);
            cboManualMode.Name = "CmbBxSeibTenkaiManualMode";
            cboManualMode.Size = new Size(150, 23);

            SetHint(cboManualMode, AlneNix.MessageTranslator.TransMsg(45613));  //自動採番設定

            SetHint(actionPanel.BtnDo, AlneNix.MessageTranslator.TransMsg(37957));  //ORDERに適用            
            SetHint(chkTreeOpen, AlneNix.MessageTranslator.TransMsg(37953));  //プルダウンを全て選択する
            SetHint(useRequestedButton, AlneNix.MessageTranslator.TransMsg(37958) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37959));  //作成した仮の生産番号のほうが大きい場合は、希望採番を使用
            SetHint(newNumberButton, AlneNix.MessageTranslator.TransMsg(37960) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37961));  //作成した仮の生産番号と希望採番を無視して新規採番する

            hikiateTree.ImageList = MainForm6.Instance.ImageForTreeView;
            this.hikiateTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SearchUnallocatedOrders);

            actionPanel.BtnDo.Click += new EventHandler(ExecuteButtonAction);
            useRequestedButton.Click += new EventHandler(this.AddSelectedAllocations);
            newNumberButton.Click += new EventHandler(this.RemoveSelectedAllocations);
            chkSearchDone.Click += new EventHandler(this.RunHikiateClick);

            unallocatedDh.Grid.DoubleClick += new System.EventHandler(this.AddSingleAllocation) ;

            this.modeButton.Text = AlneNix.MessageTranslator.TransMsg(3988) ;

            modeButton.Name = "NoColor";
            modeButton.ForeColor = Color.Maroon;

            linkSearchPanel.Header.Items.Add(this.modeButton);
            linkSearchPanel.BtnDo.Click += new EventHandler(this.SearchLinkedOrders);
            // linkSearchPanel's Cancel button becomes a check toggle wired to ToggleTreeCollapse,
            // so each click flips its checked state.
            linkSearchPanel.BtnCancel.Click += new EventHandler(this.ToggleTreeCollapse);
            linkSearchPanel.BtnCancel.CheckOnClick = true;
            modeButton.Click += new EventHandler(ApplyNodeAction);

            mainTree.ImageList = MainForm6.Instance.ImageForHikaku;
            leftTree.ImageList = MainForm6.Instance.ImageForHikaku;

            siboriPanel.BtnDo.Click += new EventHandler(OnHikiateSelectedClick);
            siboriPanel.BtnCancel.Click += new EventHandler(LoadSiboriData);

            // The master menu is usable only on an editable form. OnNavigateButtonClick also
            // returns early when the form is read-only.
            masterMenu.Enabled = (ThisReadOnly == false);
            masterMenu.Image = BRABERIO.Properties.Resources.MasterI;

            itemMasterItem.Click += new EventHandler(this.OnNavigateButtonClick);
            tankaItem.Click += new EventHandler(this.OnNavigateButtonClick);
            jikaItem.Click += new EventHandler(this.OnNavigateButtonClick);

            ////sub grid Rowのバックカラーを通常と同じにする
            SubDh.Grid.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty ;
            SubDh.Grid.Click += new System.EventHandler(SelectNodeFromSubData) ;  //subgrid click

            MenuDataKanri.DropDownItems.Add(this.seibChangeItem);

            ToolStripButton siteiButton = new ToolStripButton();
            siteiButton.Image = BRABERIO.Properties.Resources.Torikomi;
            siteiButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // The picker button built here is sized to match the panel's Do button.
            siteiButton.Size = dPnlChangeSeib.BtnDo.Size;
            siteiButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(33843);
            siteiButton.Name = "SiteiBtn";
            this.dPnlChangeSeib.Header.Items.Add(siteiButton);
            siteiButton.Click += new System.EventHandler(this.AddChangeSeibRow) ;  //データを指定するためのボタン

            //■設定ボタンClcik
            dPnlChangeSeib.BtnDo.Click += new System.EventHandler(this.ApplyChangeSeiban) ;
            GridChgSeib.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.ValidateChangeSeibCell) ;

            // With HideSelection off, the selected node stays highlighted when the tree loses
            // focus, which keeps a node pinned by OnTreeBeforeSelect visible.
            allocationTree.HideSelection = false;
            allocationTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTreeBeforeSelect) ;
        }

        /// <summary>
        /// Pins allocationTree's selection to pendingNode while SlipTreeForm.Frm is visible:
        /// selecting any other node is cancelled, and selecting pendingNode itself is allowed and
        /// keeps it pending. Once that form is hidden, the next selection attempt clears
        /// pendingNode and goes ahead, so the pin ends without any other call. When pendingNode is
        /// null, the handler does nothing.
        /// </summary>
        private void OnTreeBeforeSelect(object sender , System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            if (pendingNode == null)
            {
                return;
            }

            if (SlipTreeForm.Frm.Visible)  //印刷画面起動中
            {
                if (e.Node != pendingNode)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                pendingNode = null;
            }
        }
        /// <summary>
        /// Shared click handler for the three master menu items; on a read-only form it returns at
        /// once. Otherwise it makes sure dragSourceRecord exists, turns on dropping for
        /// allocationTree, and opens the picker that matches the sender. Each picker gets that
        /// record for dragging, has its apply button and multi-select bar disabled, and gets a
        /// fixed filter: the item master excludes DOSEIBAN=4, and the other two keep only
        /// DOSEIBAN=2.
        /// </summary>
        private void OnNavigateButtonClick(object sender , System.EventArgs e)
        {
            if (ThisReadOnly)
            {
                return;
            }

            if (dragSourceRecord == null)
            {
                dragSourceRecord = new AlneNix.DataRowEditor();
            }

            allocationTree.AllowDrop = true;

            if (sender == itemMasterItem)
            {
                ClickInvoker.FormShow(SItemForm.FormType, null, "", AlneNix.AppStartup.FileLib.fcSItem);
                SItemForm.Instance.SetCanDrag(dragSourceRecord);
                SItemForm.Instance.andWhere = " not h.DOSEIBAN=4 ";//取引先でない
                SItemForm.Instance.BtnTekiyou01.Enabled = false;
                SItemForm.Instance.BarMultiSelect.Enabled = false;
                SItemForm.Instance.BringToFront();
            }

            else if (sender == tankaItem)
            {
                ClickInvoker.FormShow(AllocationForm3.FormType, null, "", AlneNix.AppStartup.FileLib.fcSTank);
                AllocationForm3.Current.SetCanDrag(dragSourceRecord);
                AllocationForm3.Current.andWhere = " h.DOSEIBAN=2 ";
                AllocationForm3.Current.BtnTekiyou01.Enabled = false;
                AllocationForm3.Current.BarMultiSelect.Enabled = false;
                AllocationForm3.Current.BringToFront();
            }

            else if (sender == jikaItem)
            {
                ClickInvoker.FormShow(ApplyOrderForm.FormType, null, "", AlneNix.AppStartup.FileLib.fcSJika);
                ApplyOrderForm.Instance.SetCanDrag(dragSourceRecord);
                ApplyOrderForm.Instance.andWhere = " h.DOSEIBAN=2 ";
                ApplyOrderForm.Instance.BtnTekiyou01.Enabled = false;
                ApplyOrderForm.Instance.BarMultiSelect.Enabled = false;
                ApplyOrderForm.Instance.BringToFront();
            }
        }
        /// <summary>
        /// Saves the index of each checked mode item under SeibanAutoMode for the current user, and
        /// Each_Load reads it back. If several items were checked, all writes go to the same key
        /// and the highest index is written last. It then closes each of the three picker forms
        /// that still has an instance.
        /// </summary>
        private void OnFormClosing(object sender , FormClosingEventArgs e)
        {
            //write myField value
            for (int index = 0 ; index < modeMenu.DropDownItems.Count ; index++)
            {
                if (((MacroMenuItem)modeMenu.DropDownItems[index]).Checked)
                {
                    CommonLib.WriteCnt(AlneNix.AppGlobals.MyUserID , Name , "SeibanAutoMode" , "" , "" , index , 0 , "" , AlneNix.AppGlobals.AttribType.prv);
                }
            }

            if (SItemForm.Instance != null)
            {
                SItemForm.Instance.Close();
            }
            if (AllocationForm3.Current != null)
            {
                AllocationForm3.Current.Close();
            }
            if (ApplyOrderForm.Instance != null)
            {
                ApplyOrderForm.Instance.Close();
            }
        }
        /// <summary>
        /// Empty override: the base handler is not called, so the debug button does nothing on this
        /// form.
        /// </summary>
        public override void On_DebBtn_Click(object sender , EventArgs e)
        {
        }
        /// <summary>
        /// Loads detailGrid with the current order's top-level rows: those matching the current
        /// record's SEIBAN and BEDA, with HLEVEL 0. With no current record, the query is skipped
        /// and the grid is rebound to whatever currentSlip already holds. When there is data, it
        /// switches mainButtonPanel, disables its Do button and enables the run button.
        /// </summary>
        private void LoadSeibanRows(object sender , EventArgs e)
        {
            string whereStr = "";

            if (MainDh.Database.ExistRecord && MainDh.Database.CurrentIndex >= 0)
            {
                whereStr = SqlHelper.PlusOr(whereStr) + SqlHelper.SetKakko(" f.SEIBAN= " + SqlHelper.MojiIns(MainDh.Database.Seiban) + " and f.BEDA=" + MainDh.Database.BEda);
                whereStr = SqlHelper.SetKakko(whereStr);
                // The subquery counts link-table rows with the same SEIBAN and BEDA. The test 2 >
                // count keeps an order only when that count is 0 or 1, so an order with two link
                // rows is left out.
                currentSlip.GetSQL(MainDh.SelectOrgStr + MainDh.FromOrgStr + " where 2> (select COUNT(s.SORDER) from " + AlneNix.AppStartup.LnkSTbl + " s where f.SEIBAN =s.SEIBAN and f.BEDA = s.BEDA) and f.HLEVEL = 0  " + SqlHelper.AndPlus
            (whereStr) + MainDh.GroupByOrgStr);
            }
            detailGrid.DataSource = currentSlip.Table;
            //データがなければMSG表示
            if (currentSlip.ExistRecord == false || MainDh.Database.ExistRecord == false)
            {
                // Shown when either table is empty. The method returns before the panel switch, so
                // the buttons keep their previous state.
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(42271) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42272)); 
                return;
            }
            mainButtonPanel.Switch();
            mainButtonPanel.BtnDo.Enabled = false;
            runButton.Enabled = true;
        }
        /// <summary>
        /// Used as Cancel on mainButtonPanel: it reruns LoadSeibanRows' query and rebinds
        /// detailGrid, so the reload replaces the rows shown. Unlike LoadSeibanRows, it shows no
        /// message, does not switch the panel, and does nothing when there is no current record.
        /// </summary>
        private void OnCancelSearch(object sender , EventArgs e)
        {
            string whereStr = "";

            if (MainDh.Database.ExistRecord && MainDh.Database.CurrentIndex >= 0)
            {
                whereStr = SqlHelper.PlusOr(whereStr) + SqlHelper.SetKakko(" f.SEIBAN= " + SqlHelper.MojiIns(MainDh.Database.Seiban) + " and f.BEDA=" + MainDh.Database.BEda);
                whereStr = SqlHelper.SetKakko(whereStr);
                currentSlip.GetSQL(MainDh.SelectOrgStr + MainDh.FromOrgStr + " where 2> (select COUNT(s.SORDER) from " + AlneNix.AppStartup.LnkSTbl + " s where f.SEIBAN =s.SEIBAN and f.BEDA = s.BEDA) and f.HLEVEL = 0  " + SqlHelper.AndPlus
            (whereStr) + MainDh.GroupByOrgStr);
                detailGrid.DataSource = currentSlip.Table;
                mainButtonPanel.BtnDo.Enabled = false;
                runButton.Enabled = true;
            }
        }
        /// <summary>
        /// Writes detailGrid's rows back inside one transaction. The first pass collects each row's
        /// SEIBAN+BEDA key and checks that the row still exists in the seiban table. The second
        /// pass rewrites rows with a collected key, caps their HVol and lowers the matching link
        /// row. Any other row is inserted as new and takes a share of the volume removed from that
        /// link row. Any exception rolls everything back.
        /// </summary>
        private void OnConfirmRenumber(object sender , EventArgs e)
        {
            //データがなければ処理しない
            if (detailGrid.Rows.Count < 2)
            {
                // A grid with zero or one row returns without asking for confirmation.
                return ;
            }

            //確認
            if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(42273)) == false)
            {
                return ;
            }

            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(42274));

                System.Collections.Generic.List<string> seibanList = new System.Collections.Generic.List<string>();
                AlneNix.TSeibRc seibRc = default(AlneNix.TSeibRc);
                string whereStr = "";

                // This pass walks the table currentSlip already holds, before it is reassigned
                // from the grid further down.
                for (int rowIndex = 0 ; rowIndex < currentSlip.Table.Rows.Count ; rowIndex++)
                {
                    currentSlip.CurrentIndex = rowIndex;
                    ////登録するgridの生産番号をキーに出力
                    if (!seibanList.Contains(currentSlip.Seiban + currentSlip.BEda))
                    {
                        // Keys are plain string concatenations; for example, Seiban A10 with BEda
                        // 2 gives A102.
                        seibanList.Add(currentSlip.Seiban + currentSlip.BEda) ;

                    }
                    ////rowの受注レベル
                    whereStr = MainDh.MakeWhereStr(currentSlip.Table.Rows[currentSlip.CurrentIndex], false);
                    // MakeWhereStr builds the row's key condition. If no seiban-table row matches,
                    // the form is redisplayed and CancelProc is called before anything has been
                    // written.
                    if (SqlHelper.ExistsSQL(" select SEIBAN from " + AlneNix.AppStartup.SeibTbl + whereStr) == false)
                    {
                        Redisplay(0);
                        AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(30021) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30022)) ;  //前回処理時~入力画面を再表示
                    }
                }

                //出荷情報出力
                AlneNix.SalesLinkLedger lnkStbl = new AlneNix.SalesLinkLedger();

                //レコードセットを更新
                currentSlip.Table = (DataTable)detailGrid.DataSource;
                // Locks the records whose codes appear in currentSlip, inside the open transaction
                // and before any row is changed.
                SqlHelper.LockWithCodesFromDt(currentSlip);

                currentSlip.First();
                // Carries the volume removed from the last matched link row forward to the
                // following new rows. For example, a link HVolume of 10 with a rewritten HVol of 6
                // leaves 4; a new row with KeyVolume 3 gets 3, leaving 1; the next row with
                // KeyVolume 5 gets 1, leaving 0.
                decimal AccumulateAmt = 0;
                // A do/while runs its body once before Next is tested, so it relies on First
                // having positioned currentSlip on a row.
                do
                {
                    //gridの生産番号があれば、上書き
                    if (seibanList.Contains(currentSlip.Seiban + currentSlip.BEda))
                    {
                        seibRc = currentSlip.All;
                        // Caps HVol at the row's key volume: HVol 10 with KeyVolume 6 becomes 6,
                        // while HVol 4 stays 4.
                        if (seibRc.HVol > currentSlip.KeyVolume)
                        {
                            seibRc.HVol = currentSlip.KeyVolume;
                        }

                        // The row is replaced by deleting it and inserting the edited record, not
                        // by updating it in place.
                        currentSlip.Delete();
                        currentSlip.Insert(seibRc);
                        // Looks up the link row for the same SEIBAN and BEDA. When none is found,
                        // AccumulateAmt keeps its previous value.
                        if (lnkStbl.GetSQL(" select ls.* from " + AlneNix.AppStartup.LnkSTbl + " ls where " + SqlHelper.MakeSeibEStr(seibRc.Seiban, seibRc.BEda, "ls")))
                        {
                            //元の展開数-(と)親の更新後展開数
                            AccumulateAmt = lnkStbl.HVolume - seibRc.HVol;

                            // The link row is lowered to the rewritten HVol and posted, so the
                            // difference taken off is what the following new rows share.
                            lnkStbl.HVolume = seibRc.HVol;
                            lnkStbl.Post();
                        }
                        // The rewritten row is finished here. The loop condition moves the cursor
                        // on to the following row, and the code below is skipped for this row.
                        continue;
                    }

                    //他は新規で登録
                    currentSlip.MakeUserFldList(currentSlip);

                    //---Start出荷処理---

                    if (AccumulateAmt > currentSlip.KeyVolume)
                    {
                        // A new row's HVolume is the smaller of its KeyVolume and the remaining
                        // AccumulateAmt. When the two are equal, the else branch gives the same
                        // value.
                        currentSlip.HVolume = currentSlip.KeyVolume;
                    }
                    else
                    {
                        currentSlip.HVolume = AccumulateAmt;
                    }

                    // If the link row held less than HVol, AccumulateAmt starts negative; the new
                    // row's HVolume is then negative too, and the remainder stays unchanged.
                    AccumulateAmt -= currentSlip.HVolume;

                    // ExistRecord reflects the last link lookup, so the row copied here is the
                    // link found for the most recently rewritten row.
                    if (lnkStbl.ExistRecord)
                    {
                        AlneNix.LinkSRow rec = lnkStbl.All;
                        // The copied link row takes the new row's BEDA and volume, which makes it
                        // a separate link for that row.
                        rec.BEda = currentSlip.BEda;//枝番登録
                        rec.HVol = currentSlip.HVolume;

                        // Only positive volumes get a link row, so new rows after the remainder
                        // reaches 0, or while it is negative, get none.
                        if (rec.HVol > 0)
                        {
                            lnkStbl.Insert(rec);
                        }
                    }

                    //--Finish出荷処理--

                    currentSlip.Insert(currentSlip.All);

                }
                while (currentSlip.Next());


                // Reached only when every row has been processed without an exception.
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(42274));
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(42274), ex);
            }

            // Runs after both commit and rollback: it reloads the form and switches
            // mainButtonPanel back.
            Redisplay(0);
            mainButtonPanel.Switch();
            

        }
    }
}
