/*
 * Builds a panel of ten condition rows used to narrow the data shown in a DataEntryForm, and lets
 * the user save, reload and delete named sets of row contents. ReadPos fetches the form's active
 * data house, initializes every row with it, then restores position, size and the number of
 * visible rows from a per-user stored text; WritePos writes that text back in the same shape. On
 * first becoming visible the panel adds its header buttons and wires the save, delete and combo
 * handlers. Saving and loading are delegated to each row's WritePos and ReadPos, keyed by the name
 * typed or chosen in the combo box.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
  public class SiboriPanel : TransactionPanel
  {
    /// <summary>
    /// Set in ReadPos only when the hosting form is a DataEntryForm; ReadPos passes it to every row
    /// and uses its SearchStrip for default placement.
    /// </summary>
    DataHouseControl dataHouse;
    /// <summary>
    /// Number of condition rows shown, stored as the third field by WritePos; ReadPos restores it
    /// and treats a stored zero as 10.
    /// </summary>
    int selectCount;
    public int slctCount {
      set { this.selectCount = value; }
      get { return this.selectCount; }
    }

#region " メンバー変数 "
    /// <summary>
    /// Guards the one-time header and layout setup in the VisibleChanged handler.
    /// </summary>
    bool firstShow = true;
    AppUtilities appUtil = AppStartup.Ui;
    private IContainer components;
    public ConditionRow Select0;
    public ConditionRow Select1;
    public ConditionRow Select2;
    public ConditionRow Select3;
    public ConditionRow Select4;
    public ConditionRow Select5;
    public ConditionRow Select6;
    public ConditionRow Select7;
    public ConditionRow Select8;
    public ConditionRow Select9;
    public MacroButton BtnClear = new MacroButton();
    public System.Windows.Forms.Label LblKoumoku;
    public System.Windows.Forms.Label LblAtai;
    public System.Windows.Forms.Label LblHikaku;
    public System.Windows.Forms.Label LblIgai;
    public MacroButton BtnAnd = new MacroButton();
    public MacroButton BtnOr = new MacroButton();
    public ToolStripLabel LblSpc = new ToolStripLabel();
    public TToolStripComboBox CmbBxNm = new TToolStripComboBox();
    public ToolStripButton BtnHzn = new ToolStripButton();
    public ToolStripButton BtnDel = new ToolStripButton();
#endregion

#region " 構築消去 "
    public SiboriPanel()
    {
      InitializeComponent();
      // Each row carries its own index, 0 to 9, in Tag.
      Select0.Tag = 0;
      Select1.Tag = 1;
      Select2.Tag = 2;
      Select3.Tag = 3;
      Select4.Tag = 4;
      Select5.Tag = 5;
      Select6.Tag = 6;
      Select7.Tag = 7;
      Select8.Tag = 8;
      Select9.Tag = 9;
    }
#endregion

    public override void WritePos()
    {
      // While minimized, the call only unchecks BtnMini and returns, so nothing is written.
      if (BtnMini.Checked) { BtnMini.Checked = false; return; }
      string formName = FindForm().Name;
      // For Left 10, Top 20, Width 426, Height 340 and four rows this yields "10,20;426,340;4;".
      string pos = Left.ToString() + "," + Top.ToString() + ";" + Width.ToString() + "," + Height.ToString() + ";" + slctCount.ToString() + ";";
      AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, formName, this.Name, "", this._HeaderText, 0, 0, pos, AppGlobals.AttribType.prv);
    }

    public override void ReadPos()
    {
      try
      {
        // The current size is kept as the original size; it is the height used when no stored
        // record exists.
        OriginalHeight = this.Height;
        OriginalWidth = this.Width;
        Form f = FindForm();
        string formName = f.Name;
        if (f is DataEntryForm) { dataHouse = ((DataEntryForm)f).ActiveDh; }

        Select0.Initialize(dataHouse);
        Select1.Initialize(dataHouse);
        Select2.Initialize(dataHouse);
        Select3.Initialize(dataHouse);
        Select4.Initialize(dataHouse);
        Select5.Initialize(dataHouse);
        Select6.Initialize(dataHouse);
        Select7.Initialize(dataHouse);
        Select8.Initialize(dataHouse);
        Select9.Initialize(dataHouse);
        int parentWidth = Parent.Width;
        int parentHeight = Parent.Height;
        TContRc rc = AppStartup.ClientDb.GetRc(formName, Name, "", AppGlobals.AttribType.prv);
        CmbBxNm.Text = "";
        // With no stored text the panel keeps its original height, takes the row width plus 56
        // (426 with the designer's 370), and sits just below the search strip.
        if (TextExtensions.isNull(rc.TextVal))
        {
          Height = OriginalHeight;
          Width = Select0.Width + 56;
          Left = dataHouse.SearchStrip.Left;
          Top = dataHouse.SearchStrip.Bottom;
          return;
        }
        _HeaderText = rc.StrVal;

        int val;
        // Fields are read back in the order WritePos wrote them; a zero result leaves the current
        // value unchanged.
        val = appUtil.CutInt(ref rc.TextVal); if (val != 0) { Left = val; }//Left
        val = appUtil.CutInt(";", ref rc.TextVal); if (val != 0) { Top = val; }//Top
        val = appUtil.CutInt(ref rc.TextVal); if (val != 0) { Width = val; }//Width
        val = appUtil.CutInt(";", ref rc.TextVal); if (val != 0) { Height = val; } //Height
        // A zero count becomes 10, so every row is shown.
        val = appUtil.CutInt(";", ref rc.TextVal); if (val == 0) { val = 10; }
        if (val != 0) {
          slctCount = val;
          int i = 0;
          // Rows were added to Controls after the labels in order Select0 to Select9, so the first
          // val rows stay visible; a count of 3 shows Select0 to Select2 and hides the rest.
          foreach (Control ctl in this.Controls)
          {
            if (ctl is ConditionRow)
            {
              if (i < val)
              {
                ctl.Visible = true;
              }
              else
              {
                ctl.Visible = false;
              }
              i++;
            }
          }
        }
        // If the restored corner lies within 40 pixels of the parent's right edge or 35 of its
        // bottom, the panel returns under the search strip at default width; with parent width 800
        // and Left 770, 810 is at least 800, so it is reset.
        if ((this.Left + 40) >= parentWidth || (this.Top + 35) >= parentHeight)
        {
          Left = dataHouse.SearchStrip.Left;
          Top = dataHouse.SearchStrip.Bottom;
          Width = Select0.Width + 56;
        }
      }
      catch (Exception ex)
      {
        // Any failure is shown through the error display, and whatever had already been applied
        // stays in effect.
        AppStartup.Err.Show("●", ex);
      }
    }

    //初期化
    private void SiboriPanel_VisibleChanged(object sender, EventArgs e)
    {
      if (this.firstShow)
      {
        this.firstShow = false;
        // In design mode the header is left untouched, but the button property settings below
        // still apply.
        bool designMode = this.DesignMode;
        BtnDo.ForeColor = Color.MediumBlue;
        BtnDo.AccessibleName = "dk";
        BtnDo.CheckOnClick = true;

        if (!designMode)
          Header.DelBtn(Spacer1);

        if (!designMode)
          Header.AddBtn(BtnClear, MessageTranslator.TransMsg(3944));
        if (!designMode)
          Header.AddBtn(false,LblSpc," ");

        if (!designMode)
          Header.AddBtn(true, BtnAnd,"and");
        // BtnAnd and BtnOr share the accessible name "ao"; BtnAnd starts checked further down.
        BtnAnd.AccessibleName = "ao";
        BtnAnd.CheckOnClick = true;

        if (!designMode)
          Header.AddBtn(BtnOr,"or");
        BtnOr.AccessibleName = "ao";
        BtnOr.CheckOnClick = true;

        if (!designMode)
        {
          Header.AddBtn(true, CmbBxNm, "", 0, false);
          Header.AddBtn(true,BtnHzn, MessageTranslator.TransMsg(27), 0, false);
          BtnHzn.CheckOnClick = false;
          Header.AddBtn(true, BtnDel, MessageTranslator.TransMsg(623), 0, false);
          BtnDel.CheckOnClick = false;

          BtnHzn.Click += new EventHandler(BtnHzn_Click);
          BtnDel.Click += new EventHandler(BtnDel_Click);
          CmbBxNm.SelectedIndexChanged += new EventHandler(CmbBxNm_SelectedIndexChanged);
        }

        BtnDo.Checked = false;
        BtnAnd.Checked = true;
        BtnCancel.Visible = false;

        // Rows move to x = 26 and are anchored top-left instead of the designer's top-right;
        // labels shift six pixels left to match.
        foreach (Control item in Controls)
        {
          if (item is ConditionRow)
          {
            item.Left = 26;
            item.Anchor = AnchorStyles.Top | AnchorStyles.Left;
          }
          else if (item is System.Windows.Forms.Label)
            item.Left = item.Left - 6;
        }

        BtnDo.Checked = false;
        BtnMini.Checked = false;
      }

      // When hidden while it is the active data house's search panel, the panel unchecks
      // BtnSibori, and if BtnDo was checked it unchecks BtnDo on the form and asks for the
      // narrowed data again.
      if (this.Visible == false)
      {
        if (FindForm() is DataEntryForm && this == ((DataEntryForm)FindForm()).ActiveDh.SearchPanel)
        {
          ((DataEntryForm)FindForm()).ActiveDh.BtnSibori.Checked = false;
          if (BtnDo.Checked) { ((DataEntryForm)FindForm()).MentBtnsChecked(BtnDo, false); ((DataEntryForm)FindForm()).ActiveDh.GetSiboriData(true); }
        }
      }
    }

    //追加ボタン
    private void BtnHzn_Click(object sender, EventArgs e)
    {
      // Without a name nothing is saved; a message is shown instead.
      if (TextExtensions.isNull(CmbBxNm.Text))
      {
        appUtil.MsgS(MessageTranslator.TransMsg(43780),null,null);
        return;
      }

      string formName = FindForm().Name;
      ContData data = new ContData();

      Tag = CmbBxNm.Text;
      // Records saved earlier under this name, STRVAL name_1 or name_0, for this user, panel and
      // form are removed first, so saving again replaces them.
      contRecords.ExeSQL("delete from " + AppStartup.ContTbl + " where USERID = " + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID) + " and ENTRY = " +
        AppStartup.LedgerDb.MojiIns(this.Name.ToUpper()) + " and SECTION = " + AppStartup.LedgerDb.MojiIns(formName.ToUpper()) +
        " and CKEY like 'SELECT%' and (STRVAL = " + AppStartup.LedgerDb.MojiIns(CmbBxNm.Text + "_1") + " or STRVAL = " +
        AppStartup.LedgerDb.MojiIns(CmbBxNm.Text + "_0") + ")");
      // The new number is one past the highest numeric suffix of existing SELECT0_ keys; with
      // SELECT0_1 and SELECT0_3 stored, rows write under 4.
      int nextNo = contRecords.GetInt("select MAX(t.TEST1) from (select(CAST(REPLACE(CKEY,'SELECT0_','') as int)) as TEST1 from " +
        AppStartup.ContTbl + " where USERID = " + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID) + " and ENTRY = " +
        AppStartup.LedgerDb.MojiIns(this.Name.ToUpper()) + " and SECTION = " + AppStartup.LedgerDb.MojiIns(formName.ToUpper()) + " and CKEY like 'SELECT0_%') t");
      nextNo++;
      foreach (Control ctl in this.Controls)
      {
        // The panel's Tag holds the typed name while every row writes, and is emptied afterwards.
        if (ctl is ConditionRow) { ((ConditionRow)ctl).WritePos(nextNo); }
      }
      this.Tag = "";

      //コンボボックスをリフレッシュ
      CmbBxNm.Items.Clear();
      // The combo list is rebuilt from the SELECT0 records sorted by STRVAL, taking the name
      // through CutStrEnd on "_" and skipping empty results.
      data.GetSQL("Select * from " + AppStartup.ContTbl + " where USERID = " + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID) + " and ENTRY = " +
        AppStartup.LedgerDb.MojiIns(this.Name.ToUpper()) + " and SECTION =" + AppStartup.LedgerDb.MojiIns(formName.ToUpper()) +
        " and CKEY like 'SELECT0%'  order by STRVAL ASC");
      // The loop body runs once before Next is checked.
      do
      {
        string strVal = data.StrVal;
        string name = appUtil.CutStrEnd("_", ref strVal);
        if (TextExtensions.isNotNull(name)) { CmbBxNm.Items.Add(name); }
      } while (data.Next());
    }

    //削除ボタンクリック
    //フィルタで保存しておいたSelectedItemを削除し、コンボボックスをリフレッシュする。
    private void BtnDel_Click(object sender, EventArgs e)
    {
      string formName = FindForm().Name;
      TContRc rc;
      // The stored record supplies the user ID that scopes the deletion and the reload.
      rc = AppStartup.ClientDb.GetRc(formName, this.Name, AppGlobals.AttribType.prv);

      string name = CmbBxNm.Text;
      //レコードを削除
      contRecords.ExeSQL("delete from " + AppStartup.ContTbl + " where USERID = " + AppStartup.LedgerDb.MojiIns(rc.UserID) + " and ENTRY = " +
        AppStartup.LedgerDb.MojiIns(this.Name.ToUpper()) + " and SECTION = " + AppStartup.LedgerDb.MojiIns(formName.ToUpper()) +
        " and (STRVAL = " + AppStartup.LedgerDb.MojiIns(name + "_1") + " or STRVAL = " + AppStartup.LedgerDb.MojiIns(name + "_0") + ")");

      //選択中の値を空にする
      CmbBxNm.Text = "";

      //コンボボックスをリフレッシュ
      CmbBxNm.Items.Clear();
      ContData data = new ContData();
      // In LIKE, the underscore matches any single character, so this pattern matches SELECT0
      // followed by at least one more character.
      data.GetSQL("select * from " + AppStartup.ContTbl + " where USERID = " + AppStartup.LedgerDb.MojiIns(rc.UserID) + " and ENTRY = " +
        AppStartup.LedgerDb.MojiIns(this.Name.ToUpper()) + " and SECTION =" + AppStartup.LedgerDb.MojiIns(formName.ToUpper()) +
        " and CKEY like 'SELECT0_%'  order by STRVAL ASC");
      do
      {
        string strVal = data.StrVal;
        string itemName = appUtil.CutStrEnd("_", ref strVal);
        if (TextExtensions.isNotNull(itemName)) { CmbBxNm.Items.Add(itemName); }
      } while (data.Next());
    }

    //コンボボックスの選択が変更になれば中の値も変更する
    private void CmbBxNm_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Every condition row reloads its contents saved under the chosen name.
      string name = CmbBxNm.Text;
      foreach (Control ctl in this.Controls)
      {
        if (ctl is ConditionRow)
        {
          ((ConditionRow)ctl).ReadPos(name);
        }
      }
    }

    #region Component Designer generated code
    protected override void Dispose(bool disposing)
    {
      // The components container is disposed only when disposing and only if one was created.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Rows are placed at x 32, from y 55 down to 280 in steps of 25, under the column labels at y
    /// 40.
    /// </summary>
    private void InitializeComponent()
    {
      Select0 = new ConditionRow();
      Select1 = new ConditionRow();
      Select2 = new ConditionRow();
      Select3 = new ConditionRow();
      Select4 = new ConditionRow();
      Select5 = new ConditionRow();
      Select6 = new ConditionRow();
      Select7 = new ConditionRow();
      Select8 = new ConditionRow();
      Select9 = new ConditionRow();
      LblKoumoku = new Label();
      LblAtai = new Label();
      LblHikaku = new Label();
      LblIgai = new Label();
      SuspendLayout();
      
      // 
      // Select0
      // 
      this.Select0._AllUpOnClosing = false;
      this.Select0._FieldText = "";
      this.Select0._ValText = "";
      this.Select0.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select0.Dock = DockStyle.None;
      this.Select0.GripStyle = ToolStripGripStyle.Hidden;
      this.Select0.Location = new Point(32, 55);
      this.Select0.Name = "Select0";
      this.Select0.Size = new Size(370, 25);
      this.Select0.TabIndex = 1;
      this.Select0.Text = "tsSelect0";
      // 
      // Select1
      // 
      this.Select1._AllUpOnClosing = false;
      this.Select1._FieldText = "";
      this.Select1._ValText = "";
      this.Select1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select1.Dock = DockStyle.None;
      this.Select1.GripStyle = ToolStripGripStyle.Hidden;
      this.Select1.Location = new Point(32, 80);
      this.Select1.Name = "Select1";
      this.Select1.Size = new Size(370, 25);
      this.Select1.TabIndex = 2;
      this.Select1.Text = "tsSelect1";
      // 
      // Select2
      // 
      this.Select2._AllUpOnClosing = false;
      this.Select2._FieldText = "";
      this.Select2._ValText = "";
      this.Select2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select2.Dock = DockStyle.None;
      this.Select2.GripStyle = ToolStripGripStyle.Hidden;
      this.Select2.Location = new Point(32, 105);
      this.Select2.Name = "Select2";
      this.Select2.Size = new Size(370, 25);
      this.Select2.TabIndex = 3;
      this.Select2.Text = "tsSelect2";
      // 
      // Select3
      // 
      this.Select3._AllUpOnClosing = false;
      this.Select3._FieldText = "";
      this.Select3._ValText = "";
      this.Select3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select3.Dock = DockStyle.None;
      this.Select3.GripStyle = ToolStripGripStyle.Hidden;
      this.Select3.Location = new Point(32, 130);
      this.Select3.Name = "Select3";
      this.Select3.Size = new Size(370, 25);
      this.Select3.TabIndex = 4;
      this.Select3.Text = "tsSelect3";
      // 
      // Select4
      // 
      this.Select4._AllUpOnClosing = false;
      this.Select4._FieldText = "";
      this.Select4._ValText = "";
      this.Select4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select4.Dock = DockStyle.None;
      this.Select4.GripStyle = ToolStripGripStyle.Hidden;
      this.Select4.Location = new Point(32, 155);
      this.Select4.Name = "Select4";
      this.Select4.Size = new Size(370, 25);
      this.Select4.TabIndex = 5;
      this.Select4.Text = "tsSelect4";
      // 
      // Select5
      // 
      this.Select5._AllUpOnClosing = false;
      this.Select5._FieldText = "";
      this.Select5._ValText = "";
      this.Select5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select5.Dock = DockStyle.None;
      this.Select5.GripStyle = ToolStripGripStyle.Hidden;
      this.Select5.Location = new Point(32, 180);
      this.Select5.Name = "Select5";
      this.Select5.Size = new Size(370, 25);
      this.Select5.TabIndex = 6;
      this.Select5.Text = "tsSelect5";
      // 
      // Select6
      // 
      this.Select6._AllUpOnClosing = false;
      this.Select6._FieldText = "";
      this.Select6._ValText = "";
      this.Select6.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select6.Dock = DockStyle.None;
      this.Select6.GripStyle = ToolStripGripStyle.Hidden;
      this.Select6.Location = new Point(32, 205);
      this.Select6.Name = "Select6";
      this.Select6.Size = new Size(370, 25);
      this.Select6.TabIndex = 7;
      this.Select6.Text = "tsSelect6";
      // 
      // Select7
      // 
      this.Select7._AllUpOnClosing = false;
      this.Select7._FieldText = "";
      this.Select7._ValText = "";
      this.Select7.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select7.Dock = DockStyle.None;
      this.Select7.GripStyle = ToolStripGripStyle.Hidden;
      this.Select7.Location = new Point(32, 230);
      this.Select7.Name = "Select7";
      this.Select7.Size = new Size(370, 25);
      this.Select7.TabIndex = 8;
      this.Select7.Text = "tsSelect7";
      // 
      // Select8
      // 
      this.Select8._AllUpOnClosing = false;
      this.Select8._FieldText = "";
      this.Select8._ValText = "";
      this.Select8.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select8.Dock = DockStyle.None;
      this.Select8.GripStyle = ToolStripGripStyle.Hidden;
      this.Select8.Location = new Point(32, 255);
      this.Select8.Name = "Select8";
      this.Select8.Size = new Size(370, 25);
      this.Select8.TabIndex = 9;
      this.Select8.Text = "tsSelect8";
      // 
      // Select9
      // 
      this.Select9._AllUpOnClosing = false;
      this.Select9._FieldText = "";
      this.Select9._ValText = "";
      this.Select9.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.Select9.Dock = DockStyle.None;
      this.Select9.GripStyle = ToolStripGripStyle.Hidden;
      this.Select9.Location = new Point(32, 280);
      this.Select9.Name = "Select9";
      this.Select9.Size = new Size(370, 25);
      this.Select9.TabIndex = 10;
      this.Select9.Text = "tsSelect9";
      // 
      // LblKoumoku
      // 
      this.LblKoumoku.AutoSize = true;
      this.LblKoumoku.Location = new Point(55, 40);
      this.LblKoumoku.Name = "LblKoumoku";
      this.LblKoumoku.Size = new Size(29, 12);
      this.LblKoumoku.TabIndex = 11;
      this.LblKoumoku.Text = MessageTranslator.TransMsg(4822);
      // 
      // LblAtai
      // 
      this.LblAtai.AutoSize = true;
      this.LblAtai.Location = new Point(215, 40);
      this.LblAtai.Name = "LblAtai";
      this.LblAtai.Size = new Size(17, 12);
      this.LblAtai.TabIndex = 12;
      this.LblAtai.Text = MessageTranslator.TransMsg(5064);
      // 
      // LblHikaku
      // 
      this.LblHikaku.AutoSize = true;
      this.LblHikaku.Location = new Point(425, 40);
      this.LblHikaku.Name = "LblHikaku";
      this.LblHikaku.Size = new Size(29, 12);
      this.LblHikaku.TabIndex = 13;
      this.LblHikaku.Text = MessageTranslator.TransMsg(29062);
      // 
      // LblIgai
      // 
      this.LblIgai.AutoSize = true;
      this.LblIgai.Location = new Point(545, 40);
      this.LblIgai.Name = "LblIgai";
      this.LblIgai.Size = new Size(29, 12);
      this.LblIgai.TabIndex = 14;
      this.LblIgai.Text = MessageTranslator.TransMsg(29061);
      // 
      // TSibori
      // 
      this.Controls.Add(LblIgai);
      this.Controls.Add(LblHikaku);
      this.Controls.Add(LblAtai);
      this.Controls.Add(LblKoumoku);
      this.Controls.Add(Select0);
      this.Controls.Add(Select1);
      this.Controls.Add(Select2);
      this.Controls.Add(Select3);
      this.Controls.Add(Select4);
      this.Controls.Add(Select5);
      this.Controls.Add(Select6);
      this.Controls.Add(Select7);
      this.Controls.Add(Select8);
      this.Controls.Add(Select9);
      Name = "TSibori";
      Padding = new Padding(0, 3, 0, 0);
      RightToLeft = RightToLeft.No;
      Size = new Size(450, 340);
      VisibleChanged += new EventHandler(SiboriPanel_VisibleChanged);
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion

    #endregion
  }
}
