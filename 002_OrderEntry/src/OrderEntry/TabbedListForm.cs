/*
 * Two list screens built on DataEntryForm, each paired with a SharedServices subclass that its
 * constructor creates and stores both in FrmLib and in the base Lib. Each constructor sets FrmCnt
 * layout flags before InitializeComponent runs. TabbedListForm builds one data house per added tab
 * in Each_Load, and SetActiveDh maps the selected tab to ActiveDh and ActivePnl. Its cell
 * formatting greys values that repeat the row above, and it does this only in that active grid.
 * BatchListForm keeps the single MainDh grid with a tree view, colours columns on load, styles a
 * row range in On_CalcFields and appends text to AKUBU cells. Both override DesNameFilter to turn
 * the design-type checkboxes into one OR group that is ANDed onto the WHERE text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    #region TabbedListForm
    /// <summary>
    /// Five-tab list form. Its data houses exist only after Each_Load, so anything that reads them,
    /// such as SetActiveDh or cell formatting, must run after the form has loaded.
    /// </summary>
    public class TabbedListForm : DataEntryForm
    {
        #region 変数定義
        public static TabbedListForm Instance;       // The form
        /// <summary>
        /// Points at the same TabbedListFormLib object as the base Lib, because the constructor
        /// assigns both from one instance.
        /// </summary>
        public TabbedListFormLib FrmLib;       // The form's lib	

        /// <summary>
        /// Filled through ref by SetAllDh in Each_Load. They stay null in design mode or before
        /// load, and SetActiveDh would then assign a null ActiveDh for the selected tab.
        /// </summary>
        public DataHouseControl NumDh,
                           BumoDh,
                           SortingDh,
                           SectionDh,
                           RemarksDh;

        public static Type FormType = typeof(TabbedListForm);

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent and added to TabCntMain, which comes from the base form.
        /// SetActiveDh identifies a tab by comparing references with these fields.
        /// </summary>
        private System.Windows.Forms.TabPage TabNum;
        private System.Windows.Forms.TabPage TabBumo;
        private System.Windows.Forms.TabPage TabSeiRi;
        private System.Windows.Forms.TabPage TabKubu;
        private System.Windows.Forms.TabPage TabBikou;
        /// <summary>
        /// Each split panel fills its tab. Its Panel1 and Panel2 are handed to SetAllDh as the two
        /// areas for that tab's data house.
        /// </summary>
        private SplitPanelControl PnlBaseNum;
        private SplitPanelControl PnlBaseBumo;
        private SplitPanelControl PnlBaseSeiRi;
        private SplitPanelControl PnlBaseKubu;
        private SplitPanelControl PnlBaseBikou;
        #endregion

        #region    Constructor
        public TabbedListForm()
        {
            // These flags are set before InitializeComponent, so the base form can build its tab
            // control during layout. UseTabCnt must stay true for the TabPages added here.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseSeibanHyouji = true;
            FrmCnt.SetColor2Rows = false;

            InitializeComponent();

            // Created after InitializeComponent, so Lib is still unset while the controls are
            // being built.
            FrmLib = new TabbedListFormLib();
            Lib = FrmLib;
        }
        #endregion

        #region Each

        /// <summary>
        /// Every call passes MainDh as the second argument, and the same trailing flags, so all
        /// five tabs are set up alike and differ only in number, tab and panels.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // In the designer no data houses are built, so the five fields stay null.
            if (this.DesignMode) return;

            // Tab order 1..5 here matches the TabPages below and the branches in SetActiveDh. A
            // new tab needs an entry in all three places.
            SetAllDh(ref NumDh, MainDh, 1, TabNum, true, PnlBaseNum.Panel1, PnlBaseNum.Panel2, PnlBaseNum, true, true);
            // -- 最終的仕事ＮＯ --
            SetAllDh(ref BumoDh, MainDh, 2, TabBumo, true, PnlBaseBumo.Panel1, PnlBaseBumo.Panel2, PnlBaseBumo, true, true);
            // -- BCST 部材照会 --
            SetAllDh(ref SortingDh, MainDh, 3, TabSeiRi, true, PnlBaseSeiRi.Panel1, PnlBaseSeiRi.Panel2, PnlBaseSeiRi, true, true);
            // -- 整理計画 --
            SetAllDh(ref SectionDh, MainDh, 4, TabKubu, true, PnlBaseKubu.Panel1, PnlBaseKubu.Panel2, PnlBaseKubu, true, true);
            // -- 区分情報 --
            SetAllDh(ref RemarksDh, MainDh, 5, TabBikou, true, PnlBaseBikou.Panel1, PnlBaseBikou.Panel2, PnlBaseBikou, true, true);
            // -- 備考情報 --
        }

        /// <summary>
        /// The base runs first, so its choice stays in place whenever none of the five tabs is
        /// selected. Otherwise the selected tab's data house and panel replace it.
        /// </summary>
        public override void SetActiveDh()
        {
            base.SetActiveDh();
            // If no known tab is selected, ActiveDh and ActivePnl keep whatever base.SetActiveDh
            // assigned.
            if (TabCntMain.SelectedTab == TabNum)
            {
                ActiveDh = NumDh;
                ActivePnl = PnlBaseNum;
            }
            else
                if (TabCntMain.SelectedTab == TabBumo)
                {
                    ActiveDh = BumoDh;
                    ActivePnl = PnlBaseBumo;
                }
                else
                    if (TabCntMain.SelectedTab == TabSeiRi)
                    {
                        ActiveDh = SortingDh;
                        ActivePnl = PnlBaseSeiRi;
                    }
                    else
                        if (TabCntMain.SelectedTab == TabKubu)
                        {
                            ActiveDh = SectionDh;
                            ActivePnl = PnlBaseKubu;
                        }
                        else
                            if (TabCntMain.SelectedTab == TabBikou)
                            {
                                ActiveDh = RemarksDh;
                                ActivePnl = PnlBaseBikou;
                            }
        }

        /// <summary>
        /// Runs once per cell as the grid paints. It needs ActiveDh to be non-null, so the guard
        /// below dereferences ActiveDh.Grid only after load.
        /// </summary>
        public override void On_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the grid of the currently selected tab is formatted; SetActiveDh keeps ActiveDh
            // in step with the tab. Other grids keep their default styles.
            if (!(sender is EnhancedGrid) 
               || (EnhancedGrid)sender != ActiveDh.Grid)
                return;
            // Base formatting runs before the colouring below, so the styles set here are applied
            // after whatever the base sets.
            base.On_CellFormatting(sender, e);

            int column = e.ColumnIndex;
            int row = e.RowIndex;
            EnhancedGrid g;
            if (sender is EnhancedGrid)
            {
                // The guard above has already returned for non-EnhancedGrid senders, so this cast
                // always sees an EnhancedGrid.
                g = (EnhancedGrid)sender;
            }
            else
            {
                AppStartup.Ui.MsgS("in CellFormatting sender is not TxGrid");
                return;
            }

            // ** １行目は色付けしない **
            if (row == 0)
            {
                // Row 0 has no predecessor to compare with, so it only gets the group background
                // and the duplicate check is skipped.
                g.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;
                return;
            }

            // Example: two rows with PORDER "A1","A1" and KBAN "3","3" give a grey PORDER on the
            // second row, so its KBAN also turns grey. If the second PORDER is "A2", that row gets
            // the group background and KBAN "3" stays normal. OYACODE, OYANAME, CODE and NAME are
            // greyed on any repeat, with no PORDER exception.
            if (TextExtensions.In(g.Columns[column].DataPropertyName, "PORDER", "PEDA", "KBAN", "CODE", "NAME", "OYACODE", "OYANAME", "BUMONAME", "VENDORNAME"))
            {
                // -- 前の行と値が同じときは文字色をかえる --
                if (g[column, (row - 1)].Value.ToString() == e.Value.ToString())
                {  // データの重複はださないorださない対象は空白

                    if (TextExtensions.In(g.Columns[column].DataPropertyName, "PEDA", "KBAN", "BUMONAME", "VENDORNAME"))
                    {
                        // A ForeColor whose Name is "0" is the default Color.Empty, i.e. PORDER on
                        // this row was never greyed because it differs from the row above. So when
                        // the order number changes, the sub-keys PEDA, KBAN, BUMONAME and
                        // VENDORNAME stay fully visible even if they repeat. This depends on
                        // PORDER being formatted before these columns, which holds only if it sits
                        // to their left.
                        if (g[g.Columns["PORDER"].Index, row].Style.ForeColor.Name == "0")
                        {
                            return;  // 本番製番はグレーで表示しない
                        }
                    }

                    // This greying is also the signal read by the PORDER test above. Once PORDER's
                    // ForeColor is set, the sub-key columns on the same row are greyed when they
                    // repeat.
                    g[column, row].Style.ForeColor = AppGlobals.ReadOnlyForeColor;
                }
                else
                {
                    // The row background is set from the PORDER cell alone, so only a change in
                    // PORDER starts a new shaded group.
                    if (g.Columns[column].DataPropertyName == "PORDER")
                    {
                        // A changed PORDER marks the start of a new order group, so the whole row
                        // gets the group background. Rows that repeat the previous PORDER keep
                        // their default colour.
                        g.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;
                    }
                }
                
            }
        }

        #region DesNameFilter  -- 製番による絞込状態の判定 --
        /// <summary>
        /// Each checked design-type box adds one alternative joined by OR. The result is wrapped in
        /// parentheses and ANDed onto whereStr. With no box checked, retStr stays empty and
        /// whereStr is returned unchanged by BetweenAnd. Every branch tests both the h/sb and the
        /// ha/sba aliases, so a row matches if either side qualifies.
        /// </summary>
        public override string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            // Example: with Kout and Shikyu checked, retStr holds the two parenthesised parts
            // joined by BetweenOr. The outer parentheses added at the end stop that OR group from
            // mixing with the ANDs already in whereStr.
            string retStr = "";
            string FromOrgStr = Dh.FromOrgStr;
            // Kansei is read but has no branch in this form, so the completed checkbox adds no
            // condition on this screen.
            bool Kansei = Dh.BtnDesKansei.Checked;

            // Processing: OYAK strictly between 0 and 255, DOFUKUSUU not 5, and a DESNAME starting
            // with "WORK", each test passing on either the h/sb side or the ha/sba side.
            if (Dh.BtnDesKout.Checked == true)
            {
                // 加工の判定
                string part = "";

                // Worked example: OYAK=1 on h passes the range 0 < OYAK < 255. OYAK=0 or 255 fails
                // unless the ha side qualifies. DOFUKUSUU=5 is reserved for the BtnDesShikyu
                // branch, which the other branches exclude.
                part = "(h.OYAK>0 or ha.OYAK>0) and (h.OYAK<255 or ha.OYAK<255) and ("
                      + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") +" or "+ AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU", "5") +" )";

                part = SqlHelper.BetweenAnd(part,"(sb.DESNAME like " + SqlHelper.MojiIns("WORK%") + " or sba.DESNAME like " + SqlHelper.MojiIns("WORK%") + ")");

                // Wrapping the AND-joined terms before ORing keeps each checkbox's conditions
                // bound together as one alternative.
                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            if (Dh.BtnDesShousai.Checked == true)
            {
                // 通番としての判定
                string retBetu = Dh.GetBetumei( "KBAN" );
                // The KBAN condition is added only when the grid reports a column alias for it;
                // otherwise this checkbox contributes nothing.
                if (TextExtensions.isNotNull(retBetu))
                {
                    // The alias is prefixed directly, so a returned alias of "s." produces
                    // "s.KBAN>0".
                    retStr = SqlHelper.BetweenOr (retStr, retBetu + "KBAN>0" );
                }
            }

            // Outside production: DOFUKUSUU not 5 on either side, and a DESNAME beginning with
            // "GAIC" on sb or sba.
            if (Dh.BtnDesGai.Checked == true)
            {
                // 外製の判定
                string part = "";

                part = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") +" or "+ AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU", "5") +" )";

                part = SqlHelper.BetweenAnd(part,"(sb.DESNAME like " + SqlHelper.MojiIns("GAIC%") + " or sba.DESNAME like " + SqlHelper.MojiIns("GAIC%") + ")");

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            // Ordering: the same DOFUKUSUU test as the outside-production branch, but the DESNAME
            // prefix is "SLIP".
            if (Dh.BtnDesHatu.Checked == true)
            {
                // 発注の判定
                string part = "";

                part = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") +" or "+ AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU", "5") +" )";

                // This branch pairs sb with sev, not sba as the sibling branches do, so the
                // query's FROM clause must define sev.
                part = SqlHelper.BetweenAnd(part,"(sb.DESNAME like " + SqlHelper.MojiIns("SLIP%") + " or sev.DESNAME like " + SqlHelper.MojiIns("SLIP%") + ")");

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            if (Dh.BtnDesShikyu.Checked == true)
            {
                // 仕給への判定
                string part = "";

                // This is the one branch that selects DOFUKUSUU=5, the complement of the
                // NotEqOrNull tests in the other branches.
                part = "(h.DOFUKUSUU=5 or ha.DOFUKUSUU=5)";

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            // 括弧を付ける
            if (retStr != "")
                retStr = "(" + retStr + ")";

            // and でつなげる
            return SqlHelper.BetweenAnd(whereStr, retStr);
        }
        #endregion
        #endregion

        #region Designer
        /// <summary>
        /// The components container is disposed only on an explicit dispose, and base.Dispose
        /// always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the base containers and the new tabs while the children are
        /// added, and resumed in matching pairs at the end. SourceBinding initialisation is
        /// bracketed by BeginInit and EndInit. Each SetChildIndex(x, 0) moves x to the front, and
        /// the calls run in reverse, so TabCntMain ends up ordered TabMain, TabSub, TabNum,
        /// TabBumo, TabSeiRi, TabKubu, TabBikou. At form level, PnlHeader ends up first, followed
        /// by DPanelSQL, DPnlTxMessage, DPnlTrans and DockPanelCondition.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabNum = new System.Windows.Forms.TabPage();
            this.PnlBaseNum = new SplitPanelControl();
            this.TabBumo = new System.Windows.Forms.TabPage();
            this.PnlBaseBumo = new SplitPanelControl();
            this.TabSeiRi = new System.Windows.Forms.TabPage();
            this.PnlBaseSeiRi = new SplitPanelControl();
            this.TabKubu = new System.Windows.Forms.TabPage();
            this.PnlBaseKubu = new SplitPanelControl();
            this.TabBikou = new System.Windows.Forms.TabPage();
            this.PnlBaseBikou = new SplitPanelControl();
            this.DPanelSQL.SuspendLayout();
            this.DockPanelCondition.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.TabNum.SuspendLayout();
            this.TabBumo.SuspendLayout();
            this.TabSeiRi.SuspendLayout();
            this.TabKubu.SuspendLayout();
            this.TabBikou.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(1003, 33);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabNum);
            this.TabCntMain.Controls.Add(this.TabBumo);
            this.TabCntMain.Controls.Add(this.TabSeiRi);
            this.TabCntMain.Controls.Add(this.TabKubu);
            this.TabCntMain.Controls.Add(this.TabBikou);
            this.TabCntMain.Controls.SetChildIndex(this.TabBikou, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabKubu, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSeiRi, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabBumo, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabNum, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // TabNum
            // 
            this.TabNum.Controls.Add(this.PnlBaseNum);
            this.TabNum.Location = new System.Drawing.Point(4, 22);
            this.TabNum.Name = "TabNum";
            this.TabNum.Padding = new System.Windows.Forms.Padding(3);
            this.TabNum.Size = new System.Drawing.Size(156, 104);
            this.TabNum.TabIndex = 2;
            this.TabNum.Text = MessageTranslator.TransMsg(30052);
            this.TabNum.UseVisualStyleBackColor = true;
            // 
            // PnlBaseNum
            // 
            this.PnlBaseNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseNum.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseNum.Name = "PnlBaseNum";
            this.PnlBaseNum.Size = new System.Drawing.Size(184, 96);
            this.PnlBaseNum.SplitterDistance = 70;
            this.PnlBaseNum.TabIndex = 0;
            // 
            // TabBumo
            // 
            this.TabBumo.Controls.Add(this.PnlBaseBumo);
            this.TabBumo.Location = new System.Drawing.Point(4, 22);
            this.TabBumo.Name = "TabBumo";
            this.TabBumo.Padding = new System.Windows.Forms.Padding(3);
            this.TabBumo.Size = new System.Drawing.Size(156, 104);
            this.TabBumo.TabIndex = 3;
            this.TabBumo.Text = MessageTranslator.TransMsg(30125);
            this.TabBumo.UseVisualStyleBackColor = true;
            // 
            // PnlBaseBumo
            // 
            this.PnlBaseBumo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseBumo.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseBumo.Name = "PnlBaseBumo";
            this.PnlBaseBumo.Size = new System.Drawing.Size(184, 96);
            this.PnlBaseBumo.SplitterDistance = 70;
            this.PnlBaseBumo.TabIndex = 0;
            // 
            // TabSeiRi
            // 
            this.TabSeiRi.Controls.Add(this.PnlBaseSeiRi);
            this.TabSeiRi.Location = new System.Drawing.Point(4, 22);
            this.TabSeiRi.Name = "TabSeiRi";
            this.TabSeiRi.Padding = new System.Windows.Forms.Padding(3);
            this.TabSeiRi.Size = new System.Drawing.Size(156, 104);
            this.TabSeiRi.TabIndex = 4;
            this.TabSeiRi.Text = MessageTranslator.TransMsg(30127);
            this.TabSeiRi.UseVisualStyleBackColor = true;
            // 
            // PnlBaseSeiRi
            // 
            this.PnlBaseSeiRi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseSeiRi.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseSeiRi.Name = "PnlBaseSeiRi";
            this.PnlBaseSeiRi.Size = new System.Drawing.Size(184, 96);
            this.PnlBaseSeiRi.SplitterDistance = 70;
            this.PnlBaseSeiRi.TabIndex = 0;
            // 
            // TabKubu
            // 
            this.TabKubu.Controls.Add(this.PnlBaseKubu);
            this.TabKubu.Location = new System.Drawing.Point(4, 22);
            this.TabKubu.Name = "TabKubu";
            this.TabKubu.Padding = new System.Windows.Forms.Padding(3);
            this.TabKubu.Size = new System.Drawing.Size(156, 104);
            this.TabKubu.TabIndex = 5;
            this.TabKubu.Text = MessageTranslator.TransMsg(30067);
            this.TabKubu.UseVisualStyleBackColor = true;
            // 
            // PnlBaseKubu
            // 
            this.PnlBaseKubu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseKubu.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseKubu.Name = "PnlBaseKubu";
            this.PnlBaseKubu.Size = new System.Drawing.Size(184, 96);
            this.PnlBaseKubu.SplitterDistance = 70;
            this.PnlBaseKubu.TabIndex = 0;
            // 
            // TabBikou
            // 
            this.TabBikou.Controls.Add(this.PnlBaseBikou);
            this.TabBikou.Location = new System.Drawing.Point(4, 22);
            this.TabBikou.Name = "TabBikou";
            this.TabBikou.Padding = new System.Windows.Forms.Padding(3);
            this.TabBikou.Size = new System.Drawing.Size(156, 104);
            this.TabBikou.TabIndex = 6;
            this.TabBikou.Text = MessageTranslator.TransMsg(30069);
            this.TabBikou.UseVisualStyleBackColor = true;
            // 
            // PnlBaseBikou
            // 
            this.PnlBaseBikou.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseBikou.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseBikou.Name = "PnlBaseBikou";
            this.PnlBaseBikou.Size = new System.Drawing.Size(184, 96);
            this.PnlBaseBikou.SplitterDistance = 70;
            this.PnlBaseBikou.TabIndex = 0;
            // 
            // TabbedListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1003, 640);
            this.Name = "QListH";
            this.Text = "QListH";
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.DockPanelCondition.ResumeLayout(false);
            this.DockPanelCondition.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.TabNum.ResumeLayout(false);
            this.TabBumo.ResumeLayout(false);
            this.TabSeiRi.ResumeLayout(false);
            this.TabKubu.ResumeLayout(false);
            this.TabBikou.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
    #endregion
}

namespace OrderEntry
{
    #region TabbedListFormLib
    /// <summary>
    /// Declares no members, so every service this form's Lib offers comes from SharedServices. One
    /// instance is created per TabbedListForm.
    /// </summary>
    public class TabbedListFormLib : SharedServices
    {
        #region    Constructor
        public TabbedListFormLib()
        {
        }
        #endregion
    }
    #endregion
}

namespace OrderEntry
{
    #region BatchListForm
    /// <summary>
    /// Single-grid list form: no tab control, tree view on. All colouring and filtering here works
    /// on MainDh and ActiveDh.
    /// </summary>
    public class BatchListForm : DataEntryForm
    {
        #region 変数定義
        public static BatchListForm Instance;       // The form
        /// <summary>
        /// Refers to the same object as the base Lib, because the constructor assigns both.
        /// </summary>
        public BatchListFormLib FrmLib;       // The form's lib	

        public static Type FormType = typeof(BatchListForm);

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region    Constructor
        /// <summary>
        /// Same flag-then-InitializeComponent order as TabbedListForm, but UseTabCnt is false and
        /// UseTreeView is true. InitializeComponent uses BatchPanel, SplitBase and plSort, which
        /// come from the base form.
        /// </summary>
        public BatchListForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseSeibanHyouji = true;
            FrmCnt.SetColor2Rows = false;

            InitializeComponent();

            FrmLib = new BatchListFormLib();
            Lib = FrmLib;
        }
        #endregion

        #region Each

        /// <summary>
        /// Sets column-level default back colours once, so every row shows them unless a cell or
        /// row style overrides them. Unlike TabbedListForm, there is no DesignMode check here.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // -- コード COLOR --
            Color ReadOnlyColor = AppGlobals.Gray2;   // QD1       薄いグレー
            // GridExist guards each column so the same colouring works for layouts that omit some
            // columns.
            if (MainDh.Grid.GridExist("CODE")) MainDh.Grid.Columns["CODE"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("NAME")) MainDh.Grid.Columns["NAME"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("BUMONAME")) MainDh.Grid.Columns["BUMONAME"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("VENDORNAME")) MainDh.Grid.Columns["VENDORNAME"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("KCODE")) MainDh.Grid.Columns["KCODE"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("KONAME")) MainDh.Grid.Columns["KONAME"].DefaultCellStyle.BackColor = ReadOnlyColor;

            // -- 数量・時間 COLOR --
            ReadOnlyColor = AppGlobals.Gray1;         // QD2       中間グレー
            // Quantity columns KVOL, KVOL0 and HVOL take the middle grey.
            if (MainDh.Grid.GridExist("KVOL")) MainDh.Grid.Columns["KVOL"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("KVOL0")) MainDh.Grid.Columns["KVOL0"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("HVOL")) MainDh.Grid.Columns["HVOL"].DefaultCellStyle.BackColor = ReadOnlyColor;

            // The colour is reset to the light grey for the secondary quantity columns.
            ReadOnlyColor = AppGlobals.Gray2;         // QD1       薄いグレー
            if (MainDh.Grid.GridExist("KOKVOL")) MainDh.Grid.Columns["KOKVOL"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("KOHVOL")) MainDh.Grid.Columns["KOHVOL"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("NVOL")) MainDh.Grid.Columns["NVOL"].DefaultCellStyle.BackColor = ReadOnlyColor;

            // The darkest grey marks the date, result and classification columns.
            ReadOnlyColor = AppGlobals.Gray3;         // 濃いグレー
            if (MainDh.Grid.GridExist("NDATE")) MainDh.Grid.Columns["NDATE"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("FDATE")) MainDh.Grid.Columns["FDATE"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("JITU")) MainDh.Grid.Columns["JITU"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("AKUBU")) MainDh.Grid.Columns["AKUBU"].DefaultCellStyle.BackColor = ReadOnlyColor;
            if (MainDh.Grid.GridExist("AKA")) MainDh.Grid.Columns["AKA"].DefaultCellStyle.BackColor = ReadOnlyColor;

        }

        /// <summary>
        /// Styles a slice of rows at a time, rows StartRow through LastRow-1, using the grid and
        /// the DataRowEditor passed in.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            #region    On_CalcFields 本体

            // LastRow is exclusive. Row 0 gets only the group background; later rows compare each
            // listed column with the row above.
            for (int row = StartRow; row < LastRow; row++)
            {
                // Runs first for each row, so the colours set further down are applied after the
                // ones it sets.
                ClickInvoker.SetNoSeibanRowColor(g, Db, row);

                // ** １行目は色付けしない **
                if (row == 0)
                {
                    // On row 0 the column loop is skipped entirely. The KCODE and FDATE hiding
                    // further down still runs for it.
                    g.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;
                }
                else
                {
                    // Columns are visited in index order. PORDER's ForeColor for this row is
                    // therefore already decided when a PEDA, KBAN, BUN, CODE, BUMONAME or
                    // VENDORNAME column with a higher index tests it.
                    for (int col = 0; col < g.Columns.Count; col++)
                    {
                        // Compared with TabbedListForm, BUN is added to this list and OYACODE and
                        // OYANAME are absent. CODE here also follows the PORDER exception.
                        if (TextExtensions.In(g.Columns[col].DataPropertyName, 
                                 "PORDER", "PEDA", "KBAN", "BUN", "CODE", "NAME", "BUMONAME", "VENDORNAME"))
                        {
                            // -- 前の行と値が同じときは文字色をかえる --
                            if (g[col, (row - 1)].Value.ToString() == g[col, row].Value.ToString())
                            {   // データの重複はださないorださない対象は空白
                                if (TextExtensions.In(g.Columns[col].DataPropertyName, "PEDA", "KBAN", "BUN", "CODE", 
                                           "BUMONAME", "VENDORNAME"))
                                {   // 枝番、工番
                                    // The same "not greyed" PORDER test as TabbedListForm. Here
                                    // continue skips only this column, and the loop goes on to the
                                    // next one.
                                    if (g[g.Columns["PORDER"].Index, row].Style.ForeColor.Name == "0")
                                    {
                                        continue; // 本番製番はグレーで表示しない
                                    }
                                }

                                // A repeat of the value in the row above is greyed, unless the
                                // continue above skipped this column.
                                g[col, row].Style.ForeColor = AppGlobals.ReadOnlyForeColor;
                            }
                            else
                            {
                                if (g.Columns[col].DataPropertyName == "PORDER")
                                {
                                    // The row gets the group background only when PORDER differs
                                    // from the row above.
                                    g.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;    // 今は2行塗りではない
                                }
                            }
                        }
                        else if ( TextExtensions.In(g.Columns[col].DataPropertyName, "KVOL", "KVOL0", "HVOL") 
                            && TextExtensions.isNotNull(g["KCODE", row].Value.ToString()) )
                        {
                            // On rows that have a KCODE, the three quantity columns take the group
                            // grey as their text colour.
                            g[col, row].Style.ForeColor = AppGlobals.BGray1;
                        }
                        else if ( TextExtensions.In(g.Columns[col].DataPropertyName, "tree") )
                        {
                            // The tree column is dimmed when KCODE is null or non-empty; only an
                            // empty-string KCODE leaves it normal. When Value is null, the ||
                            // short-circuits before ToString.
                            if ( g["KCODE", row].Value == null || 
                                TextExtensions.isNotNull(g["KCODE", row].Value.ToString())
                                )
                            {
                                g[col, row].Style.ForeColor = AppGlobals.ReadOnlyForeColor;
                            }
                        }

                    }
                }


                // x 非稼動は作業者が入力できないように回避する。

                if (TextExtensions.isNull(g.GetGridStr("KCODE", row, true)))
                {
                    // -- 作業ｺｰﾄﾞが空のときは、非稼動機能だからとうすか不要な時間は非表示 --
                    g["HIKIKVOL", row].Style.ForeColor = AppGlobals.HideColor;      // 非稼動時間
                    // Both non-working columns are hidden together, and only on rows whose KCODE
                    // is empty.
                    g["HJITU", row].Style.ForeColor = AppGlobals.HideColor;      // 非稼動時間
                }

                // -- 作業日の無いときや非稼動コードが入っていたら、稼動時間項目は不要 --
                if (TextExtensions.isNull(g.GetGridStr("FDATE", row, true)) || TextExtensions.isNotNull(g.GetGridStr("KCODE", row, true)))
                {
                    // Example: a row with FDATE set and KCODE empty keeps these four columns but
                    // hides HIKIKVOL and HJITU. A row with KCODE set hides these four. A row with
                    // neither FDATE nor KCODE hides all six.
                    g["JITU", row].Style.ForeColor = AppGlobals.HideColor;       // 作業時間(切り捨て)
                    g["JITU0", row].Style.ForeColor = AppGlobals.HideColor;      // 作業時間
                    g["TUVOL", row].Style.ForeColor = AppGlobals.HideColor;      // 通番時間
                    g["KARIUVOL", row].Style.ForeColor = AppGlobals.HideColor;   // 作業時間(作業分)
                }

            }


            #endregion
        }

        public override void Call_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            #region    CellFormatting 本体
            // Only the active grid is handled. The cast below assumes the sender is an OrderGrid
            // as well as an EnhancedGrid; any other EnhancedGrid would make the cast throw.
            if (!(sender is EnhancedGrid)
                || (EnhancedGrid)sender != ActiveDh.Grid)
                return;

            int column = e.ColumnIndex;
            int row = e.RowIndex;
            OrderGrid g;

            if (sender is EnhancedGrid)
            {
                g = (OrderGrid)sender;
            }
            else
            {
                AppStartup.Ui.MsgS("in CellFormatting sender is not TxGrid");
                return;
            }

            // Rows whose KCodeR is empty pass through this handler with their values unchanged.
            if (TextExtensions.isNotNull(g.KCodeR(row)))
            {
                if (g.Columns[column].DataPropertyName == "AKUBU")
                {
                    // The suffix is appended only when AKUBU is set and is outside HikiKubuSet, on
                    // rows whose KCodeR is non-empty. FormattingApplied stops the grid from
                    // reformatting the new text.
                    if (TextExtensions.isNotNull(g.RowAKubuAt(row)) && TextExtensions.NotIn(g.RowAKubuAt(row), AppGlobals.HikiKubuSet))
                    {
                        // 入荷率対象区分かつ非代表行
                        e.Value = e.Value.ToString() + MessageTranslator.TransMsg(38657);
                        e.FormattingApplied = true;
                    }
                }
            }

            #endregion
        }

        #region DesNameFilter
        /// <summary>
        /// Uses the v/sav and s/a aliases instead of sb/sba, so the query behind this form must
        /// define them. It also adds a completed branch, and the processing branch is restricted to
        /// KBAN=0.
        /// </summary>
        public override string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            string retStr = "";
            string FromOrgStr = Dh.FromOrgStr;
            // The completed branch sets retStr directly instead of ORing. That is only correct
            // because it runs first, while retStr is still empty, so later branches must keep
            // appending with BetweenOr.
            if (Dh.BtnDesKansei.Checked == true)
            {
                // 完成の判定
                string part = "";
                // Completed: OYAK=0 and DOFUKUSUU not 5, each on either the h or the ha side, and
                // combined with KBAN=0 below.
                part = "(h.OYAK=0 or ha.OYAK=0) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")
                     +" or "+ AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU", "5") +" )";

                // The unparenthesised "s.KBAN=0 or a.KBAN=0" relies on BetweenAnd's own bracketing
                // to bind as one term.
                part = SqlHelper.BetweenAnd(part, "s.KBAN=0 or a.KBAN=0" );

                if (part != "")
                {
                    retStr = "(" + part + ")";
                }
            }

            if (Dh.BtnDesKout.Checked == true)
            {
                // 加工の判定
                string part = "";

                part = "(h.OYAK>0 or ha.OYAK>0) and (h.OYAK<255 or ha.OYAK<255) and ("
                     + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5") + " or " + AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU","5" )+" )";

                // Processing here matches a DESNAME starting with "WORK" on v or sav.
                part = SqlHelper.BetweenAnd(part, "(v.DESNAME like " + SqlHelper.MojiIns("WORK%") + " or sav.DESNAME like " + SqlHelper.MojiIns("WORK%") + ")");

                // KBAN=0 here keeps processing rows apart from the serial-number branch, which
                // selects KBAN>0.
                part = SqlHelper.BetweenAnd(part, "s.KBAN=0 or a.KBAN=0");

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            // Unlike TabbedListForm, the aliases are fixed as s and a rather than looked up per
            // grid, so this condition is always added when the box is checked.
            if (Dh.BtnDesShousai.Checked == true)
            {
                // 通番としての判定
                retStr = SqlHelper.BetweenOr(retStr, "s.KBAN>0 or a.KBAN>0");
            }

            if (Dh.BtnDesGai.Checked == true)
            {
                // 外製の判定
                string part = "";

                part = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or " + AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU", "5") + " )";

                part = SqlHelper.BetweenAnd(part, "(v.DESNAME like " + SqlHelper.MojiIns("GAIC%") + " or sav.DESNAME like " + SqlHelper.MojiIns("GAIC%") + ")");

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            if (Dh.BtnDesHatu.Checked == true)
            {
                // 発注の判定
                string part = "";

                part = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or " + AppStartup.LedgerDb.NotEqOrNull("ha.DOFUKUSUU", "5") + " )";

                part = SqlHelper.BetweenAnd(part,"(v.DESNAME like " + SqlHelper.MojiIns("SLIP%") + " or sav.DESNAME like " + SqlHelper.MojiIns("SLIP%") + ")");

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            if (Dh.BtnDesShikyu.Checked == true)
            {
                // 仕給への判定
                string part = "";

                // The only branch that selects DOFUKUSUU=5. Every other branch requires DOFUKUSUU
                // not to be 5.
                part = "(h.DOFUKUSUU=5 or ha.DOFUKUSUU=5)";

                if (part != "")
                {
                    part = "(" + part + ")";
                    retStr = SqlHelper.BetweenOr(retStr, part);
                }
            }

            // 括弧を付ける
            if (retStr != "")
                retStr = "(" + retStr + ")";

            // and でつなげる
            return SqlHelper.BetweenAnd(whereStr, retStr);
        }
        #endregion

        #region    On_Print
        /// <summary>
        /// The empty body means calls routed to this override do nothing on this form.
        /// </summary>
        public override void On_DebBtn_Click(object sender, System.EventArgs e)
        {
        }

        #endregion
        #endregion

        #region Designer
        /// <summary>
        /// Disposes components only on an explicit dispose, and then always calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds no controls of its own and only reorders base-form controls. Since each
        /// SetChildIndex(x, 0) moves x to the front, the form ends with DockPanelCondition first,
        /// then PnlHeader, DPanelSQL, DPnlTxMessage, DPnlTrans, BatchPanel, DPnl10Key, DPnlCale,
        /// DPnlSort and SplitBase.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // BatchListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(956, 640);
            this.Name = "QListSH";
            this.Text = "QListSH";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
    #endregion
}

namespace OrderEntry
{
    #region BatchListFormLib
    /// <summary>
    /// Declares no members, so this form's Lib behaves exactly as SharedServices does. One instance
    /// is created per BatchListForm.
    /// </summary>
    public class BatchListFormLib : SharedServices
    {
        #region    Constructor
        public BatchListFormLib()
        {
        }
        #endregion
    }
    #endregion
}
