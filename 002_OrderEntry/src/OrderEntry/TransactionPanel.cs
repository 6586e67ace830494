/*
 * Implements a movable, resizable panel with a header strip of close, do, cancel and minimize
 * buttons, which is shown and hidden through the Switch overloads and can host commit and rollback
 * of a named database transaction. Showing the panel runs ReadPos, which lays out the header
 * buttons through SetBtns and restores the saved bounds. Hiding it runs WritePos, which saves the
 * bounds for the current user. The first paint runs once and wires header dragging, docks child
 * panels and moves the panel onto its form. When isEnv is set, the panel fills a docked form
 * instead: dragging, resizing and position saving are skipped, and closing restores MotoPnl or
 * closes the form. Drag start points and form size live in static fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
    /// <summary>
    /// Dpnl is Drag-Form.
    /// </summary>
    public partial class TransactionPanel : Panel {
        /// <summary>
        /// Set by callers or at first paint when the host form is a BaseDockForm. When true, drag
        /// and resize handlers return early, ReadPos and WritePos skip the saved position, and
        /// hiding closes the form or hands back to MotoPnl.
        /// </summary>
        public bool isEnv;

        /// <summary>
        /// Edge flags chosen by On_MovingMove1 from the cursor's distance to each edge. They are
        /// recomputed only while isMoving is false, so they stay fixed during a drag.
        /// </summary>
        bool resizeTop;
        bool resizeLeft;
        bool resizeRight;
        bool resizeBottom;
        /// <summary>
        /// True from a mouse down on the header or body until mouse up or leave. While set, the
        /// edge flags and cursor shape are not recomputed.
        /// </summary>
        bool isMoving;

        AppGlobals.DPnlStyle panelStyle;
        public AppGlobals.DPnlStyle _DPnlStyle {
            get {
                return panelStyle;
            }
            set {
                panelStyle = value;
            }
        }


        /// <summary>
        /// Public fields, so writing them directly bypasses the write-once rule of the
        /// OriginalHeight and OriginalWidth properties.
        /// </summary>
        public int _OriginalHeight;
        public int _OriginalWidth;

        /// <summary>
        /// 現在のサイズの Height を取得、設定する(Designer専用)
        /// </summary>
        public int OriginalHeight {
            get {
                return _OriginalHeight;
            }
            set {
                // Only the first assignment while the field is 0 sticks. ReadPos assigns the
                // current Height on every show, so the size from the first show is kept and later
                // used to restore from minimize and as the fallback size.
                if (_OriginalHeight == 0) {
                    _OriginalHeight = value;
                }
            }
        }

        /// <summary>
        /// 現在のサイズの Width を取得、設定する (Designer専用) 
        /// </summary>
        public int OriginalWidth {
            get {
                return _OriginalWidth;
            }
            set {
                if (_OriginalWidth == 0) {
                    _OriginalWidth = value;
                }
            }
        }

        /// <summary>
        /// Proxies the header title text. WritePos also stores it with the saved position.
        /// </summary>
        public string _HeaderText {
            get {
                return Header.BtnTitle.Text;
            }
            set {
                Header.BtnTitle.Text = value;
            }
        }
        public string _BtnDoText {
            get {
                return BtnDo.Text;
            }
            set {
                BtnDo.Text = value;
            }
        }
        public string _BtnCancelText {
            get {
                return BtnCancel.Text;
            }
            set {
                BtnCancel.Text = value;
            } 
        }

        /// <summary>
        /// Forwarded to the header strip. At first paint, false also hides BtnClose.
        /// </summary>
        public bool _CanClose {
            get {
                return Header._CanClose;
            }
            set {
                Header._CanClose = value;
            }
        }

        public HeaderStrip Header;
        
        public MacroButton BtnClose;
        public MacroButton BtnDo;
        public ToolStripLabel Spacer1;
        public MacroButton BtnCancel;
        public ToolStripLabel Spacer2;
        /// <summary>
        /// Created here but added to the header only by SetBtns, for the Jyoplu style and the panel
        /// names it tests.
        /// </summary>
        public MacroButton BtnClear_Jyoku = new MacroButton();
        public MacroButton BtnAnd_Jyoku = new MacroButton();
        public MacroButton BtnOr_Jyoku = new MacroButton();
        public ToolStripLabel LblSpc_Jyoku = new ToolStripLabel();

        /// <summary>
        /// Added to the header by the constructor. Its Tag holds the height before minimizing; null
        /// or 0 means not minimized.
        /// </summary>
        public MacroButton BtnMini = new MacroButton();
        public MacroButton BtnSearchUe = new MacroButton();
        public MacroButton BtnSearchSita = new MacroButton();

        private Color headerFontColor = SystemColors.ControlText;

        /// <summary>
        /// Panel that this one took over a docked form from, set by Switch(TransactionPanel) and
        /// shown again when this panel hides while isEnv is true.
        /// </summary>
        public TransactionPanel MotoPnl;

        private int minimizedHeight = 0;
        private string transName = "";

        /// <summary>
        /// Static, so every instance shares them. The header's mouse down writes them, and the body
        /// mouse down and SizeChanged overwrite some of them.
        /// </summary>
        private static int startX, startY, formWidth, formHeight;


        /// <summary>
        /// Horizontal drag keeps more than 20 px of the panel inside the form. Vertical drag keeps
        /// the top above the form height minus BottomMargin.
        /// </summary>
        private const  int EdgeMargin = 20;
        private const int BottomMargin = 50;

        private bool isDragged = false;

        private IContainer components;
        private MacroButton2 hiddenButton;

        /// <summary>
        /// Services are read from static holders when each instance is constructed.
        /// </summary>
        protected AppUtilities util = AppStartup.Ui;
        protected FormManager envHelper = SharedState.Vocabulary;
        protected ContStore contRecords = AppStartup.ClientDb;
        protected global::AlneNix.AppSettings config = AppStartup.Network;

        /// <summary>
        /// Lets On_FirstPaint do its setup on the first paint only.
        /// </summary>
        private bool isFirstPaint = true;
        /// <summary>
        /// Lets SetBtns attach the commit and rollback handlers only once, although it runs on
        /// every show.
        /// </summary>
        public bool FirstFlg = true;

        private DataHouseControl dataHouse;

        public TransactionPanel() {
            InitializeComponent();
            if (!DesignMode) {
                // Starts hidden at runtime; a Switch call shows it.
                Visible = false;
            }

            BtnMini.Text = "-";
            BtnMini.Font = new System.Drawing.Font("MS UI Gothic", 15, FontStyle.Bold);
            BtnMini.Name = "BtnMini";
            BtnMini.Alignment = ToolStripItemAlignment.Right;
            BtnMini.Click += new EventHandler(On_BtnMini_Click);
            Header.Items.Add(BtnMini);

            // The minimum height keeps the header visible. For example, a 25 px header at Top 0
            // gives a minimum of 28. A minimized panel is the header height plus 12.
            MinimumSize = new System.Drawing.Size(100, Header.Height + Header.Top + 3);
            minimizedHeight = Header.Height + 12;

            BtnClose.Font = new System.Drawing.Font("MS UI Gothic", 9, FontStyle.Bold);

            Header.BtnTitle.Click += new EventHandler(BtnTitle_Click);
        }

        /// <summary>
        /// Clicking the header title closes the panel the same way the close button does.
        /// </summary>
        public void BtnTitle_Click(object sender, EventArgs e) {
            On_BtnClose_Click(null, null);
        }

        /// <summary>
        /// Runs from ReadPos on each show. NoBtn removes do, cancel and both spacers. Jyoplu keeps
        /// only BtnDo, then inserts extra buttons when the panel name matches. InTrans disables do
        /// and cancel until SetTrans enables them. Any other style shows cancel and the spacers. A
        /// header color setting then replaces the BtnDo text color.
        /// </summary>
        public void SetBtns() {
            if (DesignMode) {
                return;
            }

            if (panelStyle == AppGlobals.DPnlStyle.NoBtn) {
                Header.Items.Remove(BtnDo);
                Header.Items.Remove(Spacer1);
                Header.Items.Remove(BtnCancel);
                Header.Items.Remove(Spacer2);
            } else if (panelStyle == AppGlobals.DPnlStyle.Jyoplu) {
                Header.Items.Remove(Spacer1);
                Header.Items.Remove(BtnCancel);
                Header.Items.Remove(Spacer2);

                if (this.Name == "DPnlJyoku") {

                    BtnClear_Jyoku.Text = MessageTranslator.TransMsg(3944);
                    // Insert positions are fixed indexes in Header.Items, so they depend on how
                    // many items the header already holds. Adding items before them shifts where
                    // these land.
                    Header.Items.Insert(7, BtnClear_Jyoku);
                    LblSpc_Jyoku.Text = " ";
                    Header.Items.Insert(8, LblSpc_Jyoku);
                    BtnAnd_Jyoku.Text = "and";
                    Header.Items.Insert(9, BtnAnd_Jyoku);
                    BtnAnd_Jyoku.AccessibleName = "ao";
                    BtnAnd_Jyoku.CheckOnClick = true;


                    BtnOr_Jyoku.Text = "or";
                    Header.Items.Insert(10, BtnOr_Jyoku);
                    BtnOr_Jyoku.AccessibleName = "ao";
                    BtnOr_Jyoku.CheckOnClick = true;

                    BtnDo.Checked = false;
                    // And is checked by default when neither choice is checked. The clear handler
                    // is attached only inside this branch.
                    if (!BtnAnd_Jyoku.Checked && !BtnOr_Jyoku.Checked) {
                        BtnAnd_Jyoku.Checked = true;
                        BtnClear_Jyoku.Click += new EventHandler(f_BtnClear_Jyoku_Click);
                    }
                } else if (this.Name == "dPnlSearch") {

                    BtnSearchSita.Text = "Sita";
                    BtnSearchSita.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    BtnSearchSita.Image = BRABERIO.Properties.Resources.Sita;
                    Header.Items.Insert(6, BtnSearchSita);

                    BtnSearchUe.Text = "Ue";
                    BtnSearchUe.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    BtnSearchUe.Image = BRABERIO.Properties.Resources.Ue;
                    Header.Items.Insert(7, BtnSearchUe);

                    BtnClear_Jyoku.Text = MessageTranslator.TransMsg(3944);
                    Header.Items.Insert(8, BtnClear_Jyoku);
                    LblSpc_Jyoku.Text = " ";
                    Header.Items.Insert(9, LblSpc_Jyoku);
                    BtnAnd_Jyoku.Text = "and";
                    Header.Items.Insert(10, BtnAnd_Jyoku);
                    BtnAnd_Jyoku.AccessibleName = "ao";
                    BtnAnd_Jyoku.CheckOnClick = true;


                    BtnOr_Jyoku.Text = "or";
                    Header.Items.Insert(11, BtnOr_Jyoku);
                    BtnOr_Jyoku.AccessibleName = "ao";
                    BtnOr_Jyoku.CheckOnClick = true;

                    BtnDo.Checked = false;
                    if (!BtnAnd_Jyoku.Checked && !BtnOr_Jyoku.Checked) {
                        BtnAnd_Jyoku.Checked = true;
                        BtnClear_Jyoku.Click += new EventHandler(f_BtnClear_Jyoku_Click);
                    }
                }
            } else if (panelStyle == AppGlobals.DPnlStyle.InTrans) {
                Spacer1.Visible = true;

                BtnDo.Text = MessageTranslator.TransMsg(10252);
                BtnDo.Enabled = false;
                BtnCancel.Enabled = false;

                // Without this flag, each show would add another handler, and one click would
                // commit or roll back several times.
                if (FirstFlg) {
                    BtnDo.Click += new EventHandler(On_DBComit);
                    BtnCancel.Click += new EventHandler(On_DBRoleBack);
                    FirstFlg = false;
                }
                Spacer2.Visible = true;
            } else {
                Spacer1.Visible = true;

                BtnCancel.Visible = true;
                Spacer2.Visible = true;
            }

            if (config.SetPanelHeaderColor) {
                headerFontColor = AppGlobals.BarFontColor;
            }
        }

        /// <summary>
        /// Toggles minimize. Example: at Height 300, Tag becomes 300 and Height drops to
        /// minimizedHeight. The next click restores 300, because 300 is larger than the current
        /// height. If the panel was made taller while minimized, it falls back to OriginalHeight
        /// and, for the form's SQL panel, resets the splitter too. That branch requires the host
        /// form to be a DataEntryForm.
        /// </summary>
        public void On_BtnMini_Click(object sender, EventArgs e) {
            if (BtnMini.Tag == null || (int)BtnMini.Tag == 0) {
                BtnMini.Tag = this.Height;
                this.Height = minimizedHeight;
                BtnMini.Checked = true;
            } else {

                if ((int)BtnMini.Tag > this.Height) {
                    this.Height = (int)BtnMini.Tag;
                } else {
                    DataEntryForm f = (DataEntryForm)this.FindForm();
                    if (this == f.DPanelSQL) {
                        f.SqlPanel.SplitterDistance = OriginalHeight;
                    }
                    this.Height = OriginalHeight;
                }
                BtnMini.Tag = 0;
                BtnMini.Checked = false;
            }
        }


        private void f_BtnClear_Jyoku_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// When DoCommit is false, nothing changes. With ComitRbOnly true, only do and cancel are
        /// enabled and the title and close buttons are disabled, so the panel must be left by
        /// commit or rollback.
        /// </summary>
        public void SetTrans(bool ComitRbOnly, string _TransName, DataHouseControl _dh = null, bool DoCommit = true) {
            if (!DoCommit) {
                return;
            }
            dataHouse = _dh;
            transName = _TransName;
            Header.BtnTitle.Enabled = !ComitRbOnly;
            BtnClose.Enabled = !ComitRbOnly;
            BtnDo.Enabled = ComitRbOnly;
            BtnCancel.Enabled = ComitRbOnly;
        }

        /// <summary>
        /// Ends the named transaction on ReportDb for the user admin form, on ClientDb when the
        /// active table is ContTbl, and always on LedgerDb, then closes the panel.
        /// </summary>
        public void On_DBComit(object sender, EventArgs e) {
            if (AppGlobals.SystemMode != TSystemMode.Normal) {
                if (this.FindForm() != null && this.FindForm() == ItemMasterForm2.Instance) {
                    // Outside normal system mode on the item master form, 51 or more rows in
                    // HeadTbl block the commit. The message is shown and the transaction stays
                    // open; at 50 rows it proceeds.
                    if (50 < AppStartup.LedgerDb.GetInt("select count(*) from " + AppStartup.HeadTbl)) {
                        util.MsgS(MessageTranslator.TransMsg(35859) + "\r\n" + MessageTranslator.TransMsg(35861));
                        return;
                    }
                }
            }
            if (this.FindForm() != null && this.FindForm() == UserAdminForm.Current) {
                AppStartup.ReportDb.EndTrans(transName);
            }
            if (this.FindForm() != null && this.FindForm() is DataEntryForm && ((DataEntryForm)this.FindForm()).ActiveDh.Database.tName == AppStartup.ContTbl) {
                AppStartup.ClientDb.EndTrans(transName);
            }
            AppStartup.LedgerDb.EndTrans(transName);
            On_BtnClose_Click(sender, e);
        }

        /// <summary>
        /// Rolls back on the same databases that commit would end, closes the panel, then reloads
        /// data. It uses the stored data house when there is one, otherwise the DataEntryForm's
        /// Redisplay.
        /// </summary>
        public void On_DBRoleBack(object sender, EventArgs e) {
            if (this.FindForm() != null && this.FindForm() == UserAdminForm.Current) {
                AppStartup.ReportDb.RBTrans(transName, ErrorHandler.CancelException);
            }
            if (this.FindForm() != null && this.FindForm() is DataEntryForm && ((DataEntryForm)this.FindForm()).ActiveDh.Database.tName == AppStartup.ContTbl) {
                AppStartup.ClientDb.RBTrans(transName, ErrorHandler.CancelException);
            }
            AppStartup.LedgerDb.RBTrans(transName, ErrorHandler.CancelException);
            On_BtnClose_Click(sender, e);
            if (dataHouse != null) {
                dataHouse.GetAllData();
            } else if (this.FindForm() != null && this.FindForm() is DataEntryForm) {
                DataEntryForm f = (DataEntryForm)this.FindForm();
                f.Redisplay(0);
                // The parts structure form also clears its list and refreshes its binding source
                // so rolled-back rows disappear.
                if (f == PartsStructureForm.Current) {
                    AllocationLine.MentHikiList.Clear();
                    ((PartsStructureForm)f).bSrc.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Starts from this panel. Descends into the selected tab of the first TabControl child,
        /// but the first direct Panel child, when one exists, replaces that result.
        /// </summary>
        private Control FindInnerPanel(Control parent) {
            Control f = this;
            foreach (Control child in parent.Controls) {
                if (child is TabControl) {
                    f = ((TabControl)child).SelectedTab;
                    f = this.FindInnerPanel(f);
                    break;
                }
            }
            foreach (Control child in parent.Controls) {
                if (child is Panel) {
                    f = child;
                    break;
                }
            }
            return f;
        }



        /// <summary>
        /// Shared close path for the title, commit and rollback. Errors from hiding are shown in a
        /// message instead of being thrown.
        /// </summary>
        public void On_BtnClose_Click(object sender, EventArgs e) {
            try {
                Switch(false);
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29060), ex);
            }
        }


        /// <summary>
        /// Acts only when the panel is visible and docked in a form. It focuses the header and
        /// selects BtnDo when it is visible.
        /// </summary>
        public void SetFocus() {
            if (Visible && isEnv) {
                Header.Focus();
                if (BtnDo.Visible) {
                    BtnDo.Select();
                }
            }
        }
        /// <summary>
        /// 1 shows, -1 hides, and any other value toggles. Hiding a docked panel closes its form
        /// when there is no MotoPnl. Otherwise it gives the form back to MotoPnl, resizing the form
        /// to that panel's width plus 7 and its height plus its header height. Both paths reset
        /// BtnDo's color, and hiding also clears the form's AcceptButton.
        /// </summary>
        public void Switch(int sw) {

            bool f = false;
            if (sw == 1) {
                f = true;
            } else if (sw == -1) {
                f = false;
            } else {
                f = !Visible;
            }

            if (f) {
                Visible = true;
                BringToFront();
                Focus();
                if (FindForm() != null && BtnDo.Name != "NoColor") {
                    BtnDo.ForeColor = headerFontColor;
                }
                SetFocus();
            } else {

                if (isEnv) {
                    if (MotoPnl == null) {
                        this.FindForm().Close();
                    } else {
                        Visible = false;
                        Dock = DockStyle.None;
                        MotoPnl.Left = 0;
                        MotoPnl.Top = 0;
                        // Requires the host form to be a BaseDockForm.
                        Control c = (BaseDockForm)this.FindForm();
                        c.Width = MotoPnl.Width + 7;
                        c.Height = MotoPnl.Height + MotoPnl.Header.Height;
                        MotoPnl.Dock = DockStyle.Fill;
                        MotoPnl.Visible = true;
                        MotoPnl.BringToFront();
                    }
                } else {
                    Visible = false;
                }

                if (FindForm() != null) {
                    FindForm().AcceptButton = null;
                    BtnDo.ForeColor = headerFontColor;
                }
                if (FindForm() != null && BtnDo.Name != "NoColor") {
                    BtnDo.ForeColor = headerFontColor;
                }
            }

        }
        /// <summary>
        /// Toggles visibility.
        /// </summary>
        public void Switch() {
            Switch(0);
        }
        /// <summary>
        /// true shows and false hides, without toggling.
        /// </summary>
        public void Switch(bool sw) {
            if (sw) {
                Switch(1);
            } else {
                Switch(-1);
            }
        }
        /// <summary>
        /// Toggles, then focuses the given control if the panel ended up visible.
        /// </summary>
        public void Switch(Control cnt) {
            Switch(0);
            if (Visible && cnt != null) {
                cnt.Focus();
            }
        }
        /// <summary>
        /// Toggles, and if now visible, takes the docked form over from the given panel. It hides
        /// that panel, fills the form, and sizes the form to this panel's width plus 7 and height
        /// plus header height plus 5. The remembered MotoPnl is restored on hide.
        /// </summary>
        public void Switch(TransactionPanel _MotoPnl) {
            Switch(0);

            if (Visible) {
                MotoPnl = _MotoPnl;

                MotoPnl.Visible = false;
                MotoPnl.Dock = DockStyle.None;
                Left = 0;
                Top = 0;
                Control c = (BaseDockForm)this.FindForm();
                c.Width = this.Width + 7;
                c.Height = this.Height + this.Header.Height + 5;
                Dock = DockStyle.Fill;
                Visible = true;
                BringToFront();
            }
        }


        /// <summary>
        /// Switch(1) can raise VisibleChanged, which runs ReadPos and SetBtns. For InTrans, that
        /// disables do and cancel, so SetTrans must run afterwards to enable them. BtnCancel is
        /// handed to LedgerDb first.
        /// </summary>
        public void ShowTrans(string _TransName, DataHouseControl _dh = null) {
            AppStartup.LedgerDb.PanelButton = BtnCancel;
            Switch(1);
            SetTrans(true, _TransName, _dh, true);
        }


        /// <summary>配下の入力項目のタブ順を、画面上の位置の順に並べ直す。</summary>
        protected void SetTabIndex() {
            // Orders text boxes by a key of Top*1000+Left, so rows come first and then columns.
            // Example: a box at Top 40, Left 10 (key 40010) precedes one at Top 40, Left 120 (key
            // 40120). Equal keys are bumped by 1 until free. Indexes restart from the smallest
            // TabIndex found, and only direct children are touched.
            if (this is SiboriPanel) {
                return;
            }

            SortedList<int, Control> br = new SortedList<int, Control>();
            int f1 = 0;
            int f = 999999;
            foreach (Control f2 in Controls) {
                if (f2 is TextBoxWithLabel) {
                    f1 = f2.Top * 1000 + f2.Left;
                    for (; br.ContainsKey(f1); f1++) { }
                    br.Add(f1, f2);
                    if (f > f2.TabIndex) {
                        f = f2.TabIndex;
                    }
                }
            }
            foreach (Control f3 in br.Values) {
                ((TextBoxWithLabel)f3).TabIndex = f;
                f++;
            }
        }


        /// <summary>
        /// Skipped in design mode, without a form, or on a BaseDockForm. Showing loads the saved
        /// position. Hiding restores the pre-minimize height, saves the position and saves the
        /// control environment.
        /// </summary>
        protected virtual void On_VisibleChanged(object sender, EventArgs e) {
            if (DesignMode) {
                return;
            }
            Object f = FindForm();
            if (f == null) {
                return;
            }
            if (f is BaseDockForm) {
                return;
            }

            if (Visible) {
                ReadPos();
                BtnMini.Checked = false;
            } else {
                // BtnMini stays checked here, so WritePos then only unchecks it and returns
                // without saving a position.
                if (BtnMini.Tag != null && (int)BtnMini.Tag != 0) {
                    Height = (int)BtnMini.Tag;
                    BtnMini.Tag = 0;
                }
                WritePos();

                if (!DesignMode) {
                    envHelper.AllWriteControlEnv(this);
                }
            }
        }

        /// <summary>
        /// For a Panel child, docking it to Fill measures the available area. It is then undocked,
        /// placed 3 px below the header and shortened so it ends at the same bottom. The TabControl
        /// path uses fixed padding instead. Example: a 364 by 129 panel with a 25 px header gives
        /// Width 358 and Height 96. Both paths anchor all four sides so the child resizes with the
        /// panel.
        /// </summary>
        private void SetDock(Control c1) {
            int w, h, left;
            if (c1 is Panel) {

                //mod 2018/01 DPnlを埋める様にした。
                c1.Dock = DockStyle.Fill;
                w = c1.Width;
                h = c1.Height - Header.Height;
                left = c1.Left;
                c1.Dock = DockStyle.None;
                c1.Left = left;
                c1.Top = Header.Bottom + 3;
                c1.Width = w;
                c1.Height = h - 3;

                c1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            } else {
                const int Lpadding = 2;
                const int WPadding = 6;
                const int WMarginPadding = 5;
                c1.Left = Lpadding;
                c1.Top = Header.Height + WMarginPadding;
                c1.Width = this.Width - WPadding;
                c1.Height = this.Height - Header.Height - WMarginPadding - 3;
                c1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                c1.Padding = new Padding(0, 10, 0, 0);
            }
        }

        /// <summary>
        /// Widens the panel, and the form when docked, by 5 px per step while the item sits in the
        /// overflow menu. It stops after 1000 steps, or 5000 px.
        /// </summary>
        public void SetWidth(ToolStripItem item) {
            int l = 5;
            for (int n = 0; n < 1000; n++) {
                if (item.Placement == ToolStripItemPlacement.Overflow) {
                    if (isEnv) {
                        this.FindForm().Width = this.FindForm().Width + l;
                    }
                    this.Width += l;
                } else {
                    break;
                }
            }
        }


        //PaintはUserFormが自己に表示された後、表示される。Printの前に起動する。
        private void On_FirstPaint(object sender, PaintEventArgs e) {
            if (DesignMode || !isFirstPaint) {
                return;
            }
            isFirstPaint = false; //一回だけ処理する。DPnlが表示されるたびに処理するとiTanWinではDPnlを閉じて後ろのMainを閉じようとする。

            // Stays true if a caller set it already; otherwise it becomes true when the host form
            // is a BaseDockForm.
            isEnv = isEnv || this.FindForm() is BaseDockForm;

            //DPnlToolbarのキャンセルボタンの２つだけ小さい幅にしていて、３つ目から違うきちんと確認ができていない。＞2017.12.27＜
            if (TextExtensions.In(panelStyle, AppGlobals.DPnlStyle.UseCancelBtn, AppGlobals.DPnlStyle.InTrans)) {
                if (BtnCancel.Placement == ToolStripItemPlacement.Overflow) {
                    SetWidth(BtnCancel);
                }

            }

            // Docked panels drop the border and padding and hide the close button. Floating panels
            // get 5 px padding, and the header, spacer and title get handlers that drag the panel.
            try {
                if (Header.Visible) {
                    if (isEnv) {
                        this.BorderStyle = BorderStyle.None;
                        this.Padding = new Padding(0, 0, 0, 0);
                        Header.BtnTitle.Font = new Font("MS UI Gothic", 10, FontStyle.Bold);
                        if (!config.SetPanelHeaderColor) {
                            Header.BtnTitle.ForeColor = Color.Teal;
                        }
                        BtnClose.Visible = false;
                    } else {
                        this.Padding = new Padding(5, 5, 5, 5);
                        SetFocus();
                    }

                    //ヘッダを移動可能。左クリック時「Form移動」
                    Header.MouseDown += new MouseEventHandler(On_DownMove);
                    Header.MouseMove += new MouseEventHandler(On_MovingMove);
                    Header.MouseUp += new MouseEventHandler(On_UpMove);
                    Header.MouseLeave += new EventHandler(Header_MouseLeave);
                    Header.Click += new EventHandler(Header_Click);
                    Header.LeftSpacer.MouseDown += new MouseEventHandler(On_DownMove);
                    Header.LeftSpacer.MouseMove += new MouseEventHandler(On_MovingMove);
                    Header.LeftSpacer.MouseUp += new MouseEventHandler(On_UpMove);
                    Header.LeftSpacer.MouseLeave += new EventHandler(Header_MouseLeave);
                    Header.BtnTitle.MouseDown += new MouseEventHandler(On_DownMove);
                    Header.BtnTitle.MouseMove += new MouseEventHandler(On_MovingMove);
                    Header.BtnTitle.MouseUp += new MouseEventHandler(On_UpMove);
                    Header.BtnTitle.MouseLeave += new EventHandler(Header_MouseLeave);
                    if (!_CanClose) {
                        BtnClose.Visible = false;
                    }
                }
                // Called before the docking loop, and its returned control is not kept.
                FindInnerPanel(this);

                foreach (Control c in this.Controls) {
                    if (c is TabControl || (this is ResizablePanel && c is Panel)) {
                        SetDock(c);
                    }
                }

                // Makes the panel a direct child of its form, so it can lie on top of the form's
                // other controls.
                Parent = (Control)this.FindForm();
                BringToFront();
                if (Parent is System.Windows.Forms.Form && BtnDo.Name != "NoColor") {
                    BtnDo.ForeColor = headerFontColor;
                }
                envHelper.AllReadControlEnv(this);

                // The sender of this paint handler is the panel itself, so this tests whether this
                // panel is a SiboriPanel.
                if (sender is SiboriPanel) {
                    BtnDo.Checked = false;
                }
            } catch (Exception ex) {
                AppStartup.Err.Show("FirstPaint", ex);
            }
        }


        //Formの移動時
        /// <summary>Formの移動時 </summary>
        private void On_DownMove(object sender, MouseEventArgs e) {
            if (isEnv) {
                return;
            }
            // Mouse capture on the header keeps move events coming while the cursor is outside it.
            // The start point is relative to the header, and the form size bounds the drag.
            Header.Capture = true;
            isMoving = true;
            isDragged = false;

            this.BringToFront();
            startX = e.X;
            startY = e.Y;
            formWidth = FindForm().Width;
            formHeight = FindForm().Height;
        }
        /// <summary>ヘッダーのマウスドラッグ⇒FmMove時⇒左クリックをしている時 </summary>
        private void On_MovingMove(object sender, MouseEventArgs e) {
            if (isEnv) {
                return;
            }
            if (!isMoving) {
                this.Cursor = Cursors.Default;
            }
            if (e.Button == MouseButtons.Left) {
                // e.X is relative to the header, which moves with the panel, so startX stays
                // fixed. After each shift, the cursor is back at startX inside the panel. Example:
                // form width 800, panel Left 100, Width 300, drag by 50: the new Left is 150,
                // which satisfies 20 < 450 and 150 < 780.
                if (EdgeMargin < this.Left + e.X - startX + this.Width && this.Left + e.X - startX < formWidth - EdgeMargin) {
                    this.Left += e.X - startX;
                }
                if (0 < this.Top + e.Y - startY && this.Top + e.Y - startY < formHeight - BottomMargin) {
                    this.Top += e.Y - startY;
                }
                isDragged = true;
            }
        }
        /// <summary>クリック解除</summary>
        private void On_UpMove(object sender, MouseEventArgs e) {
            isMoving = false;
            this.Cursor = Cursors.Default;
            // A Tag equal to NoClose is cleared when the drag ends.
            if (TextExtensions.isNotNull(Tag) && Tag.Equals(AppGlobals.NoClose)) {
                Tag = null;
            }
            isDragged = false;
        }
        private void Header_MouseLeave(object sender, EventArgs e) {
            isMoving = false;
            this.Cursor = Cursors.Default;
        }


        //Formの移動時
        /// <summary>クリック時⇒フォーカス指定位置</summary>
        private void On_DownMove1(object sender, MouseEventArgs e) {
            // Body mouse down on a floating panel. It sets isMoving so the edge flags freeze, and
            // records the start point for the resize deltas.
            if (!isEnv) {
                this.BringToFront();
                isMoving = true;
                startX = e.X;
                startY = e.Y;
            }
        }
        /// <summary>ペイン周りカーソル変更　'デザイン時のリサイズ処理</summary>
        private void On_MovingMove1(object sender, MouseEventArgs e) {
            // Resizing needs the global move permission and a floating panel.
            if (!AppGlobals.FCanMove || isEnv) {
                return;
            }
            if (!isMoving) {
                //Left
                if (10 < e.X || e.X < -50) {
                    resizeLeft = false;
                } else {
                    resizeLeft = true;
                }
                //Right
                if (e.X < this.Width - 10 || this.Width + 50 < e.X) {
                    resizeRight = false;
                } else {
                    resizeRight = true;
                }
                //Buttom
                if (e.Y < this.Height - 10 || this.Height + 50 < e.Y) {
                    resizeBottom = false;
                } else {
                    resizeBottom = true;
                }
                //Top
                if (e.Y < 10) {
                    resizeTop = true;
                } else {
                    resizeTop = false;
                }


                if (resizeRight && resizeBottom) {
                    this.Cursor = Cursors.SizeNWSE;
                } else if (resizeRight || resizeLeft) {
                    this.Cursor = Cursors.SizeWE;
                } else if (resizeBottom) {
                    this.Cursor = Cursors.SizeNS;
                } else if (resizeTop) {
                    this.Cursor = Cursors.SizeNS;
                } else {
                    this.Cursor = Cursors.Default;
                }
            }

            if (e.Button == MouseButtons.Left) {
                // Left and top resizing move the panel, so the cursor stays at the start point
                // inside it and the start point is not reset. Right and bottom resizing reset it
                // to the current point, so each step adds only the new delta.
                int _x = e.X - startX;
                int _y = e.Y - startY;
                if (resizeLeft) {
                    // At the left edge of the form and dragging further left, the panel only
                    // shifts and its width stays unchanged.
                    if (this.Left < 1 && e.X < startX) {
                        formWidth = FindForm().Width;
                        if (1 < this.Left + e.X - startX && this.Left + e.X - startX < formWidth) {
                            this.Left += e.X - startX;
                        }
                    } else {
                        this.Left += _x;
                        this.Width -= _x;
                    }
                } else {
                    if (resizeBottom) {
                        this.Height = util.Large(this.Height + _y, Header.Height + 10);
                        // When this is the form's SQL panel, the splitter follows the new height.
                        if (this.FindForm() is DataEntryForm) {
                            DataEntryForm f = (DataEntryForm)this.FindForm();
                            if (this == f.DPanelSQL) {
                                f.SqlPanel.SplitterDistance = f.SqlPanel.Height;
                            }
                        }
                    }
                    if (resizeRight) {
                        this.Width += _x;
                    }
                    if (resizeTop) {
                        if (this.Top < 1 && e.Y < startY) {
                            if (1 < this.Top + e.Y - startY && this.Top + e.Y - startY < formHeight - BottomMargin) {
                                this.Top = e.Y - startY;
                            }
                        } else {
                            this.Top += _y;
                            this.Height = util.Large(this.Height - _y, Header.Height + 10);
                            if (this.FindForm() is DataEntryForm) {
                                DataEntryForm f = (DataEntryForm)this.FindForm();
                                if (this == f.DPanelSQL) {
                                    f.SqlPanel.SplitterDistance = f.SqlPanel.Height;
                                }
                            }
                        }
                    } else {
                        startX = e.X;
                        startY = e.Y;
                    }
                }
            }
        }
        private void On_UpMove1(object sender, MouseEventArgs e) {
            isMoving = false;
            resizeLeft = false;
            resizeRight = false;
            resizeBottom = false;
            this.Cursor = Cursors.Default;
        }

        private void Dpnl_MouseLeave(object sender, EventArgs e) {
            isMoving = false;
            resizeLeft = false;
            resizeRight = false;
            resizeBottom = false;
            this.Cursor = Cursors.Default;
        }
        private void Dpnl_Enter(object sender, EventArgs e) {
            BringToFront();
        }

        /// <summary>
        /// Skipped in design mode, for docked or unnamed panels, and when minimized, where it only
        /// unchecks BtnMini. It saves "Left,Top,Width,Height", for example "120,80,364,129", under
        /// the user, form name and panel name. Errors are shown only in development mode.
        /// </summary>
        public virtual void WritePos() {
            if (DesignMode) {
                return;
            }
            if (BtnMini.Checked) {
                BtnMini.Checked = false;
                return;
            }
            try {
                if (isEnv || TextExtensions.isNull(Name)) {
                    return;
                }
                string frm = FindForm().Name;
                string val = Left + "," + Top + "," + Width + "," + Height;
                AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, frm, Name, "NONE", _HeaderText, 0, 0, val, AppGlobals.AttribType.prv);
            } catch (Exception ex) {
                if (config.DevelopMode) {
                    AppStartup.Err.Show("Dpnl no WritePos de Err", ex);
                }
            }
        }

        /// <summary>
        /// Walks the control tree and calls SetBx on each EditDbControl, without descending into
        /// those controls.
        /// </summary>
        private void ResetEditBoxes(Control cnt) {

            foreach (Control c2 in cnt.Controls) {
                if (c2 is EditDbControl) {
                    ((EditDbControl)c2).SetBx();
                } else {
                    ResetEditBoxes(c2);
                }
            }
        }

        /// <summary>
        /// Records the first-show size, lays out the buttons, then applies the saved bounds. With
        /// no saved record, it uses the original size, centers horizontally and sets Top 80.
        /// </summary>
        public virtual void ReadPos() {
            OriginalHeight = Height;
            OriginalWidth = Width;

            SetBtns();
            if (DesignMode) {
                return;
            }
            if (isEnv || TextExtensions.isNull(Name)) {
                return;
            }
            Form frm = FindForm();

            string frmName = frm.Name;
            TContRc SQRec = AppStartup.ClientDb.GetRc(frmName, Name, "NONE", AppGlobals.AttribType.prv);

            int setParentWidth = Parent.Width;
            int setParentHeight = Parent.Height;

            if (TextExtensions.isNull(SQRec.TextVal) || TextExtensions.isNull(SQRec.StrVal)) {
                Height = OriginalHeight;
                Width = OriginalWidth;
                Left = (frm.Width - Width) / 2;
                Top = 80;
                ResetEditBoxes(this);
                return;
            }
            // Values are taken in the order WritePos writes them. A non-positive Left or Top
            // becomes 0, and a non-positive Width or Height keeps the current size.
            int l = util.CutInt(ref SQRec.TextVal);
            if (0 < l) {
                Left = l;
            } else {
                Left = 0;
            }

            l = util.CutInt(ref SQRec.TextVal);
            if (0 < l) {
                Top = l;
            } else {
                Top = 0;
            }

            l = util.CutInt(ref SQRec.TextVal);
            if (0 < l) {
                Width = l;
            }

            l = util.CutInt(ref SQRec.TextVal);
            if (0 < l) {
                Height = l;
            }

            SetTabIndex();
            ResetEditBoxes(this);

            // A panel within 40 px of the parent's right or bottom is re-centered. Example: parent
            // width 800 and saved Left 780 give 820 ≥ 800. With form width 816 and Width 364, Left
            // becomes 226.
            if (Left + 40 >= setParentWidth || Top + 40 >= setParentHeight) {
                Left = (frm.Width - Width) / 2;
                Top = 80;
                return;
            }
        }


        //更新
        private void On_SckUpd(object sender, EventArgs e) {
            try {
                // The hidden button's click is forwarded as a click on BtnDo.
                envHelper.Click(BtnDo, true);
            } catch (Exception ex) {
                AppStartup.Err.Show("●", ex);
            }
        }

        private void Header_Click(object sender, EventArgs e) {
            // A docked panel brings its form forward; a floating one resets BtnDo's color. Both
            // then move focus to BtnDo.
            if (isEnv) {
                FindForm().BringToFront();
            } else if (Parent is Form && BtnDo.Name != "NoColor") {
                BtnDo.ForeColor = headerFontColor;
            }
            SetFocus();
        }

        private void Dpnl_Click(object sender, EventArgs e) {
            BringToFront();
            SetFocus();
        }

        /// <summary>
        /// Shrinks a visible floating panel so it fits inside the form, 16 px from the right and 38
        /// px from the bottom. Example: form width 800, Left 500, Width 300 gives 800 - 500 - 16 =
        /// 284 ≤ 300, so Width becomes 284. It also refreshes the shared form size used by
        /// dragging.
        /// </summary>
        private void DPnl_SizeChanged(object sender, EventArgs e) {
            if (DesignMode) {
                return;
            }

            if (Visible) {
                if (!(FindForm() is BaseDockForm)) {

                    formWidth = this.FindForm().Width;
                    formHeight = this.FindForm().Height;
                    if (formWidth - this.Left - 16 <= this.Width) {
                        this.Width = formWidth - this.Left - 16;
                    }
                    if (formHeight - this.Top - 38 <= this.Height) {
                        this.Height = formHeight - this.Top - 38;
                    }
                }
            }
        }
    }

}
