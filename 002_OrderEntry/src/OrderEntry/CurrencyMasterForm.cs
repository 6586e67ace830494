/*
 * Currency master entry form built on DataEntryForm, paired with an empty CurrencyMasterLib that
 * serves as its library. The field check and the record check both reject a CRATES or CRATEF value
 * of zero or less, using messages 45435 and 45436. Saving an existing record whose CURRE key
 * changed writes a key-changed time for "XCURR" from the original values, any other save writes a
 * value-changed time from current values, and a delete writes a key-changed time.
 */
using System;
using System.ComponentModel;
using System.Data.OracleClient;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class CurrencyMasterForm : DataEntryForm
    {
#pragma warning disable 108
        public static CurrencyMasterForm Instance;
#pragma warning restore 108
        public CurrencyMasterLib FrmLib;
        private System.ComponentModel.IContainer components = null;
        public static System.Type FormType = typeof(CurrencyMasterForm);

        public CurrencyMasterForm()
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

            // FrmLib and the inherited Lib hold the same instance, so the base form works through
            // this form's library.
            FrmLib = new CurrencyMasterLib();
            Lib = FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
        }

        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            // Stays null when FName is neither rate field or the value is positive; since FName
            // names one field, at most one message is added per call, e.g. FName "CRATEF" with 0
            // appends 45436 and yields false.
            bool? RetBool = null;
            if (FName == "CRATES" && Convert.ToDecimal(FVal) <= 0)
            {
                ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(45435));
                RetBool = false;
            }
            if (FName == "CRATEF" && Convert.ToDecimal(FVal) <= 0)
            {
                ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(45436));
                RetBool = false;
            }

            return RetBool;
        }

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord,
            ref AppGlobals.TKoushinMode koushinMode
        )
        {
            if ((decimal)Dh.Database.NewVal("CRATES", null) <= 0)
                Err.Pool(MessageTranslator.TransMsg(45435));
            if ((decimal)Dh.Database.NewVal("CRATEF", null) <= 0)
                Err.Pool(MessageTranslator.TransMsg(45436));

            // Both rate errors are pooled before this call and before the change time is written.
            SharedState.ErrF.Return(null);

            // For an existing row edited from CURRE "A" to "B" the original value differs, so
            // AllOrg with the pre-edit values is passed; a new row always takes the else branch.
            if (NewRecord == false && Dh.Database.GetOrgVal("CURRE",-1).ToString() != Dh.Database.Curre)
                CommonLib.WriteKeyChangedTime("XCURR", ((CurrBusiness)Dh.Database).AllOrg);
            else
                CommonLib.WriteValChangededTime("XCURR", ((CurrBusiness)Dh.Database).All);
        }

        public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
        {
            //通貨を削除した時
            CommonLib.WriteKeyChangedTime("XCURR", ((CurrBusiness)DelDb).All);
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
            // DPnlTrans
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // CurrencyMasterForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(964, 387);
            this.Name = "MCurr";
            this.Text = "MCurr";
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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

    public class CurrencyMasterLib : SharedServices
    {
        public CurrencyMasterLib()
        {
        }
    }
}
