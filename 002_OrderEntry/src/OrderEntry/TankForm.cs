/*
 * Maintains tank master rows in a data-entry form built on DataEntryForm. The constructor fixes
 * which frame parts are shown and links a TankFormLib as Lib. Each_Load places the add submenu and
 * binds the hidden SPRICE box through handlers that double the value on display and halve it on
 * entry. Validation copies SPRICE into an empty PRICE and turns a blank WCODE into NONE. When
 * CanFukusuuWCodeTank is off, it rejects a second non-NONE WCODE for one CODE and VENDOR, checked
 * against the database per field and within the edited table before saving.
 */
using System.Data;
using System.Windows.Forms;

using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

using u = AlneNix.TextExtensions;
using System.Drawing;
using System;

namespace OrderEntry
{
	public class TankForm : DataEntryForm
	{
		public static TankForm Instance;

		public static System.Type FormType = typeof(TankForm);

		public TankFormLib FrmLib;

		public DataRowEditor ActiveData;

		private System.ComponentModel.IContainer components;

		private MacroMenuItem MenuAdd;

		private MacroMenuItem MenuAdd0;

		private MacroMenuItem MenuAdd4;

		private MacroMenuItem MenuAdd6;

		private MacroMenuItem MenuAddAll;

		private MacroMenuItem MenuAdd2;

		private MacroMenuItem MenuAddKout;

		private TTextBox tBoxSPrice;

		private TTextBox tBoxPrice;

		public TankForm()
		{
			FrmCnt.UseMainMei    = true;
			FrmCnt.UseSubDh      = false;
			FrmCnt.UseTabCnt     = false;
			FrmCnt.UseLeftPanel  = false;
			FrmCnt.UseSubMei     = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseBarMaster  = true;
			FrmCnt.UseBarDesName = false;
			FrmCnt.UseTreeView   = true;
			this.InitializeComponent();
			// FrmLib and the base Lib point to the same TankFormLib instance.
			this.FrmLib = new TankFormLib();
			this.Lib = this.FrmLib;
		}
		public override void Each_Load(object sender, System.EventArgs e)
		{
			// MenuAdd is built in InitializeComponent but is placed under MenuDataKanri only here,
			// next to MenuHenkan.
			this.MenuDataKanri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.MenuAdd,
				this.MenuHenkan
			});

			// The Parse, Format and BindingComplete handlers are hooked before the binding is
			// added to tBoxSPrice, so the first value shown already passes through Format.
			System.Windows.Forms.Binding spBind = new System.Windows.Forms.Binding("Text", MainDh.bSrc, "SPRICE");
			spBind.Parse         += new System.Windows.Forms.ConvertEventHandler(this.SPriceBinding_Parse);
			spBind.Format        += new System.Windows.Forms.ConvertEventHandler(this.SPriceBinding_Format);
			spBind.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.SPriceBinding_BindingComplete);
			MainDh.Grid.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellValidated);

			this.tBoxSPrice.DataBindings.Add(spBind);

		}
		protected override void MakeObjFuncList()
		{
			base.MakeObjFuncList();
			// Registers MenuAdd with the permission checker under ThisFunc, after the base list
			// has been built.
			this.PermissionChecker.SetObjFunc(this.MenuAdd.Name, ThisFunc);
		}
        private void Grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // ResetCurrentItem makes every control bound to MainDh.bSrc reread the current row, so
            // tBoxSPrice reflects a grid edit.
            MainDh.bSrc.ResetCurrentItem();
        }

        void SPriceBinding_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
        }

        void SPriceBinding_Format(object sender, ConvertEventArgs e)
        {
            // Displays twice the stored SPRICE, so a stored 150 appears as 300.
            e.Value = UiMessages.ConvD(e.Value) * 2;
        }

        void SPriceBinding_Parse(object sender, ConvertEventArgs e)
        {
            // Inverse of Format: typing 300 stores 150. The reset then refreshes the other
            // controls bound to the row.
            e.Value = UiMessages.ConvD(e.Value) / 2;
            MainDh.bSrc.ResetCurrentItem();
        }

        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            // null means no rule applied, true means this check changed the row, and false rejects
            // the value with ErrStr.
            bool? Result = null;

            if (FName == "SPRICE")
            {
                // Convert.ToDecimal turns a null FVal into 0, in which case nothing is copied. A
                // positive SPRICE is copied to PRICE, through SetVal and on the editor, only while
                // PRICE is still 0.
                if (Convert.ToDecimal(FVal) > 0)
                {
                    if (AllData.Price == 0)
                    {
                        LegacyMenuManager.SetVal("PRICE", FVal);
                        AllData.Price = UiMessages.ConvD(FVal);
                        Result = true;
                    }
                }
            }

            if (FName == "WCODE")
            {
                // Storing NONE makes the row exempt from the duplicate rule below, which skips
                // rows whose WCode is NONE.
                if (u.isNull(AllData.WCode))
                {
                    //入力無しの場合変更
                    AllData.WCode = "NONE";
                }
            }

            if (!SystemSettings.CanFukusuuWCodeTank)
            {
                if (FName == "CODE" || FName == "WCODE" || FName == "VENDOR")
                {
                    // The database check runs when CODE, WCODE or VENDOR changes, and only once
                    // CODE, VENDOR and a WCODE other than NONE are all present.
                    if (u.isNotNull(AllData.Code) && u.isNotNull(AllData.WCode) && AllData.WCode != "NONE" && u.isNotNullBumo(AllData.Vendor))
                    {
                        string WCodeChk = "";
                        // For a row loaded from storage, its original WCODE is excluded as well,
                        // so the row's own stored value does not count as a conflict.
                        if (u.isNotNull(AllData.GetOrgVal("WCODE")))
                        {
                            WCodeChk = " and " + AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.QuoteValue(AllData.GetOrgVal("WCODE").ToString()));
                        }
                        if (SqlHelper.GetInt("select count(*) from " + AppStartup.TankTbl +
                                " where CODE=" + SqlHelper.QuoteValue(AllData.Code) +
                                " and VENDOR=" + SqlHelper.QuoteValue(AllData.Vendor) +
                                " and " + AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.QuoteValue("NONE")) + WCodeChk
                                ) > 0
                                )
                        {
                            //同一CODE内でWCODEがNONE以外のものがある場合
                            ErrStr = ErrStr + "\r\n" + MessageTranslator.TransMsg(30611) + "NONE" + MessageTranslator.TransMsg(30612) + "\r\n" + MessageTranslator.TransMsg(30677);
                            // Returns false at once, discarding any Result set by the SPRICE rule
                            // above.
                            return false;
                        }
                    }
                }

            }

            return Result;
        }

        public override bool EachCheckDataTable(DataRowEditor AllData, out string ErrStr)
        {
            ErrStr = "";
            bool Result = true;

            if (AllData.ExistRecord)
            {
                if (!SystemSettings.CanFukusuuWCodeTank)
                {
                    // Only rows of the edited table are compared here. Each row with a WCODE other
                    // than NONE is matched against rows sharing its CODE and VENDOR whose WCODE
                    // differs and is also not NONE.
                    AllData.First();
                    do
                    {
                        if (AllData.WCode != "NONE")
                        {
                            string where = " CODE=" + SqlHelper.QuoteStringValueStatic(AllData.Code) +
                                " and VENDOR=" + SqlHelper.QuoteStringValueStatic(AllData.Vendor) +
                                " and " + AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.QuoteStringValueStatic(AllData.WCode)) +
                                " and " + AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.QuoteStringValueStatic("NONE"));
                            if (AllData.Table.Select(where).Length != 0)
                            {
                                ErrStr = MessageTranslator.TransMsg(30611) + "NONE" + MessageTranslator.TransMsg(30612) + "\r\n" + MessageTranslator.TransMsg(30677);
                                // The loop continues after a match, so every conflicting row gets
                                // its own EResult, while ErrStr holds the message once.
                                AllData.EResult = ErrStr;
                                Result = false;
                            }
                        }
                    }
                    while (AllData.Next());
                }


            }


            return Result;
        }


        private void MenuAddItem_Click(object sender, System.EventArgs e)
		{
			// Nothing is added unless the user confirms the dialog.
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(1831) + "\r\n" + MessageTranslator.TransMsg(14935)))
			{
				return;
			}
			// The clicked item's Tag, converted to int, is passed to AddTank; the items carry 0,
			// 4, 6, 8, 2 and 9. The list is redisplayed only when AddTank returns more than zero.
			if (this.MasterChecker.AddTank("", UiMessages.ConvI(((MacroMenuItem)sender).Tag), false) > 0)
			{
				Redisplay(0);
			}
		}

        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Within a labelled transaction, LockWithPrtsAll is tried and a message is shown
                // when it succeeds. An exception rolls the transaction back.
                this.SqlHelper.BeginTrans("LockWithAllTest!!!", true);

                if (this.SqlHelper.LockWithPrtsAll("A", true))
                {
                    this.Msg("LockOK!!!");
                }

                this.SqlHelper.EndTrans("LockWithAllTest!!!");
            }
            catch (Exception EtCore)
            {
                this.SqlHelper.RBTrans("LockWithAllTest!!!");
            }
        }

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // Blank TDATE and EDATE are filled with fixed default strings before the row is
            // written, for new and existing rows alike.
            if (u.isNull(Dh.Database.NewVal("TDATE")))
            {
                Dh.Database.SetVal("TDATE", "000000011");
            }

            if (u.isNull(Dh.Database.NewVal("EDATE")))
            {
                Dh.Database.SetVal("EDATE", "999999991");
            }
        }

        #region Form ﾃﾞｻﾞｲﾝで作成されたｺｰﾄﾞ


        // Dispose は Dispose(bool disposing) をオーバーライドして、コンポーネントが持つ未解放のアップルケーションリソースのクリーンアップ コードを実行します。
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, while base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        // メモ : 手順に従い、Windows フォーム デザイナーを使用して、以降のコードを変更してください。
        // 
        // Windows フォーム デザイナーを使って変更しないでください。
        // コード エディターを使って、それを変更してください。
        private void InitializeComponent()
        {
            MenuAdd = new MacroMenuItem();
            MenuAdd0 = new MacroMenuItem();
            MenuAdd4 = new MacroMenuItem();
            MenuAdd6 = new MacroMenuItem();
            MenuAddAll = new MacroMenuItem();
            MenuAdd2 = new MacroMenuItem();
            MenuAddKout = new MacroMenuItem();
            tBoxSPrice = new TTextBox();
            tBoxPrice = new TTextBox();
            ((System.ComponentModel.ISupportInitialize)(SourceBinding)).BeginInit();
            DPanelSQL.SuspendLayout();
            PnlHeader.SuspendLayout();
            TabCntMain.SuspendLayout();
            TabMain.SuspendLayout();
            TabSub.SuspendLayout();
            DPnlTrans.SuspendLayout();
            BatchPanel.SuspendLayout();
            SplitBase.SuspendLayout();
            DPnlSort.SuspendLayout();
            plSort.SuspendLayout();
            SuspendLayout();
            // 
            // DPanelSQL
            // 
            DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
            // 
            // PnlHeader
            // 
            PnlHeader.Controls.Add(tBoxPrice);
            PnlHeader.Controls.Add(tBoxSPrice);
            PnlHeader.Size = new System.Drawing.Size(1284, 79);
            PnlHeader.Controls.SetChildIndex(tBoxSPrice, 0);
            PnlHeader.Controls.SetChildIndex(tBoxPrice, 0);
            // 
            // PnlBaseMain
            // 
            PnlBaseMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PnlBaseMain.Dock = DockStyle.None;
            PnlBaseMain.Location = new Point(0, 79);
            PnlBaseMain.Size = new Size(1010, 682);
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
            // DPnlSort
            // 
            DPnlSort.Controls.SetChildIndex(plSort, 0);

            this.MenuAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{
            this.MenuAdd0,
            this.MenuAdd4,
            this.MenuAdd6,
            this.MenuAddAll,
            this.MenuAdd2,
            this.MenuAddKout});
            this.MenuAdd.Name = "MenuAdd";
            this.MenuAdd.Size = new System.Drawing.Size(172, 22);
            this.MenuAdd.Text = MessageTranslator.TransMsg(4729);
            // 
            // MenuAdd0
            // 
            this.MenuAdd0.Name = "MenuAdd0";
            this.MenuAdd0.Size = new System.Drawing.Size(118, 22);
            this.MenuAdd0.Tag = "0";
            this.MenuAdd0.Text = MessageTranslator.TransMsg(45256);
            this.MenuAdd0.Click += new System.EventHandler(MenuAddItem_Click);
            // 
            // MenuAdd4
            // 
            this.MenuAdd4.Name = "MenuAdd4";
            this.MenuAdd4.Size = new System.Drawing.Size(118, 22);
            this.MenuAdd4.Tag = "4";
            this.MenuAdd4.Text = MessageTranslator.TransMsg(45257);
            this.MenuAdd4.Click += new System.EventHandler(MenuAddItem_Click);
            // 
            // MenuAdd6
            // 
            this.MenuAdd6.Name = "MenuAdd6";
            this.MenuAdd6.Size = new System.Drawing.Size(118, 22);
            this.MenuAdd6.Tag = "6";
            this.MenuAdd6.Text = MessageTranslator.TransMsg(45258);
            this.MenuAdd6.Click += new System.EventHandler(MenuAddItem_Click);
            // 
            // MenuAddAll
            // 
            this.MenuAddAll.Name = "MenuAddAll";
            this.MenuAddAll.Size = new System.Drawing.Size(118, 22);
            this.MenuAddAll.Tag = "8";
            this.MenuAddAll.Text = MessageTranslator.TransMsg(37398);
            this.MenuAddAll.Click += new System.EventHandler(MenuAddItem_Click);
            // 
            // MenuAdd2
            // 
            this.MenuAdd2.Name = "MenuAdd2";
            this.MenuAdd2.Size = new System.Drawing.Size(118, 22);
            this.MenuAdd2.Tag = "2";
            this.MenuAdd2.Text = MessageTranslator.TransMsg(45259);
            this.MenuAdd2.Click += new System.EventHandler(MenuAddItem_Click);
            // 
            // MenuAddKout
            // 
            this.MenuAddKout.Name = "MenuAddKout";
            this.MenuAddKout.Size = new System.Drawing.Size(118, 22);
            this.MenuAddKout.Tag = "9";
            this.MenuAddKout.Text = MessageTranslator.TransMsg(37400);
            this.MenuAddKout.Click += new System.EventHandler(MenuAddItem_Click);
            //
            //tBoxSPrice
            //
            tBoxSPrice.Location = new Point(633, 6);
            tBoxSPrice.Name = "tBoxSPrice";
            tBoxSPrice.Size = new System.Drawing.Size(56, 19);
            tBoxSPrice.TabIndex = 29;
            tBoxSPrice.Visible = false;
            //
            //tBoxPrice
            //
            tBoxPrice.Location = new Point(716, 6);
            tBoxPrice.Name = "tBoxPrice";
            tBoxPrice.Size = new System.Drawing.Size(56, 19);
            tBoxPrice.TabIndex = 30;
            tBoxPrice.Visible = false;
            // 
            // MTank
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            ClientSize = new Size(1284, 783);
            Name = "MTank";
            Text = "MTank";

            Controls.SetChildIndex(SplitBase, 0);
            Controls.SetChildIndex(DPnlSort, 0);
            Controls.SetChildIndex(DPnlCale, 0);
            Controls.SetChildIndex(DPnl10Key, 0);
            Controls.SetChildIndex(BatchPanel, 0);
            Controls.SetChildIndex(DPnlTrans, 0);
            Controls.SetChildIndex(PnlHeader, 0);
            Controls.SetChildIndex(DPnlTxMessage, 0);
            Controls.SetChildIndex(DPanelSQL, 0);
            Controls.SetChildIndex(DockPanelCondition, 0);


            ((System.ComponentModel.ISupportInitialize)(SourceBinding)).EndInit();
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
            DPnlSort.ResumeLayout(false);
            DPnlSort.PerformLayout();
            plSort.ResumeLayout(false);
            plSort.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
