/*
 * Drives an order-entry screen over the slip table. At load it sets up toolbars, a split panel
 * with a stock grid and a preceding-process grid, scroll deferral, auto-refresh and drag-and-drop.
 * Grid events and buttons then refresh these views. The start and withdraw actions in Chakushu
 * stamp or clear BDATE/BTIME on slip rows and move the order's open allocation quantity into or
 * out of CHAKUSHUZAIK, all in one transaction. SetNorma spends each vendor's remaining NORMA
 * capacity over the listed rows to fill KARIVOL. Dragging a row rewrites WATRN, which orders the
 * grid while BtnOrder is checked. Shared state lives in static fields and in the current index of
 * MainData, which several methods reposition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {

    public class ASingForm : InputForm {

        public static Type FormType = typeof(ASingForm);

        public static ASingForm ASingFrm = null; //  フォーム

        public static DataRowEditor CanData = null;  // 着手可能数の拡張データ

        public static bool ssShowCanStartOnShow = false;  // 着手可能数データの表示
        public static bool WritenCanStart = false;   // 着手可能数データの処理有
        public static bool ssDoKarisuuSaisyuukei = false;  // 仮用再集計処理
        public static bool ssPrintOnlyGenp = false;  // 原品のみ印刷
        public static int ssPrnPickKikan = 0;  // ピッキングリストの印刷

        public static int ttColorStart = 0;

        public static int ttColorChar = 0;

        /// <summary>
        /// Set from SystemSettings.MySelectVendor by both MyVendorNameSet and SetNorma. An empty
        /// value means no own vendor is chosen. That widens the vendor conditions in SetNorma and
        /// makes MyVendorNameSet show a red not-set caption.
        /// </summary>
        public static string MyVendorName = "";

        public static string ttColorP = "";

        public ASingForm() {
            // The Widget is stored in this class's FrmLib, in Lib and in the base class's FrmLib.
            // The field declared below hides the inherited one, so without the explicit base
            // assignment the base code would keep its own unset copy.
            InitializeComponent();
            FrmLib = new Widget();
            Lib = FrmLib;
            base.FrmLib = FrmLib;  // 基底クラスのインスタンスにもセットする
        }

        public static ASingForm Instance;

        /// <summary>
        /// Hides the inherited FrmLib with a Widget-typed field. The constructor points both fields
        /// at the same object.
        /// </summary>
        public new Widget FrmLib;

        /// <summary>
        /// Upper grid of the split panel. DoSelectZaikData fills it, and moving its current row
        /// reloads the lower grid through On_AfterScroll.
        /// </summary>
        public DataHouseControl StockDataHandler;
        /// <summary>
        /// Lower grid of the split panel. DoSelectMaeKoutSQL fills it with slip rows for the stock
        /// grid's current CODE.
        /// </summary>
        public DataHouseControl PreOutDataHandler;


        // ロード時処理 for LoadingThread
        public override void Each_Load(Object sender, EventArgs e) {
            // Returns before any query or handler hookup when the form is hosted by the designer.
            if (DesignMode) { return; }

            // The base load runs before the form-specific setup, which reads MainDh, ActiveDh and
            // SystemSettings.
            base.Each_Load(sender, e);

            /* *** TxSelectへ渡すパラメータ設定 *** */
            partsSearcher = new PartsSearcher(SystemSettings.Search255NoFMRP);

            /* *** 引き落しクラス *** */
            slipProcessor = new AlneNix.SlipProcessor(SystemSettings);

            /* 仮用枚数未入力 = 0 の機能 開始 ----- */
            if (!SystemSettings.DoKarisuuNorma0) {
                // When DoKarisuuNorma0 is off, the production date box is emptied and locked.
                // SetNorma then always reads an empty PDateK.
                EditSakuseiDate.Text = "";
                EditSakuseiDate.ReadOnly = true;
                EditSakuseiDate.BackColor = AppGlobals.ReadOnlyColor;
                SetHint(EditSakuseiDate, MessageTranslator.TransMsg(15277) + "\r\n" + MessageTranslator.TransMsg(15278));
            }
            /* 仮用枚数未入力 = 0 の機能 終了 ----- */

            // 自社コードで選択ボタン初期化
            BtnMyVendor.Text = GetMySelectVendor();
            BtnMyVendor.ToolTipText = UiMessages.MakeSetteiMsg_withRoot(MessageTranslator.TransMsg(32658), AppStartup.Pipeline.MySelectVendor, MessageTranslator.TransMsg(29033), true);
            // Queries the section table to fill lblMyVendor and the capacity caption lblCapa, and
            // may insert lblCapa into BarTitle.
            MyVendorNameSet();

            /* 着手可能数表示 開始 ----- */
            SetAllDh(ref StockDataHandler, null, 6, null, false, null, null, null, false, true);
            StockDataHandler.Navigator.Visible = true;
            // The stock grid's navigator is shown but without its nvAdd button, so no row can be
            // added from it.
            StockDataHandler.DelNaviButton(new MacroButton[] { StockDataHandler.nvAdd });

            SetAllDh(ref PreOutDataHandler, null, 7, null, false, null, null, null, false, true);
            StockDataHandler.Navigator.Visible = false;

            // Places the stock grid in the top half of the split panel and the preceding-process
            // grid in the content half.
            ClickInvoker.SetFill(StockDataHandler.Grid, DblPanelMaeKout.topPanel);
            ClickInvoker.SetFill(PreOutDataHandler.Grid, DblPanelMaeKout.contentPanel);

            // TBtnMaeKout both switches the split panel and reloads the stock grid through the
            // shared handler.
            TBtnMaeKout.Click += DoSelectMaeKout_Click;
            /* 着手可能数表示 終了 ----- */

            /* 前工程表示のボタン 開始 ----------------------------- */
            LblSpc_0.Text = MessageTranslator.TransMsg(33397);
            LblSpc_0.ForeColor = SystemColors.ControlText;
            LblSpc_1.Text = " ";
            LblSpc_2.Text = " ";
            LblSpc_3.Text = MessageTranslator.TransMsg(33398);
            LblSpc_3.ForeColor = SystemColors.ControlText;
            LblSpc_3.ForeColor = Color.Black;

            LblSpc_4.Text = " ";

            // BtnFusoku, BtnCheckNDate and BtnCheckAll share DoSelectMaeKout_Click. CheckOnClick
            // turns each into a toggle whose Checked state DoSelectZaikData reads when it builds
            // its query.
            BtnFusoku.Text = MessageTranslator.TransMsg(33399);
            BtnFusoku.ToolTipText = MessageTranslator.TransMsg(33400);
            BtnFusoku.CheckOnClick = true;
            BtnFusoku.Click += DoSelectMaeKout_Click;

            BtnCheckNDate.Text = MessageTranslator.TransMsg(33401);
            BtnCheckNDate.ToolTipText = MessageTranslator.TransMsg(33402);
            BtnCheckNDate.CheckOnClick = true;
            BtnCheckNDate.Click += DoSelectMaeKout_Click;

            BtnCheckAll.Text = MessageTranslator.TransMsg(33403);
            BtnCheckAll.ToolTipText = MessageTranslator.TransMsg(33404);
            BtnCheckAll.CheckOnClick = true;
            BtnCheckAll.Click += DoSelectMaeKout_Click;

            // BtnDI00 and BtnDI01 only change the lower grid's filter, so their handler reloads
            // the preceding-process rows without querying stock again.
            BtnDI00.Text = MessageTranslator.TransMsg(33405);
            BtnDI00.ToolTipText = MessageTranslator.TransMsg(33406);
            BtnDI00.CheckOnClick = true;
            BtnDI00.Click += DoSelectMaeKout_BtnFusoku_Click;

            BtnDI01.Text = MessageTranslator.TransMsg(33407);
            BtnDI01.ToolTipText = MessageTranslator.TransMsg(33408);
            BtnDI01.CheckOnClick = true;
            BtnDI01.Click += DoSelectMaeKout_BtnFusoku_Click;

            // Items are inserted at header positions 7 to 17 in this order, each insert shifting
            // the later ones. The header must already hold at least seven items, or Insert throws.
            DblPanelMaeKout.Header.Items.Insert(7, LblSpc_0);
            DblPanelMaeKout.Header.Items.Insert(8, BtnFusoku);
            DblPanelMaeKout.Header.Items.Insert(9, LblSpc_1);
            DblPanelMaeKout.Header.Items.Insert(10, BtnCheckNDate);
            DblPanelMaeKout.Header.Items.Insert(11, LblSpc_2);
            DblPanelMaeKout.Header.Items.Insert(12, BtnCheckAll);
            DblPanelMaeKout.Header.Items.Insert(13, LblKugiri);
            DblPanelMaeKout.Header.Items.Insert(14, LblSpc_3);
            DblPanelMaeKout.Header.Items.Insert(15, BtnDI00);
            DblPanelMaeKout.Header.Items.Insert(16, LblSpc_4);
            DblPanelMaeKout.Header.Items.Insert(17, BtnDI01);
            /* 前工程表示のボタン 終了 ----------------------------- */

            /* 単独の印刷ボタン 開始 ------------------------------ */
            BtnOneSlip.Text = MessageTranslator.TransMsg(3846);
            BtnOneSlip.ToolTipText = MessageTranslator.TransMsg(618);
            BtnOneSlip.CheckOnClick = false;
            // The single-slip print button is enabled only when AppStartup.Opt.Singouki is set.
            BtnOneSlip.Enabled = AppStartup.Opt.Singouki;

            BtnOneSlip.Click += BtnOneSlip_Click;
            BarDousa.Items.Add(BtnOneSlip);
            /* 単独の印刷ボタン 終了 ------------------------------ */

            // 予定表は在庫が見えないと引き当て間違いの恐れあり
            for (int i = 0; i < MainDh.Grid.ColumnCount; i++) {
                if (AppStartup.Teigi.GetTable(AppStartup.SlipTbl).GetField(MainDh.Grid.Columns[i].DataPropertyName).isUserField) {
                    MainDh.SetReadOnlyAndColor(true, false, true, false, MainDh.Grid.Columns[i].DataPropertyName);
                }
            }

            MainDh.SetReadOnlyAndColor("DENGON", false);
            MainDh.SetReadOnlyAndColor("NOTE", false);
            MainDh.SetReadOnlyAndColor("WATRN", false);

            // A wheel event sets f_UpDown and enables delayTimer, so SIGNAL recoloring in
            // On_CalcFields waits until _Tick runs about 250 ms later.
            ActiveDh.Grid.MouseWheel += sprtMain_MouseWheel;
            // Finds the grid's own vertical scrollbar among its child controls, so that dragging
            // the thumb also suppresses recoloring until EndScroll.
            foreach (Control c in MainDh.Grid.Controls) {
                if (c is VScrollBar) {
                    scrollBar = (VScrollBar)c;
                    scrollBar.Scroll += ASingFrm_MouseWheel;
                }
            }

            // _Tick ends the wheel deferral: it stops the timer, clears f_UpDown and recalculates
            // once.
            delayTimer.Tick += _Tick;

            /* 自動更新 開始 */
            if (SystemSettings.ASingAutoKoushin != 0) {
                Timer tx = new Timer(components);
                tx.Interval = (SystemSettings.ASingAutoKoushin * 1000);
                tx.Tick += tx_Tick;

                tx.Enabled = true;
            }
            /* 自動更新 終了 */

            /* 表示順変更の為のドラッグ＆ドロップ 設定 開始 ----- */
            gv = MainDh.Grid;
            gv.AllowDrop = true;

            gv.MouseDown += sprtMain_MouseDown;
            gv.MouseMove += sprtMain_MouseMove;
            gv.DragOver += sprtMain_DragOver;
            gv.DragDrop += sprtMain_DragDrop;
            /* 表示順変更の為のドラッグ＆ドロップ  設定 終了 ----- */
        }

        /// <summary>
        /// Scroll handler for the grid's scrollbar. While the thumb moves, f_UpDown keeps
        /// On_CalcFields from coloring rows. On EndScroll the flag is cleared and the calculated
        /// fields run once for the rows now shown.
        /// </summary>
        private void ASingFrm_MouseWheel(Object sender, ScrollEventArgs e) {
            if (e.Type == ScrollEventType.EndScroll) {
                f_UpDown = false;
                ActiveDh.CallCalcFields();
            } else {
                f_UpDown = true;
            }
        }
        /// <summary>
        /// 遅延してから再表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Tick(Object sender, EventArgs e) {
            // The timer is used once per wheel burst, so it is switched off before the
            // recalculation.
            delayTimer.Enabled = false;
            delayTimer.Stop();
            f_UpDown = false;
            ActiveDh.CallCalcFields();
        }

        private void tx_Tick(Object sender, EventArgs e) {
            // Auto-refresh tick. It makes the same Redisplay(0) call that BtnOrder_Click makes.
            Redisplay(0);
        }

        private void sprtMain_MouseWheel(Object sender, MouseEventArgs e) {
            // Setting Enabled to true again while the timer is already running does not restart
            // the interval.
            f_UpDown = true;
            delayTimer.Enabled = true;
        }

        /// <summary>
        /// 一時印刷ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOneSlip_Click(Object sender, EventArgs e) {
            // Prints a pick list for one order or for slips up to a date. It asks the user for the
            // scope, requeries ActiveDh with that condition and builds the rows with
            // MakePickListData. It then writes a print-control CSV and a data CSV and may open the
            // Excel design. It returns at once when there is no current row.
            if (!ActiveDh.Database.CurrentExist()) {
                return;
            }

            // PrintMaeChk must pass before anything changes. The MentBtnsChecked call after it
            // clears the filter buttons, and because BtnAll is passed, its override also unchecks
            // BtnMyVendor.
            if (!PrintMaeChk(ActiveDh, "s", false, false)) {
                return;
            }

            MentBtnsChecked(ActiveDh.BtnAll, false, false);

            // The current row's PORDER and PEDA prefill the dialog.
            int srCrnt = ActiveDh.Database.CurrentIndex;

            string WatuToday19S = UiMessages.DateCHK(AppGlobals.Today19S, 6);

            string s_PORDER = ActiveDh.Database.GetStr("PORDER", srCrnt);
            string s_PEDA = ActiveDh.Database.GetInt("PEDA", srCrnt).ToString();

            TResultRc[] s_RsK = null;
            // The dialog yields five results in order: a checkbox for one order, that order's
            // PORDER text, its PEDA text, a checkbox for a date limit, and the date text. A Cancel
            // result returns without printing.
            if (TextExtensions.In(UiMessages.InputQuery(MessageTranslator.TransMsg(11710), "",
                new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel },
                "", MessageTranslator.TransMsg(11713), true, TIQType.Cbx,
                "", MessageTranslator.TransMsg(2258), s_PORDER, TIQType.Txt,
                "", MessageTranslator.TransMsg(2278), s_PEDA, TIQType.Txt,
                "\r\n", MessageTranslator.TransMsg(11714), false, TIQType.Cbx,
                MessageTranslator.TransMsg(34426), MessageTranslator.TransMsg(11712), WatuToday19S, TIQType.Txt, out s_RsK),
                new DialogButton[] { DialogButton.Cancel })) {

                return;
            }

            string TorokuSQLStr = "";
            int TeigiNo = 0;
            // With the first box checked, the condition is that PORDER/PEDA pair ANDed to the
            // original where clause. For example, order A100 with branch 2 gives s.PORDER equal to
            // the quoted A100 and s.PEDA=2. The date option gives s.PDATE<= that date instead.
            // Either choice sets TeigiNo to 2. With neither checked, the condition stays empty and
            // TeigiNo stays 0.
            if (s_RsK[0].Checked) {
                TorokuSQLStr = "(s.PORDER=" + SqlHelper.MojiIns(s_RsK[1].ResultStr) + " and s.PEDA=" + UiMessages.ConvI(s_RsK[2].ResultStr).ToString() + ") ";
                TorokuSQLStr = UiMessages.BetweenAddStr(" and ", ActiveDh.WhereOrgStr, TorokuSQLStr);

                TeigiNo = 2;
            } else if (s_RsK[3].Checked) {
                string tmpStr = "s.PDATE<=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(s_RsK[4].ResultStr));
                TorokuSQLStr = UiMessages.BetweenAddStr(" and ", ActiveDh.WhereOrgStr, tmpStr);

                TeigiNo = 2;
            }

            // Requeries with the original select, from and order clauses and the new where text.
            // An empty result shows a message and stops before any file is written.
            ActiveDh.GetData(ActiveDh.SelectOrgStr, ActiveDh.FromOrgStr, TorokuSQLStr, ActiveDh.OrderByOrgStr);
            if (ActiveDh.Database.RecordCount == 0) {
                UiMessages.MsgS(MessageTranslator.TransMsg(34715));

                return;
            }

            string sDir = AppStartup.Network.ExcelPrintDirectory;  // 印刷用のディレクトリ
            string sDirS = AppStartup.Network.ExcelPrintDesignDirectory;  // 印刷用のデザインディレクトリ

            // Both directories get a trailing backslash so file names can be appended directly.
            if (!sDir.EndsWith("\\")) { sDir += "\\"; }
            if (!sDirS.EndsWith("\\")) { sDirS += "\\"; }

            Encoding enc = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);

            // The control CSV always sits at TxPrintControl.csv in the print directory.
            // WritePrintCtrlCSV writes TeigiNo into it.
            string MODEIDFileName = sDir + "TxPrintControl.csv";

            /* FROM と WHERE を印刷用にする処理はMakePickListDataで行う */
            DataRowEditor wDataS = MakePickListData(this, false, "PLIST" + TeigiNo.ToString());
            if (TextExtensions.isNull(wDataS)) {
                UiMessages.MsgS(MessageTranslator.TransMsg(34863));

                return;
            }

            string PrintName = SystemSettings.ExcelPrintFileNamePList;
            FileStream fsPickListW = null;

            try {
                // The file output runs inside a transaction, so both the IO failure path and the
                // general failure path roll back under the same label.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749));

                UiMessages.WritePrintCtrlCSV(MODEIDFileName, TeigiNo, enc);
                // Once written, the control file is reopened for reading with FileShare.Read and
                // held until finally. Other processes can read it but cannot write it while the
                // data CSV is produced and Excel starts.
                fsPickListW = new FileStream(MODEIDFileName,
                  FileMode.Open,
                  FileAccess.Read,
                  FileShare.Read);

                // The data CSV goes to the print directory under ExcelPrintFileNamePList, in the
                // same encoding as the control file, with MainDh.UserSQLList passed along.
                wDataS.WriteCSV(sDir + PrintName,
                  null,
                  false,
                  true,
                  enc,
                  false,
                  false,
                  false,
                  MainDh.UserSQLList,
                  false,
                  false,
                  true
                  );

                // An ExcelPrintAuto value of 1, 2 or 3 opens the pick design from the design
                // directory, with the third argument true only for 2 or 3. Any other value just
                // shows message 30856.
                if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3)) {
                    ClickInvoker.OpenExcel(
                      sDirS + AppStartup.Network.ExcelDesignNamePick,
                      "",
                      TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 2, 3)
                    );

                    UiMessages.MsgEnd(AppGlobals.EndMsg);
                } else {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30856));
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
            } catch (IOException) {
                SqlHelper.RBTrans(MessageTranslator.TransMsg(32749));
                UiMessages.MsgS(sDir + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780));
            } catch (Exception Exc) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), Exc);
            } finally {
                // The read handle on the control file is released on every path.
                if (fsPickListW != null) {
                    fsPickListW.Close();
                }
            }
        }

        #region "一時印刷ボタンクリック →  印刷用にする処理"
        /// <summary>
        /// Builds pick-list rows as a union. Each slip with open quantity KVOL-TJITU above zero
        /// that still has open allocation rows gives one parent line, and its open allocation rows
        /// from the allocation table follow as child lines. With DoSum it instead totals allocation
        /// KVOL per CODE and HOKAN. Desname is copied into every row as DESNAMETEMP. Returns null
        /// when GetSQL reports no data.
        /// </summary>
        public DataRowEditor MakePickListData(DataEntryForm Frm, bool DoSum, string Desname = "") {
            string Sel, From, Whr;
            // Takes Frm's current from and where clauses and rewrites them for printing with
            // GetFromStr and GetWhereStr.
            ClickInvoker.GetSQLStr(Frm, out Sel, out From, out Whr);

            /* 印刷用の項目 始 ----- */
            From = SqlHelper.SQL.GetFromStr(From, false);
            Whr = SqlHelper.SQL.GetWhereStr(Whr);
            /* 印刷用の項目 終 ----- */

            DataRowEditor Data = new DataRowEditor();
            Data.tName = AppStartup.HikiTbl;

            string strS;
            // *** 明細
            string strS1 = "Select " + SqlHelper.MojiIns_Cast("Parent") + " as MARK,s.PORDER,s.PEDA,s.CODE,NAME,s.BUMO,c1.BNAME as BUMONAME,s.HOKAN,c4.BNAME as HOKANNAME,KVOL,TANI1,TJITU,SEIBAN,BEDA,PDATE,NDATE,DDATE,s.WCODE," + SqlHelper.MojiIns_Cast(Desname) + " as DESNAMETEMP ";
            string strS2;
            string From1 = "From " + From + " ";
            string From2;
            // Whr1 keeps a slip only when it has open quantity and at least one allocation row
            // with the same PORDER, PEDA and WCODE is still open.
            string Whr1 = "Where s.KVOL-s.TJITU>0 " + SqlHelper.AndPlus(Whr) + " and 0<(select COUNT(*) from "+ AppStartup.HikiTbl + " h where h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.WCODE=s.WCODE and h.KVOL-h.TJITU>0) ";

            // Child lines carry the branch character as MARK, take names from the section table
            // for BUMO and HOKAN, and leave DDATE empty.
            strS2 = "Select " + SqlHelper.MojiIns_Cast("├") + " as MARK,hi.PORDER,hi.PEDA,hi.CODE,NAME,hi.BUMO,b1.BNAME as BUMONAME,hi.HOKAN,ho.BNAME as HOKANNAME,hi.KVOL,TANI1,hi.TJITU,hi.SEIBAN,hi.BEDA,hi.PDATE,hi.NDATE," + SqlHelper.MojiIns_Cast("") + " as DDATE,hi.WCODE," + SqlHelper.MojiIns_Cast(Desname) + " as DESNAMETEMP ";
            // From2 pairs allocation rows with slip rows. Whr2 ties each allocation to its slip by
            // PORDER, PEDA and WCODE, requires the slip to pass the form's filter through the
            // exists subquery, and keeps only open allocations.
            From2 = "From " + AppStartup.HikiTbl + " hi " +
              "left join " + AppStartup.HeadTbl + " hd on hi.CODE=hd.CODE left join " + AppStartup.SectTbl + " b1 on hi.BUMO=b1.BUMO left join " + AppStartup.SectTbl + " ho on hi.HOKAN=ho.BUMO ," +
              AppStartup.SlipTbl + " s left join " + AppStartup.SectTbl + " b2 on s.BUMO=b2.BUMO ";

            string Whr2 = "Where exists(select * from " + From + " where hi.PORDER=s.PORDER and hi.PEDA=s.PEDA and hi.WCODE=s.WCODE and s.KVOL-s.TJITU>0 " + SqlHelper.AndPlus(Whr) + ")" +
              "\r\nand 0<(select COUNT(*) from " + AppStartup.HikiTbl + " hi2 where hi.PORDER=hi2.PORDER and hi.PEDA=hi2.PEDA and hi2.KVOL-hi2.TJITU>0) " +
              "and hi.PORDER=s.PORDER and hi.PEDA=s.PEDA and hi.WCODE=s.WCODE and hi.KVOL-hi.TJITU>0 ";

            /* 印刷用に明細の並び順を極力変えないようにしています。 */
            string OrderStr = "order by PORDER,PEDA,MARK desc,CODE";
            if (SqlHelper.DBType == TDBType.OracleType) {
                OrderStr = "order by PORDER,PEDA,MARK,CODE";
            }
            /* 印刷用の項目 終 ----- */

            if (DoSum) {
                // Sum mode groups open allocations by CODE, NAME, HOKAN and unit, and orders by
                // HOKAN then CODE. It has no parent lines and ignores Desname.
                strS = "Select 'Sum' as MARK,hi.CODE,NAME,hi.HOKAN,ho.BNAME as HOKANNAME,sum(hi.KVOL) as KVOL,TANI1\r\n" +
                  From2 + "\r\n" + Whr2 +
                  " group by hi.CODE,NAME,hi.HOKAN,ho.BNAME,TANI1 order by hi.HOKAN,hi.CODE";
            } else {
                // union rather than union all, so identical lines collapse into one.
                strS = strS1 + From1 + Whr1 +
                  " union " + strS2 + From2 + Whr2 + OrderStr;
            }

            if (Data.GetSQL(strS)) { return Data; }

            return null;
        }

        #endregion

        #region "GV_ClickのOverride"
        /// <summary>
        /// Runs the base click first. A click on the main grid then resolves the cell under the
        /// mouse and stops when it hits no cell. Otherwise the stock grid is reloaded if the split
        /// panel is open. Start and withdraw call this with null arguments, which skips the cell
        /// test.
        /// </summary>
        public override void MainDh_g_Click(object sender, EventArgs e) {
            base.MainDh_g_Click(sender, e);

            if (sender == MainDh.Grid) {
                // The cast to MouseEventArgs relies on the grid raising this event with mouse
                // data.
                MainDh.Grid.Cell = MainDh.Grid.GetCellFromMose(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                if (MainDh.Grid.Cell == null) { return; }
            }
            if (DblPanelMaeKout.Visible) {
                DoSelectZaikData();
            }
        }
        #endregion

        /// <summary>
        /// 着手可能数表示ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoSelectMaeKout_Click(Object sender, EventArgs e) {
            // Shared handler for the panel toggle and three filter toggles. Checking BtnCheckAll
            // forces BtnCheckNDate on, and unchecking BtnCheckNDate forces BtnCheckAll off, so All
            // is never left on without NDate. Every path then reloads the stock grid, which does
            // nothing while the panel is hidden.
            if (sender == TBtnMaeKout) {
                DblPanelMaeKout.Switch();
            } else if (sender == BtnCheckAll) {
                if (BtnCheckAll.Checked) {
                    BtnCheckNDate.Checked = true;
                }
            } else if (sender == BtnCheckNDate) {
                if (!BtnCheckNDate.Checked) {
                    BtnCheckAll.Checked = false;
                }
            }
            DoSelectZaikData();
        }

        #region "SptrMain-クリック"
        private void DoSelectMaeKout_BtnFusoku_Click(Object sender, EventArgs e) {
            // Reloads only the lower grid.
            DoSelectMaeKout();
        }
        #endregion

        #region "GV_FormAfterScrollのOverride"
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e) {
            base.On_AfterScroll(Dh, e);

            // Whenever the stock grid's current row moves, the lower grid is reloaded for that
            // row's CODE.
            if (Dh == StockDataHandler) {
                DoSelectMaeKout();
            }
        }
        #endregion

        /// <summary>
        /// Returns the configured own-vendor code, or AppGlobals.cMiteigi when none is set.
        /// Each_Load uses it as BtnMyVendor's caption.
        /// </summary>
        public string GetMySelectVendor() {
            if (TextExtensions.isNotNull(SystemSettings.MySelectVendor)) {
                return SystemSettings.MySelectVendor;
            }

            return AppGlobals.cMiteigi;
        }

        #region "DebBtnEnter-Leaveのoverride"
        /// <summary>
        /// Replaces the base handler with an empty body, so the base behaviour for this event never
        /// runs on this form.
        /// </summary>
        public override void On_DebBtn_Click(object sender, EventArgs e) {
        }
        #endregion

        #region "ＳＱＬ生成部"
        #region "On_PrepareSQLのOverride"
        public override void PrepareSQL(
          DataHouseControl Dh,
          ref string SelectStr,
          ref string FromStr,
          ref string WhereStr,
          ref string UnionStr,
          ref string OrderByStr) {
            // With BtnOrder checked on MainDh over the slip table, the order becomes WATRN
            // descending, then PORDER, PEDA and KBAN. This is the same order the drag-drop SQL
            // uses to count leading rows. The sort box is cleared to match. Otherwise the original
            // order is restored.
            if (Dh == MainDh && Dh.MainTblStr == AppStartup.SlipTbl && BtnOrder.Checked) {
                OrderByStr = " order by s.WATRN desc, s.PORDER,s.PEDA,s.KBAN";
                Dh.CmbSort.Text = "";
            } else {
                OrderByStr = Dh.OrderByOrgStr;
            }

            // Runs after the order clause is chosen, so the base receives the final OrderByStr.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
        }
        #endregion

        #region "フィルタ生成部のOverride"
        public override string MakeFilter(DataHouseControl Dh) {
            string sqlStr = "";

            // With BtnMyVendor checked and a vendor configured, adds s.VENDOR equal to that code.
            // The base filter is joined to it with BetweenAnd.
            if (BtnMyVendor.Checked && TextExtensions.isNotNull(SystemSettings.MySelectVendor)) {
                sqlStr = " s.VENDOR="+SqlHelper.MojiIns(SystemSettings.MySelectVendor);
            }

            return SqlHelper.BetweenAnd(sqlStr, base.MakeFilter(Dh));
        }
        #endregion
        #endregion

        #region "SibBtn(Filter切替ボタン)クリック"
        private void SibBtn_Click(Object sender, EventArgs e) {
            // Click handler for BtnMyVendor. It passes the button and its new Checked state to
            // MentBtnsChecked and then reapplies the filter. Any non-MacroButton sender goes in as
            // null with DoCbx false.
            Object obj = null;
            bool SelCbx = false;
            bool DoCbx = false;
            if (sender is MacroButton) {
                obj = sender;
                SelCbx = ((MacroButton)obj).Checked;
                DoCbx = true;
            }

            MentBtnsChecked(obj, SelCbx, DoCbx);

            ActiveDh.GetSiboriData(true);
        }
        #endregion

        #region "BtnMyVendor,BtnFunou用外部Function"

        #region バックアップ
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick) {
            // Records BtnMyVendor's state for ReSetBtnsChecked after the base records its own
            // buttons.
            base.SetOrgBtnsChecked(dh, btn, OnClick);

            /* 指定ボタンを押した状態で記憶する 開始 ----------------------- */
            if (OnClick) {
                // With OnClick, the clicked button is flipped before the snapshot and flipped back
                // after it. If that button is BtnMyVendor and CheckOnClick has already applied the
                // click, the stored value is its state before the click. For example, a click that
                // just checked it stores false.
                if (btn is MacroButton) {
                    ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
                }
            }
            OrgBtnMyVendorChecked = BtnMyVendor.Checked;
            if (OnClick) {
                if (btn is MacroButton) {
                    ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
                }
            }
            /* 指定ボタンを押した状態で記憶する 終了 ----------------------- */
        }

        /// <summary>
        /// Snapshot that ReSetBtnsChecked copies back into BtnMyVendor.
        /// </summary>
        public bool OrgBtnMyVendorChecked = false;
        #endregion

        #region "復元"
        public override void ReSetBtnsChecked() {
            base.ReSetBtnsChecked();

            // Restores BtnMyVendor after the base restores its own buttons.
            BtnMyVendor.Checked = OrgBtnMyVendorChecked;
        }
        #endregion

        #region "ボタンの情報挿入"
        public override void MentBtnsChecked(
          object obj,
          bool SelectChecked,
          bool OnClick,
          DataHouseControl MyDh = null) {  // 他のDhボタンを確実に名前で指定できる場合はSetOrgBtnsChecked、ReSetBtnsCheckedにもMyDhを渡すこと
            DataHouseControl Dh;
            // With no MyDh the active data handler is used.
            if (TextExtensions.isNull(MyDh)) {
                Dh = ActiveDh;
            } else {
                Dh = MyDh;
            }
            base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh);

            MacroButton b = null;
            if (obj is MacroButton) {
                b = (MacroButton)obj;
            }

            bool CalledSQL = false;
            // A string argument that contains LinkSQL counts like pressing BtnAll or BtnDo.
            if ((obj is string) && UiMessages.ConvS(obj).Contains("LinkSQL")) {
                CalledSQL = true;
            }

            // Those cases uncheck BtnMyVendor, so the vendor filter is dropped together with the
            // other filters.
            if ((b == Dh.BtnAll || b == Dh.BtnDo) || CalledSQL) {
                BtnMyVendor.Checked = false;
            }
        }
        #endregion
        #endregion

        /**********************************************************************/
        /********************** VVVVV 以下任意目的機能  VVVVV ******************/
        /**********************************************************************/

        #region "計算項目のOverride"
        public override void On_CalcFields(
          OrderGrid g,
          int StartRow,
          int LastRow,
          DataRowEditor Db) {
            // Runs the base calculation, then recolors SIGNAL cells of main-grid rows from
            // StartRow up to but excluding LastRow. Coloring is skipped while arrow keys or
            // scrolling are active. TX00_KeyUp, the scrollbar EndScroll and _Tick call
            // CallCalcFields again once movement stops.
            base.On_CalcFields(g, StartRow, LastRow, Db);

            if (UpDownKeyPressed) { return; }
            if (f_UpDown) { return; }

            /* 着手可能フラグの色を設定する 開始 -------------------------- */
            if (g == MainDh.Grid) {
                // The data cursor is moved row by row so CalcCanStart reads each row's data. The
                // finally puts the cursor back even if a row throws.
                int srCrnt = MainDh.Database.CurrentIndex;
                try {
                    // *** 変換前 Row を DB上の Row に置き換える
                    for (int i = StartRow; i < LastRow; i++) {
                        // GetDtRowIndex maps display row i to its DataTable index, because the
                        // grid's order can differ from the table's.
                        int iDtRowIndex = g.GetDtRowIndex(i);
                        MainDh.Database.CurrentIndex = iDtRowIndex;

                        string sCHECK_CAN_START = "";
                        // Computes the start status for grid row i from the row under the cursor.
                        // The status is then read back from the SIGNAL cell.
                        ClickInvoker.CalcCanStart((SlipTable)MainData, g, i, false, out sCHECK_CAN_START);       // ASing専用
                                                                                             // 編集扱いを防止しないとUpdate発行がされてしまう

                        MainDh.Database.Table.Rows[MainDh.Database.CurrentIndex].AcceptChanges();


                        // SIGNAL is matched by substring against the configured marks in order.
                        // ChakushuMaru or ChakushuMaru2 gives aqua, ChakushuSankaku gives yellow
                        // and ChakushuBatu gives red. A cell with none of them keeps whatever back
                        // color it already had.
                        if (TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", i].Value), SystemSettings.ChakushuMaru) >= 0
                          || TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", i].Value), SystemSettings.ChakushuMaru2) >= 0) {
                            // 色を変える
                            g["SIGNAL", i].Style.BackColor = Color.Aqua;

                        } else if (TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", i].Value), SystemSettings.ChakushuSankaku) >= 0) {
                            g["SIGNAL", i].Style.BackColor = Color.Yellow;

                        } else if (TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", i].Value), SystemSettings.ChakushuBatu) >= 0) {
                            g["SIGNAL", i].Style.BackColor = Color.Red;

                        }
                    }
                } finally {
                    MainDh.Database.CurrentIndex = srCrnt;
                }
            }
            /* 着手可能フラグの色を設定する 終了 -------------------------- */
        }
        #endregion


        #region "gvMain-KeyUpのOverride"
        public override void TX00_KeyUp(Object sender, KeyEventArgs e) {
            // Releasing Down, Up, PageDown or PageUp clears UpDownKeyPressed. If the flag was set
            // before, the coloring skipped during key repeat is done once now. Other keys leave
            // the flag alone.
            bool srUpDown = UpDownKeyPressed;

            if (TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up, Keys.Next, Keys.Prior)) {
                UpDownKeyPressed = false;
            }

            if (srUpDown && !UpDownKeyPressed) {
                MainDh.CallCalcFields();
            }

        }
        #endregion

        #region "上書き・取戻 Function (BtnChakushu_Click, BtnChakushuTorikesi_Clickそれぞれの内容拡張の為)"
        /// <summary>
        /// 上書き・取戻処理
        /// </summary>
        /// <param name="Torikesi">[True:取戻し  false:上書き]</param>
        /// <param name="MultiMode">[True:取戻しを複数剥がす]</param>
        #region "複数剥がす"
        public void Chakushu(bool Torikesi, bool MultiMode) {

            // Starts or withdraws the current MainData row. A withdraw needs BDATE and clears
            // BDATE/BTIME. A start stamps today's date and time. For a row without BDATE it first
            // checks material stock and later adds the open allocation to CHAKUSHUZAIK, and a
            // withdraw subtracts it again. MultiMode logs instead of asking.
            string LogStr = MessageTranslator.TransMsg(352) + MainData.POrder + MessageTranslator.TransMsg(2) + MainData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + MainData.BatchNumber.ToString() + "\r\n";

            bool? ShowCanStart = null;
            // A withdraw of a row that has no BDATE is refused, with a message only outside batch
            // mode.
            if (Torikesi && TextExtensions.isNull(MainData.BDate)) {
                if (!MultiMode) {
                    UiMessages.MsgS(LogStr + MessageTranslator.TransMsg(10919));
                }

                return;
            }

            // A row with an empty POrder does nothing.
            if (TextExtensions.isNotNull(MainData.POrder)) {
                if (Torikesi) {
                    LogStr += MessageTranslator.TransMsg(10920);
                } else {

                    if (TextExtensions.isNull(MainData.BDate)) {
                        LogStr += MessageTranslator.TransMsg(39701);
                        // ShowCanStart false marks a first start, which later adds to
                        // CHAKUSHUZAIK. True marks an already started row being stamped again,
                        // which leaves stock untouched. A withdraw leaves it null.
                        ShowCanStart = false;
                    } else {
                        LogStr = LogStr + MessageTranslator.TransMsg(11718) + "\r\n" + MessageTranslator.TransMsg(14741);
                        ShowCanStart = true;
                    }
                }
                string sqlPORDER = MainData.POrder;
                int sqlPEDA = MainData.ProcessBranch;


                #region "材料残チェック 開始 ----------------------------"
                // Material check, first start only. It finds CODE/HOKAN pairs of this order's
                // allocations with open quantity whose ZAIK is already no greater than
                // CHAKUSHUZAIK. Any hit ends the method without starting. If the user confirms the
                // follow-up dialog, each offending pair is written to the log first. The dialog
                // appears even in batch mode.
                DataRowEditor DbMZ = new DataRowEditor();            // 材料残チェック
                try {                                      // ===== try =====
                    if (!Torikesi && ShowCanStart == false) {
                        string whrPORDER = "";
                        // Unless KouteiType is 3 or 4, only allocations with this row's WCODE
                        // count.
                        if (TextExtensions.NotIn(SystemSettings.KouteiType, 3, 4)) {
                            whrPORDER = " and h.WCODE=" + SqlHelper.MojiIns(MainData.WCode);
                        }

                        if (DbMZ.GetSQL(
                          "Select sum(h.KVOL-h.TJITU) as ZAN,h.CODE,h.HOKAN,z.ZAIK,z.CHAKUSHUZAIK" +
                          " from " + AppStartup.HikiTbl + " h" +
                          " ," + AppStartup.ZaikTbl + " z" +
                          " where z.CODE=h.CODE " + whrPORDER +
                          " and z.HOKAN=h.HOKAN and h.PORDER=" + SqlHelper.MojiIns(sqlPORDER) +
                          " and h.PEDA=" + sqlPEDA.ToString() + " and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + " " +
                          " group by h.CODE,h.HOKAN,ZAIK,CHAKUSHUZAIK" +
                          " having sum(h.KVOL-h.TJITU)>0 and ZAIK<=CHAKUSHUZAIK")) {

                            // 1 件でもあれば
                            // もう一度確認
                            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(46494) + "\r\n" + MessageTranslator.TransMsg(14705))) {

                                do {
                                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(1612) + DbMZ.Code + " " + MessageTranslator.TransMsg(23302) +
                                      DbMZ.Hokan + " " + MessageTranslator.TransMsg(23303) + UiMessages.ConvS(DbMZ.StockQuantity2) + " " + MessageTranslator.TransMsg(23304) +
                                      UiMessages.ConvS(DbMZ.ChakushuZaik));
                                } while (DbMZ.Next());
                            }

                            return;
                        }
                    }
                } finally {
                    // DbMZ is freed on every path, including the early return.
                    DbMZ.Free();
                }
                #endregion

                if (MultiMode) {
                    // In batch mode the message that would have been confirmed is written to the
                    // log instead.
                    AppStartup.Log.Write(1, LogStr);
                }

                try {
                    // Outside batch mode, declining the dialog skips both the updates and the
                    // transaction.
                    if (MultiMode || UiMessages.MsgDlg(LogStr)) {

                        string Hugou = "";

                        // MinKBan is the smallest KBAN of this PORDER/PEDA. In the updates below,
                        // a row with that KBAN and a row with KBAN 0 are handled together.
                        int MinKBan = SqlHelper.GetMinKBan(MainData.POrder, MainData.ProcessBranch);

                        #region "仮表種類 開始 ----------------------------"
                        if (Torikesi) {  // === 取戻し ===

                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(10909));

                            // The lock for this CODE, PORDER and PEDA is taken inside the
                            // transaction, before any update.
                            SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch);

                            // Clears only this KBAN, or both MinKBan and 0 when the row is either
                            // of them. For example, with MinKBan 3 and row KBAN 0, rows with KBAN
                            // 3 or 0 are cleared.
                            string KbanWhrTP = " and KBAN= " + UiMessages.ConvS(MainData.BatchNumber);
                            if (MainData.BatchNumber == MinKBan || MainData.BatchNumber == 0) {
                                KbanWhrTP = " and " + SqlHelper.SetKakko(SqlHelper.BetweenOr("KBAN= " + UiMessages.ConvS(MinKBan), "KBAN= " + UiMessages.ConvS(0)));
                            }

                            SqlHelper.ExeSQL(
                              "update " + AppStartup.SlipTbl + " set" +
                              " BDATE=" + SqlHelper.MojiIns("") + "," +
                              "BTIME=" + SqlHelper.MojiIns("") + SqlHelper.SetInputDate(false) +
                              " where PORDER=" + SqlHelper.MojiIns(sqlPORDER) +
                              " and PEDA=" + (sqlPEDA.ToString()) + KbanWhrTP

                            );

                            // The minus sign makes the stock update below subtract the open
                            // allocation.
                            Hugou = " - ";

                        } else {  // === 上書き ===

                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(3847));

                            SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch);

                            // On a first start the start status is recomputed. A ChakushuSankaku
                            // result ends the start through AppStartup.Err.Exit, either directly
                            // under NoChakushuIfNotSufficient or when the user declines the
                            // dialog.
                            if (ShowCanStart == false) {
                                string srCHECK_CAN_START = "";
                                ClickInvoker.CalcCanStart((SlipTable)MainData, null, 0, false, out srCHECK_CAN_START);

                                if (srCHECK_CAN_START.Contains(SystemSettings.ChakushuSankaku)) {
                                    string srERR_INFO;
                                    srERR_INFO = "\r\n" + MessageTranslator.TransMsg(118) + MainData.Code + MessageTranslator.TransMsg(6) + MainData.POrder + MessageTranslator.TransMsg(2) + MainData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + MainData.BatchNumber.ToString();
                                    if (SystemSettings.NoChakushuIfNotSufficient) {
                                        string srMsg;
                                        srMsg = UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(46566) + srERR_INFO + "\r\n\r\n" + MessageTranslator.TransMsg(46567) + "\r\n", AppStartup.Pipeline.NoChakushuIfNotSufficient);
                                        AppStartup.Err.Exit(srMsg);

                                    } else {
                                        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(46568) + srERR_INFO)) {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(46569) + srERR_INFO);
                                        }
                                    }
                                }
                            }

                            // The same KBAN rule as the withdraw: MinKBan and 0 are stamped
                            // together.
                            string KbanWhr = "KBAN= " + UiMessages.ConvS(MainData.BatchNumber);
                            if (MainData.BatchNumber == 0 || MainData.BatchNumber == MinKBan) {
                                KbanWhr = SqlHelper.SetKakko(SqlHelper.BetweenOr("KBAN= " + UiMessages.ConvS(MinKBan), "KBAN= " + UiMessages.ConvS(0)));
                            }
                            SqlHelper.ExeSQL(
                              "update " + AppStartup.SlipTbl + " set" +
                              " BDATE=" + SqlHelper.MojiIns(AppGlobals.Today19S) + "," +
                              "BTIME=" + SqlHelper.MojiIns(UiMessages.FormatDateTime("HH:mm", System.DateTime.Now)) + SqlHelper.SetInputDate(false) +
                              " where PORDER=" + SqlHelper.MojiIns(sqlPORDER) +
                              " and PEDA=" + (sqlPEDA.ToString()) + " and " + KbanWhr

                            );

                            if (ShowCanStart == false) {
                                Hugou = " + ";
                            }
                        }

                        // Only a withdraw or a first start sets a sign. Stamping an already
                        // started row leaves Hugou empty and skips the stock change.
                        if (TextExtensions.isNotNull(Hugou)) {
                            // The stock change counts allocations with this row's WCODE. At the
                            // MinKBan row it also counts WCODE NONE. For KoutHiki 1 with KBAN 0,
                            // it also counts the WCODE stored on the MinKBan slip.
                            string ZaikWhr = " WCODE=" + SqlHelper.MojiIns(MainData.WCode);
                            if (MinKBan == MainData.BatchNumber) {
                                ZaikWhr = SqlHelper.BetweenOr(ZaikWhr, "  WCODE=" + SqlHelper.MojiIns("NONE"));
                            } else if (MainData.KoutHiki == 1 && MainData.BatchNumber == 0) {
                                ZaikWhr = SqlHelper.BetweenOr(ZaikWhr, "WCODE=" + SqlHelper.MojiIns(SqlHelper.GetStr("select WCODE from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, MinKBan, "")))
                                );
                            }
                            ZaikWhr = SqlHelper.AndPlus(SqlHelper.SetKakko(ZaikWhr));

                            // Adds or subtracts, per CODE and HOKAN, this order's summed open
                            // allocation KVOL-TJITU. For example, allocations of 10 with 4 done
                            // and 5 with 0 done on one item and location change CHAKUSHUZAIK by
                            // 11. The exists clause limits the update to stock rows that have such
                            // allocations passing the HIKIKU test.
                            int AffRU = SqlHelper.ExeSQL(
                              "update " + AppStartup.ZaikTbl + " set" +
                              " CHAKUSHUZAIK=CHAKUSHUZAIK" + Hugou +
                              "(select sum(h.KVOL-h.TJITU) from " + AppStartup.HikiTbl + " h \r\n" +
                              "where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " +
                              AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and" +
                              " PORDER=" + SqlHelper.MojiIns(sqlPORDER) + " and" +
                              " PEDA=" + sqlPEDA.ToString() + ZaikWhr +
                              "\r\ngroup by h.CODE,h.HOKAN)" + SqlHelper.SetInputDate(false) +
                              "where exists(select h.CODE,h.HOKAN from " + AppStartup.HikiTbl + " h \r\n" +
                              "where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " +
                              AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and" +
                              " PORDER=" + SqlHelper.MojiIns(sqlPORDER) + " and" +
                              " PEDA=" + sqlPEDA.ToString() + ZaikWhr + " and " +
                              AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + " )"
                            );

                            // For KouteiType 3 or 4, when the WCODE-limited update touched no
                            // stock row, it runs again without the WCODE condition.
                            if (TextExtensions.In(SystemSettings.KouteiType, 3, 4) && AffRU == 0) {
                                SqlHelper.ExeSQL(
                                  "update " + AppStartup.ZaikTbl + " set" +
                                  " CHAKUSHUZAIK=CHAKUSHUZAIK" + Hugou +
                                  "(select sum(h.KVOL-h.TJITU) from " + AppStartup.HikiTbl + " h \r\n" +
                                  "where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " +
                                  AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and" +
                                  " PORDER=" + SqlHelper.MojiIns(sqlPORDER) + " and" +
                                  " PEDA=" + sqlPEDA.ToString() +
                                  "\r\ngroup by h.CODE,h.HOKAN)" + SqlHelper.SetInputDate(false) +
                                  "where exists(select h.CODE,h.HOKAN from " + AppStartup.HikiTbl + " h \r\n" +
                                  "where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " +
                                  AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and" +
                                  " PORDER=" + SqlHelper.MojiIns(sqlPORDER) + " and" +
                                  " PEDA=" + sqlPEDA.ToString() + " and " +
                                  AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + " )"
                                );
                            }
                        }
                        #endregion

                        // The screen is redisplayed before EndTrans is called.
                        Redisplay(1);

                        if (Torikesi) {
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(10909));
                        } else {
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(3847));
                        }
                    }
                } catch (Exception e) {
                    if (Torikesi) {
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(10909), e);
                    } else {
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(3847), e);
                    }
                }
            }
        }

        #endregion

        #region "一括にした結果"
        private void Chakushu(bool Torikesi) {

            // With no selection, one start or withdraw runs on the current row with prompts.
            // Otherwise each index from SelectedList becomes ActiveData's current index and runs
            // in batch mode, and a single completion message follows.
            List<int> dgvSelect = ActiveDh.SelectedList(0, true, "KBAN");
            if (dgvSelect.Count == 0) {
                Chakushu(Torikesi, false);

                return;
            }

            foreach (int i in dgvSelect) {
                ActiveData.CurrentIndex = i;
                Chakushu(Torikesi, true);
            }

            UiMessages.MsgS(MessageTranslator.TransMsg(39602));

        }
        #endregion

        private void BtnChakushu_Click(Object sender, EventArgs e) {
            // Starting is only allowed from the main tab. Afterwards the stock panel is refreshed
            // through MainDh_g_Click with null arguments.
            if (TabCntMain.SelectedTab != TabMain) {
                UiMessages.MsgS(MessageTranslator.TransMsg(32659));

                return;
            }
            Chakushu(false);

            MainDh_g_Click(null, null);
        }

        private void BtnChakushuTorikesi_Click(Object sender, EventArgs e) {
            // Withdraw runs from any tab.
            Chakushu(true);
            MainDh_g_Click(null, null);
        }
        #endregion

        #region "生産日フォーカスイベントのOverride"
        public override void ButtonSakuseiDateClick(Object sender, EventArgs e) {
            // Runs the capacity fill with messages, unless CanJituInput refuses.
            if (!UiMessages.CanJituInput()) { return; }

            SetNorma(true);
        }

        public void SetNorma(bool DoMsg) {
            // Fills KARIVOL for the main rows by spending each vendor's remaining capacity.
            // Capacity starts at NORMA for sections with NORMA above zero, minus today's recorded
            // VMTIME. Rows in fetched order then consume DTime plus STime times quantity. KARIVOL
            // for the vendor scope is zeroed first, all in one transaction.
            decimal karihin_p = 0;
            decimal normaStatic = 0;
            int SP_Num = 0;
            string[] SPCODE = null;
            decimal[] SP = null;
            decimal[] SP_STATIC = null;

            /* 部門の残り能力を取得する（基準能力も取得） */
            Func<string, decimal, decimal> Norma = (vendor, current) => {
                // Returns the vendor's remaining capacity and also sets normaStatic to its
                // original NORMA. A vendor not in the arrays, such as one with NORMA 0, gives 0
                // for both.
                decimal rest = 0;
                normaStatic = 0;
                if (SP_Num == 0) { return rest; }
                for (int i = 0; i <= SP_Num - 1; i++) {
                    if (SPCODE[i] == vendor) {
                        rest = SP[i];
                        normaStatic = SP_STATIC[i];
                        break;
                    }
                }
                return rest;
            };

            /* 部門の残り能力を設定する */
            Action<string, decimal> normaset = (vendor, value) => {
                // Overwrites the vendor's remaining capacity. Unknown vendors are ignored.
                if (SP_Num == 0) { return; }
                for (int i = 0; i <= SP_Num - 1; i++) {
                    if (SPCODE[i] == vendor) {
                        SP[i] = value;
                        return;
                    }
                }
            };

            /* 部門の残り能力から実績時間を差し引く */
            Action<string, decimal> checkVMTime = (vendor, time) => {
                // Subtracts booked time. The remainder can go negative, after which the vendor's
                // rows are skipped.
                if (SP_Num == 0) { return; }
                for (int i = 0; i <= SP_Num - 1; i++) {
                    if (SPCODE[i] == vendor) {
                        SP[i] = SP[i] - time;
                        return;
                    }
                }
            };

            // Nothing to do without active data or rows.
            if (!MainData.Active || MainData.RecordCount == 0) { return; }

            #region "製作日 チェック"
            string PDateK = ""; //製作日
            if (TextExtensions.isNotNull(EditSakuseiDate.Text)) {
                // With the karisuu panel visible, an invalid date aborts the whole fill. Otherwise
                // an invalid date counts as empty. PDateK only matters for vendors without
                // capacity, whose rows are set only when NDATE is not after it.
                if (DblPanelKarisuu.Visible) {

                    if (!UiMessages.IsDate(EditSakuseiDate.Text, true, true)) {
                        return;

                    }
                    PDateK = EditSakuseiDate.Text;

                } else {

                    if (!UiMessages.IsDate(EditSakuseiDate.Text, true, true)) {
                        PDateK = "";
                    } else {
                        PDateK = EditSakuseiDate.Text;
                    }
                }

                PDateK = UiMessages.SetDateFormat(PDateK);
            }
            #endregion

            try {
                MyVendorName = SystemSettings.MySelectVendor;

                string whrVendor;//Normaのwhere文
                string whrMyVendor;//MyVendorのwhere文
                // Vendor scope with an own vendor: that vendor, plus NORMA-0 sections when
                // DoKarisuuNorma0 is on. Without one: every NORMA-above-zero section, or no limit
                // when DoKarisuuNorma0 is on. whrVendor starts with or only when it follows
                // whrMyVendor.
                if (TextExtensions.isNotNull(MyVendorName)) {
                    whrMyVendor = " VENDOR=" + SqlHelper.MojiIns(MyVendorName);

                    if (SystemSettings.DoKarisuuNorma0) {
                        whrVendor = " or VENDOR in (Select BUMO from " + AppStartup.SectTbl + " where NORMA=0)";

                    } else {
                        whrVendor = "";
                    }
                } else {
                    whrMyVendor = "";

                    if (SystemSettings.DoKarisuuNorma0) {
                        whrVendor = "";

                    } else {
                        whrVendor = " VENDOR in (Select BUMO from " + AppStartup.SectTbl + " where NORMA>0)";
                    }
                }

                // The arrays are sized by a count query and filled by a second query with the same
                // condition. Both queries must see the same rows.
                SP_Num = SqlHelper.GetInt("select Count(BUMO) from " + AppStartup.SectTbl + " where NORMA>0");
                SPCODE = new string[SP_Num];
                SP = new decimal[SP_Num];
                SP_STATIC = new decimal[SP_Num];

                bool DoNorma = true;
                SectionTable DbU = new SectionTable();
                // When no section has capacity and DoKarisuuNorma0 is off, the fill is abandoned,
                // with a message when DoMsg is set. With it on, processing goes on with empty
                // arrays and every row takes the no-capacity branch.
                if (DbU.GetSQL("select BUMO,NORMA from " + AppStartup.SectTbl + " where NORMA>0")) {
                    int Num = 0;
                    do {
                        SPCODE[Num] = DbU.Bumo;
                        SP[Num] = DbU.Norma;
                        SP_STATIC[Num] = DbU.Norma;
                        Num++;
                    } while (DbU.Next());

                } else if (!SystemSettings.DoKarisuuNorma0) {
                    if (DoMsg) {
                        UiMessages.MsgS(MessageTranslator.TransMsg(14739));
                    }
                    DoNorma = false;
                }

                if (DoNorma) {
                    // Today's VMTIME is totalled per vendor for sections with GKU 1 and
                    // subtracted. For example, NORMA 480 with 120 already booked leaves 360.
                    if (DbU.GetSQL("select VENDOR,Sum(VMTIME) as VMTIME from " + AppStartup.SActTbl + " a," + AppStartup.SectTbl + " s where FDATE=" + SqlHelper.MojiIns(AppGlobals.Today19S) + SqlHelper.AndPlus(whrMyVendor) + " and s.BUMO=a.VENDOR and s.GKU=1  group by VENDOR")) {
                        do {
                            checkVMTime(DbU.Vendor, DbU.VMTime);
                        } while (DbU.Next());
                    }
                    DbU.Free();

                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(43748));

                    // Locks the CODEs of the plan rows in the vendor scope before zeroing them.
                    SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + PlanTbl + SqlHelper.PlusWhere(whrMyVendor + whrVendor) + ")");

                    // KARIVOL is reset to 0 across the scope before MainDh is refetched, so rows
                    // the loop skips end with 0.
                    SqlHelper.ExeSQL("Update " + PlanTbl + " set KARIVOL=0 " + SqlHelper.SetInputDate(false) + SqlHelper.PlusWhere(whrMyVendor + whrVendor));
                    MainDh.GetSiboriData(true);

                    bool Completed = true;
                    MainData.First();
                    do {

                        // Norma runs before the skips below because it also sets normaStatic for
                        // this row's vendor.
                        karihin_p = Norma(MainData.Vendor, normaStatic);

                        decimal karikvol_f = 0;

                        // With an own vendor, other vendors' rows are skipped. A vendor with NORMA
                        // whose remainder is at or below zero is skipped too.
                        if (TextExtensions.isNotNull(MyVendorName) && MyVendorName != MainData.Vendor) {
                            continue;
                        }
                        if (karihin_p <= 0 && normaStatic > 0) {
                            continue;
                        }

                        // The quantity comes from SIGNAL. ChakushuMaru or ChakushuMaru2 gives
                        // KeyVolume minus ActualQuantity. ChakushuSankaku or ChakushuSikaku take
                        // the number in parentheses, for example 12 from (12), or that full open
                        // quantity when the parentheses are empty. ChakushuBatu skips the row. Any
                        // other text leaves the quantity at 0.
                        string Signal = MainData.Signal.Trim();

                        if (TextExtensions.Pos(Signal, SystemSettings.ChakushuMaru.Trim()) >= 0
                          || TextExtensions.Pos(Signal, SystemSettings.ChakushuMaru2.Trim()) >= 0) {
                            karikvol_f = MainData.KeyVolume - MainData.ActualQuantity;

                        } else if (TextExtensions.Pos(Signal, SystemSettings.ChakushuSankaku.Trim()) >= 0
                          || TextExtensions.Pos(Signal, SystemSettings.ChakushuSikaku.Trim()) >= 0) {
                            Signal = UiMessages.StrExtract(Signal, "(", ")");

                            //空の場合、全量で読む。
                            if (TextExtensions.isNull(Signal)) {
                                karikvol_f = MainData.KeyVolume - MainData.ActualQuantity;

                            } else {
                                karikvol_f = UiMessages.ConvD(Signal);

                            }
                        } else if (TextExtensions.Pos(Signal, SystemSettings.ChakushuBatu) >= 0) {
                            continue;

                        }

                        decimal karitime_f;
                        // Capacity branch. For example, DTime 30, STime 2 and quantity 100 need
                        // 230. If only 130 remains, the quantity is capped via Waru of 100 and 2,
                        // RoundVolume and Small, while the remainder is still reduced by the full
                        // karitime_f computed first.
                        if (karihin_p > 0) {

                            karitime_f = MainData.DTime + (MainData.STime * karikvol_f);


                            if (karitime_f > 0) {// 計算できるのか

                                if (karitime_f > karihin_p) { // 入り切らないか

                                    //1個も入らない場合
                                    if (MainData.DTime > karihin_p) {
                                        Completed = false;
                                        break;
                                    }

                                    //入り切らない場合
                                    decimal check = UiMessages.Waru(karihin_p - MainData.DTime, MainData.STime);
                                    decimal f45 = UiMessages.RoundVolume(check);

                                    karikvol_f = UiMessages.Small(karikvol_f, f45);

                                }
                                MainData.KariVol = karikvol_f;
                                // Each row's KARIVOL is written back as soon as it is set.
                                MainData.Update(false, "SIGNAL", false, true);
                                karihin_p = karihin_p - karitime_f;
                                normaset(MainData.Vendor, karihin_p);

                            }
                        } else {

                            // No-capacity branch. The quantity is set only when NDATE is not after
                            // PDateK as a string comparison, so both must share one date format.
                            // An empty PDateK admits only rows with an empty NDATE.
                            if (String.Compare(MainData.NDate, PDateK) <= 0) { //納期チェック

                                MainData.KariVol = karikvol_f;
                                MainData.Update(false, "SIGNAL", false, true);
                            }
                        }
                    } while (MainData.Next());

                    // The grid refresh and the end message happen only when the loop was not cut
                    // short.
                    if (Completed) {
                        if (MainDh.Grid.Visible) {
                            MainDh.CallCalcFields();
                            MainDh.SetBunrColor();
                        }

                        if (DoMsg) {
                            UiMessages.MsgEnd(AppGlobals.EndMsg);
                        }
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(43748));

            } catch (Exception e) {
                // Any exception, including one from the locks or the updates, rolls back under the
                // same label.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(43748), e);
            } finally {
                SPCODE = null;
                SP = null;
                SP_STATIC = null;
            }
        }
        #endregion

        #region "従来品番と工数 対応ベース生産能力(直接作業時間)Function含む"
        public void MyVendorNameSet() {
            // Shows the own vendor's section name and a capacity caption. NORMA is summed for that
            // section, or for all sections when none is set. The sum is multiplied by GetCDays for
            // the section's calendar and rounded by OrgF45 with PeriodLoad. For example, NORMA 480
            // and CDays 5 give 2400 before rounding.
            MyVendorName = SystemSettings.MySelectVendor;

            string whrVendor;
            int WCalen;

            if (TextExtensions.isNotNull(MyVendorName)) {
                whrVendor = " where BUMO=" + SqlHelper.MojiIns(MyVendorName);
                lblMyVendor.Text = SqlHelper.GetStr("select BNAME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(MyVendorName));

                WCalen = SqlHelper.GetInt("select CALEN from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(MyVendorName));
            } else {
                whrVendor = "";
                lblMyVendor.Text = MessageTranslator.TransMsg(14090);
                lblMyVendor.ForeColor = Color.Red;

                // Without an own vendor, calendar 1 is used for the day count.
                WCalen = 1;
            }

            bool MinusFlg;
            decimal VNorma = SqlHelper.GetDcm("select Sum(NORMA) from " + AppStartup.SectTbl + whrVendor);  // 生産目標
            int NDateAfter1 = UiMessages.CaleFind(AppGlobals.Today19S, -1, out MinusFlg);
            decimal CDays = UiMessages.GetCDays(WCalen, NDateAfter1);

            // lblCapa and a separator are inserted at position 1 of BarTitle only when an own
            // vendor is set. The separator is inserted second, so it ends up before the label.
            if (TextExtensions.isNotNull(MyVendorName)) {
                ToolStripSeparator sptr = new ToolStripSeparator();
                lblCapa.ForeColor = Color.Maroon;
                lblCapa.Font = new Font(lblCapa.Font, FontStyle.Bold);

                BarTitle.Items.Insert(1, lblCapa);
                BarTitle.Items.Insert(1, sptr);
            }

            // A zero day count shows the unscaled sum under a different caption. A scaled result
            // of zero shows message 14091 without a number.
            if (CDays != 0) {
                VNorma = UiMessages.OrgF45(VNorma * CDays, 0, SystemSettings.PeriodLoad);
                if (VNorma == 0) {
                    lblCapa.Text = MessageTranslator.TransMsg(14091);
                } else {
                    lblCapa.Text = MessageTranslator.TransMsg(32660) + UiMessages.ConvS(VNorma) + MessageTranslator.TransMsg(14092);
                }
            } else {
                VNorma = UiMessages.OrgF45(VNorma, 0, SystemSettings.PeriodLoad);
                lblCapa.Text = MessageTranslator.TransMsg(14093) + UiMessages.ConvS(VNorma) + MessageTranslator.TransMsg(14092);
            }
            // Pads the caption with a space on each side.
            lblCapa.Text = " " + lblCapa.Text + " ";
        }
        #endregion

        #region "ピッキング用波動量のボタンクリック (BtnPull_Click)"
        private void BtnPull_Click(Object sender, EventArgs e) {
            // Asks for an input string. For each selected row, or for the current row when none is
            // selected, it locks and calls MakePullData in a transaction of its own, then
            // redisplays once. Cancel or an empty POrder on the current row does nothing.
            string InputStr = "";
            if (UiMessages.InputQuery(MessageTranslator.TransMsg(11707), MessageTranslator.TransMsg(11708) + "\r\n" + MessageTranslator.TransMsg(14735) + "\r\n\r\n" + MessageTranslator.TransMsg(11572), ref InputStr)) {
                if (!MainData.Active || TextExtensions.isNull(MainData.POrder)) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(1659));
                    return;
                }

                try {

                    List<int> dgvSelect = ActiveDh.SelectedList(0, false);
                    if (dgvSelect.Count > 0) {
                        foreach (int i in dgvSelect) {
                            // Each row has its own transaction, so an exception rolls back only
                            // the row in progress. Earlier rows have already passed EndTrans.
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(11707));
                            ActiveData.CurrentIndex = i;
                            SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch); // ピックリスト作成でデータの状態を調べているので
                            slipProcessor.MakePullData(false, (SlipTable)ActiveData, InputStr);
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(11707));
                        }
                    } else {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(11707));
                        SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch);
                        slipProcessor.MakePullData(false, (SlipTable)ActiveData, InputStr);
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(11707));
                    }

                    Redisplay(1);
                } catch (Exception e2) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(11707), e2);
                }
            }
        }
        #endregion

        #region "着手可能数表示"
        #region "在庫データ取得関数"
        /// <summary>
        /// Rebuilds the stock grid for the current order's allocations. FVOL is free stock,
        /// computed as ZAIK minus CHAKUSHUZAIK minus the quantity. For example, 100, 30 and 50 give
        /// 20. Nothing happens while the panel is hidden or MainData is inactive.
        /// </summary>
        public void DoSelectZaikData() {
            string sqlStr;
            string cDTani;
            string HokanWhrAnd;
            string HokanNameSelect;
            string HokanNameWhrAnd = "";
            if (!DblPanelMaeKout.Visible) {
                return;
            }
            if (!MainData.Active) {
                return;
            }

            try {

                cDTani = "hd.TANI1";

                // With ShowCanStartZaikSum and a PickKu outside PickOyaSet, the shortage test
                // compares against free stock summed over all locations of the item. Otherwise it
                // compares against the allocation's own location only.
                if (SystemSettings.ShowCanStartZaikSum) {
                    if (!TextExtensions.In(MainData.PickKu, AppGlobals.PickOyaSet)) {
                        HokanWhrAnd = "select sum(ZAIK-CHAKUSHUZAIK) from " + AppStartup.ZaikTbl + " where CODE=h.CODE";
                        HokanNameSelect = "select ZAIK-CHAKUSHUZAIK from " + AppStartup.ZaikTbl + " where CODE=h.CODE and HOKAN=h.HOKAN";
                    } else {
                        HokanWhrAnd = "select ZAIK-CHAKUSHUZAIK from " + AppStartup.ZaikTbl + " where CODE=h.CODE and HOKAN=h.HOKAN";
                        HokanNameSelect = "select ZAIK-CHAKUSHUZAIK from " + AppStartup.ZaikTbl + " where CODE=h.CODE and HOKAN=h.HOKAN";
                    }
                } else {
                    HokanWhrAnd = "select ZAIK-CHAKUSHUZAIK from " + AppStartup.ZaikTbl + " where CODE=h.CODE and HOKAN=h.HOKAN";
                    HokanNameSelect = "select ZAIK-CHAKUSHUZAIK from " + AppStartup.ZaikTbl + " where CODE=h.CODE and HOKAN=h.HOKAN";
                }

                string sqlWhr = "";
                string whrAnd;
                // With BtnFusoku unchecked, only allocations whose open quantity exceeds free
                // stock remain. For a row that already has BDATE, the DOFUKUSUU 0 to 2 parts
                // return nothing through 1=2. With it checked, no shortage test is added.
                if (!BtnFusoku.Checked) {  // ===== 足りているもの含む
                    whrAnd = " and KVOL-TJITU>(" + HokanWhrAnd + ")";
                    HokanNameWhrAnd = " and KVOL-TJITU>(" + HokanNameSelect + ")";
                    if (TextExtensions.isNotNull(MainData.BDate)) {
                        sqlWhr = " and (1=2)";
                    }

                } else {                    // ===== 足りていないもののみ
                    whrAnd = "";
                }

                string PULL_KVOL, PULL_FVOL;

                // With ShowPullMaeKout, items with NOKANRI 1 show the pull total and ZAIK minus
                // it, and other items show null. With the setting off, both columns are empty
                // strings.
                if (SystemSettings.ShowPullMaeKout) {
                    PULL_KVOL = SqlHelper.SQL.Case(
                      "Case i.NOKANRI",
                      new List<string>() { "When 1 Then PULL.PULLKVOL" },
                      "Else null End"
                    );

                    PULL_FVOL = SqlHelper.SQL.Case(
                      "Case i.NOKANRI",
                      new List<string>() { "When 1 Then (z.ZAIK-PULL.PULLKVOL)" },
                      "Else null End"
                    );

                } else {
                    PULL_KVOL = SqlHelper.MojiIns_Cast("");
                    PULL_FVOL = SqlHelper.MojiIns_Cast("");
                }

                // Sums open allocation quantity per CODE and BUMO across all orders, not just this
                // one.
                string PULL_Tbl =
                  "(select ph.CODE,ph.BUMO,Sum(KVOL-TJITU) as PULLKVOL" +
                  " from " + AppStartup.HikiTbl + " ph," + AppStartup.ItemTbl + " pi" +
                  " where ph.CODE=pi.CODE and ph.BUMO=pi.BUMO" +
                  " Group by ph.CODE,ph.BUMO)";

                // DOFUKUSUU 3 to 5 part, matched to the allocation's own location. Unlike the
                // other parts, it uses gross KVOL rather than KVOL-TJITU.
                sqlStr = SqlHelper.MakeJoinSQLStr(
                  "select h.CODE,hd.NAME,z.HOKAN,c.BNAME as HOKANNAME" +
                  ",z.ZAIK,z.ZAIKK,z.CHAKUSHUZAIK," +
                  UiMessages.MakeTaniSelectStr_Zaik("hd", "i", "i") + "," +
                  "hd.DOFUKUSUU," +
                  cDTani + " as TANI" +
                  ",h.KVOL" +
                  ",((z.ZAIK-z.CHAKUSHUZAIK)-h.KVOL) as FVOL" +
                  "," + PULL_KVOL + " as PULLKVOL" +
                  "," + PULL_FVOL + " as PULLFVOL",
                  "From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd," + PULL_Tbl + " PULL," + AppStartup.ZaikTbl + " z",
                  new string[] { "Left Join " + AppStartup.SectTbl + " c on z.HOKAN=c.BUMO" },
                  "Where h.PORDER=" + SqlHelper.MojiIns(MainData.POrder) +
                  " and h.PEDA=" + MainData.ProcessBranch.ToString() +
                  " and h.CODE=i.CODE" +
                  " and h.BUMO=i.BUMO" +
                  " and i.CODE=hd.CODE" +
                  " and i.CODE=z.CODE" +
                  " and h.DOFUKUSUU in (3,4,5)" +
                  " and PULL.CODE=h.CODE and PULL.BUMO=h.BUMO" +
                  " and z.HOKAN=h.HOKAN " + HokanNameWhrAnd
                );

                sqlStr = SqlHelper.SetKakko(sqlStr);

                // BtnCheckAll: DOFUKUSUU 0 to 2 with stock summed over all locations, one row per
                // allocation with blank HOKAN, united with the 3 to 5 part.
                if (BtnCheckAll.Checked) {
                    sqlStr = SqlHelper.MakeUnionSQLStr("Union", new string[]{
                        "(select h.CODE,hd.NAME," + SqlHelper.MojiIns_Cast("") + " as HOKAN" +
                        "," + SqlHelper.MojiIns_Cast("") + " as HOKANNAME" +
                        ",z.ZAIK,z.ZAIKK,z.CHAKUSHUZAIK," +
                        UiMessages.MakeTaniSelectStr_Zaik("hd", "i", "i") + ",hd.DOFUKUSUU" +
                        "," + cDTani + " as TANI" +
                        ",h.KVOL-h.TJITU as KVOL" +
                        ",((z.ZAIK-z.CHAKUSHUZAIK)-(h.KVOL-h.TJITU)) as FVOL" +
                        "," + PULL_KVOL + " as PULLKVOL" +
                        "," + PULL_FVOL + " as PULLFVOL" +
                        " from " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd" +
                        "," + PULL_Tbl + " PULL" +
                        ",(select CODE,sum(ZAIK) as ZAIK,sum(ZAIKK) as ZAIKK,sum(CHAKUSHUZAIK) as CHAKUSHUZAIK from "+ AppStartup.ZaikTbl + " group by CODE) z" +
                        " where h.PORDER=" + SqlHelper.MojiIns(MainData.POrder) +
                        " and h.PEDA=" + MainData.ProcessBranch.ToString() +
                        " and h.CODE=i.CODE" +
                        " and h.BUMO=i.BUMO" +
                        " and i.CODE=hd.CODE" +
                        " and i.CODE=z.CODE" +
                        " and PULL.CODE=h.CODE and PULL.BUMO=h.BUMO" +
                        " and h.DOFUKUSUU in (0,1,2)"
                        + whrAnd + sqlWhr + ")",
                        sqlStr}, "");

                } else if (BtnCheckNDate.Checked) {
                    // BtnCheckNDate alone: this single query replaces the 3 to 5 part. It covers
                    // every DOFUKUSUU and pairs each allocation with every stock location of its
                    // item.
                    sqlStr = SqlHelper.MakeJoinSQLStr(
                      "Select h.CODE,hd.NAME"+
                      ",z.HOKAN,c.BNAME as HOKANNAME"+
                      ",z.ZAIK,z.ZAIKK,z.CHAKUSHUZAIK," +
                      UiMessages.MakeTaniSelectStr_Zaik("hd", "i", "i") + "," +
                      "hd.DOFUKUSUU" +
                      "," + cDTani + " as TANI" +
                      ",h.KVOL-h.TJITU as KVOL" +
                      ",((z.ZAIK-z.CHAKUSHUZAIK)-(h.KVOL-h.TJITU)) as FVOL" +
                      "," + PULL_KVOL + " as PULLKVOL" +
                      "," + PULL_FVOL + " as PULLFVOL",
                      "From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd," +
                      PULL_Tbl + " PULL," + AppStartup.ZaikTbl + " z",
                      new string[] { "Left Join " + AppStartup.SectTbl + " c on z.HOKAN=c.BUMO" },
                      "Where h.PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and h.PEDA=" + MainData.ProcessBranch.ToString() +
                      " and h.CODE=i.CODE" +
                      " and h.BUMO=i.BUMO" +
                      " and i.CODE=hd.CODE" +
                      " and i.CODE=z.CODE" +
                      " and PULL.CODE=h.CODE and PULL.BUMO=h.BUMO "
                      + whrAnd + sqlWhr
                    );

                } else {
                    // Default: DOFUKUSUU 0 to 2 per matching location, united with the 3 to 5
                    // part.
                    sqlStr = SqlHelper.MakeUnionSQLStr("Union", new string[]{
                    SqlHelper.MakeJoinSQLStr(
                        "Select h.CODE,hd.NAME" +
                        ",z.HOKAN,c.BNAME as HOKANNAME" +
                        ",z.ZAIK,z.ZAIKK,z.CHAKUSHUZAIK," +
                        UiMessages.MakeTaniSelectStr_Zaik("hd", "i", "i") + "," +
                        "hd.DOFUKUSUU" +
                        "," + cDTani+" as TANI" +
                        ",h.KVOL-h.TJITU as KVOL" +
                        ",((z.ZAIK-z.CHAKUSHUZAIK)-(h.KVOL-h.TJITU)) as FVOL" +
                        "," + PULL_KVOL + " as PULLKVOL" +
                        "," + PULL_FVOL + " as PULLFVOL",
                        "From " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd," +
                        PULL_Tbl + " PULL," + AppStartup.ZaikTbl + " z",
                        new string[] { "Left Join " + AppStartup.SectTbl + " c on z.HOKAN=c.BUMO" },
                        "Where h.PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and h.PEDA=" + MainData.ProcessBranch.ToString() +
                        " and z.HOKAN=h.HOKAN" +
                        " and h.CODE=i.CODE" +
                        " and h.BUMO=i.BUMO" +
                        " and i.CODE=hd.CODE" +
                        " and i.CODE=z.CODE" +
                        " and PULL.CODE=h.CODE and PULL.BUMO=h.BUMO" +
                        " and h.DOFUKUSUU in (0,1,2)"
                        + whrAnd + sqlWhr
                    ),sqlStr}, "");
                }

                UiMessages.MouseH();

                StockDataHandler.GetData(sqlStr, true);

            } finally {
                // MouseD in finally runs whether or not the query succeeds.
                UiMessages.MouseD();
            }
        }
        #endregion
        #endregion

        #region ".着手可能数表示用データ取得。ON_AFTERSCROLL、状態変更時から呼ばれる"
        public void DoSelectMaeKout() {
            // Reloads the lower grid with slip rows for the stock grid's current CODE. It does
            // nothing while the panel is hidden or MainData.Code is empty.
            if (!DblPanelMaeKout.Visible || !TextExtensions.isNotNull(MainData.Code)) {
                return;
            }

            //前工程のみのデータでは何も処理しない
            //在庫データも取らない
            if (!BtnFusoku.Checked && MainData.Signal == SystemSettings.ChakushuMaru) {
                PreOutDataHandler.GetNoRecord();
                return;
            }

            UiMessages.MouseH();

            // The DI toggles are passed inverted: unchecked means the NDATE or open-quantity
            // filter is applied.
            DoSelectMaeKoutSQL(ref PreOutDataHandler, MainData, StockDataHandler.Database.Code, !BtnFusoku.Checked, !BtnDI00.Checked, !BtnDI01.Checked);

            UiMessages.MouseD();
        }

        public void DoSelectMaeKoutSQL(
          ref DataHouseControl Dh,
          DataRowEditor MainData,
          string dCode,
          bool FusokuChecked,
          bool NDateChecked,
          bool MikanChecked) {
            // Filters s.CODE by dCode, optionally to NDATE not after MainData's NDATE and to rows
            // with KVOL above TJITU. It builds on PreOutDataHandler's original clauses whatever Dh
            // is passed. A failure is logged with the SQL text and not rethrown.
            string sqlStr = "";

            try {
                //前工程受注のデータ
                string nDateWhr;
                if (NDateChecked) {
                    nDateWhr = " and s.NDATE<=" + SqlHelper.MojiIns(MainData.NDate);
                } else {
                    nDateWhr = "";
                }

                string mikanWhr;
                if (MikanChecked) {
                    mikanWhr = " and s.KVOL>s.TJITU ";
                } else {
                    mikanWhr = "";
                }

                sqlStr = PreOutDataHandler.SelectOrgStr+"\r\n"+ PreOutDataHandler.FromOrgStr+"\r\n where s.CODE="+SqlHelper.MojiIns(dCode)+nDateWhr+mikanWhr;
                Dh.GetData(sqlStr, true);

            } catch {
                AppStartup.Log.Write(1, "SQLError ASing:" + sqlStr);
            }
        }
        #endregion

        #region "オーダー番号順処理"
        private void BtnOrder_Click(Object sender, EventArgs e) {
            // Refetches so that PrepareSQL applies or drops the WATRN order to match BtnOrder.
            Redisplay(0);
        }


        #region "ドラッグ＆ドロップイベント"
        private void sprtMain_DragDrop(object sender, DragEventArgs e) {
            // Moves one dragged row to the drop point and rewrites WATRN so the new order survives
            // a refetch sorted by WATRN descending. It only acts with BtnOrder visible and checked
            // and exactly one selected row. Dropping on the source row or the row just below it
            // changes nothing.
            if (!BtnOrder.Visible || !BtnOrder.Checked) {
                return;
            }

            if (gv.SelectedRows.Count != 1) { return; }
            Point cp = gv.PointToClient(new Point(e.X, e.Y));
            // HitTest gives -1 when the drop point is outside every row.
            iiRowTo = gv.HitTest(cp.X, cp.Y).RowIndex;

            if (e.Effect == DragDropEffects.Move && iiRowFrom != iiRowTo && iiRowFrom + 1 != iiRowTo) {

                // The source row's values are copied into a new row before removal, so they can be
                // reinserted at InRow.
                Object[] itemAry = ActiveData.Table.Rows[iiRowFrom].ItemArray;
                DataRow newRow = ActiveData.Table.NewRow();

                newRow.ItemArray = itemAry;

                string tmpPorder = ActiveData.POrder;
                int tmpPEda = ActiveData.ProcessBranch;
                int tmpKban = ActiveData.BatchNumber;
                string tmpCode = ActiveData.Code;

                int InRow = 0;
                int WAT1 = 0;
                // WAT1 is the WATRN of the row the moved row should sit above. The moved row later
                // gets WAT1+1. Dropping on row 0 uses row 0's value with InRow 0.
                if (iiRowTo == 0) {
                    WAT1 = UiMessages.ConvI(ActiveData.Table.Rows[iiRowTo]["WATRN"]);
                } else if (iiRowTo < 0) {
                    // Outside every row, a point above the current cell targets the first
                    // displayed row. Otherwise it targets the last displayed row, using
                    // UiMessages.Large of its WATRN-1 and 0.
                    if (gv.CurrentCell != null) {
                        if (gv.GetCellDisplayRectangle(gv.CurrentCell.ColumnIndex, gv.CurrentCell.RowIndex, false).Location.Y > cp.Y) {
                            InRow = gv.FirstDisplayedCell.RowIndex;
                            WAT1 = UiMessages.ConvI(ActiveData.Table.Rows[InRow]["WATRN"]);
                        } else {
                            InRow = gv.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                            WAT1 = UiMessages.Large(UiMessages.ConvI(ActiveData.Table.Rows[InRow]["WATRN"]) - 1, 0);
                        }
                    }
                } else {
                    // Moving down, removing the source first shifts the target up by one, hence
                    // iiRowTo-1.
                    if (iiRowFrom > iiRowTo) {
                        InRow = iiRowTo;
                    } else {
                        InRow = iiRowTo - 1;
                    }
                    WAT1 = UiMessages.ConvI(ActiveData.Table.Rows[iiRowTo]["WATRN"]);

                }

                bool LocateFlg = false;            // データの現在の行を移す フラグ
                try {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(45980), true);

                    // The in-memory rows are rearranged first. Redisplay in finally refetches
                    // anyway.
                    ActiveData.Table.Rows.RemoveAt(iiRowFrom);
                    ActiveData.Table.Rows.InsertAt(newRow, InRow);

                    string selTop;
                    string topWakuStr;

                    // TopRow is how many leading rows, in the stored WATRN order, get their WATRN
                    // raised. Moving row 5 up to InRow 2 gives 2. Moving row 1 down to InRow 3
                    // gives 4, which includes the source row, whose value is overwritten
                    // afterwards.
                    int TopRow = 0;
                    if (iiRowFrom >= InRow) {
                        TopRow = InRow;
                    } else {
                        TopRow = InRow + 1;
                    }

                    // selTop limits the subqueries below to the first TopRow rows on databases
                    // other than Oracle.
                    SqlHelper.SQL.MakeTopStr(TopRow, out selTop, "", out topWakuStr);

                    string tmp = "";
                    // Locks the CODEs of those leading rows plus the moved row's. Oracle uses a
                    // row_number CTE, which is kept in tmp and reused by the Oracle update. The
                    // other path uses a top-limited select.
                    if (SqlHelper.DBType == TDBType.OracleType) {
                        tmp =
                          "with base as (select row_number() over (order by s.WATRN desc,s.PORDER,s.PEDA,s.KBAN) as rn,s.CODE,s.PORDER,s.PEDA,s.KBAN " +
                          ActiveDh.FromActStr +
                          ActiveDh.WhereActStr +
                          " order by s.WATRN desc,s.PORDER,s.PEDA,s.KBAN)\r\n";

                        SqlHelper.LockWithSQLStr(
                          "CODE in (" + tmp +
                          " select distinct b.CODE from base b where (b.rn<=" + TopRow.ToString() + ") or (" + SqlHelper.MakePOrderEKStr(tmpPorder, tmpPEda, tmpKban, "b") + "))"
                        );
                    } else {
                        SqlHelper.LockWithSQLStr(
                          "(CODE in (select " + selTop + " s.CODE " +
                          ActiveDh.FromActStr +
                          ActiveDh.WhereActStr +
                          " order by s.WATRN desc,s.PORDER,s.PEDA,s.KBAN)" +
                          " or CODE=" + SqlHelper.MojiIns(tmpCode) + ")"
                        );
                    }
                    // When the row just above the insertion point has WATRN 0, the leading rows
                    // are raised by 2 instead of 1. For example, if every WATRN is 0 and a row is
                    // dropped at InRow 2, rows 0 and 1 become 2 and the moved row becomes 1, which
                    // avoids a tie with the moved row.
                    int AddWAT = 1;

                    if (InRow != 0 && UiMessages.ConvI(ActiveData.Table.Rows[InRow - 1]["WATRN"]) == 0) {
                        AddWAT = 2;
                    }
                    // At InRow 0 no other row is raised.
                    if (InRow != 0) {
                        //ロックしたところも一応指定する。
                        if (SqlHelper.DBType == TDBType.OracleType) {
                            SqlHelper.ExeSQLNoInputDate(
                              "update " + AppStartup.SlipTbl + " set WATRN=WATRN+" + AddWAT + " where exists(" + tmp +
                              " select b.PORDER,b.PEDA,b.KBAN from base b where b.rn<=" + TopRow.ToString() + " and " + AppStartup.SlipTbl + ".PORDER=b.PORDER and " + AppStartup.SlipTbl + ".PEDA=b.PEDA and " + AppStartup.SlipTbl + ".KBAN=b.KBAN) "
                            );
                        } else {
                            SqlHelper.ExeSQLNoInputDate(
                              "update " + AppStartup.SlipTbl + " set WATRN=s.WATRN+" + AddWAT +
                              " from (select " + selTop + " s.WATRN,s.PORDER,s.PEDA,s.KBAN " +
                              ActiveDh.FromActStr +
                              ActiveDh.WhereActStr +
                              " order by WATRN desc,PORDER,PEDA,KBAN) s" +
                              " where " + AppStartup.SlipTbl + ".PORDER=s.PORDER" +
                              " and " + AppStartup.SlipTbl + ".PEDA=s.PEDA" +
                              " and " + AppStartup.SlipTbl + ".KBAN=s.KBAN"
                            );
                        }
                    }

                    // Last, the moved row, found by its PORDER, PEDA and KBAN, gets WAT1+1.
                    SqlHelper.ExeSQLNoInputDate(
                      "update " + AppStartup.SlipTbl + " set WATRN=" + WAT1 + "+1 where " + SqlHelper.MakePOrderEKStr(tmpPorder, tmpPEda, tmpKban, "")
                    );

                    SqlHelper.EndTrans(MessageTranslator.TransMsg(45980));

                    LocateFlg = true;
                } catch (Exception e2) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(45980), e2);
                } finally {
                    // The refetch always runs. On success, the current cell moves to the moved
                    // row's new index in the same column.
                    Redisplay(0);

                    if (LocateFlg) {
                        ActiveDh.Grid.CurrentCell = gv.Rows[InRow].Cells[ActiveDh.Grid.CurrentCell.ColumnIndex];
                    }
                }
            }
        }

        private void sprtMain_DragOver(object sender, DragEventArgs e) {
            // Allows the move effect and scrolls during the drag. Hovering on the last displayed
            // row scrolls down by one. Hovering on the first displayed row scrolls up by one
            // unless the grid is already at the top.
            if (!BtnOrder.Visible || !BtnOrder.Checked) {
                return;
            }

            e.Effect = DragDropEffects.Move;
            Point cp = new Point();
            cp.X = e.X;
            cp.Y = e.Y;
            cp = gv.PointToClient(cp);

            gv.Cell = gv.GetCellFromMose(cp.X, cp.Y);

            if (gv.Cell == null) { return; }

            int LastRow = gv.Rows.GetLastRow(DataGridViewElementStates.Displayed);

            // ドラッグ元行とドロップ行が異なるか
            if (iiRowFrom != gv.Cell.RowIndex || gv.Cell.RowIndex == gv.FirstDisplayedScrollingRowIndex) {


                if (gv.Cell.RowIndex > LastRow - 1) {
                    ++gv.FirstDisplayedScrollingRowIndex;
                }

                if (gv.Cell.RowIndex == gv.FirstDisplayedScrollingRowIndex && gv.FirstDisplayedScrollingRowIndex > 0) {
                    gv.FirstDisplayedScrollingRowIndex -= 1;
                }
            }
        }

        private void sprtMain_MouseDown(object sender, MouseEventArgs e) {

            // Records the row under the pointer as the drag source and a drag-size box around the
            // press point.
            if (!BtnOrder.Visible || !BtnOrder.Checked) {
                return;
            }
            iiRowFrom = gv.HitTest(e.X, e.Y).RowIndex;

            if (iiRowFrom != -1) {
                Size s = SystemInformation.DragSize;

                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (s.Width / 2), e.Y - (s.Height / 2)), s);
            } else {
                // A press outside every row clears the box, so the move handler starts no drag.
                dragBoxFromMouseDown = Rectangle.Empty;
            }
        }

        private void sprtMain_MouseMove(object sender, MouseEventArgs e) {
            // With the left or right button held, leaving the box starts a move drag that carries
            // the source row.
            if (!BtnOrder.Visible || !BtnOrder.Checked) {
                return;
            }

            if (e.Button == MouseButtons.Left ||
                e.Button == MouseButtons.Right) {
                // DragDrop開始
                if (dragBoxFromMouseDown != Rectangle.Empty &&
                  !dragBoxFromMouseDown.Contains(e.X, e.Y)) {
                    // ドラッグするデータをDataObjectオブジェクトにセットします
                    gv.DoDragDrop(
                      gv.Rows[iiRowFrom],
                      DragDropEffects.Move
                    );
                }
            }
        }



        #endregion
        #endregion



    /******************************************************************
     ******************* VVVVV Dispose_etc  VVVVV **********************
     ******************************************************************/

    protected override void Dispose(bool disposing) {
            // Disposing components also disposes the auto-refresh timer created with it in
            // Each_Load.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates three toolbars and the stock panel, puts the toolbars into
        /// the header and hooks BtnPull, BtnChakushu, BtnChakushuTorikesi, BtnMyVendor and BtnOrder
        /// to their handlers. DblPanelMaeKout starts hidden, so the stock queries do nothing until
        /// it is switched on.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASingForm));
            this.BarSignal = new StatefulToolStrip();
            this.BtnPull = new MacroButton(this.components);
            this.BtnChakushu = new MacroButton(this.components);
            this.BtnChakushuTorikesi = new MacroButton(this.components);
            this.BarVendor = new StatefulToolStrip();
            this.BtnMyVendor = new MacroButton(this.components);
            this.DblPanelMaeKout = new ResizablePanel();
            this.BarOrder = new StatefulToolStrip();
            this.BtnOrder = new MacroButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.BarSignal.SuspendLayout();
            this.BarVendor.SuspendLayout();
            this.BarOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // DblPanelKarisuu
            // 
            this.DblPanelKarisuu.Location = new System.Drawing.Point(460, 246);
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarOrder);
            this.PnlHeader.Controls.Add(this.BarSignal);
            this.PnlHeader.Controls.Add(this.BarVendor);
            this.PnlHeader.Controls.SetChildIndex(this.BarVendor, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarSignal, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarOrder, 0);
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
            // BarSignal
            // 
            this.BarSignal._AllUpOnClosing = false;
            this.BarSignal.ClickThrough = false;
            this.BarSignal.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSignal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnPull,
            this.BtnChakushu,
            this.BtnChakushuTorikesi});
            this.BarSignal.Location = new System.Drawing.Point(371, 27);
            this.BarSignal.Name = "BarSignal";
            this.BarSignal.Size = new System.Drawing.Size(177, 25);
            this.BarSignal.TabIndex = 23;
            this.BarSignal.Text = "ttStrp1";
            // 
            // BtnPull
            // 
            this.BtnPull._WriteSelectedRows = true;
            this.BtnPull.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPull.ForeColor = System.Drawing.Color.Maroon;
            this.BtnPull.Image = ((System.Drawing.Image)(resources.GetObject("BtnPull.Image")));
            this.BtnPull.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPull.Name = "BtnPull";
            this.BtnPull.Size = new System.Drawing.Size(71, 22);
            this.BtnPull.Text = MessageTranslator.TransMsg(35424);
            this.BtnPull.ToolTipText = MessageTranslator.TransMsg(35425);
            this.BtnPull.Click += new System.EventHandler(this.BtnPull_Click);
            // 
            // BtnChakushu
            // 
            this.BtnChakushu._WriteSelectedRows = true;
            this.BtnChakushu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnChakushu.ForeColor = System.Drawing.Color.Maroon;
            this.BtnChakushu.Image = ((System.Drawing.Image)(resources.GetObject("BtnChakushu.Image")));
            this.BtnChakushu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnChakushu.Name = "BtnChakushu";
            this.BtnChakushu.Size = new System.Drawing.Size(35, 22);
            this.BtnChakushu.Text = MessageTranslator.TransMsg(3847);
            this.BtnChakushu.ToolTipText = MessageTranslator.TransMsg(32666);
            this.BtnChakushu.Click += new System.EventHandler(this.BtnChakushu_Click);
            // 
            // BtnChakushuTorikesi
            // 
            this.BtnChakushuTorikesi._WriteSelectedRows = true;
            this.BtnChakushuTorikesi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnChakushuTorikesi.ForeColor = System.Drawing.Color.Maroon;
            this.BtnChakushuTorikesi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChakushuTorikesi.Image")));
            this.BtnChakushuTorikesi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnChakushuTorikesi.Name = "BtnChakushuTorikesi";
            this.BtnChakushuTorikesi.Size = new System.Drawing.Size(59, 22);
            this.BtnChakushuTorikesi.Text = MessageTranslator.TransMsg(10909);
            this.BtnChakushuTorikesi.Click += new System.EventHandler(this.BtnChakushuTorikesi_Click);
            // 
            // BarVendor
            // 
            this.BarVendor._AllUpOnClosing = false;
            this.BarVendor.ClickThrough = false;
            this.BarVendor.Dock = System.Windows.Forms.DockStyle.None;
            this.BarVendor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnMyVendor});
            this.BarVendor.Location = new System.Drawing.Point(131, 27);
            this.BarVendor.Name = "BarVendor";
            this.BarVendor.Size = new System.Drawing.Size(71, 25);
            this.BarVendor.TabIndex = 10000;
            this.BarVendor.Text = "BarAOkurHyouji";
            // 
            // BtnMyVendor
            // 
            this.BtnMyVendor._WriteSelectedRows = true;
            this.BtnMyVendor.AccessibleName = "des";
            this.BtnMyVendor.CheckOnClick = true;
            this.BtnMyVendor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMyVendor.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMyVendor.Image = ((System.Drawing.Image)(resources.GetObject("BtnMyVendor.Image")));
            this.BtnMyVendor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMyVendor.Name = "BtnMyVendor";
            this.BtnMyVendor.Size = new System.Drawing.Size(59, 22);
            this.BtnMyVendor.Text = MessageTranslator.TransMsg(13968);
            this.BtnMyVendor.Click += new System.EventHandler(this.SibBtn_Click);
            // 
            // DblPanelMaeKout
            // 
            this.DblPanelMaeKout._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DblPanelMaeKout._BtnDoText = MessageTranslator.TransMsg(3852);
            this.DblPanelMaeKout._CanClose = true;
            this.DblPanelMaeKout._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelMaeKout._HeaderText = MessageTranslator.TransMsg(33409);
            this.DblPanelMaeKout.BackColor = System.Drawing.SystemColors.Control;
            this.DblPanelMaeKout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DblPanelMaeKout.Location = new System.Drawing.Point(12, 114);
            this.DblPanelMaeKout.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelMaeKout.Name = "DblPanelMaeKout";
            this.DblPanelMaeKout.OriginalHeight = 0;
            this.DblPanelMaeKout.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.DblPanelMaeKout.Size = new System.Drawing.Size(341, 149);
            this.DblPanelMaeKout.TabIndex = 42;
            this.DblPanelMaeKout.TabStop = true;
            this.DblPanelMaeKout.Visible = false;
            // 
            // BarOrder
            // 
            this.BarOrder._AllUpOnClosing = false;
            this.BarOrder.ClickThrough = false;
            this.BarOrder.Dock = System.Windows.Forms.DockStyle.None;
            this.BarOrder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnOrder});
            this.BarOrder.Location = new System.Drawing.Point(721, 33);
            this.BarOrder.Name = "BarOrder";
            this.BarOrder.Size = new System.Drawing.Size(114, 25);
            this.BarOrder.TabIndex = 10001;
            this.BarOrder.Text = "BarOrder";
            // 
            // BtnOrder
            // 
            this.BtnOrder._WriteSelectedRows = true;
            this.BtnOrder.CheckOnClick = true;
            this.BtnOrder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnOrder.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnOrder.Image = ((System.Drawing.Image)(resources.GetObject("BtnOrder.Image")));
            this.BtnOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnOrder.Name = "BtnOrder";
            this.BtnOrder.Size = new System.Drawing.Size(71, 22);
            this.BtnOrder.Text = MessageTranslator.TransMsg(45981);
            this.BtnOrder.ToolTipText = MessageTranslator.TransMsg(45982);
            this.BtnOrder.Click += new System.EventHandler(this.BtnOrder_Click);
            // 
            // ASing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Controls.Add(this.DblPanelMaeKout);
            this.Name = "ASing";
            this.Text = "ASing";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DblPanelKarisuu, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DblPanelHikiMoto, 0);
            this.Controls.SetChildIndex(this.DblPanelMaeKout, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.BarSignal.ResumeLayout(false);
            this.BarSignal.PerformLayout();
            this.BarVendor.ResumeLayout(false);
            this.BarVendor.PerformLayout();
            this.BarOrder.ResumeLayout(false);
            this.BarOrder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;

        public StatefulToolStrip BarVendor;
        public MacroButton BtnMyVendor;

        /// <summary>
        /// These buttons are created with the form but get their text, toggle mode and handlers in
        /// Each_Load.
        /// </summary>
        private MacroButton BtnFusoku = new MacroButton();
        private MacroButton BtnCheckAll = new MacroButton();
        private MacroButton BtnCheckNDate = new MacroButton();
        private MacroButton BtnDI00 = new MacroButton();
        private MacroButton BtnDI01 = new MacroButton();
        private MacroButton BtnOneSlip = new MacroButton();
        public ResizablePanel DblPanelMaeKout;
        /// <summary>
        /// The main grid's vertical scrollbar, found in Each_Load. It stays null if the grid has
        /// none.
        /// </summary>
        private System.Windows.Forms.VScrollBar scrollBar;
        public Label EtUserField2;
        public Label EtUserCont2;
        public Label EtUserField1;
        public Label EtUserCont1;
        public Label EtUserField3;
        public Label EtUserCont3;

        /* 前工程表示ボタンのラベル */
        public ToolStripLabel LblSpc_0 = new ToolStripLabel();
        public ToolStripLabel LblSpc_1 = new ToolStripLabel();
        public ToolStripLabel LblSpc_2 = new ToolStripLabel();
        public ToolStripLabel LblSpc_3 = new ToolStripLabel();
        public ToolStripLabel LblSpc_4 = new ToolStripLabel();
        public ToolStripSeparator LblKugiri = new ToolStripSeparator();


        private PartsSearcher partsSearcher;

        private AlneNix.SlipProcessor slipProcessor;

        /// <summary>
        /// Static, so it is shared by all instances and reassigned to MainDh.Grid on each load.
        /// </summary>
        private static OrderGrid gv;
        /// <summary>
        /// True while wheel or thumb scrolling is in progress. On_CalcFields skips coloring while
        /// it is set.
        /// </summary>
        private bool f_UpDown = false;

        /// <summary>
        /// A 250 ms timer that wheel events enable and _Tick disables. It is not added to
        /// components.
        /// </summary>
        private Timer delayTimer = new Timer() { Enabled = false, Interval = 250 };

        /// <summary>
        /// Capacity caption built by MyVendorNameSet and placed on BarTitle when an own vendor is
        /// set.
        /// </summary>
        private ToolStripLabel lblCapa = new ToolStripLabel();
        /// <summary>
        /// MyVendorNameSet sets its text to the own vendor's section name, or to a red not-set
        /// message.
        /// </summary>
        private Label lblMyVendor = new Label();

        /* オーダー番号順変更の為の変数 始 ----- */
        private Rectangle dragBoxFromMouseDown = Rectangle.Empty;

        /// <summary>
        /// Drag source row set on MouseDown, or -1 when the press missed every row.
        /// </summary>
        private int iiRowFrom = 0;
        /// <summary>
        /// Drop row taken from HitTest. It can be -1 when the drop lands outside every row.
        /// </summary>
        private int iiRowTo = 0;
        /* オーダー番号順変更の為の変数 終 ----- */


        private StatefulToolStrip BarSignal;
        private StatefulToolStrip BarOrder;
        /// <summary>
        /// Its Checked state turns on WATRN ordering in PrepareSQL and enables drag reordering.
        /// </summary>
        public MacroButton BtnOrder;
        private MacroButton BtnChakushu;
        private MacroButton BtnChakushuTorikesi;
        private MacroButton BtnPull;
    }
}
