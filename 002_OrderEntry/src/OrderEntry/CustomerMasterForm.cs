/*
 * Customer master entry form built on DataEntryForm, with an empty CustomerMasterLib as its
 * library. Saving first writes an "XCUST" change time, key-changed from original values when an
 * existing row's CUST changed and value-changed from current values otherwise. It then pools
 * errors for CaleN above AppStartup.Network.CaleCnt and for a CURRE value that is not allowed.
 * Editing CUST on an existing row asks for confirmation, and a delete writes a key-changed time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry
{
    public class CustomerMasterForm : DataEntryForm
    {
#pragma warning disable 108
        public static CustomerMasterForm Instance;
#pragma warning restore 108
        public static System.Type FormType = typeof(CustomerMasterForm);
        public CustomerMasterLib FrmLib;
        private System.ComponentModel.IContainer components = null;

        public CustomerMasterForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseBarMaster = true;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();

            FrmLib = new CustomerMasterLib();
            Lib = FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
        }

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord,
            ref AppGlobals.TKoushinMode koushinMode
        )
        {
            // Runs before the CaleN and CURRE checks below, so the errors they pool come after
            // this call and after the change-time write.
            SharedState.ErrF.Return(null);

            // A new row always takes the else branch; an existing row passes AllOrg only when its
            // original CUST differs from the current one.
            if (NewRecord == false && Dh.Database.GetOrgVal("CUST",-1).ToString() != Dh.Database.Cust)
                CommonLib.WriteKeyChangedTime("XCUST", ((CustomerTable)Dh.Database).AllOrg);
            else
                CommonLib.WriteValChangededTime("XCUST", ((CustomerTable)Dh.Database).All);

            // For example CaleN 5 with CaleCnt 4 pools 40247, while equal values pass.
            if (Dh.Database.CaleN > AppStartup.Network.CaleCnt)
                Err.Pool(MessageTranslator.TransMsg(40247));

            //通貨の変更チェック
            if (TextExtensions.isNotNull(UiMessages.ConvS(Dh.Database.NewVal("CURRE",null),false)))
            {
                // Only a non-empty CURRE reaches here: with this setting on it must exist in
                // AppStartup.CurrTbl, with it off any currency at all pools 25553.
                if (SystemSettings.UseFukusuuCurre)
                {
                    // An empty string back from GetStrField means no matching CURRE row; the
                    // return then ends the checks after pooling 43913.
                    if (string.Empty ==
                        SqlHelper.GetStrField("Select CURRE from " + AppStartup.CurrTbl + " where CURRE=" + SqlHelper.QuoteValue(Dh.Database.NewVal("CURRE", null).ToString())))
                    {
                        Err.Pool(MessageTranslator.TransMsg(43913));
                        return;
                    }
                }
                else
                {
                    Err.Pool(MessageTranslator.TransMsg(25553));
                }
            }
        }


        public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
        {
            CommonLib.WriteKeyChangedTime("XCUST", ((CustomerTable)DelDb).All);
        }

        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool? RetBool = null;
            // Applies only to rows not in the Added state and only when AppGlobals.TextReadWrite
            // is false.
            if (AppGlobals.TextReadWrite == false && FName == "CUST" && AllData.DbState != DataRowState.Added)
            {
                // The && chain stops early, so the dialog shows only when CUST differs from its
                // original value and BatchPanel is hidden; only a declined dialog gives false,
                // while accepting leaves null.
                if (AllData.OrgVal("CUST").ToString() != FVal.ToString()
                    && BatchPanel.Visible == false
                    && UiMessages.MsgDlg(MessageTranslator.TransMsg(47144) + "\r\n"
                            + MessageTranslator.TransMsg(47145) + "\r\n\r\n"
                            + MessageTranslator.TransMsg(47143)
                    ) == false
                    )
                {
                    RetBool = false;
                }
            }

            return RetBool;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            // DPanelSQL
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // PnlHeader
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            // DPnlTrans
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // CustomerMasterForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "MCust";
            this.Text = "MCust";
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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

        #endregion

    }

    public class CustomerMasterLib : SharedServices
    {
        public CustomerMasterLib()
        {

        }
    }
}
