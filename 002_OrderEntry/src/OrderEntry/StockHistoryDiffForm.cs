/*
 * Shows a data-entry view with a main detail grid and a tree view, plus a button that adjusts
 * stock quantities. The button opens a transaction, asks for confirmation, and loads the filtered
 * main data. StockDiffLib then adds each row's computed difference to the matching stock record.
 * Whether any row was updated decides both the flag passed when the transaction ends and whether
 * the view is re-queried.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class StockHistoryDiffForm : DataEntryForm
    {
        public static StockHistoryDiffForm Frm;
        public StockDiffLib FrmLib;
        private IContainer components;
        private StatefulToolStrip BarMakeSAct;
        private MacroButton BtnMakeSAct;

        public static System.Type FormType = typeof(StockHistoryDiffForm);

        public StockHistoryDiffForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            FrmLib = new StockDiffLib();
            // Lib and FrmLib refer to the same StockDiffLib instance.
            Lib = FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
        }

        private void BtnMakeSAct_Click(object sender, EventArgs e)
        {
            try
            {
                int Cnt = 0;
                // The transaction opens before the confirmation dialog, so a cancel still reaches
                // EndTrans with Cnt at 0.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(21079), false);
                if (UiMessages.MsgDlg(
                     MessageTranslator.TransMsg(39160) + "\r\n"
                    +MessageTranslator.TransMsg(21087),null)){
                    MainDh.GetSiboriData(true, null);
                    if (MainDh.Database.ExistRecord) {
                        Cnt = FrmLib.MakeZaikSumSActDiffSAct(MainDh.Database, AppGlobals.Today19S, ref Footer);
                        // Only when at least one row was updated is the view re-queried and the
                        // count shown.
                        if (0 < Cnt) {
                            DoSQL(ActiveDh, null);
                            UiMessages.MsgS(MessageTranslator.TransMsg(39161) + "\r\n" + MessageTranslator.TransMsg(7986) + Cnt.ToString(),null);
                        }
                    }
                }
                // The flag is true when the user cancelled, no records matched, or an update
                // failed (Cnt is -1). It is false only after one or more successful updates, for
                // example false for Cnt 4.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(21079), 0 >= Cnt);
            }
            catch (Exception ex) { SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(29258), ex, MessageTranslator.TransMsg(21079)); }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StockHistoryDiffForm));
            BarMakeSAct = new StatefulToolStrip();
            BtnMakeSAct = new MacroButton();
            DPanelSQL.SuspendLayout();
            PnlHeader.SuspendLayout();
            TabCntMain.SuspendLayout();
            TabMain.SuspendLayout();
            TabSub.SuspendLayout();
            DPnlTrans.SuspendLayout();
            BatchPanel.SuspendLayout();
            SplitBase.SuspendLayout();
            ((ISupportInitialize)SourceBinding).BeginInit();
            BarMakeSAct.SuspendLayout();
            SuspendLayout();
            //
            // DPanelSQL
            //
            DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
            //
            // PnlHeader
            //
            PnlHeader.Controls.Add(BarMakeSAct);
            PnlHeader.Controls.SetChildIndex(BarMakeSAct, 0);
            //
            // DPnlTrans
            //
            DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
            DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
            //
            // BatchPanel
            //
            BatchPanel.Controls.SetChildIndex(CBxDelete, 0);
            BatchPanel.Controls.SetChildIndex(ECValue, 0);
            BatchPanel.Controls.SetChildIndex(BtnDoHenkan00, 0);
            BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
            //
            // BarMakeSAct
            //
            BarMakeSAct._AllUpOnClosing = false;
            BarMakeSAct.Dock = DockStyle.None;
            BarMakeSAct.Items.AddRange(new ToolStripItem[] { BtnMakeSAct });
            BarMakeSAct.Location = new Point(765, 0);
            BarMakeSAct.Name = "BarMakeSAct";
            BarMakeSAct.Size = new Size(131, 25);
            BarMakeSAct.TabIndex = 20;
            BarMakeSAct.Text = "BarMakeSAct";
            //
            // BtnMakeSAct
            //
            BtnMakeSAct.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnMakeSAct.ForeColor = Color.Maroon;
            BtnMakeSAct.Image = (Image)resources.GetObject("BtnMakeSAct.Image");
            BtnMakeSAct.ImageTransparentColor = Color.Magenta;
            BtnMakeSAct.Name = "BtnMakeSAct";
            BtnMakeSAct.Size = new Size(90, 22);
            BtnMakeSAct.Text = MessageTranslator.TransMsg(21082);
            BtnMakeSAct.ToolTipText = MessageTranslator.TransMsg(46501);
            BtnMakeSAct.Click += new EventHandler(BtnMakeSAct_Click);
            //
            // StockHistoryDiffForm
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            ClientSize = new Size(1187, 640);
            Name = "EnvRirekiZaikoDiff";
            Text = "EnvRirekiZaikoDiff";
            Controls.SetChildIndex(SplitBase, 0);
            Controls.SetChildIndex(DPnl10Key, 0);
            Controls.SetChildIndex(DPnlCale, 0);
            Controls.SetChildIndex(BatchPanel, 0);
            Controls.SetChildIndex(DPnlTrans, 0);
            Controls.SetChildIndex(DPnlTxMessage, 0);
            Controls.SetChildIndex(DPanelSQL, 0);
            Controls.SetChildIndex(PnlHeader, 0);
            Controls.SetChildIndex(DockPanelCondition, 0);
            DPanelSQL.ResumeLayout(false);
            DPanelSQL.PerformLayout();
            PnlHeader.ResumeLayout(false);
            PnlHeader.PerformLayout();
            TabCntMain.ResumeLayout(false);
            TabMain.ResumeLayout(false);
            TabSub.ResumeLayout(false);
            DPnlTrans.ResumeLayout(false);
            DPnlTrans.PerformLayout();
            BatchPanel.ResumeLayout(false);
            BatchPanel.PerformLayout();
            SplitBase.ResumeLayout(false);
            ((ISupportInitialize)SourceBinding).EndInit();
            BarMakeSAct.ResumeLayout(false);
            BarMakeSAct.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// 通常処理
    /// </summary>
    public class StockDiffLib : SharedServices
    {
        /// <summary>
        /// Returns the number of stock rows updated. If a row finds no matching CODE and HOKAN, it
        /// pools an error and returns -1 at once, and the updates already run stay in the caller's
        /// transaction. For example, three rows all matching return 3, while a miss on the second
        /// row returns -1 after one update.
        /// </summary>
        public int MakeZaikSumSActDiffSAct(DataRowEditor CalcData, string FDate, ref ProgressStatusStrip Footer) {

            //在庫数量を計算する
            int ee = 0;
            CalcData.First();
            // As a do-while, the first row is processed before any check, so the caller confirms
            // ExistRecord first.
            do {
                // The difference is rounded with RoundVolume before it is added to ZAIK.
                Decimal DiffSAct = Utilities.RoundVolume(CalcData.GetDcm("ZAIK_SPSUMCALCDIFF"));

                //在庫更新
                int Rec = 0;
                Rec += Logger.ExeSQL(
                      "Update " + AppStartup.ZaikTbl
                    + " set ZAIK=ZAIK+" + Logger.ParenthesizeNumber(DiffSAct)
                    + Logger.SetInputDate(false)
                    + " where CODE=" + Logger.QuoteValue(CalcData.Code)
                    + " and HOKAN=" + Logger.QuoteValue(CalcData.Hokan));
                if (Rec > 0) { ee++; }
                else { AppStartup.Err.Pool(MessageTranslator.TransMsg(39162)
                    + MessageTranslator.TransMsg(118) + CalcData.Code + MessageTranslator.TransMsg(11) + CalcData.Hokan);
                    ee = -1;
                    return ee;
                }
            } while (CalcData.Next());
            return ee;
        }
    }
}
