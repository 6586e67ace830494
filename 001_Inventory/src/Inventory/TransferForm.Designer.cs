using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 複写画面
/// </summary>
namespace Inventory
{
  public partial class TransferForm
  {
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region コンポーネント デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
          new System.ComponentModel.ComponentResourceManager(typeof(TransferForm));
      this.toolStrip1 = new ToolStrip();
      this.DDBtnIdou = new DropDownButton();
      this.BtnKensakuIdou = new MacroMenuItem();
      this.BtnIdou = new MacroMenuItem();
      this.BtnIkkatsuIdou = new MacroMenuItem();
      this.DDBtnCopy = new DropDownButton();
      this.BtnKensakuKo = new MacroMenuItem();
      this.BtnCopyKo = new MacroMenuItem();
      this.BtnIkkatsuKo = new MacroMenuItem();
      DPanelSQL.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      DPnlTrans.SuspendLayout();
      DPnlIkkatu.SuspendLayout();
      SplitBase.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.BSS)).BeginInit();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.PnlSQL, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.toolStrip1);
      this.PnlHeader.Size = new System.Drawing.Size(997, 38);
      this.PnlHeader.Controls.SetChildIndex(this.toolStrip1, 0);
      // 
      // TabCntMain
      // 
      this.TabCntMain.SelectedIndexChanged += this.TabCntMain_SelectedIndexChanged;
      // 
      // DPnlTrans
      // 
      DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      // 
      // DPnlIkkatu
      // 
      DPnlIkkatu.Controls.SetChildIndex(this.CBxDelete, 0);
      DPnlIkkatu.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      DPnlIkkatu.Controls.SetChildIndex(this.ECValue, 0);
      DPnlIkkatu.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.DDBtnIdou, this.DDBtnCopy });
      this.toolStrip1.Location = new Point(727, 4);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new Size(212, 25);
      this.toolStrip1.TabIndex = 21;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // DDBtnIdou
      // 
      this.DDBtnIdou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.DDBtnIdou.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnKensakuIdou,
            this.BtnIdou,
            this.BtnIkkatsuIdou});
      this.DDBtnIdou.Image = (Image)resources.GetObject("DDBtnIdou.Image");
      this.DDBtnIdou.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.DDBtnIdou.Name = "DDBtnIdou";
      this.DDBtnIdou.Size = new System.Drawing.Size(90, 22);
      this.DDBtnIdou.Text = AlneNix.MessageTranslator.TransMsg(9482);
      // 
      // BtnKensakuIdou
      // 
      this.BtnKensakuIdou.Name = "BtnKensakuIdou";
      this.BtnKensakuIdou.Size = new System.Drawing.Size(152, 22);
      this.BtnKensakuIdou.Text = AlneNix.MessageTranslator.TransMsg(10162);
      this.BtnKensakuIdou.ToolTipText = AlneNix.MessageTranslator.TransMsg(35413);
      this.BtnKensakuIdou.Click += new System.EventHandler(this.BtnKensakuIdou_Click);
      // 
      // BtnIdou
      // 
      this.BtnIdou.Name = "BtnIdou";
      this.BtnIdou.Size = new System.Drawing.Size(152, 22);
      this.BtnIdou.Text = AlneNix.MessageTranslator.TransMsg(30986);
      this.BtnIdou.ToolTipText = AlneNix.MessageTranslator.TransMsg(35414);
      this.BtnIdou.Click += this.BtnIdou_Click;
      // 
      // BtnIkkatsuIdou
      // 
      this.BtnIkkatsuIdou.ForeColor = System.Drawing.Color.Maroon;
      this.BtnIkkatsuIdou.Name = AlneNix.MessageTranslator.TransMsg(35415);
      this.BtnIkkatsuIdou.Size = new System.Drawing.Size(152, 22);
      this.BtnIkkatsuIdou.Text = AlneNix.MessageTranslator.TransMsg(35416);
      this.BtnIkkatsuIdou.ToolTipText = AlneNix.MessageTranslator.TransMsg(35417);
      this.BtnIkkatsuIdou.Click += this.BtnSrchIkkatsuIdou_Click;
      // 
      // DDBtnCopy
      //
      this.DDBtnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.DDBtnCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnKensakuKo,
            this.BtnCopyKo,
            this.BtnIkkatsuKo});
      this.DDBtnCopy.Image = (Image)resources.GetObject("DDBtnCopy.Image");
      this.DDBtnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.DDBtnCopy.Name = "DDBtnCopy";
      this.DDBtnCopy.Size = new System.Drawing.Size(81, 22);
      this.DDBtnCopy.Text = AlneNix.MessageTranslator.TransMsg(10508);
      // 
      // BtnKensakuKo
      // 
      this.BtnKensakuKo.Name = "BtnKensakuKo";
      this.BtnKensakuKo.Size = new System.Drawing.Size(145, 22);
      this.BtnKensakuKo.Text = AlneNix.MessageTranslator.TransMsg(30987);
      this.BtnKensakuKo.ToolTipText = AlneNix.MessageTranslator.TransMsg(35418);
      this.BtnKensakuKo.Click += new System.EventHandler(this.BtnKensakuKo_Click);
      // 
      // BtnCopyKo
      // 
      this.BtnCopyKo.Name = "BtnCopyKo";
      this.BtnCopyKo.Size = new System.Drawing.Size(145, 22);
      this.BtnCopyKo.Text = AlneNix.MessageTranslator.TransMsg(30988);
      this.BtnCopyKo.ToolTipText = AlneNix.MessageTranslator.TransMsg(35419);
      this.BtnCopyKo.Click += this.BtnIkkatsuIdou_Click;
      // 
      // BtnIkkatsuKo
      // 
      this.BtnIkkatsuKo.ForeColor = System.Drawing.Color.Maroon;
      this.BtnIkkatsuKo.Name = AlneNix.MessageTranslator.TransMsg(35420);
      this.BtnIkkatsuKo.Size = new System.Drawing.Size(145, 22);
      this.BtnIkkatsuKo.Text = AlneNix.MessageTranslator.TransMsg(35421);
      this.BtnIkkatsuKo.ToolTipText = AlneNix.MessageTranslator.TransMsg(35422);
      this.BtnIkkatsuKo.Click += this.BtnSrchIkkatsuKo_Click;
      // 
      // QFuku
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(997, 599);
      this.Name = "QFuku";
      this.Text = "QFuku";
      base.Controls.SetChildIndex(this.SplitBase, 0);
      base.Controls.SetChildIndex(this.DPnl10Key, 0);
      base.Controls.SetChildIndex(this.DPnlCale, 0);
      base.Controls.SetChildIndex(this.DPnlIkkatu, 0);
      base.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      base.Controls.SetChildIndex(this.DPnlTrans, 0);
      base.Controls.SetChildIndex(this.PnlHeader, 0);
      base.Controls.SetChildIndex(this.DPanelSQL, 0);
      base.Controls.SetChildIndex(this.DPnlJyoku, 0);
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.PnlHeader.ResumeLayout(false);
      this.PnlHeader.PerformLayout();
      this.TabCntMain.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.TabSub.ResumeLayout(false);
      DPnlTrans.ResumeLayout(false);
      DPnlTrans.PerformLayout();
      DPnlIkkatu.ResumeLayout(false);
      DPnlIkkatu.PerformLayout();
      SplitBase.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.BSS)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    
    private System.ComponentModel.IContainer components; // コンポーネント デザイナで生成されたコード

    private ToolStrip toolStrip1;
    private DropDownButton DDBtnIdou;
    private MacroMenuItem BtnKensakuIdou;
    private MacroMenuItem BtnIdou;
    private MacroMenuItem BtnIkkatsuIdou;
    private DropDownButton DDBtnCopy;
    private MacroMenuItem BtnKensakuKo;
    private MacroMenuItem BtnCopyKo;
    private MacroMenuItem BtnIkkatsuKo;
  }
}
