/*
 * A data-entry form whose header toolbar holds two check buttons, BtnJitu and BtnPlanM, that
 * narrow the main grid's query by comparing a.TJITU with a.KVOL. Both buttons start checked, and
 * clicking either one goes through Plant_Click, which clears the data house's All button and
 * redisplays. MakeFilter turns the button states into a condition joined to the base filter, and
 * clicking All unchecks both buttons before the base handler runs.
 */
using AlneNix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace OrderEntry
{
    // 40_QAtok ********************************************************
    public class FormLibraryDefault : SharedServices
    {
        public FormLibraryDefault() : base()
        {
        }
    }
    public class JituPlanForm : DataEntryForm
    {
        public static JituPlanForm Current;
        public JituPlanFormLibrary FrmLib; //外部プログラムで参照できる変数と関数を定義

        private System.ComponentModel.IContainer components = null;
        private StatefulToolStrip BarSelect;
        /// <summary>
        /// Starts checked, as does BtnPlanM, so the first filter covers both the equal case and the
        /// less-than case.
        /// </summary>
        private MacroButton BtnJitu;
        private MacroButton BtnPlanM;

        //**********************************************************************
        //   コンストラクタ
        //**********************************************************************
        public JituPlanForm()

        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            this.InitializeComponent();
            FrmLib = new JituPlanFormLibrary(); Lib = FrmLib;
        }

        //*********************************************************************
        // 全てボタンがクリックされた時、同時に実績・計画ボタンをリセットする 
        //                                                        ->BtnAll_Click
        //
        public override void On_BtnAll_Click(object sender, EventArgs e)
        {
            // Both buttons are cleared before the base handler runs, so any filter it builds
            // through MakeFilter carries no TJITU condition.
            BtnJitu.Checked = false;
            BtnPlanM.Checked = false;
            base.On_BtnAll_Click(sender, e);
        }

        //*********************************************************************
        //  Handler
        //*********************************************************************
        private void Plant_Click(object sender, EventArgs e)
        {
            // This is the reverse of On_BtnAll_Click: choosing either button unchecks All, and
            // then the grid is redisplayed with argument 0.
            ActiveDh.BtnAll.Checked = false; // その他のチェックをOFFに
            Redisplay(0); // 再表示
        }

        //*********************************************************************
        //  SQL条件を実績・計画ボタンの状態で作る
        //
        public override string MakeFilter(DataHouseControl Dh)
        {
            string s = ""; // FilterM without WHERE

            // BtnJitu alone gives a.TJITU=a.KVOL and BtnPlanM alone gives a.TJITU<a.KVOL. With
            // both checked, the two are joined by BetweenOr; with neither checked, s is still
            // empty when it is passed to BetweenAnd.
            if (BtnJitu.Checked)
            {
                s = "a.TJITU=a.KVOL";
            }
            if (BtnPlanM.Checked)
            {
                s = SqlHelper.BetweenOr(s, "a.TJITU<a.KVOL");
            }
            // BetweenAnd joins the button condition with AND to the filter the base class builds
            // for the same data house.
            return SqlHelper.BetweenAnd(s, base.MakeFilter(Dh));
        }

                // ※コンポーネント デザイナで生成されたコード
                //***********************************************************************
                #region Windows フォーム デザイナで生成されたコード
               
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose(); //コンテナ停止
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JituPlanForm));
            this.BarSelect = new StatefulToolStrip();
            this.BtnJitu = new MacroButton();
            this.BtnPlanM = new MacroButton();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.BarSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarSelect);
            this.PnlHeader.Controls.SetChildIndex(this.BarSelect, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // BarSelect
            // 
            this.BarSelect._AllUpOnClosing = false;
            this.BarSelect.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnJitu,
            this.BtnPlanM});
            this.BarSelect.Location = new System.Drawing.Point(775, 2);
            this.BarSelect.Name = "BarSelect";
            this.BarSelect.Size = new System.Drawing.Size(115, 25);
            this.BarSelect.TabIndex = 21;
            this.BarSelect.Text = "tBar1";
            // 
            // BtnJitu
            // 
            this.BtnJitu.AccessibleName = "";
            this.BtnJitu.Checked = true;
            this.BtnJitu.CheckOnClick = true;
            this.BtnJitu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnJitu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnJitu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnJitu.Image = ((System.Drawing.Image)(resources.GetObject("BtnJitu.Image")));
            this.BtnJitu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnJitu.Name = "BtnJitu";
            this.BtnJitu.Size = new System.Drawing.Size(36, 22);
            this.BtnJitu.Text = MessageTranslator.TransMsg(2976);
            this.BtnJitu.Click += new System.EventHandler(this.Plant_Click);
            // 
            // BtnPlanM の初期
            // 
            this.BtnPlanM.AccessibleName = "";
            this.BtnPlanM.Checked = true;
            this.BtnPlanM.CheckOnClick = true;
            this.BtnPlanM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnPlanM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPlanM.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnPlanM.Image = ((System.Drawing.Image)(resources.GetObject("BtnPlan.Image")));
            this.BtnPlanM.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPlanM.Name = "BtnPlan";
            this.BtnPlanM.Size = new System.Drawing.Size(36, 22);
            this.BtnPlanM.Text = MessageTranslator.TransMsg(36642);
            this.BtnPlanM.Click += new System.EventHandler(this.Plant_Click);
            // 
            // QAtok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "QAtok";
            this.Text = "QAtok";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.BarSelect.ResumeLayout(false);
            this.BarSelect.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        
        #region  このプログラムのローカルライブラリ

        public static Type FormType = typeof(JituPlanForm);

        #endregion

    }

    // 40_QAtok ********************************************************
    public class JituPlanFormLibrary : SharedServices
    {
        public JituPlanFormLibrary()
            : base()
        {
        }
    }
}
