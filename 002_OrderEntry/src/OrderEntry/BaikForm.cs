/*
 * Defines an order-entry form whose menu can add product or service records and check for
 * conflicting codes in the table named by AppStartup.BaikTbl. The constructor sets the FrmCnt
 * layout flags before InitializeComponent, then makes one BaikFormLib that both FrmLib and the
 * inherited Lib point to. Each_Load fills the data-management menu. Each menu action asks for
 * confirmation first and does nothing if the user declines. The add actions call MasterChecker and
 * refresh only on a positive result. The check action hands off to BaikFormLib.CCodeCheck, which
 * logs each conflicting row and returns a summary message for display.
 */
#pragma warning disable 0108
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Printing;
using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
    public class BaikForm : DataEntryForm
    {
        public static BaikForm Instance;

        /// <summary>
        /// Refers to the same object as the inherited Lib, typed so that CCodeCheck can be called
        /// without a cast.
        /// </summary>
        public BaikFormLib FrmLib;

        /// <summary>
        /// Created in Each_Load rather than InitializeComponent, so this and MAddSrvcBaik stay null
        /// until the form loads.
        /// </summary>
        private MacroMenuItem MAddProdBaik;
        private MacroMenuItem MAddSrvcBaik;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent; its drop-down items are only added in Each_Load.
        /// </summary>
        private MacroMenuItem MenuAddBaik;
        private MacroMenuItem MenuCCodeCheck;

        public static Type FormType = typeof(BaikForm);

        /// <summary>
        ///    フォーム追加関連
        /// </summary>
        public BaikForm()
        {
            // Of the flags set here, only the main detail grid and the master bar are switched on.
            this.FrmCnt.UseMainMei          = true;
            this.FrmCnt.UseSubDh            = false;
            this.FrmCnt.UseTabCnt           = false;
            this.FrmCnt.UseLeftPanel        = false;
            this.FrmCnt.UseSubMei           = false;
            this.FrmCnt.UseRightPanel       = false;
            this.FrmCnt.UseTreeView         = false;
            this.FrmCnt.UseBarMaster        = true;
            this.FrmCnt.UseBarDesName       = false;

            InitializeComponent();

            this.FrmLib = new BaikFormLib() ;
            Lib = this.FrmLib ;
        }

        /// <summary>
        ///    読み込み時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // The order of this array is the order of the items in the menu; MenuHenkan is
            // inherited, not created in this class.
            this.MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] { MenuAddBaik, MenuCCodeCheck, MenuHenkan });

            this.MAddSrvcBaik = new MacroMenuItem();
            this.MAddProdBaik = new MacroMenuItem();

            this.MAddSrvcBaik.Text = MessageTranslator.TransMsg(40656);
            this.MAddProdBaik.Text = MessageTranslator.TransMsg(40655);

            // The product item is wired and listed first, so it appears above the service item in
            // the submenu.
            this.MAddProdBaik.Click += new EventHandler(this.B_AddProdBaik);
            this.MAddSrvcBaik.Click += new EventHandler(this.B_AddSrvcBaik);
            this.MenuAddBaik.DropDownItems.AddRange(new ToolStripItem[] { this.MAddProdBaik, this.MAddSrvcBaik });
        }

        /// <summary>
        /// サービス分類コード追加処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void B_AddSrvcBaik(object sender, EventArgs e)
        {
            // If the user declines, nothing is added and the display is not refreshed.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(40657) + "\r\n" + MessageTranslator.TransMsg(40658)))
            {
                return;
            }

            // Only a positive return triggers Redisplay(0); zero or a negative value leaves the
            // current display unchanged.
            int iRet = MasterChecker.AddSrvcBaik("");
            if (iRet > 0)
            {
                Redisplay(0);
            }
        }

        /// <summary>
        /// 商品分類コード追加処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void B_AddProdBaik(object sender, EventArgs e)
        {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39825) + "\r\n" + MessageTranslator.TransMsg(14935)))
            {
                return;
            }

            int iRet = MasterChecker.AddProdBaik("", false);
            if (iRet > 0)
            {
                Redisplay(0);
            }
        }

        /// <summary>
        /// 商品・サービス分類コードチェック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void B_CCodeCheck(object sender, EventArgs e)
        {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(14936)))
            {
                return;
            }

            string dMsg;
            // If the check fails, CCodeCheck reports the error itself and dMsg keeps whatever
            // value it had when the failure happened.
            FrmLib.CCodeCheck(out dMsg);

            if (TextExtensions.isNotNull(dMsg))
            {
                UiMessages.MsgS(dMsg);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: MenuCCodeCheck gets its Click handler here, while the add items are
        /// wired later in Each_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.MenuAddBaik = new MacroMenuItem();
            this.MenuCCodeCheck = new MacroMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            //
            // DPanelSQL
            //
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            //
            // PnlHeader
            //
            this.PnlHeader.Location = new System.Drawing.Point(25, 0);
            this.PnlHeader.Size = new System.Drawing.Size(737, 79);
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
            // DPnlCale
            //
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            //
            // DPnlSort
            //
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            //
            // MenuAddBaik
            //
            this.MenuAddBaik.Name = "MenuAddBaik";
            this.MenuAddBaik.Size = new System.Drawing.Size(172, 22);
            this.MenuAddBaik.Text = MessageTranslator.TransMsg(4739);
            //
            // MenuCCodeCheck
            //
            this.MenuCCodeCheck.Name = "MenuCCodeCheck";
            this.MenuCCodeCheck.Size = new System.Drawing.Size(184, 22);
            this.MenuCCodeCheck.Text = MessageTranslator.TransMsg(4631);
            this.MenuCCodeCheck.Click += new EventHandler(this.B_CCodeCheck);
            //
            // BaikForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1019, 505);
            this.Name = "MBaik";
            this.Text = "MBaik";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

    /// <summary>
    /// Holds the logic for the code-conflict check, kept separate from the form's UI.
    /// </summary>
    public class BaikFormLib : SharedServices
    {
        /// <summary>
        /// 商品・サービス分類コードチェック処理
        /// </summary>
        /// <param name="dMsg"></param>
        public void CCodeCheck(out string dMsg)
        {
            // An out parameter must be assigned before the method returns, including when the
            // catch block swallows an exception.
            dMsg = "";

            BaikRecordTable MM = new BaikRecordTable();

            try
            {
                SharedState.ErrF.Begin(MessageTranslator.TransMsg(4631));

                // Always paired with MouseD in the finally block, so the cursor is restored even
                // when the query throws.
                Utilities.MouseH();
                // Returns each distinct CODE/CCODE pair whose CCODE is also used by a row with a
                // different CODE. For example, rows (A,X), (B,X) and (C,Y) yield (A,X) and (B,X);
                // C is left out.
                if (MM.GetSQL("select distinct CODE,CCODE from " + AppStartup.BaikTbl + " b " +
                              "where exists(select * from " + AppStartup.BaikTbl + " bb where bb.CCODE=b.CCODE and not bb.CODE=b.CODE)"))
                {
                    //,, データあり
                    int iErr = 0;
                    do
                    {
                        // A blank or single-space CCODE is neither logged nor counted. Inside a
                        // do-while, continue still reaches MM.Next(), so the loop keeps advancing.
                        if (TextExtensions.isNull(MM.CCode) || MM.CCode == " ")
                        {
                            continue;
                        }

                        // Writes one log line per conflicting row, holding the table name, the
                        // CODE and the CCODE.
                        AppStartup.Err.Log(AppStartup.BaikTbl + MessageTranslator.TransMsg(9449) + MM.Code + MessageTranslator.TransMsg(  127) + MM.CCode);
                        
                        iErr++;
                    } while (MM.Next());

                    // If every returned row had a blank CCODE, iErr stays 0 and the user sees the
                    // same message as for an empty result.
                    if (iErr > 0)
                    {
                        //,, 不整合の行があります。
                        dMsg = iErr.ToString() + MessageTranslator.TransMsg(14937);
                    }
                    else
                    {
                        //,, 不整合データはありません。
                        dMsg = MessageTranslator.TransMsg(1699);
                    }
                }
                else
                {
                    //,, 不整合データはありません。
                    dMsg = MessageTranslator.TransMsg(1699);
                }
                SharedState.ErrF.End(MessageTranslator.TransMsg(4631));
            }
            catch (Exception e)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(4631), e);
            }
            finally
            {
                // Runs on every path, so the record table is released and the cursor restored.
                MM.Free();
                Utilities.MouseD();
            }
        }
    }
}
