/*
 * Sets up a project-editing form after its designer controls exist. Each_Load creates the data
 * handlers for the main, multi-process, navigation and list panels through SetAllDh. It then swaps
 * several placeholder edit controls for the ones found in those panels, adds extra buttons and
 * menu items, and subscribes handlers on the grids, the project tree and the copy panels.
 * Each_AfterLoad adds a hidden button to EditMainCode, so it relies on Each_Load having already
 * replaced that control. Each_Shown applies option and permission checks when CaleOpened is set.
 * ShowSelectionForm and ApplyDeleteStatus share form state such as masterData, selectedData and
 * the DelStatus fields with handlers in the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
    public partial class ProjectEditForm
    {
        // Each_Load sets these, but no InitializeComponent of this form creates them and nothing
        // places them: they only keep the lines below running. panelBackColor is the colour
        // the designer gives listPanel.
        private SingleButtonToolBar BarPnlFlow = new SingleButtonToolBar();
        private MacroMenuItem ToolStripMenuCaption = new MacroMenuItem();
        private SingleButtonToolBar BarDataKanri = new SingleButtonToolBar();
        private Color panelBackColor = SystemColors.Control;

        /// <summary>
        /// The order of steps matters here: each handler is created by SetAllDh before the loops
        /// that read EditDbControl children from the panels passed to it. Later steps use fields
        /// that earlier steps reassign, such as EditMainCode, EditPStatus and EditSeibSeiban.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            //複数工程
            SetAllDh(ref Proj2Dh, MainDh, 2, proj2Tab, true, proj2Panel.Panel1, proj2Panel.Panel2, proj2Panel, true, true, null);
            // The multi-process handlers differ only in the number passed (2, 3, 4) and in their
            // own tab and split container. Each gets MainDh as its second argument.
            SetAllDh(ref Proj3Dh, MainDh, 3, proj3Tab, true, proj3Panel.Panel1, proj3Panel.Panel2, proj3Panel, true, true, null);
            SetAllDh(ref Proj4Dh, MainDh, 4, proj4Tab, true, proj4Panel.Panel1, proj4Panel.Panel2, proj4Panel, true, true, null);

            // Subのナビを消す。
            SubDh.DelNaviButton(new MacroButton[] {
                SubDh.nvCopy,
                SubDh.nvPut,
                SubDh.nvAdd,
                SubDh.nvDel,
                SubDh.nvCancel
                });
            //「初回工程作成対象」
            LblUeTitle.Text = MessageTranslator.TransMsg(33475);//初回工程登録
            // The navigation handler gets number 5, no MainDh and no tab, and only PnlNaviMeisai
            // as a panel. Its Database is cast to ProjectTable, so a different table type would
            // throw InvalidCastException here.
            SetAllDh(ref ProjNaviDh, null, 5, null, true, PnlNaviMeisai, null, null, false, true, null);
            ProjNaviData = (ProjectTable)ProjNaviDh.Database;
            ProjNaviDh.GetNoRecord(); //読み書きできなくする。
            // After GetNoRecord leaves the handler with no record, one row is added so the
            // navigation panel has something to edit. The next calls then lock every field except
            // SEIBAN and JEDA.
            ProjNaviData.AddRow(true);
            ProjNaviDh.SetReadOnlyAndColor(true);
            ProjNaviDh.SetReadOnlyAndColor("SEIBAN", false);
            ProjNaviDh.SetReadOnlyAndColor("JEDA", false);

            // The foreach casts every child to EditDbControl, so any other control type in
            // PnlNaviMeisai would throw InvalidCastException; ClearPnlNaviMeisai checks with is
            // instead.
            foreach (EditDbControl cls in PnlNaviMeisai.Controls)
            {
                if (cls._DataField == "SEIBAN")
                {
                    // The placeholder is disposed and the field is pointed at the panel's own
                    // SEIBAN control, so later code using EditNaviSeib works on the live control.
                    EditNaviSeib.Dispose();
                    // The required colour is applied only while the MenuColorRequiredField option
                    // is checked; otherwise the control keeps its existing background.
                    if (MenuColorRequiredField.Checked)
                    {
                        cls._BackColor = AppGlobals.RequiredColor;
                    }
                    EditNaviSeib = cls;
                    // Only the first SEIBAN control found is taken.
                    break;
                }
            }

            subPanelBar.BtnV.Image = BRABERIO.Properties.Resources.Seiban2;
            subPanelBar.BtnV.CheckedChanged += new EventHandler(BarNewSeiban_BtnV_CheckedChanged);
            // The list handler gets number 6 and listPanel. Its Database must be a SeibanTable for
            // the cast on the next line to succeed.
            SetAllDh(ref mainProjectHandler, null, 6, null, true, listPanel, null, null, false, true, null);
            seibanRecord = (SeibanTable)mainProjectHandler.Database;
            listPanel.BackColor = panelBackColor;

            listPanel.AutoScroll = true;
            // ToolStripItemCollection.Insert throws ArgumentOutOfRangeException if the index
            // exceeds the item count, so MenuMain must already hold at least four items.
            MenuMain.Items.Insert(4, menuProjDousa);
            menuProjDousa.DropDownItems.Insert(0, sameDateCheck);
            menuProjDousa.DropDownItems.Insert(1, sameKVolCheck);
            menuProjDousa.DropDownItems.Insert(2, sameHokanCheck);
            menuProjDousa.DropDownItems.Insert(3, sameVendorCheck);
            menuProjDousa.DropDownItems.Insert(4, sameBumoCheck);
            // The five check items start from the SystemSettings flags with the same suffix.
            sameDateCheck.Checked = SystemSettings.SetSameDate;
            sameKVolCheck.Checked = SystemSettings.SetSameKVol;
            sameHokanCheck.Checked = SystemSettings.SetSameHokan;
            sameVendorCheck.Checked = SystemSettings.SetSameVendor;
            sameBumoCheck.Checked = SystemSettings.SetSameBumo;
            // Same replacement pattern as the navigation loop, but every control also gets
            // panelBackColor on itself, its caption label and its first button, so the list blends
            // with the panel.
            foreach (EditDbControl cls in listPanel.Controls)
            {
                cls.BackColor = panelBackColor;
                cls.captionLabel.BackColor = panelBackColor;
                cls.EditDbBtn0.BackColor = panelBackColor;
                if (cls._DataField == "SEIBAN")
                {
                    EditSeibSeiban.Dispose();
                    EditSeibSeiban = cls;
                    EditSeibSeiban._UseSearchBtn = true;
                    // The control's own On_btn0_Click handler is detached so its search button
                    // runs BeginNewEntry instead, with the NewOrder search type and a translated
                    // hint.
                    EditSeibSeiban.EditDbBtn0.Click -= new EventHandler(cls.On_btn0_Click);
                    EditSeibSeiban.EditDbBtn0.Click -= new EventHandler(cls.On_btn0_Click);
                    EditSeibSeiban.EditDbBtn0.Click += BeginNewEntry;
                    EditSeibSeiban._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;

                    SetHint(EditSeibSeiban.EditDbBtn0, MessageTranslator.TransMsg(32854));
                }
                else if (cls._DataField == "CODE")
                {
                    EditSeibCode.Dispose();
                    EditSeibCode = cls;
                    // popupButton is placed inside the CODE control at its top edge, without a
                    // border, and clicking it runs OnGenerateCodeClick.
                    EditSeibCode.Controls.Add(popupButton);
                    popupButton.Image = BRABERIO.Properties.Resources.NewOrder;
                    popupButton.Top = 0;
                    popupButton.FlatStyle = FlatStyle.Flat;
                    popupButton.FlatAppearance.BorderSize = 0;
                    popupButton.Click += OnGenerateCodeClick;
                }
                else if (cls._DataField == "NAME")
                {
                    EditSeibName.Dispose();
                    EditSeibName = cls;
                    EditSeibName.KeyDown += OnCodeKeyDown;
                    EditSeibName._DataField = ""; //必須ではなくなる。
                    EditSeibName._ReadOnly = false; //読み取り専用にならない。
                    // NAME gets the required colour only if mainProjectHandler lists it as
                    // required and the colour option is on; in every other case it is white.
                    if (mainProjectHandler.RequiredList.Contains("NAME") && MenuColorRequiredField.Checked)
                    {
                        EditSeibName._BackColor = AppGlobals.RequiredColor;
                    }
                    else
                    {
                        EditSeibName._BackColor = System.Drawing.Color.White;
                    }
                    EditSeibName.cell = null; //データベースから読み込まれないようにする。
                }
                else if (cls._DataField == "KVOL")
                {
                    EditSeibKVol.Dispose();
                    EditSeibKVol = cls;
                }
            }
            // The main detail panel is scanned for three fields: CODE replaces EditMainCode,
            // SEIBAN loses its search button, and PSTATUS replaces EditPStatus with left-aligned
            // text.
            foreach (EditDbControl cls in MainDh.MeisaiPanel.Controls)
            {
                if (cls._DataField == "CODE")
                {
                    EditMainCode.Dispose();
                    EditMainCode = cls;
                }
                else if (cls._DataField == "SEIBAN")
                {
                    cls._UseSearchBtn = false;
                }
                else if (cls._DataField == "PSTATUS")
                {
                    EditPStatus.Dispose();
                    EditPStatus = cls;
                    EditPStatus.EditDbEdt0.TextAlign = HorizontalAlignment.Left;
                }
            }

            // seibanPopup takes the size of EditSeiban's own button so the two match.
            EditSeiban.Controls.Add(seibanPopup);
            seibanPopup.Image = BRABERIO.Properties.Resources.Torikomi;
            seibanPopup.Size = EditSeiban.EditDbBtn0.Size;
            seibanPopup.FlatStyle = FlatStyle.Flat;
            seibanPopup.FlatAppearance.BorderSize = 0;
            seibanPopup.Click += EdtSeibBtnSelectRecord_Click;

            BarPnlFlow.Visible = true;
            ToolStripMenuCaption.Visible = false;

            mainProjectHandler.SetReadOnlyAndColor("NAME", false);
            // NAME is made editable in the list handler before GetNoRecord is called.
            mainProjectHandler.GetNoRecord();
            // projCalculator and partsSearcher are created once per load from SystemSettings;
            // partsSearcher only receives the Search255NoFMRP flag.
            projCalculator = new AllocationManager(SystemSettings);
            partsSearcher = new PartsSearcher(SystemSettings.Search255NoFMRP);

            BasePnlLeft.Controls.Add(BarTreeHeader);
            BarTreeHeader.Dock = DockStyle.Top;
            BtnKoTank.Click += OnKoNaviButtonClick;
            BtnKoItem.Click += OnKoNaviButtonClick;
            BtnDirect.Click += OnKoNaviButtonClick;

            // The four process grids share OnProjectNodeSync for clicks. The sub grid gets
            // NoOpHandler instead.
            MainDh.Grid.Click += (new EventHandler(OnProjectNodeSync));
            Proj2Dh.Grid.Click += (new EventHandler(OnProjectNodeSync));
            Proj3Dh.Grid.Click += (new EventHandler(OnProjectNodeSync));
            Proj4Dh.Grid.Click += (new EventHandler(OnProjectNodeSync));
            SubDh.Grid.Click += new EventHandler(NoOpHandler);

            MainDh.Grid.RowEnter += new DataGridViewCellEventHandler(OnRowEnter);
            Proj2Dh.Grid.RowEnter += new DataGridViewCellEventHandler(OnRowEnter);
            Proj3Dh.Grid.RowEnter += new DataGridViewCellEventHandler(OnRowEnter);
            Proj4Dh.Grid.RowEnter += new DataGridViewCellEventHandler(OnRowEnter);

            // All five handlers report required-colour changes to the same ApplyRequiredColors
            // method.
            MainDh.On_SetRequiredColor += ApplyRequiredColors;
            Proj2Dh.On_SetRequiredColor += ApplyRequiredColors;
            Proj3Dh.On_SetRequiredColor += ApplyRequiredColors;
            Proj4Dh.On_SetRequiredColor += ApplyRequiredColors;
            mainProjectHandler.On_SetRequiredColor += ApplyRequiredColors;

            projectTree.AfterSelect += OnTreeNodeSelected;
            projectTree.DoubleClick += new EventHandler(OnNaviSettingChanged);
            // AllowDrop together with ItemDrag, DragOver and DragDrop makes the tree both a drag
            // source and a drop target. ShowSelectionForm sets AllowDrop again before opening a
            // master form.
            projectTree.AllowDrop = true;
            projectTree.ItemDrag += new ItemDragEventHandler(OnTreeItemDrag);
            projectTree.DragOver += new DragEventHandler(OnProjectTreeDragOver);
            projectTree.DragDrop += new DragEventHandler(OnProjectTreeDragDrop);
            MainDh.Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(OnEditingControlShowing);
            Proj2Dh.Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(OnEditingControlShowing);
            Proj3Dh.Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(OnEditingControlShowing);
            Proj4Dh.Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(OnEditingControlShowing);

            MenuPrint.DropDownItems.Insert(3, menuPrintTree);
            menuPrintTree.Click += new EventHandler(PrintTreeView);

            barProj.BtnV.Image = BRABERIO.Properties.Resources.Mode;
            BtnFukushaNavi.Text = MessageTranslator.TransMsg(33476);
            BtnFukushaNavi.Visible = false;
            // The button is moved from the navigation bar to the display bar. It is inserted again
            // at index 3 further down, which affects its place in barProj.
            BarNaviPnl.Items.Remove(BtnFukushaNavi);
            barProj.Items.Insert(3, BtnFukushaNavi);
            BtnFukushaNavi.Click += new EventHandler(ShowEditPanel);

            // The five "Org" fields are display only: their inner editors are made read-only and
            // given the read-only colour.
            EditOrgSeiban.EdtiEdCb0.ReadOnly = true;
            EditOrgSeiban.EdtiEdCb0.BackColor = AppGlobals.ReadOnlyColor;
            EditOrgBEda.EdtiEdCb0.ReadOnly = true;
            EditOrgBEda.EdtiEdCb0.BackColor = AppGlobals.ReadOnlyColor;
            EditOrgNDate.EdtiEdCb0.ReadOnly = true;
            EditOrgNDate.EdtiEdCb0.BackColor = AppGlobals.ReadOnlyColor;
            EditOrgJEda.EdtiEdCb0.ReadOnly = true;
            EditOrgJEda.EdtiEdCb0.BackColor = AppGlobals.ReadOnlyColor;
            EditOrgKVol.EdtiEdCb0.ReadOnly = true;
            EditOrgKVol.EdtiEdCb0.BackColor = AppGlobals.ReadOnlyColor;

            // SeibanPopup is a separate field from the lower-case seibanPopup above; it lives
            // inside EditOrgSeiban at a fixed 21×21 size and runs LoadOrgEditFields.
            EditOrgSeiban.Controls.Add(SeibanPopup);
            SeibanPopup.Image = BRABERIO.Properties.Resources.Torikomi;
            SeibanPopup.Top = 0;
            SeibanPopup.Size = new System.Drawing.Size(21, 21);
            SeibanPopup.FlatStyle = FlatStyle.Flat;
            SeibanPopup.FlatAppearance.BorderSize = 0;
            Hint00.SetToolTip(SeibanPopup, MessageTranslator.TransMsg(42017));
            SeibanPopup.Click += LoadOrgEditFields;

            EditNewSeiban.SetBx();
            EditNewSeiban.Controls.Add(ProjAddButton);
            ProjAddButton.Image = BRABERIO.Properties.Resources.NewOrder;
            ProjAddButton.Top = 0;
            ProjAddButton.Size = EditNewSeiban.EditDbBtn0.Size;
            // The added button sits just left of the control's own button with a one-pixel gap.
            // For example, if EditDbBtn0 has Left 100 and Width 21, the new Left is 100 − 21 − 1 =
            // 78, ending at 99.
            ProjAddButton.Left = EditNewSeiban.EditDbBtn0.Left - EditNewSeiban.EditDbBtn0.Width - 1;
            ProjAddButton.FlatStyle = FlatStyle.Flat;
            ProjAddButton.FlatAppearance.BorderSize = 0;
            ProjAddButton.Click += InitNewRecordFields;
            // The three "New" key fields share OnNewSeibanKeyDown.
            EditNewSeiban.EditDbEdt0.KeyDown += OnNewSeibanKeyDown;
            EditNewBEda.EditDbEdt0.KeyDown += OnNewSeibanKeyDown;
            EditNewJEda.EditDbEdt0.KeyDown += OnNewSeibanKeyDown;

            // Each _SearchBtnType is assigned before the matching SetBx call.
            EditNewBEda._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            EditNewBEda.SetBx();
            EditNewNDate._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
            EditNewNDate.SetBx();
            EditNewKVol._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            EditNewKVol.SetBx();
            EditNewJEda.SetBx();
            // The copy panel's confirm button runs OnCopyClick.
            EditPanel.BtnDo.Click += OnCopyClick;

            EditTeikPCode.SetBx();
            EditTeikPCode.Controls.Add(TeikButton);
            TeikButton.Image = BRABERIO.Properties.Resources.Torikomi;
            TeikButton.Top = 0;
            TeikButton.Size = new System.Drawing.Size(21, 21);
            TeikButton.FlatStyle = FlatStyle.Flat;
            TeikButton.FlatAppearance.BorderSize = 0;
            // Here the offset uses TeikButton's own width (21) rather than the host button's.
            // BringToFront then puts it above the host's other child controls so it is not hidden.
            TeikButton.Left = EditTeikPCode.EditDbBtn0.Left - TeikButton.Width - 1;
            TeikButton.BringToFront();
            Hint00.SetToolTip(TeikButton, MessageTranslator.TransMsg(42119));

            TeikButton.Click += LoadTeikEditFields;

            EditTeikSeiban.SetBx();
            // The three Teik key fields share OnTeikSeibanKeyDown.
            EditTeikSeiban.EditDbEdt0.KeyDown += OnTeikSeibanKeyDown;
            EditTeikBEda.EditDbEdt0.KeyDown += OnTeikSeibanKeyDown;
            EditTeikProjJEda.EditDbEdt0.KeyDown += OnTeikSeibanKeyDown;


            EditTeikSeibanNew.SetBx();
            EditTeikSeibanNew.Controls.Add(TeikAddButton);
            TeikAddButton.Image = BRABERIO.Properties.Resources.NewOrder;
            TeikAddButton.Top = 0;
            TeikAddButton.Size = EditTeikSeibanNew.EditDbBtn0.Size;
            TeikAddButton.Left = EditTeikSeibanNew.EditDbBtn0.Left - EditTeikSeibanNew.EditDbBtn0.Width - 1;
            TeikAddButton.FlatStyle = FlatStyle.Flat;
            TeikAddButton.FlatAppearance.BorderSize = 0;
            // InitNewRecordFields is shared by ProjAddButton, TeikAddButton and EdaAddButton.
            TeikAddButton.Click += InitNewRecordFields;
            // The "New" Teik key fields use their own OnTeikNewSeibanKeyDown.
            EditTeikSeibanNew.EditDbEdt0.KeyDown += OnTeikNewSeibanKeyDown;
            EditTeikBEdaNew.EditDbEdt0.KeyDown += OnTeikNewSeibanKeyDown;
            EditTeikProjJEdaNew.EditDbEdt0.KeyDown += OnTeikNewSeibanKeyDown;

            EditTeikBEda._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            EditTeikBEda.SetBx();
            EditTeikNDate._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
            EditTeikNDate.SetBx();
            EditTeikKVol._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            EditTeikProjJEda.SetBx();
            EditTeikKVol.SetBx();

            EditTeikPCodeNew.SetBx();
            EditTeikPCodeNew.Controls.Add(TeikNewButton);
            TeikNewButton.Image = BRABERIO.Properties.Resources.Torikomi;
            TeikNewButton.Top = 0;
            TeikNewButton.Size = new System.Drawing.Size(21, 21);
            TeikNewButton.FlatStyle = FlatStyle.Flat;
            TeikNewButton.FlatAppearance.BorderSize = 0;
            TeikNewButton.Left = EditTeikPCodeNew.EditDbBtn0.Left - TeikNewButton.Width - 1;
            TeikNewButton.BringToFront();
            Hint00.SetToolTip(TeikNewButton, MessageTranslator.TransMsg(42119));
            // TeikNewButton shares LoadTeikEditFields and the same tooltip text with TeikButton.
            TeikNewButton.Click += LoadTeikEditFields;
            EditTeikJEdaNew.SetBx();
            EditTeikBEdaNew.SetBx();
            EditTeikProjJEdaNew.SetBx();
            EditTeikNDateNew.SetBx();
            EditTeikKVolNew.SetBx();


            EdNewSeiban.SetBx();
            EdNewSeiban.Controls.Add(EdaAddButton);

            EdaAddButton.Image = BRABERIO.Properties.Resources.NewOrder;
            EdaAddButton.Top = 0;
            EdaAddButton.Size = EditNewSeiban.EditDbBtn0.Size;
            EdaAddButton.Left = EditNewSeiban.EditDbBtn0.Left - EditNewSeiban.EditDbBtn0.Width - 1;
            EdaAddButton.FlatStyle = FlatStyle.Flat;
            EdaAddButton.FlatAppearance.BorderSize = 0;
            EdaAddButton.Click += InitNewRecordFields;
            // These three fields react on Leave rather than KeyDown, through OnNewProjectLeave.
            EdNewSeiban.EditDbEdt0.Leave += OnNewProjectLeave;
            EdNewBEda.EditDbEdt0.Leave += OnNewProjectLeave;
            EdNewNextEda.EditDbEdt0.Leave += OnNewProjectLeave;

            EdNewCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            EdNewCode.SetBx();
            EdNewCode.EditDbEdt0.KeyDown += OnNewCodeKeyDown;
            EdNewName.SetBx();
            EdNewBEda.SetBx();
            EdNewNextEda.SetBx();
            BEdaFieldEdit.SetBx();
            JedaEdit.SetBx();

            EdNewNDate._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
            EdNewNDate.SetBx();
            EdNewKVol._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            EdNewKVol.SetBx();
            EdSeiban._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            EdSeiban.SetBx();
            // Leaving EdSeiban, JedaEdit or BEdaFieldEdit runs LoadCodeAndName. EdCode and EdName
            // are made read-only right after.
            EdSeiban.EditDbEdt0.Leave += LoadCodeAndName;
            EdCode.EditDbEdt0.KeyDown += OnCodeKeyDownLookup;
            JedaEdit.EditDbEdt0.Leave += LoadCodeAndName;
            BEdaFieldEdit.EditDbEdt0.Leave += LoadCodeAndName;
            EdCode.EditDbEdt0.ReadOnly = true;
            EdCode.EditDbEdt0.BackColor = AppGlobals.ReadOnlyColor;
            EdName.EditDbEdt0.ReadOnly = true;
            EdName.EditDbEdt0.BackColor = AppGlobals.ReadOnlyColor;
            // Removing TabSub and adding it back moves it to the last tab position.
            TabCntMain.TabPages.Remove(TabSub);
            TabCntMain.TabPages.Add(TabSub);
            // PSTATUS is locked in the main handler, and the sub handler is locked everywhere
            // except TEKIYOU.
            MainDh.SetReadOnlyAndColor("PSTATUS", true);
            SubDh.SetReadOnlyAndColor(true);
            SubDh.SetReadOnlyAndColor("TEKIYOU", false);
            BarSeibanHyouji.Items.Remove(BtnSOrder00);
            BarSeibanHyouji.Items.Remove(BtnPOrder00);
            BarSeibanHyouji.Items.Remove(BtnTreeSeib00);
            // Three buttons are removed first, so index 3 refers to the shortened item list.
            // EditJEda then takes EditEda00's width.
            BarSeibanHyouji.Items.Insert(3, EditJEda);
            EditJEda.Width = EditEda00.Width;
            EditEda00.BackColor = AppGlobals.Gray2;
            EditTreeBEda.BackColor = AppGlobals.Gray2;
            EditJEda.ToolTipText = MessageTranslator.TransMsg(34113);
            // Each item is inserted at index 0, so the final top order is menuMentBySlip,
            // menuCheckSeibMeis, menuCheckExistSlip.
            MenuDataKanri.DropDownItems.Insert(0, menuCheckExistSlip);
            MenuDataKanri.DropDownItems.Insert(0, menuCheckSeibMeis);
            MenuDataKanri.DropDownItems.Insert(0, menuMentBySlip);
            funcSelector.Image = BRABERIO.Properties.Resources.TreeView;
            BtnAdd00.ToolTipText = MessageTranslator.TransMsg(34502);
            BarDataKanri.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            SystemSettings.SetHint(mainButton, SystemSettings.KeyMainBtn);
            SystemSettings.SetHint(subButton, SystemSettings.KeySubBtn);
            // modeBox gets the name "NoColor" and a maroon text colour, and is added to the
            // preview panel header. Its Click runs MoveNode.
            modeBox.Text = MessageTranslator.TransMsg(3988); // 色無し
            modeBox.Name = "NoColor";
            modeBox.ForeColor = System.Drawing.Color.Maroon;
            previewPanel.Header.Items.Add(modeBox);
            previewPanel.BtnDo.Click += LoadCompare;
            previewPanel.BtnCancel.Click += ToggleTreeVisibility;
            previewPanel.BtnCancel.CheckOnClick = true;
            modeBox.Click += MoveNode;
            // Both comparison trees share the image list held by MainForm6.Instance.
            rightTree.ImageList = MainForm6.Instance.ImageForHikaku;
            leftTree.ImageList = MainForm6.Instance.ImageForHikaku;
            // btnMaster is disabled on a read-only form; ShowSelectionForm also returns early in
            // that case.
            btnMaster.Enabled = !ThisReadOnly;
            btnMaster.Image = BRABERIO.Properties.Resources.MasterI;
            btnItem.Click += ShowSelectionForm;
            btnTank.Click += ShowSelectionForm;
            btnJika.Click += ShowSelectionForm;
            dialogPanel.BtnDo.Click += OnSaveClick;
            dialogPanel.BtnCancel.Click += OnCancelClick;
            dialogPanel.Header.BtnTitle.Click += OnCancelClick;
            BtnLRRight.Visible = false;
            BtnLeftRightLeft.Visible = false;
            BarDousa.Items.Insert(3, BtnKahi);
            BarDousa.Items.Insert(4, modeComboBox);
            barProj.Items.Insert(3, BtnFukushaNavi);
            // Field names of the project table are collected and user fields are removed.
            // Iterating over a ToList copy lets Remove change priorRowColumns without altering the
            // sequence being enumerated. copyAddedRow becomes true if at least one user field was
            // removed.
            priorRowColumns = AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetFieldNameList;
            foreach (String key in priorRowColumns.ToList())
            {
                if (AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetField(key).isUserField)
                {
                    priorRowColumns.Remove(key);
                    copyAddedRow = true;
                }
            }
            // Same filtering for the EPBM table, which sets copyCurrentRow instead.
            currentRowColumns = AppStartup.Teigi.GetTable(AppStartup.EPBMTbl).GetFieldNameList;
            foreach (String key in currentRowColumns.ToList())
            {
                if (AppStartup.Teigi.GetTable(AppStartup.EPBMTbl).GetField(key).isUserField)
                {
                    currentRowColumns.Remove(key);
                    copyCurrentRow = true;
                }
            }

            // Each tooltip joins two translated messages with a CRLF line break.
            removeItemMenu.ToolTipText = MessageTranslator.TransMsg(47178) + "\r\n" + MessageTranslator.TransMsg(47179);
            menuStatusToKaijo.ToolTipText = MessageTranslator.TransMsg(47180) + "\r\n" + MessageTranslator.TransMsg(47179);
            menuStatusToHikitori.ToolTipText = MessageTranslator.TransMsg(47181) + "\r\n" + MessageTranslator.TransMsg(47179);
            menuStatusRollback.ToolTipText = MessageTranslator.TransMsg(47182) + "\r\n" + MessageTranslator.TransMsg(47183);
        }

        /// <summary>
        /// Runs the base step first, then puts codeEditButton into EditMainCode, which Each_Load
        /// has already replaced with the main panel's CODE control. The button is placed just left
        /// of that control's own button, using the same offset as ProjAddButton, and starts hidden.
        /// </summary>
        public override void Each_AfterLoad()
        {
            base.Each_AfterLoad();
            EditMainCode.Controls.Add(codeEditButton);
            codeEditButton.Image = BRABERIO.Properties.Resources.NewOrder;
            codeEditButton.Top = 0;
            codeEditButton.Size = EditMainCode.EditDbBtn0.Size;
            codeEditButton.Left = EditMainCode.EditDbBtn0.Left - EditMainCode.EditDbBtn0.Width - 1;
            codeEditButton.FlatStyle = FlatStyle.Flat;
            codeEditButton.FlatAppearance.BorderSize = 0;
            codeEditButton.Click += OnMakeCodeFromNaviClick;
            codeEditButton.Visible = false;
        }

        /// <summary>
        /// Opens one of three master search forms, chosen by comparing the sender with the buttons
        /// by reference, so that rows can be dragged from it into the project tree. Does nothing on
        /// a read-only form. masterData is created on first use and then shared with the opened
        /// form through SetCanDrag.
        /// </summary>
        private void ShowSelectionForm(object sender, EventArgs e)
        {
            if (ThisReadOnly)
            {
                return;
            }
            if (masterData == null)
            {
                masterData = new DataRowEditor();
            }
            //右側のツリーから資源をドラッグアンドドロップして追加しようとするときに必要
            projectTree.AllowDrop = true;

            if (sender == btnItem)
            {
                // Data from a different master is dropped: if masterData has columns but its tName
                // is neither the head nor the item table, a fresh editor replaces it. An editor
                // with no columns is kept whatever its tName. For example, after a drag from the
                // tank form, clicking btnItem finds tName equal to the tank table and starts a new
                // editor.
                if (TextExtensions.NotIn(masterData.tName, new string[] { AppStartup.HeadTbl, AppStartup.ItemTbl }) && masterData.Table.Columns.Count > 0)
                {
                    //前回のデータをクリア
                    masterData = new DataRowEditor();
                }
                ClickInvoker.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem, null);
                SItemForm.Instance.SetCanDrag(masterData);
                // Each form gets a fixed filter on h.DOSEIBAN: the item form excludes 4, and the
                // tank and jika forms require 2. Each form also has its BtnTekiyou01 and
                // multi-select disabled and this form set as OwnerFrm.
                SItemForm.Instance.andWhere = " not h.DOSEIBAN=4 ";
                SItemForm.Instance.BtnTekiyou01.Enabled = false;
                SItemForm.Instance.BarMultiSelect.Enabled = false;
                SItemForm.Instance.BringToFront();
                SItemForm.Instance.OwnerFrm = this;
            }
            else if (sender == btnTank)
            {
                if (TextExtensions.NotIn(masterData.tName, new string[] { AppStartup.TankTbl }) && masterData.Table.Columns.Count > 0)
                {
                    //前回のデータをクリア
                    masterData = new DataRowEditor();
                }
                ClickInvoker.FormShow(AllocationForm3.FormType, null, "", AppStartup.FileLib.fcSTank, null);
                AllocationForm3.Current.SetCanDrag(masterData);
                AllocationForm3.Current.andWhere = " h.DOSEIBAN=2 ";
                AllocationForm3.Current.BtnTekiyou01.Enabled = false;
                AllocationForm3.Current.BarMultiSelect.Enabled = false;
                AllocationForm3.Current.BringToFront();
                AllocationForm3.Current.OwnerFrm = this;
            }
            else if (sender == btnJika)
            {
                if (TextExtensions.NotIn(masterData.tName, new string[] { AppStartup.JikaTbl }) && masterData.Table.Columns.Count > 0)
                {
                    //前回のデータをクリア
                    masterData = new DataRowEditor();
                }
                ClickInvoker.FormShow(ApplyOrderForm.FormType, null, "", AppStartup.FileLib.fcSJika, null);
                ApplyOrderForm.Instance.SetCanDrag(masterData);
                ApplyOrderForm.Instance.andWhere = " h.DOSEIBAN=2 ";
                ApplyOrderForm.Instance.BtnTekiyou01.Enabled = false;
                ApplyOrderForm.Instance.BarMultiSelect.Enabled = false;
                ApplyOrderForm.Instance.BringToFront();
                ApplyOrderForm.Instance.OwnerFrm = this;
            }
        }

        /// <summary>
        /// Every step runs only when CaleOpened is true.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            if (CaleOpened)
            {
                RbanFilterCheck.Checked = true;
                StatusFilterCheck.Checked = false;

                // If the sub-panel toggle is checked while the splitter sits at 0, it is unchecked
                // and then clicked through ClickInvoker, so the toggle's own handler runs again.
                if (subPanelBar.BtnV.Checked && BasePnlCenter.SplitterDistance == 0)
                {
                    subPanelBar.BtnV.Checked = false;
                    ClickInvoker.Click(subPanelBar.BtnV, true);
                }
                funcSelector.Checked = false;

                // Because of the else-if, a missing option takes priority over a missing
                // permission: the button is disabled and the tooltip gives only the first reason
                // that applies.
                if (!AppStartup.Opt.Seiban)
                {
                    mainButton.Enabled = false;
                    mainButton.ToolTipText = MessageTranslator.TransMsg(34503);
                }
                else if (!PermissionChecker.MyKengenRW(AppStartup.FileLib.fcSeibanTenkai))
                {
                    mainButton.Enabled = false;
                    mainButton.ToolTipText = MessageTranslator.TransMsg(34504);
                }
                if (!AppStartup.Opt.BMInfo)
                {
                    btnInfo.Enabled = false;
                    btnInfo.ToolTipText = MessageTranslator.TransMsg(35620);
                }
                else if (!PermissionChecker.MyKengenRW(AppStartup.FileLib.fcMInfo))
                {
                    btnInfo.Enabled = false;
                    btnInfo.ToolTipText = MessageTranslator.TransMsg(35621);
                }
                // MenuTree is disabled if either the Proj option or read-write permission for the
                // project function is missing.
                if (!AppStartup.Opt.Proj || !PermissionChecker.MyKengenRW(AppStartup.FileLib.fcProje))
                {
                    MenuTree.Enabled = false;
                }
                // Both the combo box and the text box of EditPStatus update the status pull-down
                // on Enter and restore it on Leave.
                EditPStatus.EditDbCmb0.Enter += UpdatePStatusPullDown;
                EditPStatus.EditDbEdt0.Enter += UpdatePStatusPullDown;
                EditPStatus.EditDbCmb0.Leave += RestorePStatusPullDown;
                EditPStatus.EditDbEdt0.Leave += RestorePStatusPullDown;
                EditMainCode.EditDbBtn0.Visible = false;
            }
        }

        /// <summary>
        /// Empties every EditDbControl in the navigation panel, skipping other child controls, and
        /// then clears the navigation handler's table.
        /// </summary>
        public void ClearPnlNaviMeisai()
        {
            foreach (Control cls in PnlNaviMeisai.Controls)
            {
                if (cls is EditDbControl)
                {
                    ((EditDbControl)cls)._StrVal = "";
                }
            }
            ProjNaviDh.Database.Clear(null);
        }

        /// <summary>
        /// Prints the project tree from its top node. If the tree has no TopNode, a message is
        /// shown and nothing is printed. The title is a translated prefix followed by the node's
        /// seiban, two spaces and its name.
        /// </summary>
        private void PrintTreeView(object sender, EventArgs e)
        {
            if (projectTree.TopNode == null)
            {
                //構想部品表を印刷するには計画対象をツリーに反映する必要
                UiMessages.MsgS(MessageTranslator.TransMsg(39910));
                return;
            }

            TreeViewBuilder tfm = new TreeViewBuilder();
            TreeNode trNode = tfm.GetTopNode(projectTree.TopNode);
            String trTitle = MessageTranslator.TransMsg(39944) + GetNodeSeiban(trNode) + "  " + GetNodeName(trNode);
            TreePrinter oKtp = new TreePrinter(-1);
            oKtp.StartTreePrint(projectTree, trNode, TreePrinter.TTreeMode.Proj, trTitle);
        }

        #region 最新指示工程　最新指示かの制御

        
        /// <summary>
        /// Cancels a status for the selected project row. The sender picks the status:
        /// removeItemMenu gives 8, menuStatusToKaijo gives 7, menuStatusToHikitori gives 6. The
        /// code and its display text are stored in DelStatusValue and DelStatusDisp, the main
        /// handler's delete is run through its nvDel button, and the tree is rebuilt. The finally
        /// block resets both fields to "" and 0 after every outcome, including early returns and
        /// exceptions.
        /// </summary>
        private void ApplyDeleteStatus(object sender, EventArgs e)
        {
            try
            {
                // Stops when nothing is selected or the selection has no code. The project text is
                // appended to the message only when selectedData itself exists.
                if (TextExtensions.isNull(selectedData) || TextExtensions.isNull(selectedData.Code))
                {
                    //[47196]「選択されていません。」
                    UiMessages.MsgS(MessageTranslator.TransMsg(47196) + (TextExtensions.isNull(selectedData) ? "" : "\r\n" + SqlHelper.MakeProjMsg(selectedData.SeibanText, selectedData.Code, selectedData.Eda2, selectedData.BEda)));
                    return;
                }
                // The selection must still match the main record. Code is compared with Seiban,
                // Eda2 with BEda, and BEda with JobBranch. Convert.ToInt32 on a non-numeric value
                // throws, and the catch block reports it.
                if (selectedData.Code != MainDh.Database.Seiban || selectedData.Eda2 != Convert.ToInt32(MainDh.Database.BEda) || selectedData.BEda != Convert.ToInt32(MainDh.Database.JobBranch))
                {
                    //カーソルを動かしました。
                    if (MainDh.Database.RecordCount <= 0 || MainData.Table.Select("SEIBAN=" + SqlHelper.MojiInsS(selectedData.Code) + " and BEDA=" + selectedData.Eda2.ToString() + " and JEDA=" + selectedData.BEda.ToString() + " and RBAN=0").Length == 0)
                    {
                        //行データが消えたか、レコード移動しました
                        UiMessages.MsgS(MessageTranslator.TransMsg(47197) + "\r\n" + SqlHelper.MakeProjMsg(selectedData.SeibanText, selectedData.Code, selectedData.Eda2, selectedData.BEda));
                        return;
                    }
                    //レコード移動時にエラーです。やり直してください。
                    UiMessages.MsgS(MessageTranslator.TransMsg(47198) + "\r\n" + SqlHelper.MakeProjMsg(selectedData.SeibanText, selectedData.Code, selectedData.Eda2, selectedData.BEda));
                    return;
                }
                if ((object)sender == removeItemMenu)
                {
                    DelStatusDisp = MessageTranslator.TransMsg(3770); //"着手取消";
                    DelStatusValue = 8;
                }
                else if ((object)sender == menuStatusToKaijo)
                {
                    DelStatusDisp = MessageTranslator.TransMsg(3404); //"確定取消";
                    DelStatusValue = 7;
                }
                else if ((object)sender == menuStatusToHikitori)
                {
                    DelStatusDisp = MessageTranslator.TransMsg(47184);//"工程複写";
                    DelStatusValue = 6;
                }
                // Runs after the status fields are set, so the delete performed through nvDel can
                // read them before finally resets them.
                Dh_Del_Click(MainDh.nvDel, null);
                //木を作り直す
                StartMakeTrVw(lastSearchSeiban, savedSeiban, savedJEda);
            }
            catch (Exception ex)
            {
                // Any exception from the checks, the delete or the tree rebuild is reported with
                // message 47185 and not rethrown.
                AppStartup.Err.Show(MessageTranslator.TransMsg(47185), ex, 0);
                //[47185]「登録メニュー取消」でエラー
            }
            finally
            {
                DelStatusDisp = "";
                DelStatusValue = 0;
            }
        }

        #endregion

    }
}
