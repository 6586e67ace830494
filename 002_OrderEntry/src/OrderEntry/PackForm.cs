/*
 * Runs a data-entry screen for pack records that adds bulk pack registration to the
 * data-management menu and enforces field rules before each save. Two submenu items share one
 * click handler, which uses the clicked item to pick both the prompt and the flag passed to
 * MasterChecker.AddPack. EachCheckUpdateRecord pools validation errors, then logs the save to
 * "XPACK" as either a key change or a value change. EachCheckAfterBefCmtDelete logs every deletion
 * as a key change. PackFormLibrary adds nothing to SharedServices and is assigned to both FrmLib
 * and the base Lib.
 */
using System;
using System.Windows.Forms;

namespace OrderEntry
{
    public class PackForm : DataEntryForm
    {
        public static PackForm Current;
        public PackFormLibrary FrmLib;
        #region 初期化
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Parent menu item that Each_Load fills with he and hd; the designer code wires both
        /// children's Click events to hd_Click.
        /// </summary>
        private MacroMenuItem hc;
        private MacroMenuItem hd;
        private MacroMenuItem he;
        public PackForm()
        {
            // Turns the main detail grid on and the sub, tab, side-panel and tree-view layout
            // switches off before the designer code builds the controls.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            InitializeComponent();

            FrmLib = new PackFormLibrary();
            // The base class is handed the same library instance that FrmLib holds.
            Lib = FrmLib;
        }
        /// <summary>
        /// 起動時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, System.EventArgs e)
        {
            // Adds hc and MenuHenkan to the data-management menu, then nests he above hd under hc.
            MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] {
                this.hc,
                this.MenuHenkan});
            this.hc.DropDownItems.Add(he);
            this.hc.DropDownItems.Add(hd);
        }

        /// <summary>
        /// Packの登録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hd_Click(object sender, EventArgs e)
        {
            // One handler serves both submenu items, so sender decides the text: the item he gets
            // message 38607 and the item hd gets 38608.
            string MSG = (sender == he) ? AlneNix.MessageTranslator.TransMsg(38607) : AlneNix.MessageTranslator.TransMsg(38608);
            if (!UiMessages.MsgDlg(MSG))
            {
                return;
            }

            // Passes true only when he was clicked; the returned count drives the result message.
            int Suu = this.MasterChecker.AddPack(sender == he);

            // A positive count redisplays the grid and reports the number added, for example 5
            // gives message 38345, a line break, then 38346, "5" and 385; zero or less shows 38347
            // only.
            if (Suu > 0)
            {
                this.Redisplay(0);
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38345) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38346) + Suu.ToString() + AlneNix.MessageTranslator.TransMsg(385));
            }
            else
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38347));
            }
        }
        /// <summary>
        /// 更新前チェック
        /// </summary>
        /// <param name="Dh"></param>
        /// <param name="NewRecord"></param>
        /// <param name="koushinMode"></param>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
        {
            // Pools an error when weight and volume are both zero, so a record needs at least one
            // of them; a zero LotS is pooled separately.
            if (Dh.Database.Weight == 0 && Dh.Database.Volume == 0)
            {
                Err.Pool(AlneNix.MessageTranslator.TransMsg(39453));
            }
            if (Dh.Database.LotS == 0)
            {
                Err.Pool(AlneNix.MessageTranslator.TransMsg(39454));
            }

            SharedState.ErrF.Return(null);
            if (!NewRecord)
            {
                // For an existing record, compares the original CODE and CUST values with the
                // current ones to decide which kind of change to log.
                if (Dh.Database.GetOrgVal("CODE", -1).ToString() != Dh.Database.Code || Dh.Database.GetOrgVal("CUST", -1).ToString() != Dh.Database.Cust)
                {
                    // When a key field changed, the key-change entry is written from AllOrg, which
                    // holds the record's original values, not its edited ones.
                    this.CommonLib.WriteKeyChangedTime("XPACK", ((AlneNix.PackTable)Dh.Database).AllOrg);
                }
                else
                {
                    this.CommonLib.WriteValChangededTime("XPACK", ((AlneNix.PackTable)Dh.Database).All);
                }
            }
            else
            {
                // A new record is always logged as a value change from its current values.
                this.CommonLib.WriteValChangededTime("XPACK", ((AlneNix.PackTable)Dh.Database).All);
            }
        }

        /// <summary>
        /// 削除時の変更記録
        /// </summary>
        /// <param name="DelDb"></param>
        /// <param name="Cancel"></param>
        public override void EachCheckAfterBefCmtDelete(AlneNix.DataRowEditor DelDb, ref bool Cancel)
        {
            // A deletion is logged as a key change using the deleted row's values.
            this.CommonLib.WriteKeyChangedTime("XPACK", ((AlneNix.PackTable)DelDb).All);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.hc = new MacroMenuItem();
            this.hd = new MacroMenuItem();
            this.he = new MacroMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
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
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // hc
            // 
            this.hc.Name = "MenuAdd";
            this.hc.Size = new System.Drawing.Size(172, 22);
            this.hc.Text = AlneNix.MessageTranslator.TransMsg(38281);
            // 
            // hd
            // 
            this.hd.Name = "MenuAddByCust";
            this.hd.Size = new System.Drawing.Size(172, 22);
            this.hd.Text = AlneNix.MessageTranslator.TransMsg(38609);
            this.hd.Click += new System.EventHandler(this.hd_Click);
            // 
            // he
            // 
            this.he.Name = "MenuAddByItem";
            this.he.Size = new System.Drawing.Size(172, 22);
            this.he.Text = AlneNix.MessageTranslator.TransMsg(38610);
            this.he.Click += new System.EventHandler(this.hd_Click);
            // 
            // PackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "MPack";
            this.Text = "MPack";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        public static Type FormType = typeof(PackForm);

        #endregion
        #endregion //初期化
    }

    /// <summary>
    /// サーバー処理を行うクラス
    /// </summary>
    public class PackFormLibrary : OrderEntry.SharedServices
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PackFormLibrary()
            : base()
        {
        }
    }
}
