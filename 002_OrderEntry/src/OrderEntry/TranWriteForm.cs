/*
 * Copies pending rows from several transaction tables into one aggregate table (ATrnTbl), then
 * marks each copied source row so it is not copied again. WriteAll is the entry point. It blocks a
 * second concurrent run with AppGlobals.ShuuchuuWriting, opens a transaction and calls
 * WriteOneTbl, in a fixed order, for each table whose SystemSettings switch is on. It then ends
 * the transaction, or hands any exception to the rollback helper. WriteOneTbl reads the rows whose
 * flag field is null and builds a column list from the source columns, minus the dropped ones
 * (some supplied by DataCheck) and with some renamed. For each row it builds a matching value list
 * and inserts it, setting the row's flag to 1 only when the insert reports exactly one affected
 * row.
 */
using System;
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
using System.Linq;

namespace OrderEntry
{
    public class TranWriteBaseLib:SharedServices{
    public TranWriteBaseLib():base(){
    }
    }

    /// <summary>
    /// Form that runs the aggregation write: it inherits TranReadForm and adds WriteAll, which
    /// writes every enabled table in one pass.
    /// </summary>
    public class TranWriteForm : TranReadForm
    {
        public new static TranWriteForm Instance = null;

        public new TranWriteFormLib FrmLib;

        private IContainer components = null;
        /// <summary>
        /// Cursor over the pending rows of the table being written. WriteOneTbl reloads it for each
        /// table, so it holds one table's rows at a time.
        /// </summary>
        private DataRowEditor sourceData = new DataRowEditor();
        /// <summary>
        /// Used only to look up the OYAK value of the head record whose CODE matches the current
        /// SActTbl row.
        /// </summary>
        private HeadRecordTable headData = new HeadRecordTable();
        /// <summary>
        /// Flag column: rows where it is null are pending, and after a successful insert it is set
        /// to 1. It is also in the dropped-column list, so the flag itself is never copied into the
        /// aggregate table.
        /// </summary>
        private string writeFlagField = "WATRN";
    
        public TranWriteForm()
        {
            InitializeComponent();
        
            FrmLib = new TranWriteFormLib();
            Lib = FrmLib;

            this.cKaisi = MessageTranslator.TransMsg(30526); //"集　　約　　開　　始";
            this.cShorichuu = MessageTranslator.TransMsg(20048); //"処　　理　　中　　です";
        }

        //フォーム項目の初期化(前処理)
        public override void Each_Load(object sender, EventArgs e){
            base.Each_Load(sender, e);
            // BarAStatus is hidden only after the base load has finished, so this is the last
            // setting applied to it during load.
            this.BarAStatus.Visible = false;
        }

        // 未確定のデータチェック
        private bool DataCheck(string tableName,string fieldName)
        {
            // Returns true for columns that must not be copied for the given table: the six listed
            // fields for SlipTbl and SETTACT for SActTbl. Every other table, PActTbl included,
            // drops nothing here.
            if (TextExtensions.In(tableName, AppStartup.SlipTbl))
            {
                return TextExtensions.In(fieldName, "KVOL0","KOUTHIKI","TID","WVOL","FSTDDATE","SIKAVOL");
            } else if (tableName == AppStartup.SActTbl)
            {
                return fieldName == "SETTACT";
            } else if (tableName == AppStartup.PActTbl)
            {
                return false;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 1テーブル分の未集約データを集約テーブルへ書き込む
        /// </summary>
        private void WriteOneTbl(string tableName, bool doInsert, bool withAkaValues)
        {
            string dKubu = "";
            string akaFlag = "";
            string headFields;
            string akaHeadFields;
            string fields;
            string akaFields;
            string valueText;
            string values;
            string akaValues;
            string columnName;
            object rawValue;
            bool isString;
            string akubu;
            int written;

            // The flag field is required because pending rows are found by its null value. Without
            // it the run stops through Err.Exit before any row is read.
            if (!AppStartup.LedgerDb.Ddl.Field.IsExist(tableName, writeFlagField, ""))
            { AppStartup.Err.Exit(tableName + MessageTranslator.TransMsg(30528)); } //フィールドがありません）集約処理を中止します

            // Pending rows are those with a null flag, read oldest INPUTDATE first. If GetSQL
            // returns false, this table is skipped and nothing is written for it.
            if (!sourceData.GetSQL("select * from " + tableName + " where " + SqlHelper.IsNull(writeFlagField, false) + " order by INPUTDATE"))
            { return; }
            // Both column lists start with DKUBU because each value list is later prefixed with
            // the quoted dKubu. Columns and values must stay in step by position.
            headFields = "DKUBU";
            akaHeadFields = "DKUBU";
            // This filter chain must match the one in the row loop below exactly. A column kept
            // here but not there, or the reverse, would shift every following value into the wrong
            // column.
            for (int i = 0; i < sourceData.Table.Columns.Count; i++)
            {
                columnName = sourceData.Table.Columns[i].ColumnName.ToUpper();
                if (!DataCheck(tableName, columnName))
                {
                    if (columnName != "KEIRI" && columnName != "TUVOL" && columnName != "TJITU" && columnName != "TJITUM" && columnName != "KARIUVOL" && columnName != "KARIVOL" && columnName != "KMOTO" && columnName != "FROMPS" && columnName != "AID") //作業用フィールド削除
                    {
                        if (columnName != "HID" || tableName == AppStartup.HikiTbl) //歩留を単票で取り込む場合だけHIDフィールドを入れる。
                        {
                            if (columnName != "MANUHIKI" && columnName != "CANCELHVOL" && columnName != "MIHANEI" && columnName != "PSUMI" && columnName != "NYUKINGAKU" && columnName != "NYUKINJYOGAI" && columnName != "WATRN" && columnName != "DENGON") //作業用フィールド削除
                            {
                                // Renaming changes only the name in the column list, not the value
                                // order. For example, PickTbl's PACTVOL is listed as JITU0 and
                                // PICKDATE as PDATE.
                                if (tableName == AppStartup.PickTbl)
                                {
                                    if (columnName == "PACTVOL")
                                    {
                                        columnName = "JITU0";
                                    }
                                    if (columnName == "PICKDATE")
                                    {
                                        columnName = "PDATE";
                                    }
                                }
                                // For ReceTbl and RActTbl, the values of SORDER and SEDA are
                                // written under the column names PORDER and PEDA.
                                if (TextExtensions.In(tableName, AppStartup.ReceTbl, AppStartup.RActTbl))
                                {
                                    if (columnName == "SORDER")
                                    {
                                        columnName = "PORDER";
                                    }

                                    if (columnName == "SEDA")
                                    {
                                        columnName = "PEDA";
                                    }
                                }
                                headFields = headFields + "," + columnName;
                                akaHeadFields = akaHeadFields + "," + columnName;
                            }
                        }
                    }
                }
            }

            // A do-while is used because a successful GetSQL leaves the first row current, so that
            // row is handled before Next is first called.
            do
            {
                // Unless WriteAllHAct is set, HActTbl rows are written only when their account
                // class is in HikiKubuSet. The class is taken through UiMessages.Character, with
                // "#" standing for an empty class.
                if (tableName == AppStartup.HActTbl && !SystemSettings.WriteAllHAct)
                {
                    if (TextExtensions.isNotNull(sourceData.AccountClass))
                    {
                        akubu = UiMessages.Character(sourceData.AccountClass);
                    } else
                    {
                        akubu = "#";
                    }

                    if (!TextExtensions.In(akubu, AppGlobals.HikiKubuSet))
                    {
                        // In a do-while, continue jumps to the while(sourceData.Next()) test, so
                        // the skipped row stays unflagged and is read again on a later run.
                        continue;
                    }
                }

                //ヘッダ部作成
                fields = headFields;
                akaFields = akaHeadFields;
                values = "";
                akaValues = "";

                // akaFlag is "A" only for SActTbl and HActTbl rows whose account class is "A". It
                // feeds only the alternative akaValues list, which is wrapped only when
                // withAkaValues is true.
                akaFlag = "N";
                if (TextExtensions.In(tableName, AppStartup.SActTbl, AppStartup.HActTbl) && (sourceData.AccountClass == "A"))
                {
                    akaFlag = "A";
                }

                // dKubu is derived from the table name and becomes the first value, pairing with
                // the leading DKUBU column.
                dKubu = UiMessages.GetDKubu(tableName);
                for (int i = 0; i < sourceData.Table.Columns.Count; i++)
                {
                    isString = (sourceData.Table.Columns[i].DataType == typeof(string));

                    columnName = sourceData.Table.Columns[i].ColumnName.ToUpper();
                    if (!DataCheck(tableName, columnName))
                    {
                        if (columnName != "KEIRI" && columnName != "TUVOL" && columnName != "TJITU" && columnName != "TJITUM" && columnName != "KARIUVOL" && columnName != "KARIVOL" && columnName != "KMOTO" && columnName != "FROMPS" && columnName != "AID") //作業用フィールド削除
                        {
                            if (columnName != "HID" || tableName == AppStartup.HikiTbl) //歩留を単票で取り込む場合だけHIDフィールドを入れる。
                            {
                                if (columnName != "MANUHIKI" && columnName != "CANCELHVOL" && columnName != "MIHANEI" && columnName != "PSUMI" && columnName != "NYUKINGAKU" && columnName != "NYUKINJYOGAI" && columnName != "WATRN" && columnName != "DENGON") //作業用フィールド削除
                                {
                                    //値作成
                                    rawValue = sourceData.GetVal(i);
                                    // A null column value is turned into empty text before it is
                                    // appended.
                                    if (rawValue != null)
                                    {
                                        valueText = rawValue.ToString();
                                    } else
                                    {
                                        valueText = "";
                                    }
                                    // Only string-typed columns go through SqlHelper.QuoteValue;
                                    // other types are appended as their ToString text.
                                    if (isString)
                                    {
                                        values = values + "," + SqlHelper.QuoteValue(valueText);
                                    } else
                                    {
                                        values = values + "," + valueText;
                                    }

                                    //値作成
                                    if ((tableName == AppStartup.PActTbl) && (columnName == "KUBU"))
                                    {
                                        valueText = "Z";
                                    } else if (akaFlag == "A")
                                    {
                                        if (tableName == AppStartup.SActTbl || tableName == AppStartup.HActTbl)
                                        {
                                            if (columnName == "AKUBU" && valueText == "A")
                                            {
                                                valueText = sourceData.AccountClass2;
                                            } else if ((columnName == "AKUBU2") || (columnName == "AKA"))
                                            {
                                                valueText = "";
                                            } else if (columnName == "BUN")
                                            {
                                                // BUN in the alternative list is the row's Portion
                                                // minus AkaDefBun. For example, Portion 100 and
                                                // AkaDefBun 30 give "70".
                                                valueText = (sourceData.Portion - SystemSettings.AkaDefBun).ToString();
                                            }
                                        }
                                    }
                                    if (isString)
                                    {
                                        akaValues = akaValues + "," + SqlHelper.QuoteValue(valueText);
                                    } else
                                    {
                                        akaValues = akaValues + "," + valueText;
                                    }
                                }
                            }
                        }
                    }
                }
                // SActTbl rows get one extra value, OYACODE, appended after all the source columns
                // to match the ",OYACODE" added to the field list below.
                if (tableName == AppStartup.SActTbl)
                {
                    // When a head record with the same CODE is found, its ParentFlag is passed
                    // through LeftZero with width 3. Otherwise "999" is used.
                    if (headData.GetSQL("select OYAK from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(sourceData.Code)))
                    {
                        values = values + "," + SqlHelper.QuoteValue(UiMessages.LeftZero(headData.ParentFlag.ToString(), 3));
                    } else
                    {
                        values = values + "," + SqlHelper.QuoteValue("999");
                    }

                    fields = fields + ",OYACODE";
                }

                fields = "(" + fields + ")";
                akaFields = "(" + akaFields + ")";
                // The quoted dKubu goes first, pairing with DKUBU at the head of the field list.
                values = "(" + SqlHelper.QuoteValue(dKubu) + values + ")"; //頭にDKUBU追加
                if (withAkaValues)
                {
                    akaValues = "(" + SqlHelper.QuoteValue(akaFlag) + akaValues + ")";
                }

                written = 0;
                // doInsert is checked first, so when it is false no SQL runs and the row is not
                // flagged. A row counts as written only when ExeSQL returns exactly 1.
                if (doInsert && SqlHelper.ExeSQL("insert into " + AppStartup.ATrnTbl + " " + fields + " values " + values) == 1)
                {
                    written = 1;
                }

                //AUTTに無事書けたら、元テーブルに集約フラグを立てる
                if (written > 0)
                {
                    // Setting the flag to 1 and posting keeps this row out of the null-flag query
                    // on later runs. A failed insert leaves the row pending.
                    sourceData.SetInt(writeFlagField, written);
                    sourceData.Post(true, false, true);
                }
            } while(sourceData.Next());
        }

        /// <summary>
        /// 集約メインルーチン
        /// </summary>
        public void WriteAll()
        {
            // Re-entry guard: a call made while a write is running returns here, before the try
            // block. Its finally block therefore never clears the running call's flag.
            if (AppGlobals.ShuuchuuWriting)
            { return; }
            AppGlobals.ShuuchuuWriting = true;

            try
            {
                AppStartup.Log.Write(2, MessageTranslator.TransMsg(30529), true);//"書き込み開始");

                // The InventoryCalculator connection is created on first use and kept for later
                // runs.
                if (LLWriteTrn == null)
                {
                    LLWriteTrn = new InventoryCalculator("LLWriteTrn");
                    LLWriteTrn.SetOpenConnection(AppStartup.Config.DataConn, "", false);
                }
                //オリジナルデータチェンジクラス
                OriginalDataChanger oc = new OriginalDataChanger((SqlBuilder)LLWriteTrn);

                // TextReadWrite stays set for the whole run. The finally block clears it only when
                // no read (ShuuchuuReading) is in progress.
                AppGlobals.TextReadWrite = true;

                // One transaction wraps all the table writes. EndTrans closes it after the last
                // table, and the catch passes any exception to RBTransErr under the same name.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(30530), true);

                // Tables are written in this order: SlipTbl, SActTbl, PActTbl, HikiTbl, HActTbl,
                // ReceTbl, RActTbl. Each is written only when its SystemSettings switch is on, and
                // that same switch is passed as doInsert.
                if (SystemSettings.WriteSlip)
                {
                    //伝票
                    WriteOneTbl(AppStartup.SlipTbl, SystemSettings.WriteSlip, false);
                }

                if (SystemSettings.WriteSAct)
                {
                    //売上
                    WriteOneTbl(AppStartup.SActTbl, SystemSettings.WriteSAct, false);
                }

                if (SystemSettings.WritePAct)
                {
                    //発注
                    WriteOneTbl(AppStartup.PActTbl, SystemSettings.WritePAct, false);
                }

                if (SystemSettings.WriteHiki)
                {
                    //引き合い
                    WriteOneTbl(AppStartup.HikiTbl, SystemSettings.WriteHiki, false);
                }

                if (SystemSettings.WriteHAct)
                {
                    //ブツ伝
                    WriteOneTbl(AppStartup.HActTbl, SystemSettings.WriteHAct, false);
                }

                if (SystemSettings.WriteRece)
                {
                    //検収
                    WriteOneTbl(AppStartup.ReceTbl, SystemSettings.WriteRece, false);
                }

                if (SystemSettings.WriteRAct)
                {
                    //支払
                    WriteOneTbl(AppStartup.RActTbl, SystemSettings.WriteRAct, false);
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(30530));//"集約書込");
            }
            catch(Exception ef)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(30530), ef);//"集約書込");
            }
            finally
            {
                if (!AppGlobals.ShuuchuuReading)
                { AppGlobals.TextReadWrite = false; }

                // The writing flag is cleared even after a failure, so later calls are not
                // blocked.
                AppGlobals.ShuuchuuWriting = false;

                if (!AppGlobals.TeikeiReadMode)
                {
                    Redisplay(1);
                }

                // The log begun by Log.Write at the start is closed here, whether the run
                // succeeded or failed.
                AppStartup.Log.End(MessageTranslator.TransMsg(30531), false);//"書き込み終了");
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
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Size = new Size(371, 160);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // TranWriteForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(1272, 640);
            this.Name = "ETranWrite";
            this.Text = "ETranWrite";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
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
            ((ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public new static Type FormType = typeof(TranWriteForm);
    }

    /// <summary>
    /// ライブラリ用のフォーム
    /// </summary>
    public class TranWriteFormLib : SharedServices
    {
    public TranWriteFormLib():base(){
    }
}
}
