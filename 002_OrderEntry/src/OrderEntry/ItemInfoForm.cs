/*
 * A data-entry form that turns on only UseMainMei among its layout flags, hands its library object
 * to the base class, and changes how one column of the active grid is shown. When that grid
 * formats an AKUBU cell in a row that has a parent code, and the row's AKUBU value is set and not
 * in AppGlobals.HikiKubuSet, a translated note is appended to the displayed text.
 */
using AlneNix;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
    // 40_Dbimr ********************************************************
    //品番情報照会
    public class ItemInfoForm : DataEntryForm
    {
        public static ItemInfoForm Current;
        public ItemInfoFormLibrary FrmLib; //外部プログラムで参照できる変数と関数を定義

        private IContainer components = null;

        //**********************************************************************
        //   コンストラクタ
        //     
        public ItemInfoForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            this.InitializeComponent();

            // The same library instance is stored in the typed FrmLib field and in the base Lib,
            // so code using either one sees the same object.
            FrmLib = new ItemInfoFormLibrary(); Lib = FrmLib;
        }

        //*********************************************************************
        //   各フォーム初期化
        //*********************************************************************
        public override void Each_Load(object sender, EventArgs e)
        {
        }

        //*********************************************************************
        // 親コードを持つ行の加工区分に注記を付ける
        // Grid - CellFormatting
        //*********************************************************************
        public override void Call_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Formatting events from any grid other than the active data house's grid are ignored,
            // so only that grid gets the note.
            if (!(sender is EnhancedGrid) || ((EnhancedGrid)sender != ActiveDh.Grid))
            {
                return;
            }
            int i = e.ColumnIndex;
            int j = e.RowIndex;

            //・sender を OrderGridにキャストして取得する。
            OrderGrid w2;
            if (sender is EnhancedGrid)
            {
                // The cast expects the active grid to be an OrderGrid, whose OyaCodeR and
                // RowAKubuAt helpers are read below.
                w2 = (OrderGrid)sender;
            }
            else
            {
                UiMessages.MsgS("in CellFormatting sender is not TxGrid"); return;
            }

            //2行目かどうか(親コードか)
            if (TextExtensions.isNotNull(w2.OyaCodeR(j)) &&
                w2.Columns[i].DataPropertyName == "AKUBU" &&
                TextExtensions.NotIn(w2.RowAKubuAt(j), AppGlobals.HikiKubuSet) &&
                TextExtensions.isNotNull(w2.RowAKubuAt(j)))
            {
                // All four tests must hold: a row with a parent code whose AKUBU value is set and
                // outside HikiKubuSet shows that value plus the note, while a row with no parent
                // code, or with a value in the set, is shown unchanged.
                e.Value = e.Value.ToString() + MessageTranslator.TransMsg(38657); //"　　特記"
                // FormattingApplied tells the DataGridView the value is already formatted, so it
                // does not apply its own formatting to the appended text.
                e.FormattingApplied = true;
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, and base.Dispose runs in
            // both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        //***********************************************************************
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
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
            // QLHAc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "QLHAc";
            this.Text = "QLHAc";
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region  このプログラムのローカルライブラリ

        public static Type FormType = typeof(ItemInfoForm);
        #endregion

    }
    // 40_Dbimr ********************************************************
    public class ItemInfoFormLibrary : SharedServices
    {
        public ItemInfoFormLibrary()
            : base()
        {
        }
    }
}
