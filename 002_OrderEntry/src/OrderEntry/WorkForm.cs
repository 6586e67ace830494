/*
 * Maintains work master rows in a DataEntryForm and records change times under the XWORK key when
 * rows are updated or deleted. An update that alters WCODE on an existing row is logged as a key
 * change from the original values. Other updates, including new rows, are logged as a value change
 * from the current values. The debug button times a thousand runs of one query and reports the hit
 * count and elapsed time.
 */
using System.Windows.Forms;

using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

using System;

namespace OrderEntry
{
	public class WorkForm : DataEntryForm
	{
		public static WorkForm Instance;

		public static System.Type FormType = typeof(WorkForm);

		public WorkFormLib FrmLib;

		public WorkForm()
		{
			FrmCnt.UseMainMei    = true;
			FrmCnt.UseSubDh      = false;
			FrmCnt.UseTabCnt     = false;
			FrmCnt.UseLeftPanel  = false;
			FrmCnt.UseSubMei     = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView   = false;
			FrmCnt.UseBarMaster  = true;
			FrmCnt.UseBarDesName = false;
			this.InitializeComponent();
			this.FrmLib = new WorkFormLib();
			this.Lib = this.FrmLib;
		}
		public override void Each_Load(object sender, System.EventArgs e)
		{
		}

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // SetNoLockCheck is called before the base update check, so it is already in effect
            // while the base logic runs.
            SqlHelper.SetNoLockCheck();

            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);

            // For example, an existing row whose WCODE goes from W1 to W2 is logged from AllOrg,
            // that is with W1. A new row never enters this branch.
            if (!NewRecord && Dh.Database.GetOrgVal("WCODE").ToString() != Dh.Database.WCode)
            {
                CommonLib.WriteKeyChangedTime("XWORK", ((WorkTable)Dh.Database).AllOrg);
            }
            else
            {
                CommonLib.WriteValChangededTime("XWORK", ((WorkTable)Dh.Database).All);
            }
        }

        /// <summary>
        /// A deleted row is logged as a key change from its current values, and Cancel is left
        /// unchanged.
        /// </summary>
        public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
        {
            //更新日時の保管
            CommonLib.WriteKeyChangedTime("XWORK", ((WorkTable)DelDb).All);
        }

        public override void On_DebBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                TWorkRc WK = new TWorkRc();
                WK.Clear();

                WorkTable WKDB = new WorkTable();

                // The same query runs loopCount times, and hitCount counts the runs where GetSQL
                // returned true.
                int loopCount = 1000;
                int hitCount = 0;
                System.Random rand = new System.Random(11);
                System.DateTime startTime = System.DateTime.Now;

                AppStartup.Counter.Start("start", loopCount, "", true);

                for (int i = 0; i < loopCount; i++)
                {
                    AppStartup.Counter.Count();

                    int r = rand.Next(10);
                    WK.WCode = "W" + r;

                    if (WKDB.GetSQL("select * from " + AppStartup.WorkTbl +
                        " where  LEAD=0 and KOUKI=0  and  VENDOR=" + SqlHelper.QuoteValue("V998")))
                    {
                        hitCount++;
                    }
                }

                System.TimeSpan elapsed = System.DateTime.Now - startTime;
                AppStartup.Counter.Stop();

                // Only the Minutes and Seconds components are shown, so a run longer than an hour
                // reports just the remainder.
                UiMessages.MsgS("end c=" + hitCount + "\r\n sa=" + elapsed.Minutes + MessageTranslator.TransMsg(36167) + elapsed.Seconds + MessageTranslator.TransMsg(36168));
            }
            catch (System.Exception ex)
            {
                AppStartup.Err.Show("", ex);
            }
        }

        #region Form ﾃﾞｻﾞｲﾝで作成されたｺｰﾄﾞ


        // Dispose は Dispose(bool disposing) をオーバーライドして、コンポーネントが持つ未解放のアップルケーションリソースのクリーンアップ コードを実行します。
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, and base.Dispose always runs
            // afterwards.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        // Windows フォーム デザイナーで必要です。
        private System.ComponentModel.IContainer components = null;

        // メモ : 手順に従い、Windows フォーム デザイナーを使用して、以降のコードを変更してください。
        // 
        // Windows フォーム デザイナーを使って変更しないでください。
        // コード エディターを使って、それを変更してください。
        private void InitializeComponent()
        {
            DPanelSQL.SuspendLayout();
            DockPanelCondition.SuspendLayout();
            BasePnlLeft.SuspendLayout();
            TabCntMain.SuspendLayout();
            TabMain.SuspendLayout();
            TabSub.SuspendLayout();
            DPnlTrans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(SourceBinding)).BeginInit();
            SuspendLayout();
            // 
            // DPanelSQL
            // 
            DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
            DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
            // 
            // MWork
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            ClientSize = new System.Drawing.Size(1187, 640);
            Name = "MWork";
            Text = "MWork";

            Controls.SetChildIndex(DPnlTrans,0);
            Controls.SetChildIndex(DPnlTxMessage,0);
            Controls.SetChildIndex(DPanelSQL,0);
            Controls.SetChildIndex(PnlHeader,0);
            Controls.SetChildIndex(DockPanelCondition,0);

            DPanelSQL.ResumeLayout(false);
            DPanelSQL.PerformLayout();
            DockPanelCondition.ResumeLayout(false);
            DockPanelCondition.PerformLayout();
            BasePnlLeft.ResumeLayout(false);
            TabCntMain.ResumeLayout(false);
            TabMain.ResumeLayout(false);
            TabSub.ResumeLayout(false);
            DPnlTrans.ResumeLayout(false);
            DPnlTrans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(SourceBinding)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
