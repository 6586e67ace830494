/*
 * Shows stock records from the table named by AppStartup.ZOldTbl, filtered by a Y4MMDD value
 * chosen in a toolbar combo box. The constructor sets FrmCnt switches before InitializeComponent,
 * and Each_Load binds two extra DataHouseControls to the TabTougetu and TabTeika pages;
 * SetActiveDh then picks one of them by the selected tab. Each_Shown fills the combo box with the
 * distinct dates, newest first, and only then hooks TextChanged, so later changes call
 * Redisplay(0) while MakeFilter adds the date condition. On save, EachCheckUpdateRecord can carry
 * a ZAIK change forward to later dated rows and to AppStartup.ZaikTbl, keeping the user's answer
 * in dDoZenzanHanei.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public class ZoldStockForm : DataEntryForm
    {
        public static ZoldStockForm Current;
        public ZoldFormLib FrmLib;

        public DataHouseControl TougetuDh;
        public DataHouseControl TeikaDh;

        /// <summary>
        /// Null means the user has not been asked yet. True applies the carry-forward on every
        /// later qualifying save, and false skips it. Any other dialog answer leaves it null, so
        /// the next qualifying save asks again.
        /// </summary>
        public bool? dDoZenzanHanei = null;

        public static System.Type FormType = typeof(ZoldStockForm);

        public ZoldStockForm()
        {
            // Of these base-form layout switches, only UseMainMei, UseTabCnt and UseTreeView are
            // turned on.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;

            InitializeComponent();
            // Lib is given the same instance, so base-class code that uses Lib and this form's
            // FrmLib share one object.
            FrmLib = new ZoldFormLib();
            Lib = FrmLib;
        }

        #region Each_Load 値セット後にフォームを画面表示時の処理 ------------------------

        public override void Each_Load(object sender, EventArgs e)
        {
            // The ref argument fills the field. The numbers 2 and 3 match the TabIndex values that
            // InitializeComponent gives TabTougetu and TabTeika.
            SetAllDh(ref TougetuDh, MainDh, 2, TabTougetu, true, PnlBaseTougetu.Panel1, PnlBaseTougetu.Panel2, PnlBaseTougetu, true, true);
            SetAllDh(ref TeikaDh, MainDh, 3, TabTeika, true, PnlBaseTeika.Panel1, PnlBaseTeika.Panel2, PnlBaseTeika, true, true);
        }
        #endregion

        #region SetActiveDh() Dhを決定する ------------------------------------------

        public override void SetActiveDh()
        {
            // The base runs first, so its choice stands for any tab other than these two.
            base.SetActiveDh();
            if (TabCntMain.SelectedTab == TabTougetu)
            {
                ActiveDh = TougetuDh;
                ActivePnl = PnlBaseTougetu;
            }
            else if (TabCntMain.SelectedTab == TabTeika)
            {
                ActiveDh = TeikaDh;
                ActivePnl = PnlBaseTeika;
            }
        }
        #endregion

        #region PrepareSQL() ---------------------------------------------------------

        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr,
                                        ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
            // Replaces the [SIKAZAIKRATE] placeholder with a CASE expression. It gives 0 when
            // z.SIKAZAIK=0. Otherwise it uses z's prices when z.ATUMIPRICE<>0 and i's prices when
            // not. The rate is built into the text each time PrepareSQL runs. Example with rate 5,
            // ATUMIPRICE 1200, ASUMPRICE 1000, SSUMPRICE 1000 and SIKAZAIK 3:
            // ((1200-1000)+(1000*0.01*5))*3 = (200+50)*3 = 750.
            SelectStr = SelectStr.Replace("[SIKAZAIKRATE]", SqlHelper.SQL.Case("", new WhenThenPair("z.SIKAZAIK=0", "0"),
                SqlHelper.SQL.Case("", new WhenThenPair("z.ATUMIPRICE<>0",
                              "((z.ATUMIPRICE - z.ASUMPRICE) + (i.SSUMPRICE * 0.01 * " + AppStartup.Ui.ConvS(AppStartup.Network.SikaZaikRate) + ")) * z.SIKAZAIK"),
                              "((i.STUMIPRICE - i.SSUMPRICE) + (i.SSUMPRICE * 0.01 * " + AppStartup.Ui.ConvS(AppStartup.Network.SikaZaikRate) + ")) * z.SIKAZAIK")
            ));
        }
        #endregion

        #region Each_Shown ------------------------------------------------------

        public override void Each_Shown(object sender, EventArgs e)
        {
            CBoxY4MD.ToolTipText = MessageTranslator.TransMsg(34548);

            // A blank entry goes first so the user can pick no date.
            CBoxY4MD.Items.Clear();
            CBoxY4MD.Items.Add("");
            CBoxY4MD.Text = "";

            ZoldTable user = new ZoldTable();
            if (user.GetSQL("Select distinct Y4MMDD from " + AppStartup.ZOldTbl + " order by Y4MMDD desc"))
            {
                // The do-while adds the current row before calling Next, so the first row that
                // GetSQL fetched is kept.
                do
                {
                    CBoxY4MD.Items.Add(user.DateText);
                } while (user.Next());
            }

            //入力年月を棚卸月日付にする
            string dat = AppStartup.Network.ZengetuStartDate;
            if (dat != "000000011")
            {
                // The converted date is inserted at index 1 so the blank entry stays first, and it
                // is then selected.
                dat = AppStartup.Ui.GetGetuStart(dat, "99");
                if (CBoxY4MD.Items.Contains(dat) == false)
                {
                    CBoxY4MD.Items.Insert(1, dat);
                }
                CBoxY4MD.Text = dat;
            }

            // The handler is attached only after the Items and Text changes above, so filling the
            // box does not trigger Redisplay.
            CBoxY4MD.TextChanged += CBoxY4MD_TextChanged;
        }
        #endregion

        #region MakeObjFuncList() ----------------------------------------------------

        protected override void MakeObjFuncList()
        {
            // Clearing the list first keeps repeated calls from adding the toolbar name twice.
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(BarY4MD.Name.ToUpper());
            base.MakeObjFuncList();
        }
        #endregion
        #region MakeFilter() ---------------------------------------------------------

        public override string MakeFilter(DataHouseControl Dh)
        {
            string rValue = "";

            //入力年月
            string lValue = "";
            if (TextExtensions.isNotNull(CBoxY4MD.Text))
            {
                lValue = " Y4MMDD=" + SqlHelper.MojiIns(CBoxY4MD.Text);
            }
            rValue = SqlHelper.BetweenAnd(rValue, lValue);

            // BetweenAnd joins the date condition with the base filter, so the base form's
            // conditions still apply.
            return SqlHelper.BetweenAnd(rValue, base.MakeFilter(Dh));
        }
        #endregion

        private void CBoxY4MD_TextChanged(object sender, EventArgs e)
        {
            // Reloads the grid so the new Y4MMDD filter in MakeFilter takes effect.
            Redisplay(0);
        }

        #region EachCheckUpdateRecord() ----------------------------------------------

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            TZOldRc OrgOldR = new TZOldRc(), ZnOldR = new TZOldRc();

            // With no original row, OrgOldR is cleared, so the key comparison below runs against
            // cleared values.
            if (Dh.Database.HaveOrgRow)
            {
                OrgOldR = ((ZoldTable)Dh.Database).AllOrg;
            }
            else
            {
                OrgOldR.Clear();
            }

            ZnOldR = ((ZoldTable)Dh.Database).All;

            if (AppGlobals.TextReadWrite == false && AppStartup.Network.DoZenzanHanei)
            {
                if (dDoZenzanHanei != false)
                {
                    // A save qualifies only when Y4MMDD, Code and Hokan are unchanged and only
                    // Zaik differs.
                    if (OrgOldR.Y4MMDD == ZnOldR.Y4MMDD && OrgOldR.Code == ZnOldR.Code && OrgOldR.Hokan == ZnOldR.Hokan &&
                        OrgOldR.Zaik != ZnOldR.Zaik)
                    {
                        if (dDoZenzanHanei == null)
                        {
                            // Yes stores true and No stores false. Any other answer calls
                            // CancelProc with message 32452.
                            DialogButton ret = AppStartup.Ui.MsgDlg3(MessageTranslator.TransMsg(34549) + "\r\n" + MessageTranslator.TransMsg(34550) +
                                "\r\n" + MessageTranslator.TransMsg(34551) + "\r\n\r\n" + MessageTranslator.TransMsg(34552));
                            if (ret == DialogButton.Yes)
                            {
                                dDoZenzanHanei = true;
                            }
                            else if (ret == DialogButton.No)
                            {
                                dDoZenzanHanei = false;
                            }
                            else
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452));
                            }
                        }
                        if (dDoZenzanHanei == true)
                        {
                            // Applies the difference, not the new value. Example: original Zaik 10
                            // and new Zaik 14 give ZaikK 4. Every row of the same CODE and HOKAN
                            // whose Y4MMDD is greater than this row's gets ZAIK+4. The matching
                            // row in AppStartup.ZaikTbl also gets ZAIK+4.
                            decimal ZaikK = ZnOldR.Zaik - OrgOldR.Zaik;
                            SqlHelper.ExeSQL("Update " + AppStartup.ZOldTbl + " set ZAIK=ZAIK+" + SqlHelper.KakkoF(ZaikK) +
                                      SqlHelper.SetInputDate() + " where CODE=" + SqlHelper.MojiIns(ZnOldR.Code) +
                                      " and HOKAN=" + SqlHelper.MojiIns(ZnOldR.Hokan) +
                                      " and Y4MMDD>" + SqlHelper.MojiIns(ZnOldR.Y4MMDD));

                            SqlHelper.ExeSQL("Update " + AppStartup.ZaikTbl + " set ZAIK=ZAIK+" + SqlHelper.KakkoF(ZaikK) +
                                      SqlHelper.SetInputDate() + " where CODE=" + SqlHelper.MojiIns(ZnOldR.Code) +
                                      " and HOKAN=" + SqlHelper.MojiIns(ZnOldR.Hokan));
                        }
                    }
                }
            }
        }
        #endregion

        #region Designer -------------------------------------------------------------

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage TabTougetu;
        private System.Windows.Forms.TabPage TabTeika;
        private SplitPanelControl PnlBaseTougetu;
        private SplitPanelControl PnlBaseTeika;
        private StatefulToolStrip BarY4MD;
        private TToolStripComboBox CBoxY4MD;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places BarY4MD, holding CBoxY4MD, in PnlHeader and adds the two tab pages to TabCntMain,
        /// each page holding a split panel. The form's Name and Text are set to "QZold".
        /// </summary>
        private void InitializeComponent()
        {
            this.TabTougetu = new System.Windows.Forms.TabPage();
            this.PnlBaseTougetu = new SplitPanelControl();
            this.TabTeika = new System.Windows.Forms.TabPage();
            this.PnlBaseTeika = new SplitPanelControl();
            this.BarY4MD = new StatefulToolStrip();
            this.CBoxY4MD = new TToolStripComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.TabTougetu.SuspendLayout();
            this.TabTeika.SuspendLayout();
            this.BarY4MD.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarY4MD);
            this.PnlHeader.Controls.SetChildIndex(this.BarY4MD, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabTougetu);
            this.TabCntMain.Controls.Add(this.TabTeika);
            this.TabCntMain.Controls.SetChildIndex(this.TabTeika, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabTougetu, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // TabTougetu
            // 
            this.TabTougetu.Controls.Add(this.PnlBaseTougetu);
            this.TabTougetu.Location = new System.Drawing.Point(4, 22);
            this.TabTougetu.Name = "TabTougetu";
            this.TabTougetu.Padding = new System.Windows.Forms.Padding(3);
            this.TabTougetu.Size = new System.Drawing.Size(156, 104);
            this.TabTougetu.TabIndex = 2;
            this.TabTougetu.Text = "TabTougetu";
            this.TabTougetu.UseVisualStyleBackColor = true;
            // 
            // PnlBaseTougetu
            // 
            this.PnlBaseTougetu.Location = new System.Drawing.Point(21, 13);
            this.PnlBaseTougetu.Name = "PnlBaseTougetu";
            this.PnlBaseTougetu.Size = new System.Drawing.Size(114, 78);
            this.PnlBaseTougetu.SplitterDistance = 70;
            this.PnlBaseTougetu.TabIndex = 1;
            // 
            // TabTeika
            // 
            this.TabTeika.Controls.Add(this.PnlBaseTeika);
            this.TabTeika.Location = new System.Drawing.Point(4, 22);
            this.TabTeika.Name = "TabTeika";
            this.TabTeika.Padding = new System.Windows.Forms.Padding(3);
            this.TabTeika.Size = new System.Drawing.Size(156, 104);
            this.TabTeika.TabIndex = 3;
            this.TabTeika.Text = "TabTeika";
            this.TabTeika.UseVisualStyleBackColor = true;
            // 
            // PnlBaseTeika
            // 
            this.PnlBaseTeika.Location = new System.Drawing.Point(18, 7);
            this.PnlBaseTeika.Name = "PnlBaseTeika";
            this.PnlBaseTeika.Size = new System.Drawing.Size(121, 91);
            this.PnlBaseTeika.SplitterDistance = 70;
            this.PnlBaseTeika.TabIndex = 1;
            // 
            // BarY4MD
            // 
            this.BarY4MD._AllUpOnClosing = false;
            this.BarY4MD.Dock = System.Windows.Forms.DockStyle.None;
            this.BarY4MD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.CBoxY4MD});
            this.BarY4MD.Location = new System.Drawing.Point(770, 3);
            this.BarY4MD.Name = "BarY4MD";
            this.BarY4MD.Size = new System.Drawing.Size(135, 26);
            this.BarY4MD.TabIndex = 30;
            this.BarY4MD.Text = "BarY4MD";
            // 
            // CBoxY4MD
            // 
            this.CBoxY4MD.Name = "CBoxY4MD";
            this.CBoxY4MD.Size = new System.Drawing.Size(121, 26);
            // 
            // ZoldStockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1187, 640);
            this.Name = "QZold";
            this.Text = "QZold";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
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
            this.SplitBase.ResumeLayout(false);
            this.TabTougetu.ResumeLayout(false);
            this.TabTeika.ResumeLayout(false);
            this.BarY4MD.ResumeLayout(false);
            this.BarY4MD.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    #region ZoldFormLib
    /// <summary>
    /// Holds no members of its own. An instance serves as this form's FrmLib and Lib.
    /// </summary>
    public class ZoldFormLib : SharedServices
    {

        public ZoldFormLib()
        {
        }

    }
    #endregion
}
