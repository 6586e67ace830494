/*
 * Shows reservation rows in the main grid, narrows them by month boxes and toggle buttons, and
 * moves selected rows into the order form held by ClickInvoker.JReceFrm. PrepareSQL turns the
 * toolbar state into WHERE conditions, and the handlers call Redisplay so those conditions are
 * applied again. The Naiji and Kakutei paths loop over the selected rows with one transaction per
 * row and hand each row to TehaiData2Seikyuu or Execute, which write the order record and stamp
 * dates back onto the source row. The print and mail path exports the filtered rows to CSV, opens
 * an Excel design and stamps DDate. The PnlDel buttons delete the linked order records and shift
 * the dates by a number of months.
 */
namespace OrderEntry
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.IO;
    using global::AlneNix;
    /// <summary>
    /// Form built on DataEntryForm whose MainDh grid holds reservation rows. Every write to the
    /// order side goes through ClickInvoker.JReceFrm, and callers run ClickInvoker.SetJReceFrm
    /// before they touch it.
    /// </summary>
    public class ReservationForm : DataEntryForm
    {
        public static ReservationForm Instance;
        public DefaultComponent5 FrmLib;
        /// <summary>
        /// ReceManager that TehaiData2Seikyuu uses to look up item settings through SetItem. Naiji
        /// and Execute create it lazily, so any new caller of TehaiData2Seikyuu must create it
        /// first or the SetItem call dereferences null.
        /// </summary>
        private ReceManager rr;
        private IContainer components;
        private StatefulToolStrip BarShori;
        private MacroButton BtnAnnai;
        private ToolStripComboBox CBoxMonthA;
        private MacroButton BtnTehai;
        private ToolStripComboBox CBoxMonthT;
        private ToolStripSeparator toolStripSeparator1;
        private MacroButton BtnMail;
        private MacroButton BtnPrint;
        public MacroButton BtnMailNasi;
        public MacroButton BtnMailAri;
        private MacroButton BtnNaiji;
        private ToolStripSeparator toolStripSeparator2;
        private MacroButton BtnKakutei;
        private MacroButton BtnJuchuu;
        /// <summary>
        /// Panel holding the four Kakutei edit boxes. Each_Load wires its BtnDo to BtnDo_Click, and
        /// BtnJuchuu_Click fills the boxes from the current row before the panel is shown.
        /// </summary>
        private TransactionPanel PnlKakutei;
        private EditDbControl EditKakuteiVEda;
        private EditDbControl EditKakuteiVOrder;
        private EditDbControl EditCode;
        private EditDbControl EditKakuteiKVol;
        /// <summary>
        /// Check toggle that works with BtnSeiban. PrepareSQL maps the pair to an h.DOSEIBAN
        /// filter, and checking neither or both adds no condition.
        /// </summary>
        public MacroButton BtnWithoutSeiban;
        public MacroButton BtnSeiban;
        private MacroButton BtnDel;
        /// <summary>
        /// Panel with the date cutoff, the month-shift count and the BtnSibori, BtnDel1 and
        /// BtnDelAll buttons, each of which runs from its own click handler.
        /// </summary>
        private TransactionPanel PnlDel;
        private MacroButton2 BtnSibori;
        private Label label3;
        private MacroButton2 BtnDelAll;
        private Label label2;
        /// <summary>
        /// Cutoff date for Sibori. BtnDel_Click prefills it with today's date in display format
        /// each time the panel opens.
        /// </summary>
        private EditDbControl EditDelKeiyakuNo;
        private MacroButton2 BtnDel1;
        private Label label4;
        /// <summary>
        /// Number of months Jyouken_Shift moves the dates by. It starts as 12, and BtnDel1_Click
        /// and BtnDelAll_Click parse it with UiMessages.ConvI.
        /// </summary>
        private EditDbControl EditDelKakteiDate;

        public ReservationForm()
        {
            // Only the main grid and the record-select button are switched on; all other base-form
            // panels and bars are switched off before InitializeComponent runs.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseBtnSelectRecord = true;
            FrmCnt.UseBarMaster = false;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            // FrmLib is also stored in the base Lib member, so both names refer to the same
            // DefaultComponent5 instance.
            FrmLib = new DefaultComponent5();
            Lib = FrmLib;
        }

        #region 基本データ操作メソッド

        /// <summary>
        /// フォーム画面が一回だけ表示されたとき
        /// </summary>
        public override void Each_Load(object sender, System.EventArgs e)
        {
            // The first eight characters of AppGlobals.Today19S are parsed as yyyyMMdd. A value
            // not in that format makes ParseExact throw FormatException, and the load stops here.
            DateTime daRef = DateTime.ParseExact(TextExtensions.Substr(AppGlobals.Today19S, 0, 8), "yyyyMMdd", null);
            // The loop starts one month back and runs i = 0..12, which gives thirteen yyyy/MM
            // entries. For a current month M the lists run from M-1 through M+11.
            daRef = daRef.AddMonths(-1);
            for (int i = 0; i <= 12; i++)
            {
                string stYYMM = daRef.ToString("yyyy/MM");
                CBoxMonthA.Items.Add(stYYMM);
                CBoxMonthT.Items.Add(stYYMM);
                daRef = daRef.AddMonths(1);
            }
            // A trailing blank entry lets the user clear the month filter. PrepareSQL ignores any
            // text that is not seven characters with a slash at index 4.
            CBoxMonthA.Items.Add("");
            CBoxMonthT.Items.Add("");
            // Both combo boxes share the same handlers, which use the sender to clear the other
            // box. After a selection or Enter, at most one month filter is set.
            CBoxMonthA.SelectedIndexChanged += new System.EventHandler(this.CBoxMonth_SelectedIndexChanged);
            CBoxMonthT.SelectedIndexChanged += new System.EventHandler(this.CBoxMonth_SelectedIndexChanged);
            CBoxMonthA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CBoxMonth_KeyDown);
            CBoxMonthT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CBoxMonth_KeyDown);
            // PnlKakutei.BtnDo, Enter in the KVol box and the VOrder box's search button are wired
            // here. Enter forwards to BtnDo through ClickInvoker.Click.
            PnlKakutei.BtnDo.Click += new System.EventHandler(this.BtnDo_Click);
            EditKakuteiKVol.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditOrder_KeyDown);
            EditKakuteiVOrder.EditDbBtn0.Click += new System.EventHandler(this.EditKakuteiVOrder_BtnClick);
        }

        /// <summary>
        /// Frmが表示されたときに呼び出されるメソッド
        /// </summary>
        public override void Each_AfterShown()
        {
            // Each showing starts with both month filters blank and the Kakutei filter off before
            // base.Each_AfterShown runs.
            CBoxMonthA.Text = "";
            CBoxMonthT.Text = "";
            BtnKakutei.Checked = false;
            base.Each_AfterShown();
        }

        /// <summary>
        /// 抽出条件の組み立て
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // The base conditions are built first, and each active toolbar filter is then joined
            // onto WhereStr. Data houses other than MainDh get only the base conditions.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
            if (Dh == MainDh)
            {
                // Text of the form yyyy/MM passes this check. With the slash removed it becomes
                // yyyyMM, which must equal characters 1 to 6 of r.YDATE, and r.JDATE must also be
                // null.
                if ((CBoxMonthA.Text.Length == 7 && TextExtensions.Substr(CBoxMonthA.Text, 4, 1) == "/"))
                {
                    string ss = CBoxMonthA.Text;
                    ss = ss.Replace("/", "");
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.SQL.Substr("r.YDATE", 1, 6) + "=" + SqlHelper.QuoteValue(ss) + " and " + SqlHelper.IsNull("r.JDATE", false));
                }
                // Same month test for the T box, matched against r.TDATE and requiring r.IDATE to
                // be null.
                if ((CBoxMonthT.Text.Length == 7 && TextExtensions.Substr(CBoxMonthT.Text, 4, 1) == "/"))
                {
                    string ss = CBoxMonthT.Text;
                    ss = ss.Replace("/", "");
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.SQL.Substr("r.TDATE", 1, 6) + "=" + SqlHelper.QuoteValue(ss) + " and " + SqlHelper.IsNull("r.IDATE", false));
                }
                // With the Kakutei toggle on, rows must have no JDATE. Unless
                // SystemSettings.CanKakuteiSrvcNoNaiji is set, they must also have both DDATE and
                // IDATE filled.
                if (BtnKakutei.Checked)
                {
                    string s = "";
                    if (!SystemSettings.CanKakuteiSrvcNoNaiji)
                    {
                        s = SqlHelper.BetweenAnd(SqlHelper.IsNotNull("r.DDATE", false), SqlHelper.IsNotNull("r.IDATE", false)) + " and ";
                    }
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + s + SqlHelper.IsNull("r.JDATE", false));
                }
                // The outer test skips the filter when both toggles are checked. BtnWithoutSeiban
                // alone selects DOSEIBAN 0 or 1, BtnSeiban alone selects 2 or 4, and with neither
                // checked the inner branches add nothing.
                if (!BtnWithoutSeiban.Checked ||
                    !BtnSeiban.Checked)
                {
                    if (BtnWithoutSeiban.Checked)
                    {
                        WhereStr = SqlHelper.BetweenAnd(WhereStr, " h.DOSEIBAN in(0,1) ");
                    }
                    else if (BtnSeiban.Checked)
                    {
                        WhereStr = SqlHelper.BetweenAnd(WhereStr, " h.DOSEIBAN in(2,4) ");
                    }
                }
                // The two mail toggles are tested on their own. Each limits the rows to those with
                // no r.DDATE, one requiring ct.MAIL null and the other not null, so checking both
                // joins both conditions together.
                if (BtnMailNasi.Checked)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.IsNull("ct.MAIL", false) + " and " + SqlHelper.IsNull("r.DDATE", false));
                }
                if (BtnMailAri.Checked)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, " " + SqlHelper.IsNotNull("ct.MAIL", false) + " and " + SqlHelper.IsNull("r.DDATE", false));
                }
            }
        }

        /// <summary>
        /// 削除時に内示済の受注データも削除する
        /// </summary>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // The row being deleted is read from the original values held by the ReservationTable.
            // Without an original row the method calls AppStartup.Err.Exit with a message.
            ReservationRecord rsrv = new ReservationRecord();
            if (Dh.Database.HaveOrgRow)
            {
                rsrv = ((ReservationTable)Dh.Database).AllOrg;
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(40617));
            }
            // Only rows already linked through VOrder touch the order side. When
            // AppGlobals.TextReadWrite is off the user is asked first, and a refusal cancels
            // through Err.CancelProc.
            if (TextExtensions.isNotNull(rsrv.VOrder))
            {
                if (!AppGlobals.TextReadWrite)
                {
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(43308)))
                    {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40619));
                    }
                }
                // SetJReceFrm runs before JReceFrm is used. The linked order record is selected by
                // VOrder and VEda and then deleted through that form's MainDh.
                ClickInvoker.SetJReceFrm();
                ClickInvoker.JReceFrm.MainDh.GetSiboriData(SqlHelper.MakeSOrderEStr(rsrv.VOrder, rsrv.VEda, ""), "", true);
                ClickInvoker.JReceFrm.MainDh.DeleteRecord();
            }
        }

        /// <summary>
        /// [Event] 抽出月指定の変更
        /// </summary>
        private void CBoxMonth_SelectedIndexChanged(object Sender, System.EventArgs e)
        {
            // Picking a month in one box clears the other, so PrepareSQL never joins both month
            // filters. Redisplay(0) is then called.
            if (Sender == CBoxMonthA)
            {
                CBoxMonthT.Text = "";
            }
            else
            {
                CBoxMonthA.Text = "";
            }
            Redisplay(0);
        }

        /// <summary>
        /// [Event] 抽出月指定のキー入力
        /// </summary>
        private void CBoxMonth_KeyDown(object Sender, KeyEventArgs e)
        {
            // Typing a month and pressing Enter has the same effect as choosing it from the list.
            // Other keys change nothing here.
            if (e.KeyCode == Keys.Return)
            {
                if (Sender == CBoxMonthA)
                {
                    CBoxMonthT.Text = "";
                }
                else
                {
                    CBoxMonthA.Text = "";
                }
                Redisplay(0);
            }
        }

        /// <summary>
        /// [印刷]：保守印刷
        /// </summary>
        /// <param name="bsMail"></param>
        private void BtnPrint_Click(bool bsMail)
        {
            // When the A month box has no selected text the user gets a confirmation dialog, and a
            // true result from MsgDlg ends the run.
            if (TextExtensions.isNull(CBoxMonthA.SelectedText))
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(40634) + "\r\n" + MessageTranslator.TransMsg(40242) + "\r\n" + MessageTranslator.TransMsg(40635) + "\r\n" + MessageTranslator.TransMsg(40562)))
                {
                    return;
                }
            }
            // Head is the title passed to ClickInvoker.DbFilter, and it differs between print and
            // mail.
            string Head = MessageTranslator.TransMsg(1936);
            if (bsMail)
            {
                Head = MessageTranslator.TransMsg(36465);
            }
            // In AppGlobals.TeikeiReadMode the active data is filtered again by s.MAIL. Mail takes
            // the rows with an address, and print takes the rows without one.
            if (AppGlobals.TeikeiReadMode)
            {
                if (bsMail)
                {
                    ActiveDh.GetSiboriData(" " + SqlHelper.IsNotNull("s.MAIL", false), "", true);
                }
                else
                {
                    ActiveDh.GetSiboriData(" " + SqlHelper.IsNull("s.MAIL", false), "", true);
                }
            }
            if (!ActiveData.ExistRecord)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(30898));
                return;
            }
            // PrintMaeChk and DbFilter can each stop the run. Tgt holds the rows DbFilter returns,
            // and those rows are exported and stamped.
            if (!PrintMaeChk(ActiveDh, "r", bsMail))
            {
                return;
            }
            DataRowEditor Tgt = ClickInvoker.DbFilter(ActiveDh, Head, true);
            if (Tgt == null)
            {
                return;
            }
            // If any chosen row already has a DDATE the user is asked, and a true answer stops the
            // run.
            if ((Tgt.Table.Select("DDATE<>''").Length > 0) && UiMessages.MsgDlg(MessageTranslator.TransMsg(40852) + "\r\n" + MessageTranslator.TransMsg(36518)))
            {
                return;
            }
            // Outside TeikeiReadMode, every chosen row must have a Mail address. The first row
            // without one ends the run before any file is written.
            if (bsMail)
            {
                if (!AppGlobals.TeikeiReadMode)
                {
                    do
                    {
                        if (TextExtensions.isNull(Tgt.Mail))
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(38670) + "\r\n" + MessageTranslator.TransMsg(38671));
                            return;
                        }
                    } while (Tgt.Next());
                }
            }
            MailDispatcher pdfdata = null;
            if (bsMail)
            {
                // The MailDispatcher is set up before any CSV is written. A failed InitMail or a
                // file reported by ExistFile stops the run, and the same object later merges the
                // PDF and sends it.
                pdfdata = new MailDispatcher(null);
                FuncItem QueNo = Fields.fcVRsrv;
                string MailFileHead = MessageTranslator.TransMsg(40636);

                if (!pdfdata.InitMail(MailFileHead, QueNo, !AppGlobals.TeikeiReadMode))
                {
                    return;
                }
                if (pdfdata.ExistFile())
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(36567));
                    return;
                }
            }
            FileStream fsr = null;
            string PrintFileName = AppStartup.Network.ExcelPrintFileNameSrvc;
            string PrintDirectory = AppStartup.Network.ExcelPrintDirectory;
            string DesignDirectory = AppStartup.Network.ExcelPrintDesignDirectory;
            // The configured names are normalised so that the later concatenations work. The
            // export file gets a .csv extension and both directories get a trailing backslash, so
            // with directory P and name out the export goes to P\out.csv.
            if (!PrintFileName.EndsWith(".csv"))
            {
                PrintFileName += ".csv";
            }
            if (!PrintDirectory.EndsWith("\\"))
            {
                PrintDirectory += "\\";
            }
            if (!DesignDirectory.EndsWith("\\"))
            {
                DesignDirectory += "\\";
            }
            Encoding enc = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
            string PrintCSVFileName = PrintDirectory + "TxPrintControl.csv";
            // When Excel will be opened (ExcelPrintAuto 1 to 3, mail, or TeikeiReadMode), the code
            // checks that the design workbook exists and shows a message when it is absent.
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3) || bsMail || AppGlobals.TeikeiReadMode)
            {
                if (!File.Exists(DesignDirectory + SystemSettings.ExcelDesignNameSrvc))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42397));
                }
            }

            try
            {
                // Tgt is rewound before the export. The transaction opened here is committed by
                // EndTrans at the end of the try block and rolled back in either catch.
                Tgt.First();
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749));
                // The print-control CSV is written, then opened read-only with FileShare.Read, and
                // it stays open until the finally block closes it.
                UiMessages.WritePrintCtrlCSV(PrintCSVFileName, 0, enc, 0, false, bsMail);
                fsr = new FileStream(PrintCSVFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                //////////////////////////////////////////////////////////////////////////////////////////////////
                //並び順引継
                DataGridViewColumn Col = null;
                ListSortDirection ListSort = ListSortDirection.Ascending;
                // The grid's sort column and direction are saved here. They are reapplied after
                // the DDATE stamping reloads MainDh; SortOrder.None keeps the Ascending default.
                if (MainDh.Grid.SortedColumn != null)
                {
                    Col = MainDh.Grid.SortedColumn;
                    switch (MainDh.Grid.SortOrder)
                    {
                        case SortOrder.Ascending:
                            ListSort = ListSortDirection.Ascending;
                            break;
                        case SortOrder.Descending:
                            ListSort = ListSortDirection.Descending;
                            break;
                    }
                }
                //////////////////////////////////////////////////////////////////////////////////////////////////
                //変数List作成
                SortedList<string, TUserSQL> sl = MakeUserSqlList(ActiveDh);
                //////////////////////////////////////////////////////////////////////////////////////////////////
                //CSV出力
                if (Tgt.WriteCSV(PrintDirectory + PrintFileName, null, false, true, enc, false, true, false, sl, false, false, true) == 0)
                {
                    // A zero return from WriteCSV shows this message and skips both Excel and the
                    // stamping.
                    UiMessages.MsgS(MessageTranslator.TransMsg(34907));
                }
                else if ((TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3) || bsMail || AppGlobals.TeikeiReadMode))
                {
                    // ExcelPrintAuto 2 or 3, mail, or TeikeiReadMode passes true as the third
                    // argument. ExcelPrintAuto 1 on its own passes false.
                    ClickInvoker.OpenExcel(DesignDirectory + SystemSettings.ExcelDesignNameSrvc, "", (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 2, 3) || bsMail || AppGlobals.TeikeiReadMode));
                    if (bsMail)
                    {
                        // For mail, the workbook output is merged into a PDF and sent with the
                        // configured subject and body before any DDATE is written.
                        pdfdata.MergePDF(true, "");
                        pdfdata.SendFiles(this, SystemSettings.MailSubjectSrvc, SystemSettings.MailMessageSrvc, "PDF");
                    }
                    // Mail and TeikeiReadMode stamp DDATE without asking, while a plain print asks
                    // first. Declining leaves the rows unchanged, and the transaction is still
                    // committed below.
                    if ((AppGlobals.TeikeiReadMode || bsMail || UiMessages.MsgDlg(MessageTranslator.TransMsg(40853) + "\r\n" + MessageTranslator.TransMsg(40854))))
                    {
                        if (bsMail)
                        {
                            // src2 is loaded with the main SELECT and FROM plus 'where 1=2'. That
                            // returns no rows but gives a table with the right columns, into which
                            // the mailed rows are imported.
                            DataRowEditor src2 = new DataRowEditor();
                            src2.tName = MainDh.Database.tName;
                            src2.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");
                            // Only rows matching MailSumiKousinWhereStr are stamped. An empty
                            // filter becomes '1=2', so no row matches and nothing is updated.
                            if (TextExtensions.isNull(pdfdata.MailSumiKousinWhereStr))
                            {
                                pdfdata.MailSumiKousinWhereStr = "1=2";
                            }
                            foreach (DataRow dr in Tgt.Table.Select(pdfdata.MailSumiKousinWhereStr))
                            {
                                src2.Table.ImportRow(dr);
                            }
                            // The do-while runs its body before it tests Next, so the Count check
                            // stops it from stamping on an empty table.
                            if (src2.Table.Rows.Count > 0)
                            {
                                src2.First();
                                do
                                {
                                    src2.DDate = AppGlobals.Today19S;
                                    src2.Update(true, "RID");
                                } while (src2.Next());
                            }
                        }
                        else
                        {
                            // For a print, every row in Tgt gets today's DDATE, and each row is
                            // saved with Update keyed on RID.
                            Tgt.First();
                            do
                            {
                                Tgt.DDate = AppGlobals.Today19S;
                                Tgt.Update(true, "RID");
                            } while (Tgt.Next());
                        }
                        // The binding source is detached before GetData reloads MainDh, and the
                        // saved sort column is then reapplied to the new rows.
                        MainDh.bSrc.DataSource = null;
                        MainDh.GetData();
                        if (Col != null)
                        {
                            MainDh.Grid.Sort(Col, ListSort);
                        }
                        UiMessages.MsgEnd(AppGlobals.EndMsg);
                    }
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30856));
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
                return;
            }
            catch (IOException)
            {
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(32749));
                // An IOException rolls back the transaction and reports PrintDirectory together
                // with the locked-file message. Any other exception goes to RBTransErr.
                UiMessages.MsgS(PrintDirectory + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780));
                return;
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                return;
            }
            finally
            {
                // fsr is closed on every exit path, including the return right after EndTrans.
                if (fsr != null)
                {
                    fsr.Close();
                }
            }
        }

        /// <summary>
        /// [Event] 保守印刷 + メール
        /// </summary>
        private void BtnPrint_Click(object sender, System.EventArgs e)
        {
            // BtnPrint and BtnMail are both wired to this handler. The sender tells them apart, so
            // only BtnMail takes the mail branch.
            BtnPrint_Click(sender == BtnMail);
        }

        /// <summary>
        /// [Event] 絞込条件の変更
        /// </summary>
        private void BtnFilter_Click(object sender, System.EventArgs e)
        {
            // Shared by the filter toggles, BtnTehai, BtnAnnai and the click on CBoxMonthT. It
            // only calls Redisplay(0), and PrepareSQL reads the toggle states.
            Redisplay(0);
        }

        /// <summary>
        /// 受注情報へデータ移行 Dh : 移行先
        /// </summary>
        private void TehaiData2Seikyuu(DataRowEditor src, DataHouseControl Dh, bool isNaiji, string VOrder, string VEda, decimal KVol)
        {
            // Dh.Database is emptied and refilled from src by CopyDt2Dt, with the SORDER, SEDA,
            // NDATE and HDATE column names passed as its list argument. The fields set below then
            // overwrite the copy.
            DataRowEditor Tgt = Dh.Database;
            Tgt.Table.Rows.Clear();
            SqlHelper.CopyDt2Dt(src, Tgt, new List<string>(new string[] { "SORDER", "SEDA", "NDATE", "HDATE" }), false, null, true, true);
            // A non-empty NewCode on the source replaces the copied Code on the new order.
            if (TextExtensions.isNotNull(src.NewCode))
            {
                Tgt.Code = src.NewCode;
            }
            TItemMemoryRc r = new TItemMemoryRc();
            // rr.SetItem fills r for the source code. Its Hokan, DoSeiban, DoMultiple and LinkSlip
            // values are copied onto the new order below, so rr must not be null here.
            rr.SetItem(src.Code, "", ref r);
            // With no order number supplied, a new one is taken from GetSetLastOrder with slip 0.
            // Otherwise the given number and the parsed VEda are used, and in both cases src
            // records the link in VOrder and VehicleEdaDays.
            if (TextExtensions.isNull(VOrder))
            {
                Tgt.SOrder = UiMessages.GetSetLastOrder(24, SystemSettings.MultiSetSrvcOrder);
                Tgt.SlipNumber = 0;
                src.VOrder = Tgt.SOrder;
                src.VehicleEdaDays = 0;
            }
            else
            {
                Tgt.SOrder = VOrder;
                Tgt.SlipNumber = UiMessages.ConvI(VEda);
                src.VOrder = VOrder;
                src.VehicleEdaDays = UiMessages.ConvI(VEda);
            }
            // A positive KVol replaces KeyVolume on both records before Tax is computed. Zero or a
            // negative value keeps the copied volume.
            if (KVol > 0)
            {
                if (Tgt.KeyVolume != KVol)
                {
                    Tgt.KeyVolume = KVol;
                    src.KeyVolume = KVol;
                }
            }
            // isNaiji selects the stamp. Naiji's call sets src.IDate and NaijiStatus, while
            // Execute's call sets CaseVolume to KeyVolume, stamps src.JDate and uses status 0.
            if (isNaiji)
            {
                src.IDate = AppGlobals.Today19S;
                Tgt.RStatus = SystemSettings.NaijiStatus;
            }
            else
            {
                Tgt.CaseVolume = Tgt.KeyVolume;
                src.JDate = AppGlobals.Today19S;
                Tgt.RStatus = 0;
            }
            // HDate, NDate and CDate all take the source HDate.
            Tgt.HDate = src.HDate;
            Tgt.NDate = src.HDate;
            Tgt.CDate = src.HDate;
            // Tax is Price × KeyVolume × TaxRate / 100 from the source, after any volume override.
            // For example, price 1000, volume 3 and rate 10 give 300.
            Tgt.Tax = src.Price * src.KeyVolume * src.TaxRate / 100;
            Tgt.JDate = AppGlobals.Today19S;
            Tgt.Hokan = r.Hokan;
            Tgt.DoSeiban = r.DoSeiban;
            Tgt.DoMultiplicity = r.DoMultiple;
            Tgt.LinkSlip = r.LinkSlip;
            Tgt.PSumi = "";
            Tgt.SalesOffice = TextExtensions.Substr(AppGlobals.MyUserName, 0, AppStartup.Network.BumoLen);
            // SkipDataKoushinFlg is cleared before DataKoushin, and the source row is updated
            // last, after the order write.
            Dh.SkipDataKoushinFlg = false;
            Dh.DataKoushin();
            src.Update(false, "");
        }

        /// <summary>
        /// [内示]：選択行の内示処理
        /// </summary>
        private void Naiji()
        {
            // With no selected text in the T month box the user is asked first, and a true MsgDlg
            // result ends the run.
            if (TextExtensions.isNull(CBoxMonthT.SelectedText))
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(43309) + "\r\n" + MessageTranslator.TransMsg(40242) + "\r\n" + MessageTranslator.TransMsg(40635) + "\r\n" + MessageTranslator.TransMsg(40562)))
                {
                    return;
                }
            }
            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(698));
                return;
            }
            // Several selected rows get one confirmation that shows the count. A single row is
            // rejected when IDate is already set; otherwise its code, order and date are shown.
            List<int> sl = MainDh.SelectedList(9);
            string sp;
            if (sl.Count > 1)
            {
                sp = MessageTranslator.TransMsg(40380) + "\r\n" + MessageTranslator.TransMsg(43310) + "\r\n" + MessageTranslator.TransMsg(30633) + sl.Count;
            }
            else
            {
                if (TextExtensions.isNotNull(MainData.IDate))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(40640) + "\r\n" + MessageTranslator.TransMsg(40641));
                    return;
                }
                sp = SqlHelper.MakeCodeSOrderEMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber) + MessageTranslator.TransMsg(40642) + MainData.NDate + MessageTranslator.TransMsg(40384) + "\r\n" + MessageTranslator.TransMsg(43310);
            }
            if (!UiMessages.MsgDlg(sp))
            {
                return;
            }
            // CanInputNoBaik and TextReadWrite are raised for the batch and restored in finally,
            // so CanInputNoBaik returns to its saved value even after a failure.
            bool sv = SystemSettings.CanInputNoBaik;
            AppGlobals.TextReadWrite = true;
            try
            {
                if ((sl.Count > 0))
                {
                    ClickInvoker.SetJReceFrm();
                    if (rr == null)
                    {
                        rr = new ReceManager(SystemSettings);
                    }
                    SystemSettings.CanInputNoBaik = true;
                    // Each row runs in its own transaction. Rows that already have IDate are
                    // skipped, and rows whose HDate fails IsInCale are reported (shown for one
                    // row, logged for several). The remaining rows are locked by code and copied
                    // as Naiji orders.
                    foreach (int Crnt in sl)
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(43311));
                        MainData.CurrentIndex = Crnt;
                        if (TextExtensions.isNull(MainData.IDate))
                        {
                            if (UiMessages.IsInCale(MainData.HDate))
                            {
                                SqlHelper.LockWithCode(MainData.Code, true);
                                TehaiData2Seikyuu(MainData, ClickInvoker.JReceFrm.MainDh, true, "", "", 0);
                            }
                            else
                            {
                                string s = MessageTranslator.TransMsg(43312);
                                if (sl.Count == 1)
                                {
                                    UiMessages.MsgS(s);
                                }
                                else
                                {
                                    AppStartup.Err.Log(s, SqlHelper.MakeCodeSOrderEBMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber, MainData.Portion));
                                }
                            }
                        }
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(43311));
                        SharedState.ErrF.Return(null);
                    }
                    UiMessages.MsgEnd();
                }
            }
            catch (Exception ex)
            {
                // An exception cancels the current row's edit and rolls back only that row's
                // transaction. Rows committed earlier in the loop stay committed, and the loop
                // stops.
                MainData.CancelEdit(true);
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(43311), ex);
            }
            finally
            {
                SystemSettings.CanInputNoBaik = sv;
                AppGlobals.TextReadWrite = false;
            }
        }

        /// <summary>
        /// [Event] 内示
        /// </summary>
        private void BtnNaiji_Click(object sender, System.EventArgs e)
        {
            Naiji();
        }

        /// <summary>
        /// [Event] 新しい指示番号の採番
        /// </summary>
        private void EditKakuteiVOrder_BtnClick(object sender, System.EventArgs e)
        {
            // The VOrder search button fills the box with a fresh number from GetSetLastOrder, the
            // same source TehaiData2Seikyuu uses when no order is given.
            EditKakuteiVOrder._StrVal = UiMessages.GetSetLastOrder(24, SystemSettings.MultiSetSrvcOrder);
        }

        /// <summary>
        /// [Event] 確定対象の絞込切替
        /// </summary>
        private void BtnKakutei_Click(object sender, System.EventArgs e)
        {
            // Turning the Kakutei filter on clears both month boxes, so it is not combined with a
            // month condition. Turning it off leaves the boxes as they are.
            if (BtnKakutei.Checked)
            {
                CBoxMonthT.Text = "";
                CBoxMonthA.Text = "";
            }
            Redisplay(0);
        }

        /// <summary>
        /// 移行先Frm Into
        /// 移行対象Db scr
        /// </summary>
        private void Execute(DataRowEditor scr, ReceOrderForm Into, string YoteiOrder, string YoteiEda, string KVol)
        {
            // KVol arrives as text from the panel, and ConvD turns it into the volume override
            // used below.
            decimal GaikaHendoVol = UiMessages.ConvD(KVol);
            DataHouseControl MainDh = Into.MainDh;
            // The Hiki fields on the target form are cleared first and are set again only on the
            // split-off path.
            Into.EditHikiOrder._StrVal = "";
            Into.EditHikiEda._StrVal = "";
            // A row with no VOrder gets a new order through TehaiData2Seikyuu, which also stamps
            // JDate and saves the row, so this path returns early.
            if (TextExtensions.isNull(scr.VOrder))
            {
                if (rr == null)
                {
                    rr = new ReceManager(SystemSettings);
                }
                TehaiData2Seikyuu(scr, MainDh, false, YoteiOrder, YoteiEda, GaikaHendoVol);
                return;
            }
            else
            {
                // Otherwise the linked order is loaded by VOrder and VehicleEdaDays. When it does
                // not exist a message is shown, and the row keeps its empty JDate.
                MainDh.Database.GetSQL(MainDh.SelectActStr + "\r\n" + MainDh.FromActStr + "\r\n where " + SqlHelper.MakeSOrderEStr(scr.VOrder, scr.VehicleEdaDays, ""));
                if (MainDh.Database.ExistRecord)
                {
                    // A positive override that differs from KeyVolume updates the order, its
                    // CaseVolume and the source before any status change.
                    if ((GaikaHendoVol > 0))
                    {
                        if (MainDh.Database.KeyVolume != GaikaHendoVol)
                        {
                            MainDh.Database.KeyVolume = GaikaHendoVol;
                            MainDh.Database.CaseVolume = MainDh.Database.KeyVolume;
                            scr.KeyVolume = MainDh.Database.KeyVolume;
                            MainDh.DataKoushin();
                        }
                    }
                    // When no target order is given, or the target equals the linked order, the
                    // existing order is finalised in place with status 0.
                    if (TextExtensions.isNull(YoteiOrder) || (YoteiOrder == scr.VOrder && YoteiEda == scr.VehicleEdaDays.ToString()))
                    {
                        MainDh.Database.RStatus = 0;
                        MainDh.Database.CaseVolume = MainDh.Database.KeyVolume;
                        MainDh.Database.SalesOffice = TextExtensions.Substr(AppGlobals.MyUserName, 0, AppStartup.Network.BumoLen);
                        MainDh.DataKoushin();
                    }
                    else
                    {
                        //受注引当
                        TReceRc r = ((ReceiptTableAccess)MainDh.Database).All;

                        // Otherwise the loaded order's values are kept in r, and a blank new row
                        // is added and filled from r. It then gets the requested order number, cut
                        // to OrderLen, and the parsed VEda. The Hiki fields keep the old link, and
                        // the source is pointed at the new order.
                        MainDh.Database.GetNoData();
                        MainDh.Database.AddRow(true);
                        ((ReceiptTableAccess)MainDh.Database).SetAll(r, 0);
                        Into.EditHikiOrder._StrVal = scr.VOrder;
                        Into.EditHikiEda._StrVal = scr.VehicleEdaDays.ToString();
                        MainDh.Database.SOrder = TextExtensions.Substr(YoteiOrder, 0, SystemSettings.OrderLen);
                        MainDh.Database.SlipNumber = UiMessages.ConvI(YoteiEda);
                        scr.VOrder = MainDh.Database.SOrder;
                        scr.VehicleEdaDays = MainDh.Database.SlipNumber;
                        MainDh.Database.CaseVolume = MainDh.Database.KeyVolume;
                        MainDh.Database.HVolume = 0;
                        // The copy starts with HVolume 0 and the NaijiKesikomi status.
                        MainDh.Database.RStatus = SystemSettings.NaijiKesikomi;
                        MainDh.Database.SalesOffice = TextExtensions.Substr(AppGlobals.MyUserName, 0, AppStartup.Network.BumoLen);
                        MainDh.SkipDataKoushinFlg = false;
                        // TextReadWrite is set false only around this DataKoushin and then back to
                        // true, the value Kakutei holds during its loop.
                        AppGlobals.TextReadWrite = false;
                        MainDh.DataKoushin();
                        AppGlobals.TextReadWrite = true;
                    }
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(40645) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(scr.Code, scr.VOrder, scr.VehicleEdaDays));
                    return;
                }
            }
            // Only the two update paths reach this point. The source row is stamped with today's
            // JDate and saved.
            scr.JDate = AppGlobals.Today19S;
            scr.Update(false, "");
        }

        /// <summary>
        /// 選択行の確定処理
        /// </summary>
        private void Kakutei(List<int> sr)
        {
            // TextReadWrite stays true for the whole loop and is cleared in finally. PnlKakutei is
            // closed on both success and failure.
            AppGlobals.TextReadWrite = true;
            try
            {
                if ((sr.Count > 0))
                {
                    ClickInvoker.SetJReceFrm();
                    // With several rows the panel values are cleared. Execute then gets a blank
                    // order, branch and volume, and each row keeps its own link and quantity.
                    if (sr.Count > 1)
                    {
                        EditKakuteiVOrder._StrVal = "";
                        EditKakuteiVEda._StrVal = "";
                        EditKakuteiKVol._StrVal = "";
                    }
                    foreach (int Crnt in sr)
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(35682));
                        MainData.CurrentIndex = Crnt;
                        if (TextExtensions.isNull(MainData.JDate))
                        {
                            // A row qualifies when it is the only one selected or already has
                            // DDate, and when it has a VOrder unless CanKakuteiSrvcNoNaiji is set.
                            // In a batch, rows without DDate are therefore skipped and logged.
                            if ((sr.Count == 1 || TextExtensions.isNotNull(MainData.DDate)) &&
                                (TextExtensions.isNotNull(MainData.VOrder) || SystemSettings.CanKakuteiSrvcNoNaiji))
                            {
                                SqlHelper.LockWithCode(MainData.Code, true);
                                Execute(MainData, ClickInvoker.JReceFrm, EditKakuteiVOrder._StrVal, EditKakuteiVEda._StrVal, EditKakuteiKVol._StrVal);
                            }
                            else
                            {
                                // A skipped row logs both messages when it lacks both DDate and
                                // VOrder.
                                if (TextExtensions.isNull(MainData.DDate))
                                {
                                    string s = MessageTranslator.TransMsg(40646);
                                    AppStartup.Err.Log(s, SqlHelper.MakeCodeSOrderEBMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber, MainData.Portion));
                                }
                                if (TextExtensions.isNull(MainData.VOrder) && !SystemSettings.CanKakuteiSrvcNoNaiji)
                                {
                                    string s = MessageTranslator.TransMsg(43313);
                                    AppStartup.Err.Log(s, SqlHelper.MakeCodeSOrderEBMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber, MainData.Portion));
                                }
                            }
                        }
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(35682));
                        SharedState.ErrF.Return(null);
                    }
                    PnlKakutei.Switch(-1);
                    UiMessages.MsgEnd();
                }
            }
            catch (Exception ex)
            {
                // A failure cancels the current edit and rolls back that row's transaction.
                // Earlier rows stay committed, and the rest are not processed.
                MainData.CancelEdit(true);
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(35682), ex);
            }
            finally
            {
                AppGlobals.TextReadWrite = false;
                PnlKakutei.Switch(-1);
            }
        }

        /// <summary>
        /// [Event] 受注確定
        /// </summary>
        private void BtnJuchuu_Click(object sender, System.EventArgs e)
        {
            // Without the Kakutei filter the user is asked first, and a true MsgDlg result ends
            // the run.
            if (!BtnKakutei.Checked)
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(40648) + "\r\n" + MessageTranslator.TransMsg(40242) + "\r\n" + MessageTranslator.TransMsg(40635) + "\r\n" + MessageTranslator.TransMsg(40562)))
                {
                    return;
                }
            }
            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(698));
                return;
            }
            // More than one selected row goes straight to Kakutei after a count confirmation,
            // without the panel. A single row is checked and then edited in PnlKakutei.
            List<int> sr = MainDh.SelectedList(1);
            if (sr.Count > 1)
            {
                string sp = MessageTranslator.TransMsg(43314) + "\r\n" + MessageTranslator.TransMsg(40650) + "\r\n" + MessageTranslator.TransMsg(30633) + sr.Count;
                if (!UiMessages.MsgDlg(sp))
                {
                    return;
                }
                Kakutei(sr);
                return;
            }
            // A single row is refused when it has no VOrder (unless CanKakuteiSrvcNoNaiji is set)
            // or already has JDate. A missing DDate only asks for confirmation.
            if (TextExtensions.isNull(MainData.VOrder) && !SystemSettings.CanKakuteiSrvcNoNaiji)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(43315) + "\r\n" + MessageTranslator.TransMsg(40641));
                return;
            }
            if (TextExtensions.isNotNull(MainData.JDate))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(40652) + "\r\n" + MessageTranslator.TransMsg(40641));
                return;
            }
            if (TextExtensions.isNull(MainData.DDate))
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(40855) + "\r\n" + MessageTranslator.TransMsg(40242) + "\r\n" + MessageTranslator.TransMsg(40635) + "\r\n" + MessageTranslator.TransMsg(40562)))
                {
                    return;
                }
            }
            // The panel is prefilled from the current row only if Switch leaves it visible.
            // BtnDo_Click then passes these values to Kakutei.
            PnlKakutei.Switch(EditKakuteiVOrder);
            if (PnlKakutei.Visible)
            {
                EditCode._StrVal = MainData.Code;
                EditKakuteiVOrder._StrVal = MainData.VOrder;
                EditKakuteiVEda._StrVal = MainData.VehicleEdaDays.ToString();
                EditKakuteiKVol._StrVal = MainData.KeyVolume.ToString();
            }
        }

        /// <summary>
        /// [Event] 確定パネルの実行
        /// </summary>
        private void BtnDo_Click(object sender, System.EventArgs e)
        {
            // The panel works on one row only. If the selection has changed to several rows
            // meanwhile, the panel is closed with a message.
            List<int> sr = MainDh.SelectedList(1);
            if (sr.Count == 1)
            {
                Kakutei(sr);
                return;
            }
            PnlKakutei.Switch(-1);
            UiMessages.MsgS(MessageTranslator.TransMsg(40654));
        }

        /// <summary>
        /// [Event] 確定パネルのキー入力
        /// </summary>
        private void EditOrder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the volume box clicks BtnDo through ClickInvoker.Click.
                ClickInvoker.Click(PnlKakutei.BtnDo, true);
            }
        }

        /// <summary>
        /// [Event] 延長パネルの表示
        /// </summary>
        private void BtnDel_Click(object sender, System.EventArgs e)
        {
            // Opening the panel resets the cutoff to today each time, while the month count keeps
            // its last value.
            PnlDel.Switch(EditDelKeiyakuNo);
            if (PnlDel.Visible)
            {
                EditDelKeiyakuNo._StrVal = UiMessages.ShowDateFormat(AppGlobals.Today19S);
            }
        }

        /// <summary>
        /// 抽出 yyMMdd まで
        /// </summary>
        private void Sibori(string yyMMdd)
        {
            // Loads rows that have a VOrder, no JDATE and an HDATE on or before the given date.
            // The date is converted with SetDateFormat before quoting.
            string s = " " + SqlHelper.IsNotNull("r.VORDER", false) + " and " + SqlHelper.IsNull("r.JDATE", false) + " and r.HDATE<=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(yyMMdd));
            MainDh.GetSiboriData(s, "", true);
        }

        /// <summary>
        /// [Event] 延長対象の抽出
        /// </summary>
        private void BtnSibori_Click(object sender, System.EventArgs e)
        {
            Sibori(EditDelKeiyakuNo._StrVal);
        }

        /// <summary>
        /// 内示データを削除し、日付を指定月数ずらす
        /// </summary>
        private void Jyouken_Shift(DataRowEditor src, int add)
        {
            // src must have a VOrder. Its order is loaded and must still have NaijiStatus;
            // otherwise Err.Exit is called with the code and order in the message.
            ClickInvoker.JReceFrm.MainDh.GetSiboriData(SqlHelper.MakeSOrderEStr(src.VOrder, src.VehicleEdaDays, ""), "", true);
            if (ClickInvoker.JReceFrm.MainData.RStatus != SystemSettings.NaijiStatus)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(43316) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(src.Code, src.VOrder, src.VehicleEdaDays));
            }
            // The order is deleted and the link fields and IDate are cleared, so Naiji can pick
            // the row up again. The caller saves src.
            ClickInvoker.JReceFrm.MainDh.DeleteRecord();
            src.VOrder = "";
            src.VehicleEdaDays = 0;
            src.IDate = "";
            // Each date is shifted by add months through CalcYYMM, and a fixed suffix is appended.
            // HDate's suffix includes SystemSettings.SrvcPrtsTeahaiDate.
            src.TDate = UiMessages.CalcYYMM(src.TDate, add) + "011";
            src.HDate = UiMessages.CalcYYMM(src.HDate, add) + SystemSettings.SrvcPrtsTeahaiDate + "1";
            src.YDate = UiMessages.CalcYYMM(src.YDate, add) + "011";
        }

        /// <summary>
        /// 延長:選択行
        /// </summary>
        private void BtnDel1_Click(object sender, System.EventArgs e)
        {
            // A single selected row without VOrder is refused. In a multi-row selection, rows
            // without VOrder are passed over silently.
            List<int> sr = MainDh.SelectedList(1);
            if (sr.Count == 1 && TextExtensions.isNull(MainData.VOrder))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(43317));
                return;
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(43318)))
            {
                return;
            }
            try
            {
                ClickInvoker.SetJReceFrm();
                int Add = UiMessages.ConvI(EditDelKakteiDate._StrVal);
                // Each row runs in its own transaction, so a failure keeps the rows already
                // shifted. Sibori reloads afterwards because the cleared VOrder takes the shifted
                // rows out of its result.
                foreach (int Crnt in sr)
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(43319));
                    MainData.CurrentIndex = Crnt;
                    if (TextExtensions.isNotNull(MainData.VOrder))
                    {
                        SqlHelper.LockWithCode(MainData.Code, true);
                        Jyouken_Shift(MainData, Add);
                        MainData.Update(false, "");
                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(43319));
                    SharedState.ErrF.Return(null);
                }
                Sibori(EditDelKeiyakuNo._StrVal);                //最新情報で抽出しなおし
                UiMessages.MsgEnd();
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(43319), ex);
            }
        }

        /// <summary>
        /// 延長:抽出した全件
        /// </summary>
        private void BtnDelAll_Click(object sender, System.EventArgs e)
        {
            // The list is reloaded first so the run covers the current rows, not a stale grid.
            // When no rows are found, a message ends the run.
            Sibori(EditDelKeiyakuNo._StrVal);                //最新情報で抽出しなおし
            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(30898));
                return;
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(43320)))
            {
                return;
            }
            try
            {
                // Unlike BtnDel1_Click, the whole run is one transaction, so a failure on any row
                // rolls back every shift.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(43319), true);
                ClickInvoker.SetJReceFrm();
                int Add = UiMessages.ConvI(EditDelKakteiDate._StrVal);
                // The do-while walks MainData with Next. The ExistRecord check above ensures there
                // is a row on the first pass.
                do
                {
                    if (TextExtensions.isNotNull(MainData.VOrder))
                    {
                        SqlHelper.LockWithCode(MainData.Code, true);
                        Jyouken_Shift(MainData, Add);
                        MainData.Update(false, "");
                    }
                } while (MainData.Next());
                SqlHelper.EndTrans(MessageTranslator.TransMsg(43319));
                Sibori(EditDelKeiyakuNo._StrVal);                //最新情報で抽出しなおし
                UiMessages.MsgEnd();
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(43319), ex);
            }
        }

        #endregion 基本データ操作メソッド

        /// <summary>
        /// Disposes the designer container only when disposing is true, then hands off to the base
        /// form.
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
        /// Designer layout that builds the toolbar, both panels and their edit boxes, and wires
        /// most click handlers. The month combo selection and key handlers, BtnDo and the edit-box
        /// handlers are attached in Each_Load instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReservationForm));
            this.BarShori = new StatefulToolStrip();
            this.BtnWithoutSeiban = new MacroButton(this.components);
            this.BtnSeiban = new MacroButton(this.components);
            this.BtnTehai = new MacroButton(this.components);
            this.CBoxMonthT = new System.Windows.Forms.ToolStripComboBox();
            this.BtnNaiji = new MacroButton(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnAnnai = new MacroButton(this.components);
            this.CBoxMonthA = new System.Windows.Forms.ToolStripComboBox();
            this.BtnMailNasi = new MacroButton(this.components);
            this.BtnMailAri = new MacroButton(this.components);
            this.BtnPrint = new MacroButton(this.components);
            this.BtnMail = new MacroButton(this.components);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnKakutei = new MacroButton(this.components);
            this.BtnJuchuu = new MacroButton(this.components);
            this.BtnDel = new MacroButton(this.components);
            this.PnlKakutei = new TransactionPanel();
            this.EditKakuteiVOrder = new EditDbControl();
            this.EditKakuteiVEda = new EditDbControl();
            this.EditKakuteiKVol = new EditDbControl();
            this.EditCode = new EditDbControl();
            this.PnlDel = new TransactionPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.EditDelKakteiDate = new EditDbControl();
            this.BtnDel1 = new MacroButton2();
            this.BtnSibori = new MacroButton2();
            this.label3 = new System.Windows.Forms.Label();
            this.BtnDelAll = new MacroButton2();
            this.label2 = new System.Windows.Forms.Label();
            this.EditDelKeiyakuNo = new EditDbControl();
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
            this.BarShori.SuspendLayout();
            this.PnlKakutei.SuspendLayout();
            this.PnlDel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarShori);
            this.PnlHeader.Controls.SetChildIndex(this.BarShori, 0);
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
            // BarShori
            // 
            this.BarShori._AllUpOnClosing = false;
            this.BarShori.ClickThrough = false;
            this.BarShori.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShori.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnWithoutSeiban,
            this.BtnSeiban,
            this.BtnTehai,
            this.CBoxMonthT,
            this.BtnNaiji,
            this.toolStripSeparator1,
            this.BtnAnnai,
            this.CBoxMonthA,
            this.BtnMailNasi,
            this.BtnMailAri,
            this.BtnPrint,
            this.BtnMail,
            this.toolStripSeparator2,
            this.BtnKakutei,
            this.BtnJuchuu,
            this.BtnDel});
            this.BarShori.Location = new System.Drawing.Point(373, 2);
            this.BarShori.Name = "BarShori";
            this.BarShori.Size = new System.Drawing.Size(761, 25);
            this.BarShori.TabIndex = 24;
            this.BarShori.Text = "BarShori";
            // 
            // BtnWithoutSeiban
            // 
            this.BtnWithoutSeiban._WriteSelectedRows = true;
            this.BtnWithoutSeiban.AccessibleName = "";
            this.BtnWithoutSeiban.CheckOnClick = true;
            this.BtnWithoutSeiban.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnWithoutSeiban.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnWithoutSeiban.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnWithoutSeiban.Name = "BtnFMRP";
            this.BtnWithoutSeiban.Size = new System.Drawing.Size(42, 22);
            this.BtnWithoutSeiban.Text = "FMRP";
            this.BtnWithoutSeiban.ToolTipText = MessageTranslator.TransMsg(40746);
            this.BtnWithoutSeiban.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // BtnSeiban
            // 
            this.BtnSeiban._WriteSelectedRows = true;
            this.BtnSeiban.AccessibleName = "";
            this.BtnSeiban.CheckOnClick = true;
            this.BtnSeiban.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSeiban.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSeiban.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSeiban.Name = "BtnSeiban";
            this.BtnSeiban.Size = new System.Drawing.Size(35, 22);
            this.BtnSeiban.Text = MessageTranslator.TransMsg(2277);
            this.BtnSeiban.ToolTipText = MessageTranslator.TransMsg(40747);
            this.BtnSeiban.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // BtnTehai
            // 
            this.BtnTehai._WriteSelectedRows = true;
            this.BtnTehai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTehai.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnTehai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTehai.Image")));
            this.BtnTehai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTehai.Name = "BtnTehai";
            this.BtnTehai.Size = new System.Drawing.Size(59, 22);
            this.BtnTehai.Text = MessageTranslator.TransMsg(43325);
            this.BtnTehai.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // CBoxMonthT
            // 
            this.CBoxMonthT.Name = "CBoxMonthT";
            this.CBoxMonthT.Size = new System.Drawing.Size(80, 25);
            this.CBoxMonthT.ToolTipText = MessageTranslator.TransMsg(43326);
            this.CBoxMonthT.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // BtnNaiji
            // 
            this.BtnNaiji._WriteSelectedRows = true;
            this.BtnNaiji.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNaiji.ForeColor = System.Drawing.Color.Maroon;
            this.BtnNaiji.Image = ((System.Drawing.Image)(resources.GetObject("BtonNaiji.Image")));
            this.BtnNaiji.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNaiji.Name = "BtonNaiji";
            this.BtnNaiji.Size = new System.Drawing.Size(59, 22);
            this.BtnNaiji.Text = MessageTranslator.TransMsg(43311);
            this.BtnNaiji.Click += new System.EventHandler(this.BtnNaiji_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // BtnAnnai
            // 
            this.BtnAnnai._WriteSelectedRows = true;
            this.BtnAnnai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnAnnai.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnAnnai.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnai.Image")));
            this.BtnAnnai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAnnai.Name = "BtnAnnai";
            this.BtnAnnai.Size = new System.Drawing.Size(35, 22);
            this.BtnAnnai.Text = MessageTranslator.TransMsg(43327);
            this.BtnAnnai.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // CBoxMonthA
            // 
            this.CBoxMonthA.Name = "CBoxMonthA";
            this.CBoxMonthA.Size = new System.Drawing.Size(80, 25);
            this.CBoxMonthA.ToolTipText = MessageTranslator.TransMsg(40367);
            // 
            // BtnMailNasi
            // 
            this.BtnMailNasi._WriteSelectedRows = true;
            this.BtnMailNasi.AccessibleName = "ML";
            this.BtnMailNasi.CheckOnClick = true;
            this.BtnMailNasi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMailNasi.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMailNasi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMailNasi.Name = "BtnMailNasi";
            this.BtnMailNasi.Size = new System.Drawing.Size(59, 22);
            this.BtnMailNasi.Text = MessageTranslator.TransMsg(37057);
            this.BtnMailNasi.ToolTipText = MessageTranslator.TransMsg(43328);
            this.BtnMailNasi.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // BtnMailAri
            // 
            this.BtnMailAri._WriteSelectedRows = true;
            this.BtnMailAri.AccessibleName = "ML";
            this.BtnMailAri.CheckOnClick = true;
            this.BtnMailAri.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMailAri.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMailAri.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMailAri.Name = "BtnMailAri";
            this.BtnMailAri.Size = new System.Drawing.Size(61, 22);
            this.BtnMailAri.Text = MessageTranslator.TransMsg(38825);
            this.BtnMailAri.ToolTipText = MessageTranslator.TransMsg(43329);
            this.BtnMailAri.Click += new System.EventHandler(this.BtnFilter_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint._WriteSelectedRows = true;
            this.BtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrint.ForeColor = System.Drawing.Color.Maroon;
            this.BtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrint.Image")));
            this.BtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrint.Name = "BtnPrint";
            this.BtnPrint.Size = new System.Drawing.Size(35, 22);
            this.BtnPrint.Text = MessageTranslator.TransMsg(1936);
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // BtnMail
            // 
            this.BtnMail._WriteSelectedRows = true;
            this.BtnMail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMail.ForeColor = System.Drawing.Color.Maroon;
            this.BtnMail.Image = ((System.Drawing.Image)(resources.GetObject("BtnMail.Image")));
            this.BtnMail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMail.Name = "BtnMail";
            this.BtnMail.Size = new System.Drawing.Size(35, 22);
            this.BtnMail.Text = MessageTranslator.TransMsg(36465);
            this.BtnMail.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnKakutei
            // 
            this.BtnKakutei._WriteSelectedRows = true;
            this.BtnKakutei.AccessibleName = "ML";
            this.BtnKakutei.CheckOnClick = true;
            this.BtnKakutei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKakutei.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKakutei.Image = ((System.Drawing.Image)(resources.GetObject("BtnKakutei.Image")));
            this.BtnKakutei.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKakutei.Name = "BtnKakutei";
            this.BtnKakutei.Size = new System.Drawing.Size(35, 22);
            this.BtnKakutei.Text = MessageTranslator.TransMsg(8263);
            this.BtnKakutei.ToolTipText = MessageTranslator.TransMsg(40659);
            this.BtnKakutei.Click += new System.EventHandler(this.BtnKakutei_Click);
            // 
            // BtnJuchuu
            // 
            this.BtnJuchuu._WriteSelectedRows = true;
            this.BtnJuchuu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnJuchuu.ForeColor = System.Drawing.Color.Maroon;
            this.BtnJuchuu.Image = ((System.Drawing.Image)(resources.GetObject("BtnJuchuu.Image")));
            this.BtnJuchuu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnJuchuu.Name = "BtnJuchuu";
            this.BtnJuchuu.Size = new System.Drawing.Size(59, 22);
            this.BtnJuchuu.Text = MessageTranslator.TransMsg(40660);
            this.BtnJuchuu.Click += new System.EventHandler(this.BtnJuchuu_Click);
            // 
            // BtnDel
            // 
            this.BtnDel._WriteSelectedRows = true;
            this.BtnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDel.Image = ((System.Drawing.Image)(resources.GetObject("BtnDel.Image")));
            this.BtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new System.Drawing.Size(59, 22);
            this.BtnDel.Text = MessageTranslator.TransMsg(43330);
            this.BtnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // PnlKakutei
            // 
            this.PnlKakutei._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.PnlKakutei._BtnDoText = MessageTranslator.TransMsg(3988);
            this.PnlKakutei._CanClose = true;
            this.PnlKakutei._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.PnlKakutei._HeaderText = MessageTranslator.TransMsg(40661);
            this.PnlKakutei.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlKakutei.Controls.Add(this.EditKakuteiVOrder);
            this.PnlKakutei.Controls.Add(this.EditKakuteiVEda);
            this.PnlKakutei.Controls.Add(this.EditKakuteiKVol);
            this.PnlKakutei.Controls.Add(this.EditCode);
            this.PnlKakutei.Location = new System.Drawing.Point(403, 135);
            this.PnlKakutei.MinimumSize = new System.Drawing.Size(100, 28);
            this.PnlKakutei.Name = "PnlKakutei";
            this.PnlKakutei.OriginalHeight = 0;
            this.PnlKakutei.Size = new System.Drawing.Size(348, 170);
            this.PnlKakutei.TabIndex = 43;
            this.PnlKakutei.Visible = false;
            // 
            // EditKakuteiVOrder
            // 
            this.EditKakuteiVOrder._BackColor = System.Drawing.Color.White;
            this.EditKakuteiVOrder._BxLeft = 123;
            this.EditKakuteiVOrder._Caption = MessageTranslator.TransMsg(40662);
            this.EditKakuteiVOrder._DataField = "";
            this.EditKakuteiVOrder._DspOrder = 0;
            this.EditKakuteiVOrder._FieldType = AppGlobals.TFieldType.ftString;
            this.EditKakuteiVOrder._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditKakuteiVOrder._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditKakuteiVOrder._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditKakuteiVOrder._MaxLen = 0;
            this.EditKakuteiVOrder._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditKakuteiVOrder._OrgBxWidth = 0;
            this.EditKakuteiVOrder._OrgReadOnly = false;
            this.EditKakuteiVOrder._PullDownList = "";
            this.EditKakuteiVOrder._ReadOnly = false;
            this.EditKakuteiVOrder._RowCount = 0;
            this.EditKakuteiVOrder._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
            this.EditKakuteiVOrder._StrVal = "";
            this.EditKakuteiVOrder._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditKakuteiVOrder._UseSearchBtn = true;
            this.EditKakuteiVOrder.BackColor = System.Drawing.SystemColors.Control;
            this.EditKakuteiVOrder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditKakuteiVOrder.Location = new System.Drawing.Point(30, 83);
            this.EditKakuteiVOrder.Name = "EditVOrder";
            this.EditKakuteiVOrder.Size = new System.Drawing.Size(290, 20);
            this.EditKakuteiVOrder.TabIndex = 3;
            // 
            // EditKakuteiVEda
            // 
            this.EditKakuteiVEda._BackColor = System.Drawing.Color.White;
            this.EditKakuteiVEda._BxLeft = 123;
            this.EditKakuteiVEda._Caption = MessageTranslator.TransMsg(40663);
            this.EditKakuteiVEda._DataField = "";
            this.EditKakuteiVEda._DspOrder = 0;
            this.EditKakuteiVEda._FieldType = AppGlobals.TFieldType.ftInteger;
            this.EditKakuteiVEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditKakuteiVEda._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditKakuteiVEda._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditKakuteiVEda._MaxLen = 0;
            this.EditKakuteiVEda._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditKakuteiVEda._OrgBxWidth = 0;
            this.EditKakuteiVEda._OrgReadOnly = false;
            this.EditKakuteiVEda._PullDownList = "";
            this.EditKakuteiVEda._ReadOnly = false;
            this.EditKakuteiVEda._RowCount = 0;
            this.EditKakuteiVEda._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            this.EditKakuteiVEda._StrVal = "";
            this.EditKakuteiVEda._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditKakuteiVEda._UseSearchBtn = true;
            this.EditKakuteiVEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditKakuteiVEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditKakuteiVEda.Location = new System.Drawing.Point(30, 109);
            this.EditKakuteiVEda.Name = "EditVEda";
            this.EditKakuteiVEda.Size = new System.Drawing.Size(290, 20);
            this.EditKakuteiVEda.TabIndex = 4;
            // 
            // EditKakuteiKVol
            // 
            this.EditKakuteiKVol._BackColor = System.Drawing.Color.White;
            this.EditKakuteiKVol._BxLeft = 123;
            this.EditKakuteiKVol._Caption = MessageTranslator.TransMsg(34643);
            this.EditKakuteiKVol._DataField = "";
            this.EditKakuteiKVol._DspOrder = 0;
            this.EditKakuteiKVol._FieldType = AppGlobals.TFieldType.ftDecimal;
            this.EditKakuteiKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditKakuteiKVol._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditKakuteiKVol._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditKakuteiKVol._MaxLen = 0;
            this.EditKakuteiKVol._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditKakuteiKVol._OrgBxWidth = 0;
            this.EditKakuteiKVol._OrgReadOnly = false;
            this.EditKakuteiKVol._PullDownList = "";
            this.EditKakuteiKVol._ReadOnly = false;
            this.EditKakuteiKVol._RowCount = 0;
            this.EditKakuteiKVol._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            this.EditKakuteiKVol._StrVal = "";
            this.EditKakuteiKVol._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditKakuteiKVol._UseSearchBtn = true;
            this.EditKakuteiKVol.BackColor = System.Drawing.SystemColors.Control;
            this.EditKakuteiKVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditKakuteiKVol.Location = new System.Drawing.Point(30, 135);
            this.EditKakuteiKVol.Name = "EditCVol";
            this.EditKakuteiKVol.Size = new System.Drawing.Size(290, 20);
            this.EditKakuteiKVol.TabIndex = 5;
            // 
            // EditCode
            // 
            this.EditCode._BackColor = System.Drawing.Color.FromArgb(187, 194, 202);
            this.EditCode._BxLeft = 123;
            this.EditCode._Caption = MessageTranslator.TransMsg(1739);
            this.EditCode._DataField = "";
            this.EditCode._DspOrder = 0;
            this.EditCode._FieldType = AppGlobals.TFieldType.ftString;
            this.EditCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditCode._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditCode._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCode._MaxLen = 0;
            this.EditCode._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCode._OrgBxWidth = 0;
            this.EditCode._OrgReadOnly = false;
            this.EditCode._PullDownList = "";
            this.EditCode._ReadOnly = true;
            this.EditCode._RowCount = 0;
            this.EditCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditCode._StrVal = "";
            this.EditCode._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditCode._UseSearchBtn = true;
            this.EditCode.BackColor = System.Drawing.SystemColors.Control;
            this.EditCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditCode.Location = new System.Drawing.Point(30, 52);
            this.EditCode.Name = "EditCode";
            this.EditCode.Size = new System.Drawing.Size(290, 20);
            this.EditCode.TabIndex = 6;
            // 
            // PnlDel
            // 
            this.PnlDel._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.PnlDel._BtnDoText = MessageTranslator.TransMsg(3852);
            this.PnlDel._CanClose = true;
            this.PnlDel._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.PnlDel._HeaderText = MessageTranslator.TransMsg(43319);
            this.PnlDel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlDel.Controls.Add(this.label4);
            this.PnlDel.Controls.Add(this.EditDelKakteiDate);
            this.PnlDel.Controls.Add(this.BtnDel1);
            this.PnlDel.Controls.Add(this.BtnSibori);
            this.PnlDel.Controls.Add(this.label3);
            this.PnlDel.Controls.Add(this.BtnDelAll);
            this.PnlDel.Controls.Add(this.label2);
            this.PnlDel.Controls.Add(this.EditDelKeiyakuNo);
            this.PnlDel.Location = new System.Drawing.Point(64, 54);
            this.PnlDel.MinimumSize = new System.Drawing.Size(100, 28);
            this.PnlDel.Name = "PnlDel";
            this.PnlDel.OriginalHeight = 0;
            this.PnlDel.Size = new System.Drawing.Size(364, 276);
            this.PnlDel.TabIndex = 44;
            this.PnlDel.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(64, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(250, 24);
            this.label4.TabIndex = 13;
            this.label4.Text = MessageTranslator.TransMsg(40749);
            // 
            // EditDelKakteiDate
            // 
            this.EditDelKakteiDate._BackColor = System.Drawing.Color.White;
            this.EditDelKakteiDate._BxLeft = 170;
            this.EditDelKakteiDate._Caption = MessageTranslator.TransMsg(43331);
            this.EditDelKakteiDate._DataField = "";
            this.EditDelKakteiDate._DspOrder = 0;
            this.EditDelKakteiDate._FieldType = AppGlobals.TFieldType.ftInteger;
            this.EditDelKakteiDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDelKakteiDate._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditDelKakteiDate._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDelKakteiDate._MaxLen = 0;
            this.EditDelKakteiDate._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDelKakteiDate._OrgBxWidth = 120;
            this.EditDelKakteiDate._OrgReadOnly = false;
            this.EditDelKakteiDate._PullDownList = "";
            this.EditDelKakteiDate._ReadOnly = false;
            this.EditDelKakteiDate._RowCount = 0;
            this.EditDelKakteiDate._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
            this.EditDelKakteiDate._StrVal = "12";
            this.EditDelKakteiDate._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditDelKakteiDate._UseSearchBtn = true;
            this.EditDelKakteiDate.BackColor = System.Drawing.SystemColors.Control;
            this.EditDelKakteiDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDelKakteiDate.Location = new System.Drawing.Point(34, 105);
            this.EditDelKakteiDate.Name = "EditKousinn";
            this.EditDelKakteiDate.Size = new System.Drawing.Size(290, 20);
            this.EditDelKakteiDate.TabIndex = 12;
            // 
            // BtnDel1
            // 
            this.BtnDel1.Location = new System.Drawing.Point(249, 225);
            this.BtnDel1.Name = "BtnDel1";
            this.BtnDel1.Size = new System.Drawing.Size(75, 23);
            this.BtnDel1.TabIndex = 11;
            this.BtnDel1.Text = MessageTranslator.TransMsg(3772);
            this.BtnDel1.UseVisualStyleBackColor = true;
            this.BtnDel1.Click += new System.EventHandler(this.BtnDel1_Click);
            // 
            // BtnSibori
            // 
            this.BtnSibori.Location = new System.Drawing.Point(144, 225);
            this.BtnSibori.Name = "BtnSibori";
            this.BtnSibori.Size = new System.Drawing.Size(75, 23);
            this.BtnSibori.TabIndex = 10;
            this.BtnSibori.Text = MessageTranslator.TransMsg(29067);
            this.BtnSibori.UseVisualStyleBackColor = true;
            this.BtnSibori.Click += new System.EventHandler(this.BtnSibori_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 195);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(163, 24);
            this.label3.TabIndex = 9;
            this.label3.Text = MessageTranslator.TransMsg(40751);
            // 
            // BtnDelAll
            // 
            this.BtnDelAll.Location = new System.Drawing.Point(249, 164);
            this.BtnDelAll.Name = "BtnDelAll";
            this.BtnDelAll.Size = new System.Drawing.Size(75, 23);
            this.BtnDelAll.TabIndex = 8;
            this.BtnDelAll.Text = MessageTranslator.TransMsg(40752);
            this.BtnDelAll.UseVisualStyleBackColor = true;
            this.BtnDelAll.Click += new System.EventHandler(this.BtnDelAll_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(64, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(228, 24);
            this.label2.TabIndex = 7;
            this.label2.Text = MessageTranslator.TransMsg(43332);
            // 
            // EditDelKeiyakuNo
            // 
            this.EditDelKeiyakuNo._BackColor = System.Drawing.Color.White;
            this.EditDelKeiyakuNo._BxLeft = 170;
            this.EditDelKeiyakuNo._Caption = MessageTranslator.TransMsg(40754);
            this.EditDelKeiyakuNo._DataField = "";
            this.EditDelKeiyakuNo._DspOrder = 0;
            this.EditDelKeiyakuNo._FieldType = AppGlobals.TFieldType.ftString;
            this.EditDelKeiyakuNo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDelKeiyakuNo._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditDelKeiyakuNo._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDelKeiyakuNo._MaxLen = 0;
            this.EditDelKeiyakuNo._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDelKeiyakuNo._OrgBxWidth = 120;
            this.EditDelKeiyakuNo._OrgReadOnly = false;
            this.EditDelKeiyakuNo._PullDownList = "";
            this.EditDelKeiyakuNo._ReadOnly = false;
            this.EditDelKeiyakuNo._RowCount = 0;
            this.EditDelKeiyakuNo._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
            this.EditDelKeiyakuNo._StrVal = "";
            this.EditDelKeiyakuNo._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditDelKeiyakuNo._UseSearchBtn = true;
            this.EditDelKeiyakuNo.BackColor = System.Drawing.SystemColors.Control;
            this.EditDelKeiyakuNo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDelKeiyakuNo.Location = new System.Drawing.Point(34, 50);
            this.EditDelKeiyakuNo.Name = "EditDelHDate";
            this.EditDelKeiyakuNo.Size = new System.Drawing.Size(290, 20);
            this.EditDelKeiyakuNo.TabIndex = 6;
            // 
            // ReservationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Controls.Add(this.PnlDel);
            this.Controls.Add(this.PnlKakutei);
            this.Name = "VRsrv";
            this.Text = "VRsrv";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.PnlKakutei, 0);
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
            this.Controls.SetChildIndex(this.PnlDel, 0);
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
            this.BarShori.ResumeLayout(false);
            this.BarShori.PerformLayout();
            this.PnlKakutei.ResumeLayout(false);
            this.PnlKakutei.PerformLayout();
            this.PnlDel.ResumeLayout(false);
            this.PnlDel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Exposes this form's runtime type through a static field.
        /// </summary>
        public static Type FormType = typeof(ReservationForm);
    }
}
