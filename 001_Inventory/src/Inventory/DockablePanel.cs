/*
 * A floating WinForms panel with a toolbar header that the user can drag and resize inside its
 * form. It is shown and hidden through the Switch overloads, and it saves its position per form.
 * The constructor hides it and adds a minimise button. The first paint wires the header mouse
 * handlers, lays out tab or panel children and reparents the panel to its form. Each show runs
 * ReadPos, which rebuilds the header buttons through SetBtns for the current panelStyle. Each hide
 * runs WritePos. When isEnv is set, dragging, resizing and position storage are skipped, and
 * hiding closes the form or hands it back to MotoPnl. The click offsets and owner sizes used while
 * dragging are static, so all instances share them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using AlneNix;
namespace Inventory
{
  public partial class DockablePanel : System.Windows.Forms.Panel
  {
    /// <summary>
    /// When true, the header and border mouse handlers do nothing and ReadPos/WritePos skip
    /// storage. Hiding then closes the form or restores MotoPnl. DPnl_Paint also turns it on when
    /// the form is a BaseForm, and nothing here turns it back off.
    /// </summary>
    public bool isEnv;

    ///<summary>Ue no mazin</summary>
    private bool resizeTop;
    ///<summary>Hidari no mazin</summary>
    private bool resizeLeft;
    ///<summary>Migi no mazin</summary>
    private bool resizeRight;
    ///<summary>sIta no mazin</summary>
    private bool resizeBottom;

    /// <summary>リサイズもドラッグで使ってるから分けた</summary>
    private bool isDragging;

    /// <summary>PanelのStyle</summary>
    private AlneNix.AppGlobals.DPnlStyle panelStyle;
    /// <summary>
    /// Tai atta Form no height.Kaifuku-yo.
    /// </summary>
    public int OriginalHeight
    {
      get { return _OriginalHeight; }
      set
      {
        // Only the first non-zero value sticks, because later assignments are ignored while the
        // stored value is non-zero. Example: ReadPos sets 129 on the first show, and a later show
        // at height 300 leaves it at 129.
        if (_OriginalHeight == 0) _OriginalHeight = value;
      }
    }
    /// <summary>
    /// Tai atta Form no width.Kaifuku-yo.
    /// </summary>
    public int OriginalWidth
    {
      get { return _OriginalWidth; }
      set
      {
        if (_OriginalWidth == 0) _OriginalWidth = value;
      }
    }
    /// <summary>
    /// These fields are public, so assigning them directly bypasses the first-value rule of the
    /// properties above.
    /// </summary>
    public int _OriginalHeight = 0;
    public int _OriginalWidth = 0;

    private GridEditor dh;

    /// <summary>
    /// Set by Switch(DockablePanel), which hides that panel and takes its place. Hiding this panel
    /// while isEnv is set shows it again, and if it is null the whole form closes instead.
    /// </summary>
    public DockablePanel MotoPnl;
    /// <summary>
    /// Header no title.
    /// </summary>
    public string _HeaderText
    {
      // WritePos stores this title text together with the position.
      get { return Header.BtnTitle.Text; }
      set { Header.BtnTitle.Text = value; }
    }

    public string _BtnDoText
    {
      get { return BtnDo.Text; }
      set { BtnDo.Text = value; }
    }
    public string _BtnCancelText
    {
      get { return BtnCancel.Text; }
      set { BtnCancel.Text = value; }
    }
    public bool _CanClose
    {
      // When false, DPnl_Paint hides BtnClose on the first paint.
      get { return Header._CanClose; }
      set { Header._CanClose = value; }
    }

    /// <summary>Mini no toki no takasa</summary>
    private int miniHeight;

    /// <summary>
    /// PanelのStyle
    /// </summary>
    public AlneNix.AppGlobals.DPnlStyle _DPnlStyle
    {
      get { return panelStyle; }
      set { panelStyle = value; }
    }
    /// <summary>
    /// These field initialisers read the globals once per instance, so later reassignment of the
    /// globals is not seen by an existing panel.
    /// </summary>
    protected AlneNix.AppUtilities Utility = AppGlobals.UL;
    protected FormHelpers ControlEnv = StaticLoader.MainLibrary;
    protected AlneNix.ContStore ControlRecords = AppGlobals.CL;
    protected AlneNix.AppSettings Config = AppGlobals.NN;

    /// <summary>
    /// Lets DPnl_Paint run its setup only once. Without it, the mouse handlers would be attached
    /// again on every repaint.
    /// </summary>
    private bool firstPaint = true;

    /// <summary>move-moei clik-offset</summary>
    private static int clickX;
    /// <summary> move-moei.clik-offset</summary>
    private static int clickY;
    /// <summary>Panel's owner no width</summary>
    private static int ownerWidth;
    /// <summary>Panel's owner's no height</summary>
    private static int ownerHeight;
    ///<summary>Sukoshi demo hidari ni nokosu hitsuyou ga ariru tanime no wide</summary>
    private const int MinLeftMargin = 20;
    ///<summary>Sukoshi wa shita ni nokosu hitsuyou ga aru height+Header no height</summary>
    private const int MinBottomMargin = 50;

    /// <summary>
    /// SetBtns runs on every show through ReadPos, so this flag keeps the commit and rollback
    /// handlers from being attached to BtnDo and BtnCancel more than once.
    /// </summary>
    public bool FirstFlg=true;

    /// <summary>
    /// Applied to BtnDo on show, on hide and on first paint. SetBtns replaces it with the bar font
    /// colour when SetPanelHeaderColor is on.
    /// </summary>
    private Color btnForeColor = SystemColors.ControlText;
    /// <summary>Transaction mei</summary>
    private string transName = "";

    private bool dragged = false;
    private System.ComponentModel.IContainer components;
    private PlainButton btnHidden;
    public PanelHeader Header;
    public MacroButton BtnClose;
    public MacroButton BtnDo;
    public System.Windows.Forms.ToolStripLabel Spacer1;
    public MacroButton BtnCancel;
    public System.Windows.Forms.ToolStripLabel Spacer2;
    /// <summary>
    /// These extra header buttons always exist, but SetBtns inserts them into the header only for
    /// panels with specific Name values.
    /// </summary>
    public MacroButton BtnClear_Jyoku = new MacroButton();
    public MacroButton BtnAnd_Jyoku = new MacroButton();
    public MacroButton BtnOrCondition = new MacroButton();
    public System.Windows.Forms.ToolStripLabel ConditionSpacer = new System.Windows.Forms.ToolStripLabel();
    public MacroButton BtnMini = new MacroButton();
    public MacroButton BtnSearchUe = new MacroButton();
    public MacroButton BtnSearchSita = new MacroButton();
    public DockablePanel()
    {
      //
      // Windows フォーム デザイナ サポートに必要です。
      //
      InitializeComponent();
      // At run time the panel starts hidden and appears only when Switch shows it.
      if (!this.DesignMode)
      {
        this.Visible = false;
      }

      BtnMini.Text = "-";
      BtnMini.Font = new System.Drawing.Font("MS UI Gothic", 15F,
        System.Drawing.FontStyle.Bold);
      BtnMini.Name = "BtnMini";
      BtnMini.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      BtnMini.Click += new System.EventHandler(this.On_BtnMini_Click);
      Header.Items.Add(BtnMini);

      // The panel can't shrink below the header. Example: a 25 px header at top 0 gives a minimum
      // height of 28.
      this.MinimumSize = new System.Drawing.Size(
        100, Header.Height + Header.Top + 3);

      // Height used while minimised, e.g. 25 + 12 = 37 for a 25 px header.
      miniHeight = Header.Height + 12;

      BtnClose.Font = new System.Drawing.Font("MS UI Gothic", 9F, FontStyle.Bold);

      // Clicking the title hides the panel the same way the close button does, which is why
      // SetTrans disables the title during a transaction.
      Header.BtnTitle.Click += new EventHandler(BtnTitle_Click);

    }

    public void BtnTitle_Click(object sender, EventArgs e)
    {
      On_BtnClose_Click(null, null);
    }

    /// <summary>
    /// Rearranges the header items for panelStyle. It is called from ReadPos each time the panel
    /// becomes visible.
    /// </summary>
    public void SetBtns()
    {
      if (this.DesignMode) return;

      // No action buttons: BtnDo, BtnCancel and both spacers are taken out, leaving the title,
      // close and minimise items.
      if (panelStyle == AlneNix.AppGlobals.DPnlStyle.NoBtn)
      {
        Header.Items.Remove(BtnDo);
        Header.Items.Remove(Spacer1);
        Header.Items.Remove(BtnCancel);
        Header.Items.Remove(Spacer2);
      }
      else if (panelStyle == AlneNix.AppGlobals.DPnlStyle.UseDoBtn)
      {
        // Only BtnDo stays among the action buttons.
        Header.Items.Remove(Spacer1);
        Header.Items.Remove(BtnCancel);
        Header.Items.Remove(Spacer2);
        // The insert positions are fixed indexes into the header item list. Insert needs at least
        // that many items already present, or it throws ArgumentOutOfRangeException.
        if (Name == "DPnlJyoku")
        {
          BtnClear_Jyoku.Text = MessageTranslator.TransMsg(3944);//moji
          Header.Items.Insert(7, BtnClear_Jyoku);
          ConditionSpacer.Text = " ";
          Header.Items.Insert(8, ConditionSpacer);
          BtnAnd_Jyoku.Text = "and";
          Header.Items.Insert(9, BtnAnd_Jyoku);
          BtnAnd_Jyoku.AccessibleName = "ao";
          // CheckOnClick makes each click toggle the Checked state of the button.
          BtnAnd_Jyoku.CheckOnClick = true;
          BtnOrCondition.Text = "or";
          Header.Items.Insert(10, BtnOrCondition);
          BtnOrCondition.AccessibleName = "ao";
          BtnOrCondition.CheckOnClick = true;
          BtnDo.Checked = false;

          // This runs only while neither button is checked, so the first call makes "and" the
          // default. The clear handler is attached only in this branch.
          if (!BtnAnd_Jyoku.Checked && !BtnOrCondition.Checked)
          {
            BtnAnd_Jyoku.Checked = true;
            BtnClear_Jyoku.Click += new EventHandler(ClearBtn_Click);
          }
        }
        else if (Name == "dPnlSearch")
        {
          // Two image buttons go in first, so the clear, spacer, and, or group sits one index
          // further right than in the other branch.
          BtnSearchSita.Text = "Sita";
          BtnSearchSita.DisplayStyle = ToolStripItemDisplayStyle.Image;
          BtnSearchSita.Image = Properties.Resources.aj;
          Header.Items.Insert(6, BtnSearchSita);
          BtnSearchUe.Text = "Ue";
          BtnSearchUe.DisplayStyle = ToolStripItemDisplayStyle.Image;
          BtnSearchUe.Image = Properties.Resources.av;
          Header.Items.Insert(7, BtnSearchUe);

          BtnClear_Jyoku.Text = MessageTranslator.TransMsg(3944);//moji
          Header.Items.Insert(8, BtnClear_Jyoku);
          ConditionSpacer.Text = " ";
          Header.Items.Insert(9, ConditionSpacer);
          BtnAnd_Jyoku.Text = "and";
          Header.Items.Insert(10, BtnAnd_Jyoku);
          BtnAnd_Jyoku.AccessibleName = "ao";
          BtnAnd_Jyoku.CheckOnClick = true;
          BtnOrCondition.Text = "or";
          Header.Items.Insert(11, BtnOrCondition);
          BtnOrCondition.AccessibleName = "ao";
          BtnOrCondition.CheckOnClick = true;
          BtnDo.Checked = false;

          if (!BtnAnd_Jyoku.Checked && !BtnOrCondition.Checked)
          {
            BtnAnd_Jyoku.Checked = true;
            BtnClear_Jyoku.Click += new EventHandler(ClearBtn_Click);
          }
        }
      }
      else if (panelStyle == AlneNix.AppGlobals.DPnlStyle.InTrans)
      {
        // Both buttons start disabled until SetTrans(true, ...) enables them.
        Spacer1.Visible = true;
        BtnDo.Text = MessageTranslator.TransMsg(10252);//moji
        BtnDo.Enabled = false;
        BtnCancel.Enabled = false;

        if (FirstFlg)
        {
          BtnDo.Click += new System.EventHandler(On_DBComit);
          BtnCancel.Click += new System.EventHandler(On_DBRoleBack);
          FirstFlg = false;
        }
        Spacer2.Visible = true;
      }
      else
      {
        // Every other style shows the cancel button and both spacers.
        Spacer1.Visible = true;
        BtnCancel.Visible = true;
        Spacer2.Visible = true;
      }

      if (Config.SetPanelHeaderColor) btnForeColor = AlneNix.AppGlobals.BarFontColor;
    }

    /// <summary>
    /// BtnMini.Tag holds the height before minimising, and null or 0 means not minimised. Example:
    /// at height 300, a click stores 300 and sets the height to miniHeight.
    /// </summary>
    public void On_BtnMini_Click(object sender, System.EventArgs e)
    {
      if (BtnMini.Tag == null || (int)BtnMini.Tag == 0)
      {
        BtnMini.Tag = this.Height;
        this.Height = miniHeight;
        BtnMini.Checked = true;
      }
      else
      {
        // If the panel was made at least as tall as the saved height while minimised, restoring
        // goes to OriginalHeight instead of the saved value. For the form's DPanelSQL panel, the
        // splitter follows as well.
        if ((int)BtnMini.Tag <= this.Height)
        {
          TemplatePage fm = this.FindForm() as TemplatePage;
          if (fm != null && this == fm.DPanelSQL)
          {
            fm.PnlSQL.SplitterDistance = OriginalHeight;
          }
          this.Height = OriginalHeight;
        }
        else
        {
          this.Height = (int)BtnMini.Tag;
        }
        // Resets the marker so the next click minimises again.
        BtnMini.Tag = 0;
        BtnMini.Checked = false;
      }
    }

    private void ClearBtn_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// With DoCommit false nothing changes. With ComitRbOnly true, the title and close buttons are
    /// disabled and BtnDo and BtnCancel are enabled, so the panel can only be left through commit
    /// or rollback. Both of those call On_BtnClose_Click.
    /// </summary>
    public void SetTrans(bool ComitRbOnly, string _TransName, GridEditor _dh = null, bool DoCommit = true)
    {
      if (DoCommit == false)
      {
        return;
      }
      dh = _dh;

      transName = _TransName;

      Header.BtnTitle.Enabled = !ComitRbOnly;

      BtnClose.Enabled = !ComitRbOnly;

      BtnDo.Enabled = ComitRbOnly;
      BtnCancel.Enabled = ComitRbOnly;
    }
    public void On_DBComit(object sender, System.EventArgs e)
    {
      // The commit is refused with a message, and the panel stays open, when the system mode isn't
      // Normal, the panel sits on FormHolder.Frm and HeadTbl holds more than 50 rows.
      if (AlneNix.AppGlobals.SystemMode != AlneNix.TSystemMode.Normal
        && this.FindForm() != null && this.FindForm() == FormHolder.Frm
        && 50 < AlneNix.AppGlobals.LL.GetInt("select count(*) from " + AlneNix.AppGlobals.HeadTbl))
      {
        Utility.MsgS(MessageTranslator.TransMsg(35859) + "\r\n" + MessageTranslator.TransMsg(35861));
        return;
      }
      // EndTrans is called with transName on RLX only for TransForm, on CL only when the active
      // table is ContTbl, and on LL in every case. The panel is hidden afterwards.
      if (this.FindForm() != null && this.FindForm() == TransForm.Frm)
      { AlneNix.AppGlobals.RLX.EndTrans(transName); }
      if (this.FindForm() != null && this.FindForm() is TemplatePage &&
          (this.FindForm() as TemplatePage).ActiveDh.Db.tName == AlneNix.AppGlobals.ContTbl)
      { AlneNix.AppGlobals.CL.EndTrans(transName); }

      AlneNix.AppGlobals.LL.EndTrans(transName);

      On_BtnClose_Click(sender, e);
    }
    public void On_DBRoleBack(object sender, System.EventArgs e)
    {
      // Rollback follows the same form and table tests as On_DBComit, passing CancelException, but
      // has no row-count guard.
      if (this.FindForm() != null && this.FindForm() == TransForm.Frm)
      { AlneNix.AppGlobals.RLX.RBTrans(transName, AlneNix.ErrorHandler.CancelException); }
      if (this.FindForm() != null && this.FindForm() is TemplatePage &&
          (this.FindForm() as TemplatePage).ActiveDh.Db.tName == AlneNix.AppGlobals.ContTbl)
      { AlneNix.AppGlobals.CL.RBTrans(transName, AlneNix.ErrorHandler.CancelException); }

      AlneNix.AppGlobals.LL.RBTrans(transName, AlneNix.ErrorHandler.CancelException);

      On_BtnClose_Click(sender, e);

      // After hiding, the data is reloaded. If a dh was given to SetTrans, GetAllData is called on
      // it. Otherwise, on a TemplatePage, SaiHyouji(0) is called, and ListForm also clears
      // MentHikiList and resets its bindings.
      if (dh != null)
      {
        dh.GetAllData();
      }
      else if (this.FindForm() != null && this.FindForm() is TemplatePage)
      {
        TemplatePage form = (TemplatePage)this.FindForm();
        form.SaiHyouji(0);
        if (form == ListForm.Frm)
        {
          AlneNix.AllocationLine.MentHikiList.Clear();
          ((ListForm)form).bSrc.ResetBindings(false);
        }
      }
    }

    /// <summary>
    /// Returns the first direct Panel child of ctrl if there is one. Otherwise it returns the
    /// result of searching the selected tab of the first TabControl, and if neither exists it
    /// returns this panel.
    /// </summary>
    private Control iGetActivePanel(Control ctrl)
    {
      Control PnlAct = this;
      foreach (Control ctrl2 in ctrl.Controls)
      {
        if (ctrl2 is TabControl)
        {
          PnlAct = ((TabControl)ctrl2).SelectedTab;
          PnlAct = iGetActivePanel(PnlAct);
          break;
        }
      }
      foreach (Control ctrl3 in ctrl.Controls)
      {
        if (ctrl3 is Panel)
        {
          PnlAct = ctrl3;
          break;
        }
      }
      return PnlAct;
    }
    public void On_BtnClose_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Hides the panel. Any exception is shown in a message instead of being passed on.
        Switch(false);
      }
      catch (Exception ex)
      {
        AppGlobals.Err.Show(MessageTranslator.TransMsg(29060), ex);//moji
      }
    }

    public void SetFocus()
    {
      // Focus moves only for a visible panel with isEnv set. BtnDo is selected when shown, so
      // Enter reaches it.
      if (this.Visible && isEnv)
      {
        Header.Focus();
        if (BtnDo.Visible) BtnDo.Select();
      }
    }

    /// <summary>
    /// Switch appear<br />
    /// 1,-1,0
    /// </summary>
    public void Switch(int sw)
    {
      // 1 shows and -1 hides; any other value toggles. Example: Switch(0) on a hidden panel shows
      // it. The local Visible hides the inherited property, which is why this.Visible is written
      // explicitly.
      bool Visible; if (sw == 1) Visible = true; else if (sw == -1) Visible = false; else Visible = !this.Visible;
      if (Visible)
      {
        this.Visible = true;
        this.BringToFront();
        this.Focus();

        if (this.FindForm() != null && BtnDo.Name != "NoColor") BtnDo.ForeColor = btnForeColor;
        SetFocus();
      }
      else
      {
        if (isEnv)
        {
          // With isEnv and no MotoPnl, hiding closes the whole form.
          if (MotoPnl == null) this.FindForm().Close();
          else
          {
            this.Visible = false;
            this.Dock = System.Windows.Forms.DockStyle.None;
            MotoPnl.Left = 0;
            MotoPnl.Top = 0;
            Control MyFm = this.FindForm();
            // The form is sized back to MotoPnl. Example: MotoPnl at 364 x 129 with a 25 px header
            // gives a 371 x 154 form.
            MyFm.Width = MotoPnl.Width + 7;
            MyFm.Height = MotoPnl.Height + MotoPnl.Header.Height;
            MotoPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            MotoPnl.Visible = true;
            MotoPnl.BringToFront();
          }
        }
        else this.Visible = false;

        if (this.FindForm() != null)
        {
          // Clears AcceptButton so Enter no longer triggers a button on the form after the panel
          // hides.
          this.FindForm().AcceptButton = null;
          BtnDo.ForeColor = btnForeColor;
        }
        if (this.FindForm() != null && BtnDo.Name != "NoColor") BtnDo.ForeColor = btnForeColor;
      }
    }

    /// <summary>Switch appear suru</summary>
    public void Switch()
    {
      Switch(0);
    }
    /// <summary>Switch appear suru</summary>
    public void Switch(bool sw)
    {
      if (sw) Switch(1); else Switch(-1);
    }

    public void Switch(Control cnt)
    {
      // Toggles, and focuses cnt only when the panel ends up visible.
      Switch(0); if (this.Visible && cnt != null) cnt.Focus();
    }
    public void Switch(DockablePanel _MotoPnl)
    {
      // Toggles, and if now visible takes MotoPnl's place: hides and undocks it, sizes the form to
      // this panel (width + 7, height + header + 5) and fills the form. The hide branch of
      // Switch(int) reverses this.
      Switch(0);
      if (this.Visible)
      {
        MotoPnl = _MotoPnl;
        MotoPnl.Visible = false;
        MotoPnl.Dock = DockStyle.None;
        this.Left = 0;
        this.Top = 0;
        Control MyFm = this.FindForm();
        MyFm.Width = this.Width + 7;
        MyFm.Height = this.Height + Header.Height + 5;
        this.Dock = DockStyle.Fill;
        this.Visible = true;
        this.BringToFront();
      }
    }

    public void ShowTrans(string _TransName, GridEditor _dh = null)
    {
      // Stores BtnCancel in LL.PanelButton before showing. SetTrans(true) then limits the panel to
      // commit or rollback.
      AlneNix.AppGlobals.LL.PanelButton = BtnCancel;
      Switch(1);
      SetTrans(true, _TransName, _dh, true);
    }
    protected void SetTabIndex()
    {
      SortedList<int, Control> Temp =
          new SortedList<int, Control>();
      // ConditionPanel keeps its designed tab order.
      if (this is ConditionPanel) return;
      {
        int i = 0;
        int MinTabIndex = 999999;
        foreach (Control c in this.Controls)
        {
          if (c is LabeledEditControl)
          {
            // The sort key orders controls by top, then left. Example: top 40 and left 120 give
            // 40120. A taken key is bumped by one. The order holds only while Left stays below
            // 1000.
            i = c.Top * 1000 + c.Left;
            while (Temp.ContainsKey(i)) i++;
            Temp.Add(i, c);
            if (MinTabIndex > c.TabIndex) MinTabIndex = c.TabIndex;
          }
        }
        // Renumbers consecutively, starting from the smallest TabIndex found among these controls.
        foreach (Control c in Temp.Values)
        {
          ((LabeledEditControl)c).TabIndex = MinTabIndex;
          MinTabIndex++;
        }
      }

    }

    /// <summary>Visible ga kawatta toki no shouri</summary>
    protected virtual void On_VisibleChanged(object sender, System.EventArgs e)
    {
      if (this.DesignMode) return;
      object Frm = this.FindForm();
      // Panels on a BaseForm, or not yet on a form, skip position handling.
      if (Frm == null || Frm is BaseForm) return;

      if (this.Visible)
      {
        ReadPos();

        BtnMini.Checked = false;
      }
      else
      {
        // The pre-minimise height is restored before WritePos, so the full height is saved rather
        // than the minimised one.
        if (BtnMini.Tag != null && (int)BtnMini.Tag != 0)
        {
          this.Height = (int)BtnMini.Tag;
          BtnMini.Tag = 0;
        }
        WritePos();
        if (!this.DesignMode) ControlEnv.AllWriteControlEnv(this, false);
      }
    }

    private void NagasaLocal(Control ctrl)
    {
      int PoW, PoH, PoL;
      if (ctrl is Panel)
      {//panel no baai
        // Docking to Fill for a moment yields the panel's available size. Undocking then places
        // the child 3 px below the header and anchors it on all sides so it follows resizes.
        ctrl.Dock = DockStyle.Fill;
        PoW = ctrl.Width;
        PoH = ctrl.Height - Header.Height;
        PoL = ctrl.Left;
        ctrl.Dock = DockStyle.None;
        ctrl.Left = PoL;
        ctrl.Top = Header.Bottom + 3;
        ctrl.Width = PoW;
        ctrl.Height = PoH - 3;
        ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      }
      else
      {
        // Fixed insets for a TabControl. Example: a 364 x 129 panel with a 25 px header gives left
        // 2, top 30, width 358, height 96.
        int PosiX = 2;
        int PosiRealWidth = 6;
        int PosiRealHeight = 5;
        ctrl.Left = PosiX;
        ctrl.Top = Header.Height + PosiRealHeight;
        ctrl.Width = this.Width - PosiRealWidth;
        ctrl.Height = this.Height - Header.Height - PosiRealHeight - 3;
        ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        ctrl.Padding = new Padding(0, 10, 0, 0);
      }
    }

    public void SetWidth(ToolStripItem item)
    {
      int i = 5;
      // Widens the panel, and its form when isEnv is set, 5 px per step while the item stays in
      // the overflow. The step count is capped at 1000, so at most 5000 px are added.
      for (int c = 0; c < 1000; c++)
      {
        if (item.Placement == ToolStripItemPlacement.Overflow)
        {
          if (isEnv) this.FindForm().Width = this.FindForm().Width + i;
          this.Width += i;
        }
        else
        {
          break;
        }
      }
    }

    private void DPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Setup runs on the first paint only, when the header, form and children are all in place.
      if (this.DesignMode || !firstPaint) return;
      firstPaint = false;

      // Once the form is a BaseForm, isEnv stays true.
      isEnv = isEnv || this.FindForm() is BaseForm;

      if ((panelStyle == AlneNix.AppGlobals.DPnlStyle.UseCancelBtn || panelStyle == AlneNix.AppGlobals.DPnlStyle.InTrans) &&
          BtnCancel.Placement == ToolStripItemPlacement.Overflow) SetWidth(BtnCancel);

      try
      {
        if (Header.Visible)
        {
          if (isEnv)
          {
            BorderStyle = System.Windows.Forms.BorderStyle.None;
            Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            Header.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 10.0F, FontStyle.Bold);
            if (!Config.SetPanelHeaderColor) Header.BtnTitle.ForeColor = System.Drawing.Color.Teal;
            BtnClose.Visible = false;
          }
          else
          {
            Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            SetFocus();
          }
          // These handlers are attached only here, so header dragging works only after the first
          // paint.
          Header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Header_MouseDown);
          Header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Header_MouseMove);
          Header.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Header_MouseUp);
          Header.MouseLeave += new EventHandler(this.Header_MouseLeave);
          Header.Click += new System.EventHandler(this.DPnl_OnControlEntered);

          Header.LblSpc1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Header_MouseDown);
          Header.LblSpc1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Header_MouseMove);
          Header.LblSpc1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Header_MouseUp);
          Header.LblSpc1.MouseLeave += new EventHandler(this.Header_MouseLeave);
          
          Header.BtnTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Header_MouseDown);
          Header.BtnTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Header_MouseMove);
          Header.BtnTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Header_MouseUp);
          Header.BtnTitle.MouseLeave += new EventHandler(this.Header_MouseLeave);

          if (!_CanClose) BtnClose.Visible = false;
        }

        iGetActivePanel(this);

        foreach (Control cnt in this.Controls)
        {
          // TabControl children are always laid out below the header, while Panel children are
          // laid out only in an ExtendedDockPanel.
          if (cnt is TabControl || this is ExtendedDockPanel && cnt is Panel) NagasaLocal(cnt);
        }

        // Making the form the parent lets the panel float above the other controls. Its Left and
        // Top are then form coordinates, which is what the drag limits based on the form size
        // assume.
        this.Parent = this.FindForm();
        this.BringToFront();

        if (this.Parent is Form && BtnDo.Name != "NoColor") BtnDo.ForeColor = btnForeColor;

        ControlEnv.AllReadControlEnv(this);

        // The sender is this panel, so this applies to ConditionPanel subclasses.
        if (sender is ConditionPanel) BtnDo.Checked = false;
      }
      catch (Exception exc)
      {
        AppGlobals.Err.Show("FirstPaint", exc);
      }
    }

    private void Header_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (isEnv) return;
      // Capture keeps mouse moves coming to the header while the pointer is dragged outside it.
      // The offset and the form size recorded here drive Header_MouseMove.
      Header.Capture = true;
      isDragging = true;
      dragged = false;
      this.BringToFront();
      clickX = e.X;
      clickY = e.Y;
      ownerWidth = this.FindForm().Width;
      ownerHeight = this.FindForm().Height;
    }

    private void Header_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (isEnv) return;

      if (isDragging == false)
      {
        this.Cursor = Cursors.Default;
      }
      if (e.Button == System.Windows.Forms.MouseButtons.Left)
      {
        // The header moves with the panel, so e.X - clickX is the displacement since the press. At
        // least 20 px must stay reachable at each side. Example: for an 800 px form, Left must
        // stay under 780.
        if (this.Left + e.X - clickX + this.Width > MinLeftMargin && this.Left + e.X - clickX < ownerWidth - MinLeftMargin)
        { this.Left += e.X - clickX; }
        // Top stays positive and at least 50 px above the bottom of the form, keeping the header
        // reachable.
        if (this.Top + e.Y - clickY > 0 &&
            this.Top + e.Y - clickY < ownerHeight - MinBottomMargin)
        { this.Top += e.Y - clickY; }
        dragged = true;
      }
    }

    private void Header_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      isDragging = false;
      this.Cursor = Cursors.Default;

      // A NoClose marker in Tag is cleared when the drag ends.
      if (this.Tag != null && this.Tag.Equals(AlneNix.AppGlobals.NoClose))
      {
        this.Tag = null;
      }

      dragged = false;
    }

    private void Header_MouseLeave(object sender, System.EventArgs e)
    {
      isDragging = false;
      this.Cursor = Cursors.Default;
    }

    private void DPnl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Records the press point for border resizing. Owner sizes are not refreshed here.
      if (!isEnv)
      {
        this.BringToFront();
        isDragging = true;
        clickX = e.X;
        clickY = e.Y;
      }
    }

    private void DPnl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (!AlneNix.AppGlobals.FCanMove || isEnv) return;

      if (isDragging == false)
      {
        // While not dragging, a 10 px band along each edge selects the resize direction. The left
        // and right bands also accept positions just outside the panel.
        resizeLeft = e.X <= 10 && e.X >= -50;
        resizeRight = e.X >= this.Width - 10 && e.X <= this.Width + MinBottomMargin;
        resizeBottom = e.Y >= this.Height - 10 && e.Y <= this.Height + MinBottomMargin;
        resizeTop = e.Y < 10;

        // The corner takes priority, then the sides, then the bottom, then the top.
        if (resizeRight && resizeBottom) this.Cursor = Cursors.SizeNWSE;
        else if (resizeRight || resizeLeft) this.Cursor = Cursors.SizeWE;
        else if (resizeBottom) this.Cursor = Cursors.SizeNS;
        else if (resizeTop) this.Cursor = Cursors.SizeNS;//ue 
        else this.Cursor = Cursors.Default;
      }

      if (e.Button == System.Windows.Forms.MouseButtons.Left)
      {
        int X = e.X - clickX;
        int Y = e.Y - clickY;
        // Dragging the left edge moves Left and shrinks Width by the same amount, so the right
        // edge stays put.
        if (resizeLeft)
        {
          if (this.Left < 1 && e.X < clickX)
          {
            ownerWidth = this.FindForm().Width;
            if (this.Left + e.X - clickX > 1 && this.Left + e.X - clickX < ownerWidth)
            { this.Left += e.X - clickX; }
          }
          else
          {
            this.Left += X;
            this.Width -= X;
          }
        }
        else
        {
          if (resizeRight && resizeBottom)
          {
            this.Width += X;
            this.Height = Utility.Large(this.Height + Y, Header.Height + 10);
            // For the form's DPanelSQL panel, the splitter is pushed to the full height of PnlSQL
            // while resizing.
            if (this.FindForm() is TemplatePage)
            {
              TemplatePage fm = (TemplatePage)this.FindForm();
              if (this == fm.DPanelSQL)
              {
                fm.PnlSQL.SplitterDistance = fm.PnlSQL.Height;
              }
            }
          }
          else if (resizeRight)
          {
            this.Width += X;
          }
          else if (resizeBottom)
          {
            this.Height = Utility.Large(this.Height + Y, Header.Height + 10);
            if (this.FindForm() is TemplatePage)
            {
              TemplatePage fm = (TemplatePage)this.FindForm();
              if (this == fm.DPanelSQL)
              {
                fm.PnlSQL.SplitterDistance = fm.PnlSQL.Height;
              }
            }
          }

          if (resizeTop)
          {
            if (this.Top < 1 && e.Y < clickY)
            {
              if (this.Top + e.Y - clickY > 1 &&
                 this.Top + e.Y - clickY < ownerHeight - MinBottomMargin)
              { this.Top = e.Y - clickY; }
            }
            else
            {
              this.Top += Y;
              this.Height = Utility.Large(this.Height - Y, Header.Height + 10);
              if (this.FindForm() is TemplatePage)
              {
                TemplatePage fm = (TemplatePage)this.FindForm();
                if (this == fm.DPanelSQL)
                {
                  fm.PnlSQL.SplitterDistance = fm.PnlSQL.Height;
                }
              }
            }
          }
          else
          {
            // Right and bottom edges follow the pointer while the origin stays fixed, so the click
            // point resets each move to make the next delta incremental. Example: a click at X 360
            // and a move to 370 add 10 to Width, and clickX becomes 370.
            clickX = e.X;
            clickY = e.Y;
          }
        }
      }
    }

    private void DPnl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      isDragging = false;
      resizeLeft = false;
      resizeRight = false;
      resizeBottom = false;
      this.Cursor = Cursors.Default;
    }

    private void DPnl_MouseLeave(object sender, System.EventArgs e)
    {
      isDragging = false;
      resizeLeft = false;
      resizeRight = false;
      resizeBottom = false;
      this.Cursor = Cursors.Default;
    }

    private void DPnl_OnControlEntered(object sender, EventArgs e)
    {
      // A header click brings the whole form forward when isEnv is set, otherwise it recolours
      // BtnDo. Both cases then try to focus.
      if (isEnv)
      {
        this.FindForm().BringToFront();
      }
      else if (this.Parent is System.Windows.Forms.Form && BtnDo.Name != "NoColor") BtnDo.ForeColor = btnForeColor;
      SetFocus();
    }

    public virtual void WritePos()
    {
      if (this.DesignMode) { return; }
      // If the panel is still minimised, the check is cleared and nothing is saved.
      if (BtnMini.Checked)
      {
        BtnMini.Checked = false;
        return;
      }

      try
      {
        if (isEnv || AlneNix.TextExtensions.isNull(this.Name)) { return; }
        string key = this.FindForm().Name;
        // Saved as "Left,Top,Width,Height", e.g. "10,80,364,129", keyed by the form name and the
        // panel Name. Errors are shown only in DevelopMode.
        string strPos = this.Left.ToString() + "," + this.Top.ToString() + "," +
                        this.Width.ToString() + "," + this.Height.ToString();

        AppGlobals.CL.WriteCnt(AlneNix.AppGlobals.MyUserID, key, this.Name, "NONE", _HeaderText, 0, 0, strPos,
                       AlneNix.AppGlobals.AttribType.prv);
      }
      catch (Exception ex)
      {
        if (Config.DevelopMode) AppGlobals.Err.Show("Dpnl no WritePos de Err", ex);
      }
    }

    private void SetBx(Control cntr)
    {
      // Calls SetBx on each BxFieldControl and searches the other controls recursively, but does
      // not look inside a BxFieldControl.
      foreach (Control ctrl2 in cntr.Controls)
      {
        if (ctrl2 is BxFieldControl)
        { (ctrl2 as BxFieldControl).SetBx(); }
        else { SetBx(ctrl2); }
      }
    }
    public virtual void ReadPos()
    {
      // Captured before any saved size is applied. Because of the setters, only the first show's
      // size is kept.
      OriginalHeight = this.Height;
      OriginalWidth = this.Width;

      SetBtns();

      if (this.DesignMode) { return; }
      if (isEnv || AlneNix.TextExtensions.isNull(this.Name)) { return; }

      Form fm = this.FindForm();
      string key = fm.Name;
      TContRc CtRc = AppGlobals.CL.GetRc(key, this.Name, "NONE", AlneNix.AppGlobals.AttribType.prv);
      int w = this.Parent.Width;
      int h = this.Parent.Height;

      // With no saved record, the panel keeps its first size and is centred horizontally at top
      // 80. Example: an 800 px form and a 364 px panel give Left 218.
      if (AlneNix.TextExtensions.isNull(CtRc.TextVal) || AlneNix.TextExtensions.isNull(CtRc.StrVal))
      {
        this.Height = OriginalHeight;
        this.Width = OriginalWidth;
        this.Left = (fm.Width - this.Width) / 2;
        this.Top = 80;
        SetBx(this);
        return;
      }
      // CutInt reads the four saved values in order. A non-positive Left or Top becomes 0, and a
      // non-positive Width or Height is ignored.
      int t = Utility.CutInt(ref CtRc.TextVal);
      if (t > 0) { this.Left = t; }
      else { this.Left = 0; }
      t = Utility.CutInt(ref CtRc.TextVal);
      if (t > 0) { this.Top = t; }
      else { this.Top = 0; }
      t = Utility.CutInt(ref CtRc.TextVal);
      if (t > 0) { this.Width = t; }
      t = Utility.CutInt(ref CtRc.TextVal);
      if (t > 0) { this.Height = t; }

      SetTabIndex();
      SetBx(this);
      // A panel whose saved corner falls within 40 px of the right or bottom of its parent is
      // recentred so it stays visible.
      if (this.Left + 40 >= w || this.Top + 40 >= h)
      {
        this.Left = (fm.Width - this.Width) / 2;
        this.Top = 80;
      }
    }

    private void On_btnHidden_Click(object sender, EventArgs e)
    {
      try
      {
        // The hidden button forwards its click to BtnDo.
        ControlEnv.Click(BtnDo, true);
      }
      catch (Exception ex)
      {
        AppGlobals.Err.Show("●", ex);
      }
    }

    private void DPnl_Enter(object sender, System.EventArgs e)
    {
      this.BringToFront();
    }

    private void DPnl_Click(object sender, EventArgs e)
    {
      this.BringToFront();
      SetFocus();
    }

    private void DPnl_Resize(object sender, EventArgs e)
    {
      // Keeps the panel inside its form: 16 px at the right and 38 px at the bottom are left free.
      // Example: a form 800 wide with Left 500 limits Width to 284. The shared owner sizes used by
      // dragging are also refreshed.
      if (!this.DesignMode && this.Visible == true
          && !(this.FindForm() is BaseForm))
      {
        ownerWidth = this.FindForm().Width;
        ownerHeight = this.FindForm().Height;
        if (ownerWidth - this.Left - 16 <= this.Width) this.Width = ownerWidth - this.Left - 16;
        if (ownerHeight - this.Top - 38 <= this.Height) this.Height = ownerHeight - this.Top - 38;
      }
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here. Child controls are disposed by base.Dispose.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region コンポーネント デザイナで生成されたコード
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DockablePanel));
      btnHidden = new PlainButton();
      Header = new PanelHeader();
      BtnClose = new MacroButton();
      BtnDo = new MacroButton();
      Spacer1 = new System.Windows.Forms.ToolStripLabel();
      BtnCancel = new MacroButton();
      Spacer2 = new System.Windows.Forms.ToolStripLabel();
      Header.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnHiden
      // 
      this.btnHidden.Location = new System.Drawing.Point(0, 0);
      this.btnHidden.Name = "btnHiden";
      this.btnHidden.Size = new System.Drawing.Size(75, 23);
      this.btnHidden.TabIndex = 2;
      this.btnHidden.TabStop = false;
      this.btnHidden.UseVisualStyleBackColor = true;
      this.btnHidden.Click += new System.EventHandler(this.On_btnHidden_Click);
      // 
      // Header
      // 
      Header._AllUpOnClosing = false;
      Header._CanClose = true;
      Header._ColorBtn = true;
      Header._HeaderText = MessageTranslator.TransMsg(4083);//moji
      Header.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      Header.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnClose,
            this.BtnDo,
            this.Spacer1,
            this.BtnCancel,
            this.Spacer2});
      Header.Location = new System.Drawing.Point(0, 0);
      Header.Name = "Header";
      Header.Size = new System.Drawing.Size(362, 25);
      Header.TabIndex = 0;
      Header.TabStop = true;
      Header.Text = "tHeaderStrp1";
      // 
      // BtnClose
      // 
      this.BtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.BtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
      this.BtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnClose.Name = "BtnClose";
      this.BtnClose.Size = new System.Drawing.Size(23, 22);
      this.BtnClose.Text = "×";
      this.BtnClose.Click += this.On_BtnClose_Click;
      // 
      // BtnDo
      // 
      this.BtnDo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDo.Image = ((System.Drawing.Image)(resources.GetObject("BtnDo.Image")));
      this.BtnDo.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDo.Name = "BtnDo";
      this.BtnDo.Size = new System.Drawing.Size(36, 22);
      this.BtnDo.Text = MessageTranslator.TransMsg(3852);//Multimoji
      // 
      // Spacer1
      // 
      this.Spacer1.Name = "sp1";
      this.Spacer1.Size = new System.Drawing.Size(16, 22);
      this.Spacer1.Text = "  ";
      // 
      // BtnCancel
      // 
      this.BtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
      this.BtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnCancel.Name = "BtnCancel";
      this.BtnCancel.Size = new System.Drawing.Size(72, 22);
      this.BtnCancel.Text = MessageTranslator.TransMsg(3770);//moji
      // 
      // Spacer2
      // 
      this.Spacer2.Name = "sp2";
      this.Spacer2.Size = new System.Drawing.Size(16, 22);
      this.Spacer2.Text = "  ";
      // 
      // DockablePanel
      // 
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(Header);
      this.Size = new System.Drawing.Size(364, 129);
      this.SizeChanged += new System.EventHandler(this.DPnl_Resize);
      this.VisibleChanged += On_VisibleChanged;
      this.Click += new System.EventHandler(this.DPnl_Click);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.DPnl_Paint);
      this.Enter += new System.EventHandler(this.DPnl_Enter);
      this.MouseDown += new MouseEventHandler(DPnl_MouseDown);
      this.MouseLeave += new System.EventHandler(this.DPnl_MouseLeave);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DPnl_MouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DPnl_MouseUp);
      Header.ResumeLayout(false);
      Header.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
