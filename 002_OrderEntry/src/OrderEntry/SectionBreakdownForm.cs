/*
 * A cost-summary form for the main grid only, which extends its base class in three places.
 * Each_Load relabels the two breakdown buttons and sets an image after the base setup. MakeFilter
 * limits rows by KBAN when neither breakdown button is checked. After the base calculation,
 * On_CalcFields fills the KAKOUHI column of each row in the given range with a cost summed from
 * AppStartup.SActTbl. The activities that feed each sum depend on the breakdown buttons, the row's
 * ACTVENDOR value and an optional FDATE window chosen by BtnTougetu or BtnZengetu.
 */
using AlneNix;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
    // 40_QGnkI ********************************************************
    //原価集計（製番原価）
    public class SectionBreakdownForm : CostSummaryForm // 製番原価
    {
        public static SectionBreakdownForm Current;
        public SectionBreakdownFormLibrary FrmLib; //外部プログラムで参照できる変数と関数を定義

        private System.ComponentModel.IContainer components = null;

        //**********************************************************************
        //   コンストラクタ
        //**********************************************************************

        public SectionBreakdownForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            this.InitializeComponent();

            FrmLib = new SectionBreakdownFormLibrary(); Lib = FrmLib;
        }

        //*********************************************************************
        //   各フォーム初期化
        //*********************************************************************
        public override void Each_Load(object sender, EventArgs e)
        {
            // Base setup runs first, so the texts and image set below take effect after anything
            // the base assigns to the same items.
            base.Each_Load(sender, e);

            BarTaishou.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            BtnSectBetu.Text = MessageTranslator.TransMsg(15992);
            BtnHimokuBetu.Text = MessageTranslator.TransMsg(32879);
            BtnSectBetu.ToolTipText = MessageTranslator.TransMsg(32880);
            BtnHimokuBetu.ToolTipText = MessageTranslator.TransMsg(32881);
        }

        //*********************************************************************
        // このクラスのフィルター
        //*********************************************************************
        public override string MakeFilter(DataHouseControl Dh)
        {
            string s = ""; // FilterM without WHERE

            // With either breakdown button checked, no KBAN term is added. Otherwise
            // SystemSettings.CostViewKoutei chooses between the JCODE test or a nonzero KBAN, and
            // KBAN=0 alone.
            if (!BtnHimokuBetu.Checked && !BtnSectBetu.Checked)
            {
                if (SystemSettings.CostViewKoutei)
                {
                    s = "(" + SqlHelper.IsNull("JCODE", false) + " or (KBAN<>0))";
                }
                else
                {
                    s = "KBAN=0";
                }
            }
            return SqlHelper.BetweenAnd(s, base.MakeFilter(Dh));
        }

        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            int i;

            base.On_CalcFields(g, StartRow, LastRow, Db);

            string TogetuKikan = "";
            // BtnTougetu wins over BtnZengetu. With neither checked, TogetuKikan stays empty and
            // no FDATE condition is built.
            if (BtnTougetu.Checked)
            {
                TogetuKikan = SqlHelper.PlusAnd(TogetuKikan) +
                " FDATE>=" + SqlHelper.MojiIns(SystemSettings.TogetuStartDate) +
                " and (FDATE<=" + SqlHelper.MojiIns(SystemSettings.TogetuEndDate) +
                " or FDATE<=" + SqlHelper.MojiIns("999999999") + ")";
            }
            else if (BtnZengetu.Checked)
            {
                // The upper bound also accepts FDATE up to a six-character prefix of
                // ZengetuEndDate, as returned by Substr, followed by 999.
                TogetuKikan = SqlHelper.PlusAnd(TogetuKikan) +
                " FDATE>=" + SqlHelper.MojiIns(SystemSettings.ZengetuStartDate) +
                " and (FDATE<=" + SqlHelper.MojiIns(SystemSettings.ZengetuEndDate) +
                " or FDATE<=" + SqlHelper.MojiIns(TextExtensions.Substr(SystemSettings.ZengetuEndDate, 0, 6) + "999") + ")";
            }
            // LastRow is exclusive. Each grid row i is mapped to the data-row index j, which is
            // used both to read Db and to write the grid cell.
            for (i = StartRow; i < LastRow; i++)
            {
                int j = g.GetDtRowIndex(i);
                string KrinaiJoukenStr = "";
                // This condition is chosen by SystemSettings.KouteiType, not by the CostViewKoutei
                // setting that MakeFilter uses, and it is appended only in the first two branches
                // below.
                if (SystemSettings.KouteiType == 1)
                {
                    KrinaiJoukenStr = " and (" + SqlHelper.IsNull("s.JCODE", false) + " or (a.KBAN<>0)) ";
                }
                else
                {
                    KrinaiJoukenStr = " and a.KBAN=0 ";
                }

                // Without a KAKOUHI column nothing is computed. When no branch below matches, the
                // cell keeps whatever value the base calculation left.
                if (g.GridExist("KAKOUHI"))
                {
                    if (BtnHimokuBetu.Checked)
                    {
                        // Quantity used for each activity row: GAKUJ 1 takes JITU, GAKUJ 2 takes
                        // the smaller of JITU0 and JITU (JITU0 5 and JITU 3 give 3), and any other
                        // value takes JITU0. An activity with no matching item row has a null
                        // GAKUJ, so it falls to JITU0.
                        string WILLSCost = "(case when a.JITU0 > a.JITU then a.JITU else a.JITU0 end)";
                        string JikatsushouiJitu = "(case when i.GAKUJ = 1 then a.JITU when i.GAKUJ = 2 then " + WILLSCost + " else a.JITU0 end)";

                        // Each activity row adds VMTIME*RATE plus a price term that divides by
                        // -CRATE when CRATE is negative and multiplies by CRATE otherwise. With
                        // VMTIME 3, RATE 50, APRICE 100 and quantity 4, this gives 150+200=350 for
                        // CRATE -2 and 150+800=950 for CRATE 2.
                        g.SetGrid("KAKOUHI", j, UiMessages.Gf45(SqlHelper.GetDcm(
                            "select sum(a.VMTIME * a.RATE + (case when a.CRATE<0 then a.APRICE*" + JikatsushouiJitu + "/(-a.CRATE) else a.APRICE*" + JikatsushouiJitu + "*a.CRATE end)) " +
                            "from " + AppStartup.SActTbl + " a " +
                            "left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN " +
                            "left join " + AppStartup.ItemTbl + " i on i.CODE=a.CODE and i.BUMO=a.BUMO\r\n" +
                            SqlHelper.BetweenAnd(" where " +
                            SqlHelper.MakePOrderECodeStr(Db.GetStr("PORDER", j), Db.GetInt("PEDA", j), Db.GetStr("CODE", j), "a") + KrinaiJoukenStr,
                            TogetuKikan)
                        )));
                    }
                    else if (BtnSectBetu.Checked)
                    {
                        string WILLSCost = "(case when a.JITU0 > a.JITU then a.JITU else a.JITU0 end)";
                        string JikatsushouiJitu = "(case when i.GAKUJ = 1 then a.JITU when i.GAKUJ = 2 then " + WILLSCost + " else a.JITU0 end)";

                        // Same sum as the previous branch, but filtered only by the row's CODE
                        // with no order condition, so activities for that code from every order
                        // are totalled.
                        g.SetGrid("KAKOUHI", j, UiMessages.Gf45(SqlHelper.GetDcm(
                            "select sum(a.VMTIME * a.RATE + (case when a.CRATE<0 then a.APRICE*" + JikatsushouiJitu + "/(-a.CRATE) else a.APRICE*" + JikatsushouiJitu + "*a.CRATE end)) " +
                            "from " + AppStartup.SActTbl + " a " +
                            "left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN " +
                            "left join " + AppStartup.ItemTbl + " i on i.CODE=a.CODE and i.BUMO=a.BUMO\r\n" +
                            SqlHelper.BetweenAnd(" where a.CODE =" + SqlHelper.MojiIns(Db.GetStr("CODE", j)) + KrinaiJoukenStr,
                            TogetuKikan)
                        )));
                    }
                    else if (g.GridExist("ACTVENDOR") && TextExtensions.isNotNull(g.GetGridStr("ACTVENDOR", j, true)))
                    {
                        string WILLSCost = "(case when a.JITU0 > a.JITU then a.JITU else a.JITU0 end)";
                        string JikatsushouiJitu = "(case when i.GAKUJ = 1 then a.JITU when i.GAKUJ = 2 then " + WILLSCost + " else a.JITU0 end)";

                        // Used only when no breakdown button is checked and the row has a vendor.
                        // The activities are narrowed by order, code, BUN and exact KBAN, without
                        // the slip join or KrinaiJoukenStr, and the vendor text is passed to
                        // Gf45_Sect along with the sum.
                        g.SetGrid("KAKOUHI", j, UiMessages.Gf45_Sect(
                            SqlHelper.GetDcm(
                            "select sum(a.VMTIME * a.RATE + (case when a.CRATE<0 then a.APRICE*" + JikatsushouiJitu + "/(-a.CRATE) else a.APRICE*" + JikatsushouiJitu + "*a.CRATE end)) " +
                            "from " + AppStartup.SActTbl + " a " +
                            "left join " + AppStartup.ItemTbl + " i on i.CODE=a.CODE and i.BUMO=a.BUMO\r\n" +
                            SqlHelper.BetweenAnd(" where " + SqlHelper.MakePOrderECodeBStr(Db.GetStr("PORDER", j), Db.GetInt("PEDA", j), Db.GetStr("CODE", j), Db.GetInt("BUN", j), "a") + " and a.KBAN=" + Db.GetInt("KBAN", j).ToString(),
                            TogetuKikan)),
                            g.GetGridStr("ACTVENDOR", j, true)));
                    }
                }
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, and base.Dispose runs in both
            // cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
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
            // QGnkI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "QGnkI";
            this.Text = "QGnkI";
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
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

        /// <summary>
        /// Static Type of this form, available without creating an instance.
        /// </summary>
        public static Type FormType = typeof(SectionBreakdownForm);

        #endregion
    }
    // 40_QGnkI ********************************************************
    public class SectionBreakdownFormLibrary : SharedServices
    {
        public SectionBreakdownFormLibrary()
            : base()
        {
        }
    }
}
