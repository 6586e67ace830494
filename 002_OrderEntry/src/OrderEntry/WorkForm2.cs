/*
 * Provides a search form for work items whose apply button either passes the chosen value back to
 * the owner or, when opened from KoutForm's BtnKoNavi, writes one new record per selected row into
 * the owner's data control. In that path each record gets KoutForm's parent code, the row's WCODE
 * and a fresh batch number, and is saved in its own transaction. KoutForm is then reloaded by
 * simulating Return in its code field. Afterwards the form may close, and the owner's calendar and
 * ten-key panels are switched if they are visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

/////////////////////////////////////////////////////////////////////////////////////////
//作業項目ページ                                                                       //
////////////////////////////////////////////////////////////////////////////////////////


namespace OrderEntry
{
    public class WorkForm2 : SearchForm //作業項目ページ
    {
        public static WorkForm2 Instance;

        //JCodeMasterとの連絡を取りやすくするために定義する
        public WorkFormLibrary FrmLib;

        private System.ComponentModel.IContainer components;

        public WorkForm2()
        {
            InitializeComponent();

            // Lib is set only after InitializeComponent, so the designer setup runs before this
            // library is attached.
            FrmLib = new WorkFormLibrary();
            Lib = FrmLib;
        }
        /// <summary>
        /// 作業ページ　参照ボタンは、工マスの取り込みになるので、QandRで読み込む際のデータから行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void On_BtnTekiyou_Click(object sender, System.EventArgs e)
        {
            // With no current record there is nothing to apply.
            if (!MainData.ExistRecord) return;
            // When this returns true the method ends here, skipping the close and panel switching
            // below.
            if (IsEfldSearchFormThenSetValue()) return;
            if (KoutForm.Instance != null && OwnerFrm == KoutForm.Instance && LinkedBtn == KoutForm.Instance.BtnKoNavi)
            {
                // chg_recs holds the indices of the selected rows; each one becomes one new record
                // in the owner.
                List<int> chg_recs = ActiveDh.SelectedList(0, true,"");
                DataHouseControl xUFBPTg = (DataHouseControl)OwnerFrm.ActiveDh;
                //親品番と工順
                string S_JCode = "";
                string S_WCode = "";
                // An empty parent code stops the method before any record is written.
                if (KoutForm.Instance.EditJCode._StrVal.isNull())
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31027));
                    return;
                }
                S_JCode = KoutForm.Instance.EditJCode._StrVal;
                // The confirmation shows the parent code and the row count; declining writes
                // nothing.
                if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(31028) + "\r\n" + MessageTranslator.TransMsg(20358) + S_JCode + MessageTranslator.TransMsg(31012) + chg_recs.Count.ToString()))
                    return;
                foreach (int frl in chg_recs)
                {
                    // A new record is started only when the current one is not already in Added
                    // state, so a pending added row is filled instead of creating another.
                    if (xUFBPTg.Database.DbState != System.Data.DataRowState.Added)
                        xUFBPTg.On_nvAdd_Click(sender, e);

                    xUFBPTg.Database.JCode = S_JCode;
                    S_WCode = MainData.GetStr("WCODE", frl);
                    xUFBPTg.Database.WCode = S_WCode;
                    // The batch number is the highest existing one plus the configured skip; for
                    // example, 30 and a skip of 10 give 40.
                    xUFBPTg.Database.BatchNumber = SqlHelper.GetMaxKBan(S_JCode) + AppStartup.Network.KBanSkipNum;
                    try
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784), true);
                        xUFBPTg.DataKoushin();
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
                    }
                    catch (Exception ex)
                    {
                        // A failed save is rolled back and the loop stops, while rows saved
                        // earlier in their own transactions stay saved.
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784), ex);
                        break;
                    }
                }
                MentBtnsChecked(xUFBPTg.BtnAll);
                KoutForm.Instance.EditJCode._StrVal = S_JCode;
                // Sending Return to KoutForm's code field reloads it with the parent code just
                // used.
                KoutForm.Instance.EditDb_KeyDown(KoutForm.Instance.EditJCode.EditDbEdt0, new KeyEventArgs(System.Windows.Forms.Keys.Return));
            }
            // KoutFormから呼び出された参照ではない場合
            else SetValue();
            // A SearchFrmDousa of zero closes the form after applying; any other value keeps it
            // open.
            if (AppStartup.Network.SearchFrmDousa == 0) Close();
            if (OwnerFrm.DPnlCale.Visible) OwnerFrm.DPnlCale.Switch();
            if (OwnerFrm.DPnl10Key.Visible) OwnerFrm.DPnl10Key.Switch();
        }
        /// <summary>
        /// 作業ページ
        /// </summary>
        /// <param name="disposing"></param>
        #region Windows フォーム デザイナによって生成されたコード
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.DockPanelCondition.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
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
            // SWork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1003, 640);
            this.Name = "SWork";
            this.Text = "SWork";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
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
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static new System.Type FormType = typeof(WorkForm2);
    }
}
