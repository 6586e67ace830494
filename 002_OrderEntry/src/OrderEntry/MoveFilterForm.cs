/*
 * Lists records through DataEntryForm and adds two toggle buttons on a header strip that narrow
 * the list by KUBU. A click on either button runs DataSelect_Click, which calls MentBtnsChecked
 * and then Redisplay(0). MakeFilter reads both buttons' Checked states, builds a KUBU condition
 * and joins it to the base filter through SqlHelper.BetweenAnd. Pressing MainDh.BtnAll unchecks
 * both buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class MoveFilterForm : DataEntryForm
    {
        public static System.Type FormType = typeof(MoveFilterForm);
        public static MoveFilterForm Frm;
        public MoveFilterFormLib FrmLib;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 対象選択用ツールストリップ
        /// </summary>
        public StatefulToolStrip BarSelect;
        public MacroButton BtnZaikMove;
        public MacroButton BtnPAct;
        public MoveFilterForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            //--------------------------------------------------------------------

            InitializeComponent();
            //--------------------------------------------------------------------
            FrmLib = new MoveFilterFormLib();
            Lib = FrmLib;//Libのセット
        }
        public override void Each_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The list is cleared first, so the base method sees exactly one entry: the upper-cased
        /// strip name, "BARSELECT".
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(BarSelect.Name.ToUpper());
            base.MakeObjFuncList();
        }
        /// <summary>
        /// The MyDh argument is ignored, and MainDh is always passed to the base. If obj is not a
        /// MacroButton, cc stays null, which matches the BtnAll case only if MainDh.BtnAll is
        /// itself null.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            base.MentBtnsChecked(obj, SelectChecked, OnClick, MainDh);

            MacroButton cc = null;
            if (obj is MacroButton)
            {
                cc = (MacroButton)obj;
            }
            switch (cc)
            {
                case var cd when ((object)cd == (object)MainDh.BtnAll):
                {
                    BtnPAct.Checked = false;
                    BtnZaikMove.Checked = false;
                    break;
                }
            }
        }

        /// <summary>
        /// With only BtnZaikMove checked, J1 stays empty and J3 compares KUBU with "Z". With only
        /// BtnPAct checked, J1 compares KUBU with PickDeletedKubu, linked through OrPlus to KUBU
        /// "H". With both checked, J1 passes through PlusOr before being concatenated with J3. With
        /// neither checked, SetKakko receives an empty string.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            string Jj = "";
            string J1 = "";
            string J3 = "";


            if (BtnPAct.Checked)
            {
                J1 = $@" KUBU={SqlHelper.MojiIns(AlneNix.AppGlobals.PickDeletedKubu)} {SqlHelper.OrPlus($@" KUBU={SqlHelper.MojiIns("H")}")}";
            }
            if (BtnZaikMove.Checked)
            {
                J3 = $@" KUBU={SqlHelper.MojiIns("Z")}";
            }
            if (BtnZaikMove.Checked && BtnPAct.Checked)
            {
                J1 = SqlHelper.PlusOr(J1);
            }

            Jj = SqlHelper.SetKakko(J1 + J3);


            return SqlHelper.BetweenAnd(Jj, base.MakeFilter(Dh));
        }
        /// <summary>
        /// A sender that is not a MacroButton passes null with both flags false. Redisplay runs
        /// only after MentBtnsChecked has settled the button states.
        /// </summary>
        public void DataSelect_Click(object sender, EventArgs e)
        {
            MacroButton MyBtn = null;

            bool SelectChecked = false;
            bool OnClick = false;
            if (sender is MacroButton)
            {
                MyBtn = (MacroButton)sender;
                SelectChecked = MyBtn.Checked;
                OnClick = true;
            }

            MentBtnsChecked(MyBtn, SelectChecked, OnClick);

            Redisplay(0);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        private void InitializeComponent()
        {
            this.BarSelect = new StatefulToolStrip();
            this.BtnZaikMove = new MacroButton();
            this.BtnPAct = new MacroButton();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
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
            this.BtnZaikMove,
            this.BtnPAct});
            this.BarSelect.Location = new System.Drawing.Point(766, 2);
            this.BarSelect.Name = "BarSelect";
            this.BarSelect.Size = new System.Drawing.Size(132, 25);
            this.BarSelect.TabIndex = 10000;
            this.BarSelect.Text = "tBar1";
            // 
            // BtnZaikMove
            // 
            this.BtnZaikMove.AccessibleName = "";
            this.BtnZaikMove.CheckOnClick = true;
            this.BtnZaikMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZaikMove.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZaikMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZaikMove.Name = "BtnZaikMove";
            this.BtnZaikMove.Size = new System.Drawing.Size(60, 22);
            this.BtnZaikMove.Text = AlneNix.MessageTranslator.TransMsg(36610);// "在庫移動実績";
            this.BtnZaikMove.ToolTipText = AlneNix.MessageTranslator.TransMsg(36609);// "在庫移動実績のみを表示します。";
            this.BtnZaikMove.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // BtnPAct
            // 
            this.BtnPAct.AccessibleName = "";
            this.BtnPAct.CheckOnClick = true;
            this.BtnPAct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPAct.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnPAct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPAct.Name = "BtnPAct";
            this.BtnPAct.Size = new System.Drawing.Size(60, 22);
            this.BtnPAct.Text = AlneNix.MessageTranslator.TransMsg(36608);// "製品実績";
            this.BtnPAct.ToolTipText = AlneNix.MessageTranslator.TransMsg(36611);// "製品実績のみを表示します。";
            this.BtnPAct.Click += new System.EventHandler(this.DataSelect_Click);
            // 
            // MoveFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1276, 640);
            this.Name = "QLPAc";
            this.Text = "QLPAc";
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.BarSelect.ResumeLayout(false);
            this.BarSelect.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public class MoveFilterFormLib : SharedServices
    {
        public MoveFilterFormLib() : base() { }
    }
}
