/*
 * Maintains rows of a change table that map an old item CODE to a NEWCODE per BUMO, and applies
 * confirmed rows to the parts table. Toolbar toggles narrow the list by FIXED state through
 * MakeFilter. The update hooks pool every rule breach before saving and record change times
 * afterwards. The apply button runs one transaction with several steps. It inserts placeholder
 * parts rows for each new code, dates them from the earliest HikiTbl entry by climbing the parent
 * chain, and copies details from the old rows. It then closes the old rows the day before and
 * marks the change rows FIXED=9.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    #region フォーム定義部

    public class ChangeForm : DataEntryForm
	{
        #region SV参照用

        //静的なフォーム
        public static ChangeForm Instance = null;

        public static Type FormType = typeof(ChangeForm);

        //このフォーム固有のライブラリのオブジェクト
        public ChangeFormLib FrmLib;

        #endregion

        private IContainer components;

		/// <summary>
		/// The FrmCnt flags are set before InitializeComponent runs, and only the main detail area,
		/// tree view and master bar are switched on.
		/// </summary>
		public ChangeForm() :base()
		{
            #region カスタマイズ用マーク

            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBarMaster = true;

            #endregion
			InitializeComponent();

            #region 『マスタ別処理の登録』で利用
            //このフォーム固有のライブラリをソースから生成したとき
            FrmLib = new ChangeFormLib();
            // The base class works through Lib, so both fields point at the same ChangeFormLib
            // instance.
            Lib = FrmLib;
            #endregion
		}

        /// <summary>
        /// Releases designer components only on an explicit dispose, then always lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the apply bar and the FIXED filter bar to the inherited header panel. Each filter
        /// button uses CheckOnClick, so a click flips its Checked state before its Click handler
        /// refreshes the list. The control Name values differ from the field names ("BtnMikaku",
        /// "BtnKaku", "N1"), and any lookup by Name sees those strings.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeForm));
            BarHanei = new StatefulToolStrip();
            BtnHanei = new MacroButton();
            BarMikaku = new StatefulToolStrip();
            UnconfirmedButton = new MacroButton();
            ConfirmedButton = new MacroButton();
            BtnSumi = new MacroButton();
            RelatedItemsMenu = new MacroMenuItem();
            ((ISupportInitialize)SourceBinding).BeginInit();
            DPanelSQL.SuspendLayout();
            DockPanelCondition.SuspendLayout();
            BasePnlLeft.SuspendLayout();
            PnlHeader.SuspendLayout();
            TabCntMain.SuspendLayout();
            TabMain.SuspendLayout();
            TabSub.SuspendLayout();
            DPnlTrans.SuspendLayout();
            BatchPanel.SuspendLayout();
            BarHanei.SuspendLayout();
            BarMikaku.SuspendLayout();
            SuspendLayout();
            // 
            // DPanelSQL
            // 
            DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
            // 
            // PnlHeader
            // 
            PnlHeader.Controls.Add(BarHanei);
            PnlHeader.Controls.Add(BarMikaku);
            PnlHeader.Controls.SetChildIndex(BarMikaku, 0);
            PnlHeader.Controls.SetChildIndex(BarHanei, 0);
            // 
            // DPnlTrans
            // 
            DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
            DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
            // 
            // BarHanei
            // 
            BarHanei._AllUpOnClosing = false;
            BarHanei.Dock = DockStyle.None;
            BarHanei.Items.AddRange(new ToolStripItem[] { BtnHanei });
            BarHanei.Location = new Point(728, 0);
            BarHanei.Name = "BarHanei";
            BarHanei.Size = new Size(43, 25);
            BarHanei.TabIndex = 10000;
            // 
            // BtnHanei
            // 
            BtnHanei.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnHanei.ForeColor = Color.Maroon;
            BtnHanei.Image = (Image)resources.GetObject("BtnHanei.Image");
            BtnHanei.ImageTransparentColor = Color.Magenta;
            BtnHanei.Name = "BtnHanei";
            BtnHanei.Size = new Size(33, 22);
            BtnHanei.Text = MessageTranslator.TransMsg(7098);
            BtnHanei.ToolTipText = MessageTranslator.TransMsg(19795);
            BtnHanei.Click += new EventHandler(BtnHanei_Click);
            // 
            // BarMikaku
            // 
            BarMikaku._AllUpOnClosing = false;
            BarMikaku.Dock = DockStyle.None;
            BarMikaku.Items.AddRange(new ToolStripItem[] { UnconfirmedButton, ConfirmedButton, BtnSumi });
            BarMikaku.Location = new Point(789, 0);
            BarMikaku.Name = "BarMikaku";
            BarMikaku.Size = new Size(145, 25);
            BarMikaku.TabIndex = 10001;
            // 
            // UnconfirmedButton
            // 
            UnconfirmedButton.CheckOnClick = true;
            UnconfirmedButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            UnconfirmedButton.ForeColor = Color.MediumBlue;
            UnconfirmedButton.Image = (Image)resources.GetObject("BtnMikaku.Image");
            UnconfirmedButton.ImageTransparentColor = Color.Magenta;
            UnconfirmedButton.Name = "BtnMikaku";
            UnconfirmedButton.Size = new Size(45, 22);
            UnconfirmedButton.Text = MessageTranslator.TransMsg(30590);
            UnconfirmedButton.ToolTipText = MessageTranslator.TransMsg(30591);
            UnconfirmedButton.Click += new EventHandler(UnconfirmedButton_Click);
            // 
            // ConfirmedButton
            // 
            ConfirmedButton.CheckOnClick = true;
            ConfirmedButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ConfirmedButton.ForeColor = Color.MediumBlue;
            ConfirmedButton.Image = (Image)resources.GetObject("BtnKaku.Image");
            ConfirmedButton.ImageTransparentColor = Color.Magenta;
            ConfirmedButton.Name = "BtnKaku";
            ConfirmedButton.Size = new Size(45, 22);
            ConfirmedButton.Text = MessageTranslator.TransMsg(30592);
            ConfirmedButton.ToolTipText = MessageTranslator.TransMsg(30593);
            ConfirmedButton.Click += new EventHandler(ConfirmedButton_Click);
            // 
            // BtnSumi
            // 
            BtnSumi.CheckOnClick = true;
            BtnSumi.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnSumi.ForeColor = Color.MediumBlue;
            BtnSumi.Image = (Image)resources.GetObject("BtnSumi.Image");
            BtnSumi.ImageTransparentColor = Color.Magenta;
            BtnSumi.Name = "BtnSumi";
            BtnSumi.Size = new Size(45, 22);
            BtnSumi.Text = MessageTranslator.TransMsg(19801);
            BtnSumi.ToolTipText = MessageTranslator.TransMsg(19800);
            BtnSumi.Click += new EventHandler(BtnSumi_Click);
            // 
            // RelatedItemsMenu
            // 
            RelatedItemsMenu.Name = "N1";
            RelatedItemsMenu.Size = new Size(179, 22);
            RelatedItemsMenu.Text = MessageTranslator.TransMsg(7967);
            RelatedItemsMenu.Click += new EventHandler(RelatedItemsMenu_Click);
            // 
            // ChangeForm
            // 
            AutoScaleDimensions = new SizeF(6f, 12f);
            ClientSize = new Size(1010, 783);
            Name = "MChng";
            Text = "MChng";
            Controls.SetChildIndex(BatchPanel, 0);
            Controls.SetChildIndex(DPnlTxMessage, 0);
            Controls.SetChildIndex(DPnlTrans, 0);
            Controls.SetChildIndex(DockPanelCondition, 0);
            Controls.SetChildIndex(DPanelSQL, 0);
            Controls.SetChildIndex(PnlHeader, 0);
            ((ISupportInitialize)SourceBinding).EndInit();
            DPanelSQL.ResumeLayout(false);
            DPanelSQL.PerformLayout();
            DockPanelCondition.ResumeLayout(false);
            DockPanelCondition.PerformLayout();
            BasePnlLeft.ResumeLayout(false);
            PnlHeader.ResumeLayout(false);
            PnlHeader.PerformLayout();
            TabCntMain.ResumeLayout(false);
            TabMain.ResumeLayout(false);
            TabSub.ResumeLayout(false);
            DPnlTrans.ResumeLayout(false);
            DPnlTrans.PerformLayout();
            BatchPanel.ResumeLayout(false);
            BatchPanel.PerformLayout();
            BarHanei.ResumeLayout(false);
            BarHanei.PerformLayout();
            BarMikaku.ResumeLayout(false);
            BarMikaku.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
     
        //メニューバー用定義
        public StatefulToolStrip BarHanei;
        public MacroButton BtnHanei;
        /// <summary>
        /// Written into both SDATE and EDATE of rows inserted by the apply step. Later steps find
        /// rows still in progress by this value, so it must not collide with a real date.
        /// </summary>
        private const string PendingMark = "-Setting-";

        //メニューバー用定義
        public StatefulToolStrip BarMikaku;
        public MacroButton UnconfirmedButton;
        public MacroButton ConfirmedButton;
        public MacroButton BtnSumi;
        public MacroMenuItem RelatedItemsMenu;

        ////　ｲﾍﾞﾝﾄ

        private void UnconfirmedButton_Click(object sender, System.EventArgs e)
		{
			MainDh.GetSiboriData(true);
		}

		private void ConfirmedButton_Click(object sender, System.EventArgs e)
		{
			MainDh.GetSiboriData(true);
		}

		private void BtnSumi_Click(object sender, System.EventArgs e)
		{
			MainDh.GetSiboriData(true);
		}

		/// <summary>
		/// After confirmation, clears the button states and loads only chained rows, where one
		/// row's CODE is another row's NEWCODE or the reverse. For example, with A→B and B→C, both
		/// rows appear because B sits in both columns, while a lone D→E does not.
		/// </summary>
		private void RelatedItemsMenu_Click(object sender, System.EventArgs e)
		{
			if (UiMessages.MsgDlg(MessageTranslator.TransMsg(7965)+"\r\n"+MessageTranslator.TransMsg(7966), null))
			{
				MentBtnsChecked(ActiveDh.BtnAll,false,false,null);
                MainDh.GetData(MainDh.SelectActStr, MainDh.FromActStr,
                    " where c.CODE in (Select NEWCODE From " + AppStartup.ChngTbl + ") or c.NEWCODE" +
                    " in(Select CODE From " + AppStartup.ChngTbl + ")", MainDh.OrderByActStr, true, null, false);
			}
		}

        public override void Each_Load(object sender, System.EventArgs e)
        {
            // Read-only users cannot run the chained-row query. The data menu is then rebuilt to
            // hold only that item and MenuHenkan.
            RelatedItemsMenu.Enabled = !ThisReadOnly;
            MenuDataKanri.DropDownItems.Clear();
            MenuDataKanri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{RelatedItemsMenu, MenuHenkan});
        }

        protected override void MakeObjFuncList()
        {

            // Registers the filter bar under its upper-cased Name ("BARMIKAKU") as this form's own
            // general bar before the base builds its function list.
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(BarMikaku.Name.ToUpper());

            base.MakeObjFuncList();
        }

		//-------------------- E_ｶｽﾀﾏｲｽﾞ --------------------//

		public override void TX00_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            // Clears all three filter toggles so the form closes with no FIXED filter set.
            UnconfirmedButton.Checked = false;
            ConfirmedButton.Checked = false;
            BtnSumi.Checked = false;
			base.TX00_FormClosing(sender,e);
		}

		//-------------------- E_ﾌｫｰﾑｲﾍﾞﾝﾄ ---------------------//

		public override bool? EachValidatingChk(DataRowEditor AllData,string FName,object FVal,ref string ErrStr)
        {

            // Any field edit on a row whose FIXED is 9 is refused, whatever the field or value.
            bool? result = true;

			if (AllData.Fixed==9) //済
			{
				ErrStr = MessageTranslator.TransMsg(37975)+"\r\n"+ MessageTranslator.TransMsg(38041)+"\r\n"+ MessageTranslator.TransMsg(38042);
				result = false;
			}

			return result;
		}

		public override void EachCheckUpdateRecord(DataHouseControl Dh,bool NewRecord,ref AppGlobals.TKoushinMode koushinMode)
		{
            // Pools an error for each rule the row breaks rather than stopping at the first, then
            // calls SharedState.ErrF.Return. After that it stamps the change time in one of two
            // ways. A key change on an existing row (CODE, BUMO or NEXTBUMO differ from the
            // originals) writes the key-changed time with the original values. Every other save
            // writes the value-changed time with the current values.
            string code = Dh.Database.NewVal("CODE", null).ToString();
            string newCode = Dh.Database.NewVal("NEWCODE", null).ToString();  
            int multiKind = SqlHelper.GetInt("Select DOFUKUSUU from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(code));
            string bumo = Dh.Database.NewVal("BUMO", null).ToString();
            string nextBumo = Dh.Database.NewVal("NEXTBUMO", null).ToString();
			if (Dh.Database.Fixed==9) //済はエラー
			{
				Err.Pool(MessageTranslator.TransMsg(37975)+"\r\n"+ MessageTranslator.TransMsg(38041)+"\r\n"+ MessageTranslator.TransMsg(38042));
			}
			if (code==newCode)
			{
				Err.Pool(MessageTranslator.TransMsg(16473));
			}
			// Both the old code and, when given, the new code must already exist in the head
			// table.
			if (TextExtensions.isNull(SqlHelper.GetStr("select CODE from "+AppStartup.HeadTbl+" where CODE="+ SqlHelper.MojiIns(code))))
			{
				Err.Pool(MessageTranslator.TransMsg(30587));
			}
			if (TextExtensions.isNotNull(newCode) && TextExtensions.isNull(SqlHelper.GetStr("select CODE from "+AppStartup.HeadTbl+" where CODE="+ SqlHelper.MojiIns(newCode))))
			{
				Err.Pool(MessageTranslator.TransMsg(30588));
			}
			// A row needs at least one of a new code, an old group or a new group.
			if (TextExtensions.isNull(Dh.Database.NewCode) && TextExtensions.isNull(Dh.Database.OldGrp) && TextExtensions.isNull(Dh.Database.NewGrp))
                //新品番、旧グループと新グループ全てが空の場合はエラー
            {
				Err.Pool(MessageTranslator.TransMsg(37977));
			}
			if (AppStartup.Opt.Seiban) //製番あり
			{
				// Errors if any parent of the old code has DOSEIBAN 2 or 4. When a new code is
				// given, it also errors if either code has DOSEIBAN 1.
				if (TextExtensions.isNotNull(SqlHelper.GetStr("select h.CODE from "+AppStartup.PrtsTbl+" p,"+AppStartup.HeadTbl+" h where p.KCODE="+SqlHelper.MojiIns(code)+" and p.CODE=h.CODE and DOSEIBAN in(2,4) ")))
				{
					Err.Pool(MessageTranslator.TransMsg(35749)+AppGlobals.bs_SeibanMSG+ MessageTranslator.TransMsg(21524)+"\r\n"+MessageTranslator.TransMsg(13840) + code);
				}
				if (TextExtensions.isNotNull(Dh.Database.NewCode)) //新品番がある場合は同じ製番でないと設定できない
				{
					if (SqlHelper.GetInt("select DOSEIBAN from "+AppStartup.HeadTbl+" where CODE="+SqlHelper.MojiIns(code)) == 1
                        || SqlHelper.GetInt("select DOSEIBAN from "+AppStartup.HeadTbl+" where CODE="+SqlHelper.MojiIns(newCode)) == 1
						)
					{
						Err.Pool(MessageTranslator.TransMsg(37747)+"\r\n"+ MessageTranslator.TransMsg(13840)+code+" "+ MessageTranslator.TransMsg(10834)+ newCode);
					}
				}
			}
			// multiKind is the old code's DOFUKUSUU. Kinds in NotMultiHikiSet only allow a BUMO
			// that is empty or the default all-BUMO.
			if (TextExtensions.In(multiKind, AppGlobals.NotMultiHikiSet) &&  TextExtensions.isNotDefaultAllBumo(bumo) && TextExtensions.isNotNullBumo(bumo))
			{
				Err.Pool(MessageTranslator.TransMsg(38158)+"\r\n"+ MessageTranslator.TransMsg(21642)+"\r\n"+ MessageTranslator.TransMsg(13840)+code);
			}
			// For kinds in NotNextBumoSet, the new code's kind must not be in NextBumoSet, and
			// NEXTBUMO must be empty or NotNextBumo. For other kinds, a specific BUMO requires a
			// real NEXTBUMO.
			if (TextExtensions.In(multiKind , AppGlobals.NotNextBumoSet  ))
			{
				if (TextExtensions.In(SqlHelper.GetInt("Select DOFUKUSUU from "+AppStartup.HeadTbl+" where CODE="+ SqlHelper.MojiIns(newCode)), AppGlobals.NextBumoSet))
				{
					Err.Pool(MessageTranslator.TransMsg(38159)+"\r\n"+ MessageTranslator.TransMsg(38160)+"\r\n"+ MessageTranslator.TransMsg(13840)+code+" "+ MessageTranslator.TransMsg(10834)+ newCode);
				}
				if (nextBumo!=AppGlobals.NotNextBumo && TextExtensions.isNotNullBumo(nextBumo))
				{
					Err.Pool(MessageTranslator.TransMsg(38161)+"\r\n"+ MessageTranslator.TransMsg(21643)+"\r\n"+ MessageTranslator.TransMsg(13840)+code);
				}
			}
            else if (TextExtensions.isNotDefaultAllBumo(bumo) && TextExtensions.isNotNull(bumo))
			{
				if (nextBumo==AppGlobals.NotNextBumo || TextExtensions.isNull(nextBumo))
				{
					Err.Pool(MessageTranslator.TransMsg(38162)+"\r\n"+ MessageTranslator.TransMsg(22853)+"\r\n"+ MessageTranslator.TransMsg(13840)+code);
				}
			}
			SharedState.ErrF.Return(null);
			if (!NewRecord)
			{
				if (Dh.Database.GetOrgVal("CODE",-1).ToString()!=Dh.Database.Code || Dh.Database.GetOrgVal("BUMO",-1).ToString()!=Dh.Database.Bumo || Dh.Database.GetOrgVal("NEXTBUMO",-1).ToString()!=Dh.Database.NextBumo)
				{
                    CommonLib.WriteKeyChangedTime("XCHNG", ((ChngTable)Dh.Database).AllOrg);
				}
				else
				{
					CommonLib.WriteValChangededTime("XCHNG", ((ChngTable)Dh.Database).All);
				}
			}
			else
			{
				CommonLib.WriteValChangededTime("XCHNG", ((ChngTable)Dh.Database).All);
			}
		}

		public override void EachCheckAfterCommit(DataHouseControl Dh,bool NewRecord)
		{
			// Commit, a delete that is not cancelled, and cancel all clear the MasterChecker
			// cache.
			MasterChecker.Clear();
		}

		public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb,ref bool Cancel)
		{
			if (!Cancel)
			{
				MasterChecker.Clear();
			}
            // The key-changed time is written even when the delete was cancelled.
            CommonLib.WriteKeyChangedTime("XCHNG", ((ChngTable)DelDb).All);
		}

		public override void Dh_Cancel_Click(object sender,System.EventArgs e)
		{
			base.Dh_Cancel_Click(sender,e);
			MasterChecker.Clear();
		}

		//-------------------- E_DH-ｲﾍﾞﾝﾄ ---------------------//

		public override string MakeFilter(DataHouseControl Dh)
		{
            // Checked toggles are OR-joined and wrapped in parentheses before being AND-joined to
            // the base filter, so the OR stays grouped. For example, with unconfirmed and done
            // checked, the FIXED=0 and FIXED=9 terms form one bracketed group. With no toggle
            // checked, the base filter is returned unchanged.
            string fixedFilter = ""; string filter = "";

			if (UnconfirmedButton.Checked)
			{
				fixedFilter=SqlHelper.PlusOr(fixedFilter)+"FIXED=0";//未確
			}
			if (ConfirmedButton.Checked)
			{
				fixedFilter=SqlHelper.PlusOr(fixedFilter)+"FIXED=1";//確定
			}
			if (BtnSumi.Checked)
			{
				fixedFilter=SqlHelper.PlusOr(fixedFilter)+"FIXED=9"; //済
			}
			filter=base.MakeFilter(Dh);
			if (TextExtensions.isNotNull(fixedFilter))
			{
				filter = SqlHelper.PlusAnd(filter) + "(" + fixedFilter + ")";
			}
			return filter;
		}

        /// <summary>
        /// Finds the earliest NDATE in HikiTbl for the pair (OyaCode, KCode). If one exists, it
        /// replaces the placeholder SDATE on every parts row whose child is KCode and returns true.
        /// If none exists, it recurses with each parent of OyaCode, taken from parts rows whose
        /// KCODE is OyaCode, and stops at the first ancestor that yields a date. It returns false
        /// when no ancestor has a HikiTbl row, so the placeholder stays.
        /// </summary>
        public bool SDateSetFromHiki(string OyaCode, string KCode)
        {
            bool found = false;

            string firstDate = SqlHelper.GetStr("select min(NDATE) from " + AppStartup.HikiTbl + " where OYACODE=" + SqlHelper.MojiIns(OyaCode) + " and CODE= " + SqlHelper.MojiIns(KCode));
            if (TextExtensions.isNotNull(firstDate))
            {
                    found = true;
                    SqlHelper.ExeSQLNoInputDate("update " + AppStartup.PrtsTbl + " set SDATE=" + SqlHelper.MojiIns(firstDate) + " where KCODE=" + SqlHelper.MojiIns(KCode) + " and SDATE=" + SqlHelper.MojiIns(PendingMark));
            }
            else
            {
                PrtsTable parents = new PrtsTable();
                // GetSQL returns true when rows were read. The do/while then visits the first row
                // before each Next call.
                if (parents.GetSQL("select CODE from " + AppStartup.PrtsTbl + " where KCODE= " + SqlHelper.MojiIns(OyaCode), false, null))
                {
                    do
                    {
                        if (SDateSetFromHiki(parents.Code, KCode))
                        {
                            found = true; break;//上位品目の引落日付を設定しドループ抜ける
                        }
                    }while(parents.Next());
                }
            }
            return found;
        }

        /// <summary>
        /// Runs inside one transaction. Any exception goes to SqlHelper.RBTransErr, and declining
        /// the dialog still ends the transaction normally.
        /// </summary>
        public void BtnHanei_Click(object sender, System.EventArgs e)
        {
            PrtsTable parts = new PrtsTable();
            ChngTable changes = new ChngTable();
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(36246), false);
                // Forces the confirmed toggle on and reloads, so the search text reflects FIXED=1
                // rows. The user's setting is restored before the transaction ends.
                bool wasConfirmed = ConfirmedButton.Checked;
                ConfirmedButton.Checked =true;
                MainDh.GetSiboriData(true);
                string searchWhere = MainDh.SiboriWhereBun(MainDh.SearchPanel, MainDh.SearchPanel.BtnDo.Checked, MainDh.SearchPanel.BtnAnd.Checked, "");
                if (TextExtensions.isNotNull(searchWhere))
                {
                    searchWhere = " and " + searchWhere;
                }
                if (UiMessages.MsgDlg( MessageTranslator.TransMsg(36247), null))
                {
                    int count;
                    // Inserts one row per distinct pair of parent and NEWCODE, with the BUMO of
                    // the change row. It takes confirmed change rows that have a CDATE and match
                    // the search, and uses parts rows whose child is the old CODE. The not-exists
                    // clause skips parents that already hold NEWCODE at KEDA 0. SDATE and EDATE
                    // get PendingMark, and SYSNOTE gets PendingNote.
                    count = SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.PrtsTbl + " (" +
                        "CODE," +
                        "KCODE," +
                        "BUMO," +
                        "SDATE," +
                        "EDATE," +
                        "SYSNOTE" +
                        SqlHelper.DateUserStr(false) + ") " +
                        "select distinct p.CODE,c.NEWCODE,c.BUMO," +

                        SqlHelper.MojiIns(PendingMark) + "," +
                        SqlHelper.MojiIns(PendingMark) + "," +
                        SqlHelper.MojiIns(PendingNote) +
                        SqlHelper.DateUserVal(false) + " " +
                        "from " + AppStartup.ChngTbl + " c left join " +  
						AppStartup.HeadTbl + " h on c.CODE=h.CODE left join "+AppStartup.SectTbl+" v on c.BUMO=v.BUMO," +
						AppStartup.PrtsTbl + " p where p.KCODE=c.CODE and c.FIXED=1" //確定
                        +" and "+SqlHelper.IsNotNull("CDATE", false)+searchWhere+" and not exists(select pp.CODE from " + AppStartup.PrtsTbl + " pp where pp.CODE=p.CODE and pp.KCODE=c.NEWCODE and KEDA=0 and c.FIXED=1 and " + SqlHelper.IsNotNull("CDATE", false) + searchWhere + ")", true);

                    if (count > 0)
                    {
                        // Dates every placeholder row from the HikiTbl history, walking up parents
                        // where needed.
                        if (parts.GetSQL("select CODE,KCODE from " + AppStartup.PrtsTbl + " where EDATE=" + SqlHelper.MojiIns(PendingMark), false, null))
                        {
                            do
                            {
                                SDateSetFromHiki(parts.Code, parts.KCode);
                            } while (parts.Next());

                        }
                        // Groups the placeholder rows by new child code and takes the smallest
                        // SDATE. A group is applied only when that value is set and no longer
                        // PendingMark. Other groups keep the placeholder EDATE.
                        if (parts.GetSQL("select KCODE,min(SDATE) as SDATE from " + AppStartup.PrtsTbl + " where EDATE=" + SqlHelper.MojiIns(PendingMark) + " group by KCODE", false, null))
                        {
                            // Must run before the loop below. It finds new rows by
                            // EDATE=PendingMark, and the loop overwrites that EDATE.
                            CopyPartDetails();
                            do
                            {
                                if (TextExtensions.isNotNull(parts.SDate) && parts.SDate != PendingMark)
                                {
                                    // Applying a group marks its confirmed change rows as done. It
                                    // then ends every KEDA 0 parts row of each old code mapped to
                                    // this new code on the day before the new SDATE.
                                    SqlHelper.ExeSQL("update " + AppStartup.ChngTbl + " set FIXED=9" + SqlHelper.SetInputDate(false) + " where NEWCODE=" + SqlHelper.MojiIns(parts.KCode) + " and FIXED=1");
                                    if (changes.GetSQL("select CODE from " + AppStartup.ChngTbl + " where NEWCODE=" + SqlHelper.MojiIns(parts.KCode), false, null))
                                    {
                                        do
                                        {
                                            string endDate = UiMessages.CalcYYMMDD(parts.SDate, -1, "");
                                            SqlHelper.ExeSQL("update " + AppStartup.PrtsTbl + " set EDATE=" + SqlHelper.MojiIns(endDate) + SqlHelper.SetInputDate(false) + " where KCODE=" + SqlHelper.MojiIns(changes.Code) + " and KEDA=0");
                                        } while (changes.Next());
                                    }
                                    // The new rows get the literal EDATE "999999991" in place of
                                    // the placeholder.
                                    SqlHelper.ExeSQL("update " + AppStartup.PrtsTbl + " set EDATE=" + SqlHelper.MojiIns("999999991") + SqlHelper.SetInputDate(false) + " where KCODE=" + SqlHelper.MojiIns(parts.KCode) + " and EDATE=" + SqlHelper.MojiIns(PendingMark));
                                }
                            } while (parts.Next());

                        }
                        parts.Free();
                    }

                    if (count > 0)
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(2135) +count.ToString()+ MessageTranslator.TransMsg(385), null);
                    }
                    else
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(19804), null);
                    }
                }
                ConfirmedButton.Checked = wasConfirmed;
                MainDh.GetSiboriData(true);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(36246));

            }
			catch (Exception exp)
			{
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(36246), exp);
			}
        }

        /// <summary>
        /// Static and shared by the insert and CopyPartDetails. The text written into SYSNOTE is
        /// also the value used to find those rows again.
        /// </summary>
        private static string PendingNote = MessageTranslator.TransMsg(766);
        
        /// <summary>
        /// For each placeholder row still carrying PendingNote, looks up the old code from the
        /// change row with the same NEWCODE and BUMO. It then reads the old KEDA 0 row under the
        /// same parent, with the same BUMO or the default all-BUMO. OPT, usage amounts, NOKANRI and
        /// NOTE are copied from that row onto the new row, and each update that changes a row is
        /// logged.
        /// </summary>
        private void CopyPartDetails()
        {
            PrtsTable added = new PrtsTable();
            PrtsTable source = new PrtsTable();
            string oldCode;
            if (added.GetSQL("Select * from " + AppStartup.PrtsTbl + " where EDATE=" + SqlHelper.MojiIns(PendingMark) + "\r\n" +
                " and SYSNOTE=" + SqlHelper.MojiIns(PendingNote), false, null))
            {
                do
                {
                    // GetStr returns a single CODE, so only one old code is used even if several
                    // change rows share this NEWCODE and BUMO.
                    oldCode = SqlHelper.GetStr("Select CODE from " + AppStartup.ChngTbl + " where NEWCODE=" + SqlHelper.MojiIns(added.KCode) + "\r\n" +
                        " and BUMO=" + SqlHelper.MojiIns(added.Bumo));
                    if (source.GetSQL("Select * from " + AppStartup.PrtsTbl + " where KCODE=" + SqlHelper.MojiIns(oldCode) + "\r\n" +
                        " and CODE=" + SqlHelper.MojiIns(added.Code) + "\r\n" +
                        " and (BUMO=" + SqlHelper.MojiIns(added.Bumo) + " " +  
                        "or BUMO=" + SqlHelper.MojiIns(SystemSettings.DefaultAllBumo) + ")\r\n" +
                        " and KEDA=0", false, null))
                    {
                        if (0 < SqlHelper.ExeSQL("update " + AppStartup.PrtsTbl + " set OPT=" + SqlHelper.MojiIns(source.Opt) + "\r\n" +
                                    ",SIYOU=" + UiMessages.ConvS(source.UsageAmount, false) + "\r\n" +
                                    ",SIYOUW=" + UiMessages.ConvS(source.UsageAmountW, false) + "\r\n" +
                                    ",SIYOUF=" + UiMessages.ConvS(source.UsageAmountF, false) + "\r\n" +
                                    ",NOKANRI=" + source.NoKanri.ToString() + "\r\n" +
                                    ",NOTE=" + SqlHelper.MojiIns(source.Note) + "\r\n" + SqlHelper.SetInputDate(false) + "\r\n" +
                                    "where  KCODE=" + SqlHelper.MojiIns(added.KCode) + "\r\n" +
                                    " and CODE=" + SqlHelper.MojiIns(added.Code) + "\r\n" +
                                    " and BUMO=" + SqlHelper.MojiIns(added.Bumo) + "\r\n" +
                                    " and KEDA=0"))
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(25265) + "\r\nCODE=" + added.Code +
                                ",BUMO=" + added.Bumo +
                                ",KCODE=" + added.KCode +
                                ",KEDA=0" +
                                ",OPT=" + source.Opt +
                                ",SIYOU=" + UiMessages.ConvS(source.UsageAmount, false) +
                                ",SIYOUW=" + UiMessages.ConvS(source.UsageAmountW, false) +
                                ",SIYOUF=" + UiMessages.ConvS(source.UsageAmountF, false) +
                                ",NOKANRI=" + source.NoKanri.ToString() +
                                ",NOTE=" + source.Note
                                , true);
                        }
                    }
                }while(added.Next());
            }
            source.Free();
            added.Free();
        }
	}
    #endregion

	//メインロジック生成クラス
    public class ChangeFormLib : SharedServices
    {
        /// <summary>
        /// Adds nothing to SharedServices. The form creates one instance and assigns it to both
        /// FrmLib and Lib.
        /// </summary>
        public ChangeFormLib()
            : base()
        {
        }
    }
}
