/*
 * Maintains allocation (手配) records on a data-entry form. The constructor sets the form feature
 * flags, builds the designer controls and attaches a detail host, and Each_Load binds the tab data
 * houses, editors, menus, tree headers and handlers. ShowSlipEditPanel checks the current main
 * record, opens the navigation panel and fills its labels, using BuildHintText to expand a
 * bracketed field template. TrySaveVolume validates a new volume for currentSlip and then rewrites
 * it inside one transaction. Inside that transaction, GetSlipRc rebuilds the slip record, the slip
 * processor checks and applies it, and seiban orders may also be updated. itemMemory, hikiBuffer
 * and the lastPOrder/lastPEda/lastKBan key are shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// 手配情報画面のメインロジック
	/// </summary>
	public partial class AllocationPanel: DataEntryForm
	{
		public static AllocationPanel Current;
		public OrderDetailPanelHost FrmLib;
		public DataHouseControl ProdDh;
		public DataHouseControl MateDh;
		public DataHouseControl InfoDh;
		public bool OrgBtnMaeChecked;
		public bool OrgBtnAtoChecked;
		public bool OrgBtnMityakusyuChecked;
		public bool OrgBtnBunChecked;
		public bool OrgBtnKanryouChecked;
		public AlneNix.TSlipRc OrgSlipRc;
		public AlneNix.TSlipRc NewSlipRc;
		System.Collections.Generic.SortedList<string, string> hintCache = new System.Collections.Generic.SortedList<string, string>();
		/// <summary>
		/// Reads straight from dousaCombo, which Each_Load adds to BarDousa.
		/// </summary>
		private int SelectedItemIndex {get{return dousaCombo.SelectedIndex;}}
		MacroButton noColorItem = new MacroButton();
		System.Windows.Forms.ToolStripLabel firstHeaderLabel = new System.Windows.Forms.ToolStripLabel(); 
		System.Windows.Forms.ToolStripLabel codeLabel = new System.Windows.Forms.ToolStripLabel(); 
		System.Windows.Forms.ToolStripSeparator headerSeparatorFirst = new System.Windows.Forms.ToolStripSeparator();
		System.Windows.Forms.ToolStripSeparator headerSeparatorSecond = new System.Windows.Forms.ToolStripSeparator();
		System.Windows.Forms.ToolStripSeparator headerSeparatorThird = new System.Windows.Forms.ToolStripSeparator();
		/// <summary>
		/// Together with lastPEda and lastKBan, this holds the order, branch and batch last shown
		/// in the navigation panel; ShowSlipEditPanel(false) returns early while all three still
		/// match.
		/// </summary>
		string lastPOrder = "";
		/// <summary>
		/// TrySaveVolume reads this slip's quantities, order keys and seiban setting, and writes
		/// HVolume and KeyVolume back to it after the processor check.
		/// </summary>
		AlneNix.SlipTable currentSlip = new AlneNix.SlipTable();
		/// <summary>
		/// Filled by TrySaveVolume with the later batches (KBAN&gt;0, highest first) of the same
		/// order and branch, only when the current slip is batch 0 and has a JCode.
		/// </summary>
		AlneNix.SlipTable hikiBuffer = new AlneNix.SlipTable();

		System.Collections.Generic.List<string> henkanKeys = new System.Collections.Generic.List<string>();
		
		private AlneNix.TSlipRc slipRcSaved;
		private int pendingCount;
		/// <summary>
		/// Passed by reference to both MaeCheckForMentSlip and MentSlip, so whatever the check
		/// stores is seen by the update that follows.
		/// </summary>
		private AlneNix.TItemMemoryRc itemMemory;
		/// <summary>
		/// Created in Each_Load and created again by TrySaveVolume if it is still null.
		/// </summary>
		private AlneNix.SlipProcessor CloseProcessor;
		private bool isInitialized;
		private int runCounter;
		private MacroMenuItem kousinnTrmMenu; 
		private MacroMenuItem kousinnAllMenu;
		private MacroMenuItem kousinnMenu;
		private EditDbControl porderEdit;
		private EditDbControl primaryEditor;
		private EditDbControl psumiInfoEdit;
		public EditDbControl EditPOrder;
		public EditDbControl EditPEda;
        /// <summary>
        /// Data house indexes passed to SetAllDh for the product, material and information tabs;
        /// the sub data house uses the literal index 1.
        /// </summary>
        private int prodDhIndex = 2;
        private int mateDhIndex = 3;
        private int infoDhIndex = 4;
		private int subDhIndex = 5;
		private int hikakuStateCode = 17;
		private int bunStateCode = 18;
		private int kanryouStateCode = 6;
		/// <summary>
		/// Created lazily by TrySaveVolume the first time a seiban update is needed, then reused.
		/// </summary>
		private AlneNix.AllocationManager AllocationHandler;
		private int mityakusyuStateCode = 13;
		private int lastPEda;
        private int lastKBan;
        private bool hasPendingSave = false;
		private bool henkanInProgress = false;
		private bool dataChanged = false;
		private bool isReadOnlyMode = false;
		private bool isNewSlip = false;

		private System.ComponentModel.IContainer components;
		public SingleButtonToolBar BarProc;
		private System.Windows.Forms.DataGridViewTextBoxColumn volumeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn priceColumn;
		private System.Windows.Forms.TabPage ProductTab;
		private System.Windows.Forms.TabPage MaterialTab;
		private SplitPanelControl ProductPanel;
		private SplitPanelControl MaterialPanel;
		private System.Windows.Forms.TabPage InformationTab;
		private SplitPanelControl InformationPanel;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label subtitleLabel;
		private System.Windows.Forms.Label noteLabel;
		public MacroButton BtnClose;
		private StatefulToolStrip ObjectSource;
		private BindingCheckBox dataNaviMain;
		private BindingCheckBox dataNaviSub;
		private MacroButton2 sortButton;
		private MacroButton2 filterButton;
		private MacroButton2 resetButton;
		private System.Windows.Forms.Label hintLabel;
		private System.Windows.Forms.Label statusLabel;
		private MacroButton UnprocessedCheck;
		private MacroButton ProcessedCheck;
		private TToolStripComboBox dousaCombo;
		public MacroButton BtnHikaku;
		public MacroButton BtnIrai;
		private TransactionPanel hikakuPanel;
		private System.Windows.Forms.Label summaryLabel;
		private MacroButton2 multiSelectButton;
		private StatefulToolStrip subBarPanel;
		private MacroButton okButton;
		private MacroButton NotShippedCheck;
		private MacroButton PartlyShippedCheck;
		private MacroButton FullyShippedCheck;
		private System.Windows.Forms.ToolStripSeparator menuSeparator;
		private TransactionPanel listPanel;
		private System.Windows.Forms.SplitContainer treeSplit;
		private System.Windows.Forms.TreeView headerTree;
		private System.Windows.Forms.TreeView detailTree;
		private System.Windows.Forms.Label captionLabel;
		private System.Windows.Forms.Label infoLabel;
		private MacroMenuItem kousinnPlanMenu;
		private BindingCheckBox dataNaviExtra;
		private StatefulToolStrip sideBarPanel;
		private MacroButton btnAutoSeiban;
		private TransactionPanel NaviPanelVisible;
		private System.Windows.Forms.Label dateLabel;
		private TTextBox quantityTextBox;
		private System.Windows.Forms.Label quantityLabel;
		private System.Windows.Forms.Label remainLabel;
        
        /// <summary>
        /// The FrmCnt feature flags are set before InitializeComponent builds the controls. The
        /// detail host is then stored both in FrmLib and in the base Lib, so both names refer to
        /// the same object.
        /// </summary>
        public AllocationPanel()
		{
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = true;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = true;
			FrmCnt.UseNaviPanel = true;
			FrmCnt.UseBtnSelectRecord = true;
			FrmCnt.UseDousaBtn = true;
			FrmCnt.UseSeibanHyouji = true;

			InitializeComponent();
			FrmLib = new OrderEntry.OrderDetailPanelHost();
			Lib = FrmLib;
		}

		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
			try
			{
				// Collects every member that MacroMenuItem declares itself, public or not,
				// instance or static; any exception is reported through AppStartup.Err.Show under
				// the handler's name.
				System.Reflection.MemberInfo[] mi = typeof(OrderEntry.MacroMenuItem).GetMembers(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			}
			catch(Exception ez)
			{
				AppStartup.Err.Show("DebBtn_Click",ez,0);
			}
		}

		public override void SetBtnAndSkipFlg(bool sw)
		{
			// While sw is true, the process toolbar and the object source strip are disabled; they
			// are enabled again when sw is false.
			base.SetBtnAndSkipFlg(sw);
			//処理ツールバー
			BarProc.Enabled = !sw;
			ObjectSource.Enabled = !sw;
			BarProc.Enabled = !sw;
		}

		public override void Each_Load(object sender, System.EventArgs e)
		{
			// Returns in the designer so that no slip processor is created and no data house is
			// bound there.
			if(DesignMode)
			{
				return;
			}
			CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
			
			//手配情報の設定
			SetAllDh(ref ProdDh, MainDh, prodDhIndex, ProductTab, true, ProductPanel.Panel1, ProductPanel.Panel2, ProductPanel, true, true, null);
			// Each tab data house gets MainDh as its parent and its own index, along with its tab
			// page, both halves of its split panel and the split panel itself.
			SetAllDh(ref MateDh, MainDh, mateDhIndex, MaterialTab, true, MaterialPanel.Panel1, MaterialPanel.Panel2, MaterialPanel, true, true, null);
			SetAllDh(ref InfoDh, MainDh, infoDhIndex, InformationTab, true, InformationPanel.Panel1, InformationPanel.Panel2, InformationPanel, true, true, null);
			
			#region 紐データのオブジェクト関係

			// The sub data house has no parent and lives in PnlNaviMeisai. Updates are skipped for
			// it, and it starts with one added row so the navigation editors have a record.
			SetAllDh(ref SubDh, null, 1, null, FrmCnt.UseSubMei,PnlNaviMeisai,null,null,false,true,null);
			SubData = SubDh.Database;
			SubDh.SkipDataKoushinFlg = true;
			SubData.AddRow(true);

			#endregion

			//ナビゲーションバーでは副担当ボタンは使わない
			BarNaviPnl.Items.Remove(BtnFukushaNavi);
			SystemSettings.SetHint(BarNaviPnl.BtnV, MessageTranslator.TransMsg(36756));
			//上ラベルの設定
			LblUeTitle.Text = MessageTranslator.TransMsg(36757);
			// In the navigation detail panel only the PORDER and PEDA editors stay editable, and
			// they are kept in EditPOrder and EditPEda. Only PORDER keeps a search button; every
			// other editor is read-only without one, and SubDh.SetReadOnly applies each result.
			foreach(System.Windows.Forms.Control c in PnlNaviMeisai.Controls)
			{
				if(c is EditDbControl)
				{
					EditDbControl e2 = (EditDbControl)c;
					if(e2._DataField == "PORDER")
					{
						e2._ReadOnly= false;
						e2._UseSearchBtn = true;
						EditPOrder = e2;
					}
					else
					{
						e2._ReadOnly = true;
						if(TextExtensions.In(e2._DataField, new string[] { "PEDA" }))
						{
							e2._ReadOnly = false;
							EditPEda = e2;
						}
						e2._UseSearchBtn = false;
					}
					SubDh.SetReadOnly(ref e2, e2._ReadOnly);
				}
			}

			// The three link buttons share one handler, which must tell them apart by sender.
			BtnKoTank.Click += new EventHandler(OnLinkButtonClick);
			BtnKoItem.Click += new EventHandler(OnLinkButtonClick);
			BtnDirect.Click += new EventHandler(OnLinkButtonClick);

			// OnRowsAdded is hooked only to the grids of MainDh and of data houses whose AlterDh
			// is MainDh.
			foreach(DataHouseControl dh in DhList)
			{
				if(dh == MainDh || dh.AlterDh == MainDh)
				{
					dh.Grid.RowsAdded += new DataGridViewRowsAddedEventHandler(OnRowsAdded);
				}
			}

			BtnAdd00.ToolTipText = MessageTranslator.TransMsg(30756);
			BtnAdd00.Checked = false;
			BarDousa.Items.Add(dousaCombo);
			// Shows the first operation; the combo must already hold at least one item, or
			// Items[0] throws ArgumentOutOfRangeException.
			dousaCombo.Text = dousaCombo.Items[0].ToString();

			BarProc.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

			#region コントロールの取出し

			// Every control in this panel is cast to EditDbControl by the foreach, so a control of
			// any other type here throws InvalidCastException.
			foreach(EditDbControl editor in PnlBaseMain.Panel1.Controls)
			{
				if(editor._DataField == "PORDER")
				{
					porderEdit = editor;
					porderEdit._UseSearchBtn = true;
					// The editor's own On_btn0_Click is detached and the button is routed to
					// OnAddButtonClick, with the NewOrder image and search type, so it opens a new
					// order.
					porderEdit.EditDbBtn0.Click -= porderEdit.On_btn0_Click;
					porderEdit.EditDbBtn0.Click += new EventHandler(OnAddButtonClick);
					porderEdit.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
					porderEdit._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.NewOrder;
					SetHint(porderEdit.EditDbBtn0,MessageTranslator.TransMsg(32644));
				}
				else if(editor._DataField == "PSUMI")
				{
					primaryEditor = editor;
				}
			}

			// If several editors are bound to PSUMI, the last one found wins.
			foreach(EditDbControl editor in InformationPanel.Panel1.Controls)
			{
				if(editor._DataField == "PSUMI")
				{
					psumiInfoEdit = editor;
				}
			}
			#endregion コントロールの取出し

			#region メニュー

			// These three items take positions 0 to 2 of the data management menu. The later
			// inserts at 3 to 6 depend on this order, because ToolStripItemCollection.Insert
			// throws when the index exceeds the current count.
			kousinnTrmMenu = new MacroMenuItem(MessageTranslator.TransMsg(30757)); 
			kousinnTrmMenu.Name = "MenuKousinnTrm";
			kousinnAllMenu = new MacroMenuItem(MessageTranslator.TransMsg(30758)); 
			kousinnAllMenu.Name = "MenuKousinnAll";
			kousinnMenu = new MacroMenuItem(MessageTranslator.TransMsg(38666));
            kousinnMenu.Name = "MenuKousinn";
			MenuDataKanri.DropDownItems.Insert(0,kousinnTrmMenu);
			MenuDataKanri.DropDownItems.Insert(1,kousinnAllMenu);
            MenuDataKanri.DropDownItems.Insert(2, kousinnMenu);
			kousinnTrmMenu.Click += new EventHandler(MenuKousinnTrm_Click);
			kousinnAllMenu.Click += new EventHandler(MenuKousinnAll_Click);
            kousinnMenu.Click += new EventHandler(MenuKousinn_Click);

			// Permissions are keyed by the Name strings set above, so renaming a menu item means
			// changing these keys too; kousinnMenu gets no entry here.
			PermissionChecker.SetObjFunc("MenuKousinnTrm", new AlneNix.FuncItem[]{Fields.fcPrinMate, Fields.fcPrinSagy});
			PermissionChecker.SetObjFunc("MenuKousinnAll", new AlneNix.FuncItem[]{Fields.fcPrinMate, Fields.fcPrinSagy});

			#endregion

			#region その他

			runCounter = 0;

			SystemSettings.SetHint(BtnAdd00,SystemSettings.KeySubBtn);
			#endregion	

			//**************************
			// メニュー(データ管理に追加)
			//**************************
			MenuDataKanri.DropDownItems.Insert(3, kousinnPlanMenu);
			// kousinnPlanMenu comes from the designer fields and is only positioned and wired
			// here.
			kousinnPlanMenu.Click += new EventHandler(RemakeHiki);

			//**************************
			// 木表表示部分の関係
			//**************************

			//ナビゲーションバーの木のモードでの表示を追加する。

			listPanel.Header.Items.Add(headerSeparatorFirst);
			noColorItem.Text = MessageTranslator.TransMsg(3988);
			noColorItem.Name = "NoColor";
			noColorItem.ForeColor = System.Drawing.Color.Maroon;
			listPanel.Header.Items.Add(noColorItem);
			listPanel.Header.Items.Add(headerSeparatorSecond);
			listPanel.Header.Items.Add(firstHeaderLabel);
			listPanel.Header.Items.Add(headerSeparatorThird);
			listPanel.Header.Items.Add(codeLabel);
			// BtnDo reloads the detail. BtnCancel toggles its checked state on each click and
			// reports that to OnExpandCheckChanged.
			listPanel.BtnDo.Click += new EventHandler(OnReloadDetailClick);
			listPanel.BtnCancel.Click += new EventHandler(OnExpandCheckChanged);
			listPanel.BtnCancel.CheckOnClick = true;
			noColorItem.Click += new EventHandler(OnTreeArrangeClick);
			// Both tree image lists are shared with the main form instance, so MainForm6.Instance
			// must exist before this load runs.
			headerTree.ImageList = MainForm6.Instance.ImageForHikaku;
			detailTree.ImageList = MainForm6.Instance.ImageForTreeView;
			MacroMenuItem tKosein = new MacroMenuItem(MessageTranslator.TransMsg(46974));
			tKosein.Name = "MenuTankSaiSet";
			MenuDataKanri.DropDownItems.Insert(4,tKosein);
			tKosein.Click += new EventHandler(this.RefreshVendorPrices);

			MacroMenuItem tPlanB = new MacroMenuItem(MessageTranslator.TransMsg(30730));
			tPlanB.Name = "MenuPlanBunk";
			MenuDataKanri.DropDownItems.Insert(5,tPlanB);
			tPlanB.Click += new EventHandler(this.OnPlanBunkClick);
			// The navigation panel's BtnDo runs the split using the quantity typed into the panel
			// that ShowSlipEditPanel prepares.
			NaviPanelVisible.BtnDo.Click += new EventHandler(this.SplitSlipClick);
			
			//日付再計算
			MacroMenuItem tReCalcPDate = new MacroMenuItem(MessageTranslator.TransMsg(47028));
			tReCalcPDate.Name = "MenuReCalcPDate";
			MenuDataKanri.DropDownItems.Insert(6,tReCalcPDate);
			tReCalcPDate.Click += new EventHandler(this.OnRecalcDateClick);
			
			summaryLabel.Text = MessageTranslator.TransMsg(46646);

		}

		//積立作成
		private void OnPlanBunkClick(object sender, System.EventArgs e)
		{
			// Passes true so that the record checks run before the panel opens.
			ShowSlipEditPanel(true);
		}
		
        /// <summary>
        /// With fja true, three checks run: there must be records, no linked slip, and no seiban
        /// case without a hiki row. Each failing check shows a message, but it stops only when the
        /// panel is hidden; an already open panel is refreshed anyway. With fja false, the checks
        /// are skipped and the method returns when the same non-empty order, branch and batch is
        /// already shown.
        /// </summary>
        private void ShowSlipEditPanel(bool fja = true)
        {
            if (fja)
            {
                if (MainData.RecordCount <= 0)
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47019));
                    if (!NaviPanelVisible.Visible)
                    {
                        return;
                    }
                }
                if (MainData.LinkSlip != 0)
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47020));
                    if (!NaviPanelVisible.Visible)
                    {
                        return;
                    }
                }
                // Blocks when the seiban mode is in fbs_SeibanSet, no HID exists in the hiki table
                // for the order and branch, and a slip row for this order, branch and batch has
                // HVOL above zero.
                if (AlneNix.TextExtensions.In(MainData.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet)
                && AlneNix.TextExtensions.isNull(SqlHelper.GetIntEx("select HID from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakeIPOrderEBStr(MainData.POrder, MainData.ProcessBranch, 0, "")))
                && SqlHelper.ExistsSQL("select CODE from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, "") + " and HVOL>0 "))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47021) + "\r\n(" + AlneNix.MessageTranslator.TransMsg(47037) + ")");
                    if (!NaviPanelVisible.Visible)
                    {
                        return;
                    }
                }
            } else
            {
                if (AlneNix.TextExtensions.isNotNull(MainData.POrder) && lastPOrder == MainData.POrder && lastPEda == MainData.ProcessBranch && lastKBan == MainData.BatchNumber)
                {
                    return;
                }
            }
            // Recorded even when a check failed on an open panel, so the next fja=false call for
            // this record does nothing.
            lastPOrder = MainData.POrder;
            lastPEda = MainData.ProcessBranch;
            lastKBan = MainData.BatchNumber;
            if (!NaviPanelVisible.Visible)
            {
                NaviPanelVisible.Switch();
            }
            NaviPanelVisible.BtnDo.Enabled = true;
            // Checked again after Switch, so the labels are filled only if the panel really became
            // visible.
            if (NaviPanelVisible.Visible)
            {
                remainLabel.Visible = true;
                quantityLabel.Visible = true;
                quantityLabel.Text = AlneNix.MessageTranslator.TransMsg(30754);
                dateLabel.Text = UiMessages.ShowDateFormatSura(MainData.NDate) + "\r\n" + this.BuildHintText();
                dateLabel.Text = dateLabel.Text + "\r\n" + AlneNix.MessageTranslator.TransMsg(47038);
                // Example: if Large yields 30, KeyVolume is 100 and ActualQuantity is 30,
                // remainLabel shows 70 followed by the unit text. If KeyVolume does not exceed
                // ActualQuantity, the finished message is shown instead. A result of zero or less
                // hides both labels.
                decimal dec = UiMessages.Large(MainData.ActualQuantity, MainData.ActualQuantityM);
                if (dec > 0m)
                {
                    if (MainData.KeyVolume <= MainData.ActualQuantity)
                    {
                        quantityLabel.Text = AlneNix.MessageTranslator.TransMsg(47039);
                        remainLabel.Text = AlneNix.MessageTranslator.TransMsg(47040);
                    } else
                    {
                        quantityLabel.Text = AlneNix.MessageTranslator.TransMsg(47046);
                        remainLabel.Text = (MainData.KeyVolume - dec).ToString() + AlneNix.MessageTranslator.TransMsg(30733);
                    }
                } else
                {
                    remainLabel.Visible = false;
                    quantityLabel.Visible = false;
                }
                // The quantity box is prefilled with the planned volume and focused so it can be
                // edited at once.
                quantityTextBox.Text = MainData.KeyVolume.ToString();
                quantityTextBox.Focus();
            }
        }

		/// <summary>
		/// Expands a template in which text outside brackets is copied as it is and each bracketed
		/// name is replaced by a MainData value. Unknown names add nothing, and the result always
		/// ends with CRLF. For example, "No.[PORDER]-[PEDA]" with POrder "A1" and ProcessBranch 2
		/// gives "No.A1-2".
		/// </summary>
		private string BuildHintText()
		{
			string hint = "";
			string part = "";
			string template = SystemSettings.PBumoHintChange;
			decimal divisor = SystemSettings.LoadHyoujiVal;
			// Keeps the STIMEVOL division below from dividing by zero; a setting of 0 shows the
			// load undivided.
			if (divisor == 0m)
			{
				divisor = 1m;
			}
			if (TextExtensions.isNull(template))
			{
				// An empty setting falls back to the pipeline's default value for the same option.
				template = UiMessages.ConvS(AppStartup.Pipeline.PBumoHintChange.DefVal);
			}
			while (TextExtensions.isNotNull(template))
			{
				// CutStrNT shortens template through its ref argument on every call, which is what
				// ends the loop.
				part = UiMessages.CutStrNT("[", ref template);
				if (TextExtensions.isNotNull(part))
				{
					hint += part;
				}
				part = UiMessages.CutStrNT("]", ref template);
				if (TextExtensions.isNotNull(part))
				{
					if (part == "CODE")
					{
						hint += MainData.Code;
						continue;
					}
					if (part == "NAME")
					{
						hint += MainData.Name;
						continue;
					}
					if (part == "KVOL")
					{
						// With item period volumes on, the digit count comes from PKET of the item
						// row matching both CODE and BUMO.
						if (SystemSettings.UseItemPeriodVol)
						{
							int periodDigits = SqlHelper.GetInt("select PKET from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and BUMO=" + SqlHelper.MojiIns(MainData.Bumo));
							hint += UiMessages.FloatToStrP(MainData.KeyVolume, periodDigits);
						} 
						else
						{
							hint += UiMessages.ConvS(MainData.KeyVolume, true);
						}
						continue;
					}
					if (part == "PORDER")
					{
						hint += MainData.POrder;
						continue;
					}
					if (part == "PEDA")
					{
						// Branch, batch and BEDA numbers are printed only when their parent key
						// (order or seiban) is present, so an empty order shows no stray 0.
						if (TextExtensions.isNotNull(MainData.POrder))
						{
							hint += UiMessages.ConvS(MainData.ProcessBranch, false);
						}
						continue;
					}
					if (part == "KBAN")
					{
						if (TextExtensions.isNotNull(MainData.POrder))
						{
							hint += UiMessages.ConvS(MainData.BatchNumber, false);
						}
						continue;
					}
					if (part == "SEIBAN")
					{
						hint += MainData.Seiban;
						continue;
					}
					if (part == "BEDA")
					{
						if (TextExtensions.isNotNull(MainData.Seiban))
						{
							hint += UiMessages.ConvS(MainData.BEda, false);
						}
						continue;
					}
					if (part == "DTIME")
					{
						hint += UiMessages.ConvS(MainData.DTime, false);
						continue;
					}
					if (part == "STIME")
					{
						hint += UiMessages.ConvS(MainData.STime, false);
						continue;
					}
					if (part == "NDATE")
					{
						hint += UiMessages.ShowDateFormatSuraMDS(MainData.NDate);
						continue;
					}
					if (part == "PDATE")
					{
						hint += UiMessages.ShowDateFormatSuraMDS(MainData.PDate);
						continue;
					}
					if (part == "DDATE")
					{
						hint += UiMessages.ShowDateFormatSuraMDS(MainData.DDate);
						continue;
					}
					if (part == "WCODE")
					{
						hint += MainData.WCode;
						continue;
					}
					if (part == "WNAME")
					{
						hint += MainData.WName;
						continue;
					}
					if (part == "BUMO")
					{
						hint += MainData.Bumo;
						continue;
					}
					if (part == "VENDOR")
					{
						hint += MainData.Vendor;
						continue;
					}
					if (part == "NEXTBUMO")
					{
						hint += MainData.NextBumo;
						continue;
					}
					if (part == "KVOLZAN")
					{
						// Not clamped, so over-delivery gives a negative remainder here, unlike
						// STIMEVOL.
						hint += (MainData.KeyVolume - MainData.ActualQuantity).ToString();
						continue;
					}
					if (part == "STIMEVOL")
					{
						// Example: DTime 10, STime 2, KeyVolume 50, ActualQuantity 20 gives 10 + 2
						// × 30 = 70, and with a divisor of 10 the hint shows 7. A remainder of
						// zero or less shows 0.
						decimal timeLoad;
						if ((MainData.KeyVolume - MainData.ActualQuantity) <= 0m)
						{
							timeLoad = 0m;
						} 
						else
						{
							timeLoad = MainData.DTime + MainData.STime * (MainData.KeyVolume - MainData.ActualQuantity);
						}
						hint += (timeLoad / divisor).ToString();
						continue;
					}
					// TJITU is the last name checked; any other name falls through and is dropped.
					if (!(part == "TJITU"))
					{
						continue;
					}
					hint += MainData.ActualQuantity.ToString();
				}
			}
			return hint + "\r\n";
		}

		/// <summary>
		/// Loads the stored slip for the order, using MotoPEda/MotoKBan or, by default, NewData's
		/// branch and batch; a failed query ends through Err.Exit. NewRc starts from that stored
		/// record and takes NewData's departments, codes, dates and times. Only a passed MotoPEda
		/// selects the moving mode, where NewRc gets the new branch and batch and OrgRc is left
		/// default. Passing MotoKBan alone does not.
		/// </summary>
		public void GetSlipRc(AlneNix.SlipTable NewData, AlneNix.SlipTable MotoSlipData, out AlneNix.TSlipRc OrgRc, out AlneNix.TSlipRc NewRc, int MotoPEda = -1, int MotoKBan = -1)
		{
			bool useOldRc = !(MotoPEda == -1);
			if(MotoPEda == -1)
			{
				MotoPEda = NewData.ProcessBranch;
			}
			if(MotoKBan == -1)
			{
				MotoKBan = NewData.BatchNumber;
			}

			if(!MotoSlipData.GetSQL("select s.* from " + AppStartup.SlipTbl + " s where " + SqlHelper.MakePOrderEKStr(NewData.POrder, MotoPEda, MotoKBan, "s")))
			{
				AppStartup.Err.Exit(MessageTranslator.TransMsg(31478));
			}
			
			NewRc = MotoSlipData.All;
			if(useOldRc)
			{
				NewRc.PEda = NewData.ProcessBranch;
				NewRc.KBan = NewData.BatchNumber;
				OrgRc = default(AlneNix.TSlipRc);
			}
			else
			{
				OrgRc = NewRc;
			}

			ProcessTimeTable jata = new ProcessTimeTable();
			NewRc.Bumo = NewData.Bumo;
			NewRc.NextBumo = NewData.NextBumo;

			if(TextExtensions.isNotNull(NewData.Vendor))
			{
				NewRc.Vendor = NewData.Vendor;
			}
			NewRc.JCode = NewData.JCode;
			NewRc.WCode = NewData.WCode;
			NewRc.PDate = NewData.PDate;
			NewRc.NDate = NewData.NDate;
			// ODate is taken from NewData's NDate, not from a separate field.
			NewRc.ODate = NewData.NDate;
			NewRc.DTime = NewData.DTime;
			NewRc.STime = NewData.STime;

			if(OrgRc.Bumo != NewData.Bumo || OrgRc.Vendor != NewData.Vendor)
			{
				// Price, vendor, VCode, storage and tax are looked up again only when the
				// department or vendor differs from OrgRc.
				SqlHelper.GetVendorVCodeTanka(ref NewRc.Code, NewRc.KBan, NewRc.Bumo, out NewRc.Price, ref NewRc.Vendor, NewRc.WCode, ref NewRc.VCode, ref NewRc.Hokan, NewRc.NDate, NewRc.YDate, NewRc.KVol, NewRc.Ema, out NewRc.Tax, AlneNix.TUseVCodeMode.cNoUseVCode, true, true);

				//更新で受け入れ部署的な項目が採番された場合、下への波及が困るので、
				//新旧（Org及びNew）の部署と購入先が同じだった時は同じ採番をセット。
				if(OrgRc.Vendor == NewData.Vendor && OrgRc.Vendor == OrgRc.Bumo)
				{
					NewRc.Vendor = NewRc.Bumo;
					if(OrgRc.Hokan == NewRc.Hokan && OrgRc.Hokan == OrgRc.Bumo)
					{
						NewRc.Hokan = NewRc.Bumo;
					}
				}

				// The standard times are replaced by the FindJika result only when one is found;
				// otherwise NewData's times from above remain.
				if(jata.FindJika(NewRc.Code, NewData.Vendor, NewRc.WCode))
				{
					NewRc.DTime = jata.DTime;
					NewRc.STime = jata.STime;
				}
			}

			// WVol must read the stored KVol before the next lines overwrite it. For example, a
			// stored KVol of 40 with PSumi in cPSumiSet and a new KeyVolume of 60 gives WVol 40
			// and KVol and KVol0 of 60.
			if(TextExtensions.In(NewRc.PSumi, AppGlobals.cPSumiSet))
			{
				NewRc.WVol = NewRc.KVol;
			}
			else
			{
				NewRc.WVol = 0m;
			}
			NewRc.KVol = NewData.KeyVolume;
			NewRc.KVol0 = NewData.KeyVolume;
		}

		/// <summary>
		/// Rejects the volume with a message and returns false in three cases: it is below the
		/// delivered amount, it is zero or less, or another order of the same seiban belongs to an
		/// item whose SEIBHKU is 1. Example: with a delivered amount of 30, a volume of 25 is
		/// refused with 30 shown. The second check catches 0 when nothing has been delivered.
		/// </summary>
		private bool TrySaveVolume(decimal volume)
		{
			if (volume < UiMessages.Large(currentSlip.ActualQuantity, currentSlip.ActualQuantityM))
			{
				UiMessages.MsgS(UiMessages.Large(currentSlip.ActualQuantity, currentSlip.ActualQuantityM).ToString() + MessageTranslator.TransMsg(30726));
				return false;
			}
			if (volume <= 0m)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(30727));
				return false;
			}
			if (TextExtensions.In(currentSlip.DoSeiban, AppGlobals.bs_SeibanSet))
			{
				AlneNix.SlipTable seibanSlips = new AlneNix.SlipTable();
				if (seibanSlips.GetSeibAllPOrder(currentSlip.POrder, currentSlip.ProcessBranch, "s.*"))
				{
					do
					{
						// Only slips from a different order or branch count; the current order's
						// own rows never block.
						if ((seibanSlips.POrder != currentSlip.POrder || seibanSlips.ProcessBranch != currentSlip.ProcessBranch) && SqlHelper.GetInt("select SEIBHKU from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(seibanSlips.Code)) == 1)
						{
							UiMessages.MsgS(MessageTranslator.TransMsg(36038) + "\r\n" + MessageTranslator.TransMsg(36039));
							return false;
						}
					}while (seibanSlips.Next());
				}
			}
			// Every write below runs inside one transaction; any exception rolls it back through
			// RBTransErr.
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(35887), true);
				AlneNix.SlipTable slip = new AlneNix.SlipTable();
				AlneNix.TSlipRc fatRc;
				AlneNix.TSlipRc tRc;
				// Called without the optional arguments, so fatRc is the stored record and tRc
				// starts from it before the new volume is applied to tRc and to slip.
				GetSlipRc(currentSlip, slip, out fatRc, out tRc);
				tRc.KVol = volume;
				slip.KeyVolume = tRc.KVol;
				if (CloseProcessor == null)
				{
					CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
				}
				// The processor check runs first and may adjust tRc and itemMemory, which MentSlip
				// then uses.
				CloseProcessor.MaeCheckForMentSlip(slip, null, fatRc, ref tRc, ref itemMemory, false, false);
				if (currentSlip.BatchNumber == 0 && TextExtensions.isNotNull(currentSlip.JCode))
				{
					hikiBuffer.GetSQLw("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(currentSlip.POrder, currentSlip.ProcessBranch, "") + " and KBAN>0 order by KBAN desc");
				}
				// currentSlip takes the hiki volume the check computed before MentSlip runs.
				currentSlip.HVolume = tRc.HVol;
				currentSlip.KeyVolume = volume;
				CloseProcessor.MentSlip(slip, null, fatRc, ref tRc, ref itemMemory, AlneNix.TMentHost.Yes, true, false, false, false, true, false, true, false, true, true, null, false, false);
				slip.Update(false, "", false, true);
				// Seiban orders are updated only in fbs_SeibanSet mode with a seiban set. The last
				// argument tells whether the stored actual quantity equals the new volume.
				if (TextExtensions.In(currentSlip.DoSeiban, AppGlobals.fbs_SeibanSet) && TextExtensions.isNotNull(currentSlip.Seiban))
				{
					if (AllocationHandler == null)
					{
						AllocationHandler = new AllocationManager(SystemSettings);
					}
					string errorMessage = "";
					AllocationHandler.MentSeibAllPOrder(fatRc, tRc, null, ref errorMessage, false, true, false, true, true, fatRc.TJitu == tRc.KVol);
				}
				SqlHelper.EndTrans(MessageTranslator.TransMsg(35887));
			}
			catch (Exception e)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(35887), e);
			}
			return true;
		}
	}
}
