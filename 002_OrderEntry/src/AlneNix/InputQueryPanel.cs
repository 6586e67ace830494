/*
 * Lays out one question row as a prompt label above one of three panels: a text, label or memo
 * field, a radio group, or a checkbox. SetType hides the unused panels and places the chosen one
 * below the prompt. It can bind the inner control to a named property, loads the starting value,
 * and finally shrinks this control to the bottom of the visible panel. The first SetType call also
 * sets the panel width from the measured text, and MaxWidth reports the width measured most
 * recently.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlneNix {
  public class InputQueryPanel : UserControl {
    ContStore lxt = AppStartup.ClientDb;
    AppUtilities lxv = AppStartup.Ui;
    /// <summary>
    /// PreWidth holds the width measured by the latest SetType and is what MaxWidth returns.
    /// </summary>
    int PreHeight;
    int PreWidth;
    /// <summary>
    /// Stays true until the first SetType call ends, so panel widths and radio buttons are set up
    /// only once.
    /// </summary>
    bool IsFirst = true;
    public InputQueryPanel() {
      InitializeComponent();
      PreHeight = HintTextBox.Height;
      // When a system font name is configured, the prompt and edit fonts switch to that family and
      // keep their size, style and unit.
      if (TextExtensions.isNotNull( AppGlobals.FontNameSys)) {
        PromptLabel.Font = new System.Drawing.Font(AppGlobals.FontNameSys, PromptLabel.Font.Size, PromptLabel.Font.Style, PromptLabel.Font.Unit);
        Edit0.LabelFont = new Font(AppGlobals.FontNameSys,Edit0.LabelFont.Size,Edit0.LabelFont.Style, Edit0.LabelFont.Unit);
        Edit0.TxBxFont  = new Font(AppGlobals.FontNameSys,Edit0.TxBxFont.Size ,Edit0.TxBxFont.Style , Edit0.TxBxFont.Unit);
      }
    }
    /// <summary>
    /// GFE is the starting value; when PropertyName is set, the bound control's current value
    /// replaces it. DoWhiteLabel only matters for Lbl.
    /// </summary>
    public void SetType(bool DoWhiteLabel,string Hd , string str, object GFE,TIQType typ, string PropertyName) {
      // iCY is the 2px gap between stacked elements.
      int iCY = 2; ToolTip tCT = new System.Windows.Forms.ToolTip();
      if (typ == TIQType.Non) {  this.Visible = false; return; }
      this.Visible = true;
      PromptLabel.Text = Hd;
      PromptLabel.Left = 0;
      PromptLabel.Top = 0;
      // iCrLfHH builds up the top offset of the chosen panel.
      int iCrLfHH = 0; string q = "";

      if (PromptLabel.Text!="") {
        // A prompt that is exactly "CrLfHalf" collapses the label and leaves a 6px offset. A
        // longer prompt with that prefix moves the label down 6px, so a 15px label gives an offset
        // of 6+15+2=23.
        if (PromptLabel.Text.StartsWith("CrLfHalf")) {
          q = PromptLabel.Text;
          if (PromptLabel.Text == "CrLfHalf") {
            PromptLabel.Height = 0;
            lxv.CutStr("CrLfHalf", ref q, false);
            PromptLabel.Text = q;
            iCrLfHH = iCrLfHH + 6;
          }
          else {
            PromptLabel.Top = 6;
            lxv.CutStr("CrLfHalf", ref q, false);
            PromptLabel.Text = q;
            iCrLfHH = iCrLfHH + PromptLabel.Bottom+iCY;
          }
        } else {
            iCrLfHH = iCrLfHH + PromptLabel.Bottom+iCY;
        }
      } else {
        PromptLabel.Height = 0;
        iCrLfHH = 0;
      }
      // The same prefix on the body text adds another 6px of space.
      if (str != "" && str.StartsWith("CrLfHalf")) {
        q = str;
        lxv.CutStr("CrLfHalf", ref q, false);
        str = q;
        iCrLfHH = iCrLfHH + 6 ;
      }

      if (TextExtensions.In(typ, TIQType.Txt, TIQType.Lbl, TIQType.Memo)) {
        string tS2 = str;
        // The text left in tS2 after the "//" cut, when not null, becomes the tooltip of the hint
        // box, and later of the edit box.
        str = StringUtility.CutStr_static(false, "//", ref tS2); if (TextExtensions.isNotNull( tS2)) { tCT.SetToolTip(this.HintTextBox, tS2); }
        CheckPanel.Visible = false;
        RadioPanel.Visible = false;
        TextPanel.Visible = true;
        TextPanel.Location = new Point(0, iCrLfHH);
        TextPanel.Width = this.Width;
        HintTextBox.Text = str;
        HintTextBox.Multiline = true;
        // Height is the preferred height times the line count, e.g. 3 lines at 12px gives 36px.
        // The lines are split from Text as TextBox.Lines does: Mono's Lines throws once word wrap parts a CR from its LF.
        if (HintTextBox.Text.Length != 0) {
          HintTextBox.Height = HintTextBox.PreferredHeight * (HintTextBox.Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Length);
        }
        HintTextBox.Top = 0;
        // With no hint text, the hint box is hidden and the edit box moves to the top of the
        // panel.
        if (HintTextBox.Text == "") {
          HintTextBox.Visible = false;
          Edit0.Top = 0;
        } else {
          HintTextBox.Visible = true;
          Edit0.Top = HintTextBox.Bottom + iCY; 
        }
        Edit0.Left = 2;
        Edit0.Width = this.Width - 3;
        Edit0.EditBox.Left = 2;
        Edit0.EditBox.Width  = this.Width-2;
        GFE = lxv.ConvS(GFE);
        // Lbl shows only the read-only hint, so the panel ends 2px below it.
        if (typ == TIQType.Lbl) {
          Edit0.Visible = false;
          TextPanel.Height = HintTextBox.Bottom + 2;
          if (DoWhiteLabel) { HintTextBox.BackColor = Color.WhiteSmoke; }
        }
        else {
          // Memo uses a fixed 60px multi-line edit at top 25, which replaces the Top computed from
          // the hint.
          if (typ == TIQType.Memo) {
            Edit0.EditBox.Multiline = true;
            Edit0.Height = 60;
            Edit0.EditBox.Height = Edit0.Height;
            Edit0.Top = 25;
            Edit0.EditBox.AcceptsReturn = true;
          }
          // Binding is set up first so that the edit box text then comes from the bound value.
          if (TextExtensions.isNotNull( PropertyName)) { Edit0._PropertyName = PropertyName; Edit0._UseSSBinding = true; Edit0.Do_UseBinding(); GFE = Edit0._StrVal; }
          Edit0.EditBox.Text = lxv.ConvS(GFE);
          TextPanel.Height = Edit0.Bottom + 2;
          if (TextExtensions.isNotNull( tS2)) { tCT.SetToolTip(this.Edit0.EditBox, tS2); }
        }
        // The previous width, read through MaxWidth, is passed to TextWidth. Only the first call
        // pads the result by HintTextBox.Left plus 8px and applies it to the panel.
        PreWidth = lxv.TextWidth(HintTextBox, this.MaxWidth);
        if (IsFirst) {
          PreWidth = PreWidth + HintTextBox.Left + 8;
        }
        if (IsFirst) {
          TextPanel.Width = PreWidth;
        }
      }
      else if (typ == TIQType.RBtn) {
        TextPanel.Visible = false;
        CheckPanel.Visible = false;
        RadioPanel.Location = new Point(0, iCrLfHH);
        RadioPanel.Width = this.Width;
        Radio0.Left = 2;
        // The first piece cut from str becomes the group caption, and the rest is the item list.
        Radio0._Caption = lxv.CutStr( ref str);
        Radio0._Items = str;
        int i1 = 0; string q1 = Radio0._Items;
        // Counts items by cutting pieces until the copy is empty. The group is 20px per item plus
        // 25, so 3 items give 85px.
        while(! ((q1 == null) || q1 == "")){
          lxv.CutStr(ref q1);
          i1++;
        }
        Radio0.Height = 20 * i1 + 25;
        if (TextExtensions.isNotNull( PropertyName)) { Radio0._PropertyName = PropertyName; Radio0._UseSSBinding = true; Radio0.Do_UseBinding(); GFE = Radio0._ItemIndex; }
        Radio0._ItemIndex = lxv.ConvI(GFE);
        // Buttons are built only on the first call. Later calls only move the selection through
        // _ItemIndex.
        if (IsFirst) {  Radio0.SetRButton(); }
        RadioPanel.Height = Radio0.Height + 8;
        // The group's width may have been widened by SetRButton; 14px is added on the first call.
        PreWidth = Radio0.Width;
        if (IsFirst) { PreWidth += 14; }
        if (IsFirst) { RadioPanel.Width = PreWidth; }
      }
      else if (typ == TIQType.Cbx) {
        string tS3 = str;
        // The checkbox text comes before "//", and the remainder in tS3 becomes its tooltip.
        str = lxv.CutStr("//", ref tS3);
        TextPanel.Visible = false;
        RadioPanel.Visible = false;
        CheckPanel.Location = new Point(0, iCrLfHH);
        CheckPanel.Width = this.Width;
        CheckPanel.Height = Check0.Bottom + iCY;
        Check0.Left = iCY;
        Check0.Text = str;
        if (TextExtensions.isNotNull( PropertyName)) { Check0._PropertyName = PropertyName; Check0._UseSSBinding = true; Check0.Do_UseBinding(); GFE = Check0.Checked; }
        // Sets the box from the value, so a false value clears an earlier check.
        Check0.Checked = lxv.ConvB(GFE);
        PreWidth = lxv.TextWidth(Check0, this.MaxWidth);
        // The first call adds 34px to the measured text width and applies it to the panel.
        if (IsFirst) { PreWidth += 34; } 
        if (IsFirst) { CheckPanel.Width = PreWidth; }
        if (TextExtensions.isNotNull( tS3)) { tCT.SetToolTip(this.Check0, tS3); }
      }
      // Takes the bottom of the first visible Panel in Controls order. If no panel is visible, the
      // height stays unchanged.
      int ControlsBtm = this.Height;
      foreach (Control c2 in this.Controls) {
        if (c2 is System.Windows.Forms.Panel && c2.Visible) {
          ControlsBtm = c2.Bottom;
          break;
        }
      }
      this.Height = ControlsBtm;
      IsFirst = false;
    } 
    /// <summary>
    /// MaxWidth is the last measured width, not a limit.
    /// </summary>
    public int MaxWidth {
      get { return PreWidth; }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. SetType later overwrites the positions, sizes and visibility set here.
    /// </summary>
    private void InitializeComponent() {
      this.TextPanel = new System.Windows.Forms.Panel();
      this.Edit0 = new LabeledTextEdit();
      this.HintTextBox = new TTextBoxLib();
      this.CheckPanel = new System.Windows.Forms.Panel();
      this.Check0 = new BindableCheckBox();
      this.RadioPanel = new System.Windows.Forms.Panel();
      this.Radio0 = new RadioGroupBox();
      this.PromptLabel = new System.Windows.Forms.Label();
      this.TextPanel.SuspendLayout();
      this.CheckPanel.SuspendLayout();
      this.RadioPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // TextPanel
      //
      this.TextPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.TextPanel.BackColor = System.Drawing.SystemColors.Control;
      this.TextPanel.Controls.Add(this.Edit0);
      this.TextPanel.Controls.Add(this.HintTextBox);
      this.TextPanel.Location = new System.Drawing.Point(18, 23);
      this.TextPanel.Name = "PnlTxtBx";
      this.TextPanel.Size = new System.Drawing.Size(274, 43);
      this.TextPanel.TabIndex = 0;
      //
      // Edit0
      //
      this.Edit0.EditBoxWidth = 268;
      this.Edit0._Caption = "";
      this.Edit0._FieldType = AppGlobals.TFieldType.ftUnknown;
      this.Edit0._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.Edit0._LblPos = AppGlobals.EditLabelPos.Upper;
      this.Edit0.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.Edit0.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.Edit0._PropertyName = "";
      this.Edit0._RowCount = 0;
      this.Edit0._StrVal = "";
      this.Edit0._UseSSBinding = false;
      this.Edit0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.Edit0.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.Edit0.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.Edit0.Location = new System.Drawing.Point(3, 21);
      this.Edit0.Name = "Edit0";
      this.Edit0.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.Edit0.Size = new System.Drawing.Size(268, 20);
      this.Edit0.TabIndex = 1;
      this.Edit0.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.Edit0.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.Edit0.TxBxForeColor = System.Drawing.SystemColors.WindowText;
      //
      // HintTextBox
      //
      this.HintTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.HintTextBox.BackColor = System.Drawing.SystemColors.Control;
      this.HintTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.HintTextBox.Location = new System.Drawing.Point(3, 3);
      this.HintTextBox.Name = "tBx0";
      this.HintTextBox.ReadOnly = true;
      this.HintTextBox.Size = new System.Drawing.Size(269, 12);
      this.HintTextBox.TabIndex = 0;
      this.HintTextBox.TabStop = false;
      //
      // CheckPanel
      //
      this.CheckPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.CheckPanel.BackColor = System.Drawing.SystemColors.Control;
      this.CheckPanel.Controls.Add(this.Check0);
      this.CheckPanel.Location = new System.Drawing.Point(20, 72);
      this.CheckPanel.Name = "PnlCBx";
      this.CheckPanel.Size = new System.Drawing.Size(272, 22);
      this.CheckPanel.TabIndex = 2;
      //
      // Check0
      //
      this.Check0._PropertyName = "";
      this.Check0._Text = "Check0";
      this.Check0._UseSSBinding = false;
      this.Check0.AutoSize = true;
      this.Check0.Location = new System.Drawing.Point(4, 3);
      this.Check0.Name = "Check0";
      this.Check0.Size = new System.Drawing.Size(66, 16);
      this.Check0.TabIndex = 0;
      this.Check0.Text = "Check0";
      this.Check0.UseVisualStyleBackColor = true;
      //
      // RadioPanel
      //
      this.RadioPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.RadioPanel.BackColor = System.Drawing.SystemColors.Control;
      this.RadioPanel.Controls.Add(this.Radio0);
      this.RadioPanel.Location = new System.Drawing.Point(20, 98);
      this.RadioPanel.Name = "PnlRBtn";
      this.RadioPanel.Size = new System.Drawing.Size(272, 113);
      this.RadioPanel.TabIndex = 3;
      //
      // Radio0
      //
      this.Radio0._Caption = "Radio0";
      this.Radio0._ItemIndex = 0;
      this.Radio0._Items = null;
      this.Radio0._PropertyName = null;
      this.Radio0._UseSSBinding = false;
      this.Radio0.Location = new System.Drawing.Point(7, 7);
      this.Radio0.Name = "Radio0";
      this.Radio0.Size = new System.Drawing.Size(259, 100);
      this.Radio0.TabIndex = 0;
      this.Radio0.TabStop = false;
      this.Radio0.Text = "Radio0";
      //
      // PromptLabel
      //
      this.PromptLabel.AutoSize = true;
      this.PromptLabel.BackColor = System.Drawing.SystemColors.Control;
      this.PromptLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.PromptLabel.Location = new System.Drawing.Point(17, 7);
      this.PromptLabel.Name = "Lbl0";
      this.PromptLabel.Size = new System.Drawing.Size(37, 15);
      this.PromptLabel.TabIndex = 18;
      this.PromptLabel.Text = "      ";
      //
      // InputQueryPanel
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.PromptLabel);
      this.Controls.Add(this.RadioPanel);
      this.Controls.Add(this.CheckPanel);
      this.Controls.Add(this.TextPanel);
      this.Name = "TInputQueryPrts";
      this.Size = new System.Drawing.Size(307, 234);
      this.TextPanel.ResumeLayout(false);
      this.TextPanel.PerformLayout();
      this.CheckPanel.ResumeLayout(false);
      this.CheckPanel.PerformLayout();
      this.RadioPanel.ResumeLayout(false);
      this.RadioPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.Panel TextPanel;
    public TTextBoxLib HintTextBox;
    public System.Windows.Forms.Panel CheckPanel;
    public System.Windows.Forms.Panel RadioPanel;
    public System.Windows.Forms.Label PromptLabel;
    public LabeledTextEdit Edit0;
    /// <summary>
    /// These fields are public so that RadioGroupBox's handler can reach Check0 on sibling panels.
    /// </summary>
    public BindableCheckBox Check0;
    public RadioGroupBox Radio0;
  }
}
