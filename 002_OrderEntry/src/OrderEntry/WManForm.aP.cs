/*
 * Maintains the worker table in the main detail grid and adds a monthly totals command to the data
 * menu. Each_Load inserts that menu item. Clicking it asks for a month prefix and adds each
 * worker/vendor pair found in TActTbl for that period but missing from WManTbl. It then sums the
 * period's times into every worker row, derives difference and ratio columns, and reloads the
 * grid. EachValidatingChk fills an empty StartTime or LastTime from SystemSettings.StartLastTime.
 * CopyData creates new rows with free codes, optionally copying fields from an existing row.
 */
using System;
using System.Data;
using System.Drawing;
using System.DirectoryServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Channels;
using AlneNix;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.Mail;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Linq;
using System.Security.Cryptography;

namespace OrderEntry
{
    public class WManForm : DataEntryForm
    {
        public WManFormLib FrmLib;

        public new static WManForm Instance = null;

        private IContainer components = null;

        //月次集計
        MacroMenuItem monthlyTotalMenuItem = new MacroMenuItem();

        public WManForm()
        {
            this.FrmCnt.UseMainMei = true;
            this.FrmCnt.UseSubDh = false;
            this.FrmCnt.UseSubMei = false;
            this.FrmCnt.UseTabCnt = false;
            this.FrmCnt.UseLeftPanel = false;
            this.FrmCnt.UseRightPanel = false;
            this.FrmCnt.UseTreeView = false;
            this.FrmCnt.UseNaviPanel = false;
            this.FrmCnt.UseBarMaster = true;

            InitializeComponent();

            FrmLib = new WManFormLib();
            Lib = FrmLib;
        }

        //フォーム生成後フォームロード前の動的アドオンで逐次コールバック
        public override void Each_Load(object sender, EventArgs e)
        {
            //月次集計
            monthlyTotalMenuItem.Text = MessageTranslator.TransMsg(32831);
            monthlyTotalMenuItem.Name = "TougetuShuukei";
            monthlyTotalMenuItem.Click += new EventHandler(OnMonthlyTotalClick);
            // The item is inserted at index 0, so it appears first in the MenuDataKanri drop-down.
            // The Click handler is subscribed each time Each_Load runs.
            MenuDataKanri.DropDownItems.Insert(0, monthlyTotalMenuItem);
        }


        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool? result = null;

            string Pg;
            // StartLastTime holds both values: CutStr returns the first part as Pg and leaves the
            // rest in Dt. Only an empty StartTime or LastTime is filled, and the method returns
            // null in every case.
            string Dt = SystemSettings.StartLastTime;
            Pg = UiMessages.CutStr(ref Dt);
            if (TextExtensions.isNull(AllData.StartTime)) { AllData.StartTime = Pg; }
            if (TextExtensions.isNull(AllData.LastTime)) { AllData.LastTime = Dt; }

            return result;
        }

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            SqlHelper.SetNoLockCheck();
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
        }

        //月次集計
        private void OnMonthlyTotalClick(Object sender, EventArgs e)
        {
            string x_Old;
            string p_Old;

            // The default input is the first six characters of Today19S, which the user may edit.
            // Cancelling the dialog ends the command with no change.
            string p_New = TextExtensions.Substr(AppGlobals.Today19S, 0, 6);

            if (!UiMessages.InputQuery(MessageTranslator.TransMsg(32831), MessageTranslator.TransMsg(32832), ref p_New, (Icon)null, true))
            { return; }

            string Pg;
            string Dt = SystemSettings.StartLastTime;
            Pg = UiMessages.CutStr(ref Dt);

            //ワーカーWMANの存在チェック
            x_Old = p_New + "011";
            p_Old = p_New + "31z";
            // YMD is compared as text against the range from the entry plus "011" to the entry
            // plus "31z"; for example, "123456" gives "123456011" to "12345631z". Each distinct
            // WMAN/VENDOR/HAN/NUM in that range whose WMAN/VENDOR pair is not yet in WManTbl is
            // inserted, with Pg and Dt as start and last times.
            SqlHelper.ExeSQL_for_InsertWithUserSql(string.Format("insert into {0}(WMAN,VENDOR,HAN,NUM,STARTTIME,LASTTIME" + SqlHelper.DateUserStr(false) + ")" +
                                  " select distinct WMAN,VENDOR,HAN,NUM,{1},{2}" + SqlHelper.DateUserVal(false) + " from " + AppStartup.TActTbl + " t " +
                                  " where t.YMD>={3} and t.YMD<={4} and not exists(select m.WMAN from " + AppStartup.WManTbl + " m where m.WMAN=t.WMAN and m.VENDOR=t.VENDOR) ", AppStartup.WManTbl, SqlHelper.QuoteValue(Pg), SqlHelper.QuoteValue(Dt), SqlHelper.QuoteValue(x_Old), SqlHelper.QuoteValue(p_Old)), true);

            // This shared condition ties each TActTbl row to the WManTbl row being updated and to
            // the chosen period, and all three sums below use it.
            string rKikanJoken = " from " + AppStartup.TActTbl + " t where " + AppStartup.WManTbl + ".WMAN=t.WMAN and " + AppStartup.WManTbl + ".VENDOR=t.VENDOR and t.YMD>=" + SqlHelper.QuoteValue(x_Old) + " and t.YMD<=" + SqlHelper.QuoteValue(p_Old);
            // The update has no WHERE clause, so every WManTbl row gets new TNOTIME, TWORKTIME and
            // TSDTIME values for the period, each wrapped by NullFunc0.
            SqlHelper.ExeSQL(string.Format("update " + AppStartup.WManTbl + " set TNOTIME=" + SqlHelper.NullFunc0("(select SUM(NOTIME) {0})") + "\r\n" +
                           ",TWORKTIME=" + SqlHelper.NullFunc0("(select SUM(WORKTIME) {0})") + "\r\n" +
                           ",TSDTIME=" + SqlHelper.NullFunc0("(select SUM(SDTIME) {0})") + SqlHelper.SetInputDate(false), rKikanJoken));
            // This must run after the sums because it reads them. For example, TSDTIME 90 and
            // TWORKTIME 120 give TSA -30 and TRATIO 75; a TWORKTIME of 0 gives TRATIO 0 instead of
            // dividing.
            SqlHelper.ExeSQL(string.Format("update " + AppStartup.WManTbl + " set TSA=TSDTIME-TWORKTIME, TRATIO=(case when TWORKTIME=0 then 0 else TSDTIME*100/TWORKTIME end){0}", SqlHelper.SetInputDate(false)));

            // The main data is reloaded so the grid shows the new totals.
            MainDh.GetAllData();
        }

        /// <summary>
        /// サブメニュー等から有効なメインデータのコピー
        /// </summary>
        /// <param name="Ken">件数</param>
        public override void CopyData(int Ken, int Current = -1) 
        {
            // The where 1=2 query returns no rows, so TmpData gets only the table's column layout,
            // ready for new rows.
            DataRowEditor TmpData = new DataRowEditor();

            //データベースからデータストアを作成
            TmpData.GetSQL("select * from " + ActiveData.tName + " where 1=2", true);

            // The code number carries over between iterations: each search starts from the last
            // code found, and each new row is posted before the next search.
            int TmpBanNo = 1;

            for (int i = 0; i < Ken; i++)
            {
                //コードの空きを調べる
                TmpBanNo = GetNewUDCode(TmpBanNo);

                //データを新規追加する
                DataRow dr = TmpData.Table.NewRow();

                // With Current >= 0, columns that also exist in ActiveData are copied from row
                // Current, except WNAME. With the default -1 the row starts empty apart from the
                // key, input date and ID set below.
                if (Current >= 0)
                {
                    //他のテーブルからコピーする時
                    //既存のgetvalue_byFieldを使わず、直接データを抜き出すこと。
                    //これはgetvalueで使用しているregistedconstraintsとの整合性で問題を回避できない事態を生じるため
                    for (int x = 0; x < TmpData.Table.Columns.Count; x++)
                    {
                        if (ActiveData.FieldExist(TmpData.Table.Columns[x].ColumnName))
                        {
                            if (TmpData.Table.Columns[x].ColumnName != "WNAME")
                            {
                                dr[x] = ActiveData.Table.Rows[Current][TmpData.Table.Columns[x].ColumnName];
                            }
                        }
                    }
                }

                //存在していないときはキーにコードを使用いる
                if (ActiveData.GetFieldType(ActiveDh.KeyField) == AppGlobals.TFieldType.ftString)
                {
                    // A string key is UDCode followed by the number; for example, UDCode "U" and
                    // number 3 give "U3". Otherwise the number itself is stored.
                    dr[ActiveDh.KeyField] = SystemSettings.UDCode + TmpBanNo.ToString();
                } else
                {
                    dr[ActiveDh.KeyField] = TmpBanNo;
                }

                SqlHelper.SetTodayInputDate(dr, ActiveDh.isLocal, false);
                TmpData.Table.Rows.Add(dr);

                //IDTblもセット
                if (SqlHelper.IDTbls.ContainsKey(ActiveData.tName))
                {
                    // For tables listed in IDTbls, the ID column gets the value from
                    // GetNextID_fromTbl_or_Cont plus one.
                    dr[SqlHelper.IDTbls[ActiveData.tName]] = CommonLib.GetNextID_fromTbl_or_Cont(ActiveData.tName) + 1;
                }
                TmpData.Post(true, false, true);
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
            ((ISupportInitialize)(this.SourceBinding)).BeginInit();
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
            // WManForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(1272, 640);
            this.Name = "MWMan";
            this.Text = "MWMan";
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
            ((ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public static Type FormType = typeof(WManForm);
    }

    /// <summary>
    /// ライブラリ用のフォーム
    /// </summary>
    public class WManFormLib : SharedServices
    {
    public WManFormLib():base(){
    }
}
}
