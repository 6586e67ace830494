/*
 * Builds the search-condition panel: seven ConditionRow rows, a pair of toggle buttons that are
 * kept opposite to each other, an AND/OR radio group and two clear buttons. WhereStr passes the
 * panel and the current toggle and AND/OR state to DataHouseControl.SiboriWhereBun to produce the
 * condition string. Clicking either toggle flips its partner and then raises SiboriGetData, so
 * subscribers can reload their data. The clear buttons and the _FieldText/_ValText properties hand
 * their work to SharedState.Vocabulary and to the individual rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace OrderEntry
{
  //
  // 検索書式画面
  //

  public class SearchFilterPanel : TransactionPanel
  {
    public delegate void SiboriGetDataEvent();
    private SiboriGetDataEvent SiboriGetDataInt;
    public event SiboriGetDataEvent SiboriGetData
    {
      add
      {
        // Lock-free add: CompareExchange returns the delegate that was actually stored, and a
        // mismatch means another thread changed it between the read and the swap, so the loop
        // retries.
        SiboriGetDataEvent beforHandler;
        SiboriGetDataEvent currentHandler = this.SiboriGetDataInt;
        do
        {
          beforHandler = currentHandler;
          SiboriGetDataEvent newHandler = (SiboriGetDataEvent)System.Delegate.Combine(beforHandler, value);
          currentHandler =
              System.Threading.Interlocked.CompareExchange<SiboriGetDataEvent>(
                  ref this.SiboriGetDataInt, newHandler, beforHandler);
        } while (currentHandler != beforHandler);
      }
      remove
      {
        // Same retry loop as add, using Delegate.Remove, so a concurrent subscribe is not lost.
        SiboriGetDataEvent beforHandler;
        SiboriGetDataEvent currentHandler = this.SiboriGetDataInt;
        do
        {
          beforHandler = currentHandler;
          SiboriGetDataEvent newHandler = (SiboriGetDataEvent)System.Delegate.Remove(beforHandler, value);
          currentHandler =
              System.Threading.Interlocked.CompareExchange<SiboriGetDataEvent>(
                  ref this.SiboriGetDataInt, newHandler, beforHandler);
        } while (currentHandler != beforHandler);
      }
    }

    /// <summary>
    /// Owns toolTip1, which is disposed through this container in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    public System.Windows.Forms.Panel PnlSibori;
    public BindingCheckBox BtnSibori;
    public ConditionRow Select6;
    public BindingCheckBox BtnKaijyo;
    public ConditionRow Select5;
    public ConditionRow Select4;
    public ConditionRow Select3;
    public ConditionRow Select2;
    public ConditionRow Select1;
    public RadioButtonGroup RdoAndOr;
    public MacroButton2 BtnClearFiled;
    private System.Windows.Forms.ToolTip toolTip1;
    private MacroButton2 BtnClearVal;
    public ConditionRow Select7;
    public System.Windows.Forms.Label LblIgai;
    public System.Windows.Forms.Label LblHikaku;
    public System.Windows.Forms.Label LblAtai;
    public System.Windows.Forms.Label LblKoumoku;
    private System.Windows.Forms.Label LblSetumei;

    /// <summary>
    /// With no subscribers the field is null and nothing runs.
    /// </summary>
    protected virtual void CallSiboriGetData()
    {
      if (SiboriGetDataInt != null)
      {
        SiboriGetDataInt();
      }
    }

    public SearchFilterPanel()
    {
      InitializeComponent();
    }

    /// <summary>
    /// These properties store nothing; each reads or writes the matching row directly.
    /// </summary>
    public string _FieldText1 { set { Select1._FieldText = value; } get { return Select1._FieldText; } }
    public string _FieldText2 { set { Select2._FieldText = value; } get { return Select2._FieldText; } }
    public string _FieldText3 { set { Select3._FieldText = value; } get { return Select3._FieldText; } }
    public string _FieldText4 { set { Select4._FieldText = value; } get { return Select4._FieldText; } }
    public string _FieldText5 { set { Select5._FieldText = value; } get { return Select5._FieldText; } }
    public string _FieldText6 { set { Select6._FieldText = value; } get { return Select6._FieldText; } }
    public string _FieldText7 { set { Select7._FieldText = value; } get { return Select7._FieldText; } }

    public string _ValText1 { set { Select1._ValText = value; } get { return Select1._ValText; } }
    public string _ValText2 { set { Select2._ValText = value; } get { return Select2._ValText; } }
    public string _ValText3 { set { Select3._ValText = value; } get { return Select3._ValText; } }
    public string _ValText4 { set { Select4._ValText = value; } get { return Select4._ValText; } }
    public string _ValText5 { set { Select5._ValText = value; } get { return Select5._ValText; } }
    public string _ValText6 { set { Select6._ValText = value; } get { return Select6._ValText; } }
    public string _ValText7 { set { Select7._ValText = value; } get { return Select7._ValText; } }

    public string _SetumeiText { set { LblSetumei.Text = value; } get { return LblSetumei.Text; } }

    /// <summary>
    /// Passes true for the third argument only when the first radio item, "AND", is selected; Betu
    /// is passed through unchanged.
    /// </summary>
    public string WhereStr(DataHouseControl Dh, string Betu = "")
    {
      return Dh.SiboriWhereBun(PnlSibori, BtnSibori.Checked, RdoAndOr._ItemIndex == 0, Betu);
    }

    /// <summary>
    /// Any sender other than BtnSibori is treated as BtnKaijyo. For example, if BtnSibori becomes
    /// checked, BtnKaijyo is set to false, and then the event is raised.
    /// </summary>
    private void RaSibori_Click(object sender, EventArgs e)
    {
      if (sender == BtnSibori)
      {
        BtnKaijyo.Checked = !BtnSibori.Checked;
      }
      else
      {
        BtnSibori.Checked = !BtnKaijyo.Checked;
      }
      CallSiboriGetData();
    }

    private void BtnClearFiled_Click(System.Object sender, System.EventArgs e)
    {
      SharedState.Vocabulary.ClearSiboriPnl(PnlSibori, true);
    }

    private void BtnClearVal_Click(System.Object sender, System.EventArgs e)
    {
      SharedState.Vocabulary.ClearSiboriPnl(PnlSibori, false);
    }

    /// <summary>
    /// Walks only the direct children of PnlSibori; each call adds the handler again, so calling it
    /// twice makes every row fire it twice.
    /// </summary>
    public void SetTorikomiEvent(System.EventHandler evnt)
    {
      foreach(Control c in PnlSibori.Controls)
      {
        if (c is ConditionRow)
        {
          ((ConditionRow)c).BtnSelectTorikomi.Click += evnt;
        }
      }
    }

    /// <summary>
    /// Wired to both toggles; it acts only while AutoTask.On is set. RaSibori_Click ignores its
    /// EventArgs, so passing null is harmless.
    /// </summary>
    private void BtnSibori_CheckedChanged(Object sender, System.EventArgs e)
    {
      if(AlneNix.AppGlobals.AutoTask.On)
      {
        RaSibori_Click(sender, null);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Rows sit 25 px apart, from y=80 to y=230. SetChildIndex 0 brings the filling PnlSibori to
    /// the front of the z-order.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.PnlSibori = new System.Windows.Forms.Panel();
      this.LblIgai = new System.Windows.Forms.Label();
      this.LblHikaku = new System.Windows.Forms.Label();
      this.LblAtai = new System.Windows.Forms.Label();
      this.LblSetumei = new System.Windows.Forms.Label();
      this.LblKoumoku = new System.Windows.Forms.Label();
      this.Select7 = new ConditionRow();
      this.BtnClearVal = new MacroButton2();
      this.BtnClearFiled = new MacroButton2();
      this.BtnSibori = new BindingCheckBox();
      this.Select6 = new ConditionRow();
      this.BtnKaijyo = new BindingCheckBox();
      this.Select5 = new ConditionRow();
      this.Select4 = new ConditionRow();
      this.Select3 = new ConditionRow();
      this.Select2 = new ConditionRow();
      this.Select1 = new ConditionRow();
      this.RdoAndOr = new RadioButtonGroup();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.PnlSibori.SuspendLayout();
      this.SuspendLayout();
      //
      // PnlSibori
      //
      this.PnlSibori.Controls.Add(this.LblIgai);
      this.PnlSibori.Controls.Add(this.LblHikaku);
      this.PnlSibori.Controls.Add(this.LblAtai);
      this.PnlSibori.Controls.Add(this.LblSetumei);
      this.PnlSibori.Controls.Add(this.LblKoumoku);
      this.PnlSibori.Controls.Add(this.Select7);
      this.PnlSibori.Controls.Add(this.BtnClearVal);
      this.PnlSibori.Controls.Add(this.BtnClearFiled);
      this.PnlSibori.Controls.Add(this.BtnSibori);
      this.PnlSibori.Controls.Add(this.Select6);
      this.PnlSibori.Controls.Add(this.BtnKaijyo);
      this.PnlSibori.Controls.Add(this.Select5);
      this.PnlSibori.Controls.Add(this.Select4);
      this.PnlSibori.Controls.Add(this.Select3);
      this.PnlSibori.Controls.Add(this.Select2);
      this.PnlSibori.Controls.Add(this.Select1);
      this.PnlSibori.Controls.Add(this.RdoAndOr);
      this.PnlSibori.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PnlSibori.Location = new System.Drawing.Point(1, 27);
      this.PnlSibori.Name = "PnlSibori";
      this.PnlSibori.Size = new System.Drawing.Size(431, 300);
      this.PnlSibori.TabIndex = 0;
      //
      // LblIgai
      //
      this.LblIgai.AutoSize = true;
      this.LblIgai.Location = new System.Drawing.Point(370, 60);
      this.LblIgai.Name = "LblIgai";
      this.LblIgai.Size = new System.Drawing.Size(29, 12);
      this.LblIgai.TabIndex = 89;
      this.LblIgai.Text = AlneNix.MessageTranslator.TransMsg(29061);
      //
      // LblHikaku
      //
      this.LblHikaku.AutoSize = true;
      this.LblHikaku.Location = new System.Drawing.Point(305, 60);
      this.LblHikaku.Name = "LblHikaku";
      this.LblHikaku.Size = new System.Drawing.Size(29, 12);
      this.LblHikaku.TabIndex = 88;
      this.LblHikaku.Text = AlneNix.MessageTranslator.TransMsg(29062);
      //
      // LblAtai
      //
      this.LblAtai.AutoSize = true;
      this.LblAtai.Location = new System.Drawing.Point(151, 60);
      this.LblAtai.Name = "LblAtai";
      this.LblAtai.Size = new System.Drawing.Size(17, 12);
      this.LblAtai.TabIndex = 87;
      this.LblAtai.Text = AlneNix.MessageTranslator.TransMsg(5064);
      //
      // LblSetumei
      //
      this.LblSetumei.AutoSize = true;
      this.LblSetumei.Dock = System.Windows.Forms.DockStyle.Top;
      this.LblSetumei.Location = new System.Drawing.Point(0, 0);
      this.LblSetumei.Name = "LblSetumei";
      this.LblSetumei.Size = new System.Drawing.Size(41, 12);
      this.LblSetumei.TabIndex = 90;
      this.LblSetumei.Text = AlneNix.MessageTranslator.TransMsg(29068);
      //
      // LblKoumoku
      //
      this.LblKoumoku.AutoSize = true;
      this.LblKoumoku.Location = new System.Drawing.Point(56, 60);
      this.LblKoumoku.Name = "LblKoumoku";
      this.LblKoumoku.Size = new System.Drawing.Size(29, 12);
      this.LblKoumoku.TabIndex = 86;
      this.LblKoumoku.Text = AlneNix.MessageTranslator.TransMsg(4822);
      //
      // Select7
      //
      this.Select7._AllUpOnClosing = false;
      this.Select7._FieldText = "";
      this.Select7._ValText = "";
      this.Select7.Dock = System.Windows.Forms.DockStyle.None;
      this.Select7.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select7.Location = new System.Drawing.Point(32, 230);
      this.Select7.Name = "Select7";
      this.Select7.Size = new System.Drawing.Size(370, 26);
      this.Select7.TabIndex = 85;
      this.Select7.Text = "ttsSelect5";
      //
      // BtnClearVal
      //
      this.BtnClearVal.Location = new System.Drawing.Point(168, 30);
      this.BtnClearVal.Name = "BtnClearVal";
      this.BtnClearVal.Size = new System.Drawing.Size(49, 22);
      this.BtnClearVal.TabIndex = 84;
      this.BtnClearVal.Text = AlneNix.MessageTranslator.TransMsg(29063);
      this.toolTip1.SetToolTip(this.BtnClearVal, AlneNix.MessageTranslator.TransMsg(29064));
      this.BtnClearVal.UseVisualStyleBackColor = true;
      this.BtnClearVal.Click += new System.EventHandler(this.BtnClearVal_Click);
      //
      // BtnClearFiled
      //
      this.BtnClearFiled.Location = new System.Drawing.Point(223, 30);
      this.BtnClearFiled.Name = "BtnClearFiled";
      this.BtnClearFiled.Size = new System.Drawing.Size(65, 22);
      this.BtnClearFiled.TabIndex = 83;
      this.BtnClearFiled.Text = AlneNix.MessageTranslator.TransMsg(29065);
      this.toolTip1.SetToolTip(this.BtnClearFiled, AlneNix.MessageTranslator.TransMsg(29066));
      this.BtnClearFiled.UseVisualStyleBackColor = true;
      this.BtnClearFiled.Click += new System.EventHandler(this.BtnClearFiled_Click);
      //
      // BtnSibori
      //
      this.BtnSibori.AccessibleName = "sbr";
      this.BtnSibori.Appearance = System.Windows.Forms.Appearance.Button;
      this.BtnSibori.AutoSize = true;
      this.BtnSibori.Location = new System.Drawing.Point(43, 30);
      this.BtnSibori.Name = "BtnSibori";
      this.BtnSibori.Size = new System.Drawing.Size(74, 22);
      this.BtnSibori.TabIndex = 80;
      this.BtnSibori.Text = AlneNix.MessageTranslator.TransMsg(29067);
      this.BtnSibori.UseVisualStyleBackColor = true;
      this.BtnSibori.CheckedChanged += new System.EventHandler(this.BtnSibori_CheckedChanged);
      this.BtnSibori.Click += new System.EventHandler(this.RaSibori_Click);
      //
      // Select6
      //
      this.Select6._AllUpOnClosing = false;
      this.Select6._FieldText = "";
      this.Select6._ValText = "";
      this.Select6.Dock = System.Windows.Forms.DockStyle.None;
      this.Select6.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select6.Location = new System.Drawing.Point(32, 205);
      this.Select6.Name = "Select6";
      this.Select6.Size = new System.Drawing.Size(370, 26);
      this.Select6.TabIndex = 82;
      this.Select6.Text = "ttsSelect5";
      //
      // BtnKaijyo
      //
      this.BtnKaijyo.AccessibleName = "sbr";
      this.BtnKaijyo.Appearance = System.Windows.Forms.Appearance.Button;
      this.BtnKaijyo.AutoSize = true;
      this.BtnKaijyo.Location = new System.Drawing.Point(123, 30);
      this.BtnKaijyo.Name = "BtnKaijyo";
      this.BtnKaijyo.Size = new System.Drawing.Size(39, 22);
      this.BtnKaijyo.TabIndex = 81;
      this.BtnKaijyo.Text = AlneNix.MessageTranslator.TransMsg(3404);
      this.BtnKaijyo.UseVisualStyleBackColor = true;
      this.BtnKaijyo.CheckedChanged += new System.EventHandler(this.BtnSibori_CheckedChanged);
      this.BtnKaijyo.Click += new System.EventHandler(this.RaSibori_Click);
      //
      // Select5
      //
      this.Select5._AllUpOnClosing = false;
      this.Select5._FieldText = "";
      this.Select5._ValText = "";
      this.Select5.Dock = System.Windows.Forms.DockStyle.None;
      this.Select5.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select5.Location = new System.Drawing.Point(32, 180);
      this.Select5.Name = "Select5";
      this.Select5.Size = new System.Drawing.Size(370, 26);
      this.Select5.TabIndex = 78;
      this.Select5.Text = "ttsSelect5";
      //
      // Select4
      //
      this.Select4._AllUpOnClosing = false;
      this.Select4._FieldText = "";
      this.Select4._ValText = "";
      this.Select4.Dock = System.Windows.Forms.DockStyle.None;
      this.Select4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select4.Location = new System.Drawing.Point(32, 155);
      this.Select4.Name = "Select4";
      this.Select4.Size = new System.Drawing.Size(370, 26);
      this.Select4.TabIndex = 77;
      this.Select4.Text = "ttsSelect4";
      //
      // Select3
      //
      this.Select3._AllUpOnClosing = false;
      this.Select3._FieldText = "";
      this.Select3._ValText = "";
      this.Select3.Dock = System.Windows.Forms.DockStyle.None;
      this.Select3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select3.Location = new System.Drawing.Point(32, 130);
      this.Select3.Name = "Select3";
      this.Select3.Size = new System.Drawing.Size(370, 26);
      this.Select3.TabIndex = 76;
      this.Select3.Text = "ttsSelect3";
      //
      // Select2
      //
      this.Select2._AllUpOnClosing = false;
      this.Select2._FieldText = "";
      this.Select2._ValText = "";
      this.Select2.Dock = System.Windows.Forms.DockStyle.None;
      this.Select2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select2.Location = new System.Drawing.Point(32, 105);
      this.Select2.Name = "Select2";
      this.Select2.Size = new System.Drawing.Size(370, 26);
      this.Select2.TabIndex = 75;
      this.Select2.Text = "ttsSelect2";
      //
      // Select1
      //
      this.Select1._AllUpOnClosing = false;
      this.Select1._FieldText = "";
      this.Select1._ValText = "";
      this.Select1.Dock = System.Windows.Forms.DockStyle.None;
      this.Select1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.Select1.Location = new System.Drawing.Point(32, 80);
      this.Select1.Name = "Select1";
      this.Select1.Size = new System.Drawing.Size(370, 26);
      this.Select1.TabIndex = 74;
      this.Select1.Text = "ttsSelect1";
      //
      // RdoAndOr
      //
      this.RdoAndOr._Caption = "";
      this.RdoAndOr._ItemIndex = 0;
      this.RdoAndOr._Items = "AND,OR";
      this.RdoAndOr._PropertyName = null;
      this.RdoAndOr._UseSSBinding = false;
      this.RdoAndOr.Location = new System.Drawing.Point(290, 24);
      this.RdoAndOr.Name = "RdoAndOr";
      this.RdoAndOr.Size = new System.Drawing.Size(47, 30);
      this.RdoAndOr.TabIndex = 72;
      this.RdoAndOr.TabStop = false;
      this.RdoAndOr.Text = "";
      this.RdoAndOr.YokoNarabi = true;
      //
      // SearchFilterPanel
      //
      this.Controls.Add(this.PnlSibori);
      this.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
      this.Size = new System.Drawing.Size(435, 330);
      this.Controls.SetChildIndex(this.PnlSibori, 0);
      this.PnlSibori.ResumeLayout(false);
      this.PnlSibori.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
