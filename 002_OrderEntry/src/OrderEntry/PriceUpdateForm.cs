/*
 * Runs a data-entry screen that can recompute two price columns on the selected rows from
 * percentage inputs, and can run a bulk action driven by the current search conditions. The header
 * button shows the selected-row count and toggles a floating panel with two percentage boxes. The
 * panel's own do-button is hidden, so its execute button is what runs jikkou_Click. That handler
 * turns each percentage into a multiplier and calls SetPackData on every selected row inside one
 * transaction. The menu action builds a WHERE clause from the search panel and passes it to a
 * lazily created DepartmentChangeService. When that reports results, it refreshes BaikForm if that
 * form is open and visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OrderEntry
{
    public class PriceUpdateForm : DataEntryForm
    {
        public static PriceUpdateForm Current;
        public PriceUpdateFormLibrary FrmLib;
        #region 初期化
        private System.ComponentModel.IContainer components;
        private StatefulToolStrip statusBar1;
        private MacroButton BtnPrice;
        private MacroMenuItem MenuAddBaik;
        private TransactionPanel tdPnl1;
        private Label label2;
        private MacroButton2 jikkou;
        private MacroButton2 cancel;
        private Label label6;
        private Label label5;
        private TTextBox tTextBox2;
        private TTextBox tuujou;
        private Label label4;
        private Label label3;
        /// <summary>
        /// Sets the FrmCnt layout switches before the designer code runs, enabling the main grid,
        /// the select-record button and the master bar, and disabling the other panels.
        /// </summary>
        public PriceUpdateForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseBtnSelectRecord = true;
            FrmCnt.UseBarMaster = true;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();

            FrmLib = new PriceUpdateFormLibrary();
            Lib = FrmLib;
        }
        /// <summary>
        /// 起動時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, System.EventArgs e)
        {
            MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] {
				MenuAddBaik,
                MenuHenkan
			});
        }
        /// <summary>
        /// 明細の追加チェック
        /// </summary>
        /// <param name="AllData"></param>
        /// <param name="FName"></param>
        /// <param name="FVal"></param>
        /// <param name="ErrStr"></param>
        /// <returns></returns>
        public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool ret = true;

            // Before a detail value is accepted, a null TDate or a TDate equal to this literal is
            // replaced with AppGlobals.Today19S; the check itself always passes.
            if (AlneNix.TextExtensions.isNull(AllData.TDate) || AllData.TDate == "000000011")
            {
                AllData.TDate = AlneNix.AppGlobals.Today19S;
            }
            return ret;
        }

        /// <summary>
        /// 更新前チェック
        /// </summary>
        /// <param name="Dh"></param>
        /// <param name="NewRecord"></param>
        /// <param name="koushinMode"></param>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
        {
        }
        /// <summary>
        /// 単価の設定
        /// </summary>
        /// <param name="AllMData"></param>
        /// <param name="Sudeyou"></param>
        /// <param name="Hakiyou"></param>
        private void SetPackData(AlneNix.DataRowEditor AllMData, decimal Sudeyou, decimal Hakiyou)
        {
            // Both prices scale the same base STumiPrice, for example base 1000 with multipliers
            // 1.3 and 1.1 gives Price 1300 and HPrice 1100; Update then writes the current row.
            AllMData.Price = AllMData.STumiPrice * Sudeyou;
            AllMData.HPrice = AllMData.STumiPrice * Hakiyou;
            AllMData.Update();
        }
		 

        /// <summary>
        /// 返品金額入力パネルの表示切り替え
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrice_Click(object sender, System.EventArgs e)
        {
            List<int> SL = this.MainDh.SelectedList();
            // Hides the panel's built-in do-button so that only the panel's execute and cancel
            // buttons act.
            tdPnl1.BtnDo.Visible = false;
            //選択件数を表示
            label6.Text = AlneNix.MessageTranslator.TransMsg(30633) + SL.Count.ToString();
            // Calling Switch with no argument is the toggle; cancel_Click passes -1 instead.
            tdPnl1.Switch();
        }
        /// <summary>
        /// 返品処理実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuAddBaik_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first, then refuses to run on an empty grid.
            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(40633), null))
            {
                return;
            }
            if (this.MainDh.Grid.RowCount < 1)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34461));
                return;
            }

            //販売実行
            if (this.MasterChecker == null)
            {
                // MasterChecker is created on first use from DhList and reused afterwards.
                this.MasterChecker = new DepartmentChangeService(this.DhList);
            }

            // The WHERE text comes from the search panel's conditions and its Do and And toggles,
            // joined by SqlHelper.AndPlus; only a positive result refreshes the other form.
            if (0 < MasterChecker.AddSrvcBaik(SqlHelper.AndPlus(this.MainDh.SiboriWhereBun(this.MainDh.SearchPanel, this.MainDh.SearchPanel.BtnDo.Checked, this.MainDh.SearchPanel.BtnAnd.Checked, ""))))
            {
                if (BaikForm.Instance != null && BaikForm.Instance.Visible == true)
                {
                    BaikForm.Instance.Redisplay(0);
                }
            }
        }
        /// <summary>
        /// テキストボックスのTAB実装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the sibling TTextBox whose TabIndex is one higher, for example
            // from tuujou (9) to tTextBox2 (10); other keys, or no such sibling, do nothing.
            Control panel = ((TTextBox)sender).Parent;
            if (e.KeyChar == '\r' && panel != null)
            {
                int j = ((TTextBox)sender).TabIndex + 1;
                foreach (Control c in panel.Controls)
                {
                    if (c is TTextBox && ((TTextBox)c).TabIndex == j)
                    {
                        ((TTextBox)c).Focus();
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 返品金額セット
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jikkou_Click(object sender, EventArgs e)
        {
            List<int> SL  = this.MainDh.SelectedList();
            // Each box is read as a percentage, so the default "30" becomes 0.3 and "10" becomes
            // 0.1.
            decimal sudeRatio = UiMessages.ConvD(tuujou.Text) / 100;
            decimal hakiRatio = UiMessages.ConvD(tTextBox2.Text) / 100;

            //破棄金額が１より小さいとき変換
            if (sudeRatio < 1)
            {
                // A ratio under 1 is treated as an increase, so 0.3 becomes 1.3 and -0.2 becomes
                // 0.8, while an entry of "130" gives 1.3 and is used as is.
                sudeRatio = 1 + sudeRatio;
            }
            //救済金額が１より小さいとき変換
            if (hakiRatio < 1)
            {
                hakiRatio = 1 + hakiRatio;
            }

            // All price updates share one transaction named by message 40363, and any exception is
            // rolled back and reported through RBTransErr.
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(40363));
                // With no rows selected, only the record at MainData's current index is updated.
                if (0 < SL.Count)
                {
                    //選択明細をループ
                    foreach (int SN in SL)
                    {
                        // Moving CurrentIndex makes MainData point at the selected row that
                        // SetPackData then edits and saves.
                        MainData.CurrentIndex = SN;
                        //明細の処理の呼び出し
                        SetPackData(MainData, sudeRatio, hakiRatio);
                    }
                }
                else
                {
                    //明細の処理の呼び出し
                    SetPackData(MainData, sudeRatio, hakiRatio);
                }
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(40363));
                UiMessages.MsgEnd();
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(40363), ex);
            }
        }
        /// <summary>
        /// キャンセルボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancel_Click(object sender, EventArgs e)
        {
            tdPnl1.Switch(-1);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriceUpdateForm));
            this.statusBar1 = new StatefulToolStrip();
            this.BtnPrice = new MacroButton(this.components);
            this.MenuAddBaik = new MacroMenuItem(this.components);
            this.tdPnl1 = new TransactionPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tTextBox2 = new TTextBox();
            this.tuujou = new TTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cancel = new MacroButton2();
            this.jikkou = new MacroButton2();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.statusBar1.SuspendLayout();
            this.tdPnl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.statusBar1);
            this.PnlHeader.Controls.SetChildIndex(this.statusBar1, 0);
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
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // statusBar1
            // 
            this.statusBar1._AllUpOnClosing = false;
            this.statusBar1.ClickThrough = false;
            this.statusBar1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnPrice});
            this.statusBar1.Location = new System.Drawing.Point(831, 2);
            this.statusBar1.Name = "BarPrice";
            this.statusBar1.Size = new System.Drawing.Size(72, 25);
            this.statusBar1.TabIndex = 24;
            this.statusBar1.Text = AlneNix.MessageTranslator.TransMsg(40363);
            // 
            // BtnPrice
            // 
            this.BtnPrice._WriteSelectedRows = true;
            this.BtnPrice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrice.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrice.Image")));
            this.BtnPrice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrice.Name = "BtnPrice";
            this.BtnPrice.Size = new System.Drawing.Size(60, 22);
            this.BtnPrice.Text = AlneNix.MessageTranslator.TransMsg(40363);
            this.BtnPrice.Click += new System.EventHandler(this.BtnPrice_Click);
            // 
            // MenuAddBaik
            // 
            this.MenuAddBaik.Name = "MenuAddBaik";
            this.MenuAddBaik.Size = new System.Drawing.Size(172, 22);
            this.MenuAddBaik.Text = AlneNix.MessageTranslator.TransMsg(4739);
            this.MenuAddBaik.Click += new System.EventHandler(this.MenuAddBaik_Click);
            // 
            // tdPnl1
            // 
            this.tdPnl1._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.tdPnl1._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.tdPnl1._CanClose = true;
            this.tdPnl1._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.tdPnl1._HeaderText = AlneNix.MessageTranslator.TransMsg(40406);
            this.tdPnl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tdPnl1.Controls.Add(this.label3);
            this.tdPnl1.Controls.Add(this.label4);
            this.tdPnl1.Controls.Add(this.tTextBox2);
            this.tdPnl1.Controls.Add(this.tuujou);
            this.tdPnl1.Controls.Add(this.label6);
            this.tdPnl1.Controls.Add(this.label5);
            this.tdPnl1.Controls.Add(this.cancel);
            this.tdPnl1.Controls.Add(this.jikkou);
            this.tdPnl1.Controls.Add(this.label2);
            this.tdPnl1.Location = new System.Drawing.Point(355, 47);
            this.tdPnl1.MinimumSize = new System.Drawing.Size(100, 28);
            this.tdPnl1.Name = "tdPnl1";
            this.tdPnl1.OriginalHeight = 0;
            this.tdPnl1.Size = new System.Drawing.Size(302, 258);
            this.tdPnl1.TabIndex = 47;
            this.tdPnl1.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(132, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = AlneNix.MessageTranslator.TransMsg(43047);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(169, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = AlneNix.MessageTranslator.TransMsg(43048);
            // 
            // tTextBox2
            // 
            this.tTextBox2.Location = new System.Drawing.Point(18, 112);
            this.tTextBox2.Name = "tTextBox2";
            this.tTextBox2.Size = new System.Drawing.Size(233, 19);
            this.tTextBox2.TabIndex = 10;
            this.tTextBox2.Text = "10";
            // 
            // tuujou
            // 
            this.tuujou.Location = new System.Drawing.Point(18, 72);
            this.tuujou.Name = "tuujou";
            this.tuujou.Size = new System.Drawing.Size(233, 19);
            this.tuujou.TabIndex = 9;
            this.tuujou.Text = "30";
            this.tuujou.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 191);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = AlneNix.MessageTranslator.TransMsg(30633);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(168, 36);
            this.label5.TabIndex = 6;
            this.label5.Text = AlneNix.MessageTranslator.TransMsg(43049);
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(195, 222);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 5;
            this.cancel.Text = AlneNix.MessageTranslator.TransMsg(3770);
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // jikkou
            // 
            this.jikkou.Location = new System.Drawing.Point(114, 222);
            this.jikkou.Name = "jikkou";
            this.jikkou.Size = new System.Drawing.Size(75, 23);
            this.jikkou.TabIndex = 4;
            this.jikkou.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.jikkou.UseVisualStyleBackColor = true;
            this.jikkou.Click += new System.EventHandler(this.jikkou_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(252, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = AlneNix.MessageTranslator.TransMsg(40407);
            // 
            // PriceUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Controls.Add(this.tdPnl1);
            this.Name = "MSPrt";
            this.Text = "MSPrt";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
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
            this.Controls.SetChildIndex(this.tdPnl1, 0);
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
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.statusBar1.ResumeLayout(false);
            this.statusBar1.PerformLayout();
            this.tdPnl1.ResumeLayout(false);
            this.tdPnl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public static Type FormType = typeof(PriceUpdateForm);
        #endregion
    }
    /// <summary>
    /// サーバー処理を行うクラス
    /// </summary>
    public class PriceUpdateFormLibrary : OrderEntry.SharedServices
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PriceUpdateFormLibrary()
            : base()
        {
        }
    }
}
