/*
 * Screen for pick instructions stored in AppStartup.PickTbl with FROMHR 'R': it lists, filters,
 * validates, deletes and prints them, and builds new ones from order allocation lines. The Make
 * button cleans up earlier instructions and opens a date panel. That panel's execute button stores
 * the cutoff in the static PickSakuseiDate, then in one transaction runs SeibanHikiateRHik,
 * MakePick and MakeRirekiPick; history-managed lines go on to PickHikiate or PickHikiateGenr.
 * Printing marks the target rows PSUMI 'Z' and writes CSV files, then sets PSUMI to 'P' or puts
 * the old value back. Deleting a row gives back the reservation and PICKVOL it held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Form built on DataEntryForm. MainDh holds the pick rows and SubDh the source-location rows.
    /// The overrides below hook validation, deletion and filtering into the base form's save and
    /// display cycle.
    /// </summary>
    public class JPickForm : DataEntryForm
    {
        public static Type FormType = typeof(JPickForm);
        /// <summary>
        /// MakePickData only builds its query when the form passed in matches this static
        /// reference; for any other form it returns null.
        /// </summary>
        public static JPickForm Current;
        public ComponentHost FrmLib;
        /// <summary>
        /// Filter fragments for the PICKKU and SPICKKU values this form uses. MakePick turns
        /// SPICKKU 1 order lines into PICKKU 12 and SPICKKU 2 grouped totals into PICKKU 2;
        /// getSPickKu applies the same mapping.
        /// </summary>
        public const string PickKoStrGassan23 = "PICKKU in (2,3)";
        public const string PickKuFilterByOrder = "PICKKU in (12,13)";
        public const string SPickKuStrGassan = "SPICKKU=2";
        public const string SPickKuStrBySorder = "SPICKKU=1";
        /// <summary>
        /// Cutoff date, written by BtnPickSakusei_Click in the format from
        /// UiMessages.SetDateFormat. MakePick and both SQL_MakeRirekiPick properties compare order
        /// HDATE against it, so it must be set before they run. Because it is static, every
        /// instance of the form shares it.
        /// </summary>
        public static string PickSakuseiDate = "";
        public static bool PickPrinting = false;

        AllocationManager BsC = null;
        /// <summary>
        /// Created the first time a method needs it, and reused after that. DeletePick constructs
        /// it with AppStartup.Network and the other call sites with SystemSettings, so the first
        /// caller decides which argument is used.
        /// </summary>
        AlneNix.SlipProcessor slipProcessor;
        /// <summary>
        /// Shared by every PickHikiate call to hold the candidate source actual rows, so its cursor
        /// belongs to the most recent call.
        /// </summary>
        ActTable2 actData = new ActTable2();
        /// <summary>
        /// Combo lists for the source and destination locations. EachValidatingChk fills both with
        /// the HOKAN values stocked for the entered CODE, and PullDownListClear empties them.
        /// </summary>
        EditDbControl EdMoto = new EditDbControl();
        EditDbControl EdSaki = new EditDbControl();

        public JPickForm()
        {
            // Base-form layout switches, set before InitializeComponent runs: the main and sub
            // detail grids, tab control and tree view are used, and the side panels are not.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBtnKousei = false;//登録ページはないので構成ボタンいらない

            InitializeComponent();

            // The form's component host is kept both in FrmLib and in the base Lib property.
            FrmLib = new ComponentHost();
            this.Lib = FrmLib;
        }

        #region--オーバーライド

        /// <summary>
        /// Load hook: wires the creation panel's close controls, creates BsC from SystemSettings
        /// and gives the sub grid's MOTO editor a search button.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // The panel's close button and its header title both close the panel through the same
            // handler. That handler also re-enables the Make button that Stk_BtnMake_Click
            // disabled.
            DblPanelPickSakusei.BtnClose.Click += BtnCloseClose_Click;
            DblPanelPickSakusei.Header.BtnTitle.Click += BtnCloseClose_Click;

            BsC = new AllocationManager(SystemSettings);
            // FindEditDb locates the MOTO editor on the sub grid. It gets a search button of type
            // SearcFrm, SetBx applies the settings, and the sub grid's delete navigator is hidden.
            EditDbControl Eddm = this.SubDh.FindEditDb("MOTO", true);
            Eddm._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            Eddm._UseSearchBtn = true;
            Eddm.SetBx();
            SubDh.nvDel.Visible = false;
        }

        void BtnCloseClose_Click(object sender, EventArgs e)
        {
            // Restores the Make button; without this, the button would stay disabled once the
            // panel had been opened and dismissed without running creation.
            TBtnMake.Enabled = true;
            DblPanelPickSakusei.Visible = false;
        }

        /// <summary>
        /// Save-time checks, run after the base checks. Each problem is passed to
        /// AppStartup.Err.Pool with a translated message, and SubDh and the other data houses are
        /// checked by different rules.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
            if (Dh == SubDh)
            {
                #region-移動元チェック
                // Sub grid: the source location may not change once the row's stored IPORDER is
                // non-empty. GetOrgVal gives the value held before editing, and the null checks
                // skip rows that have no stored value.
                if (SubData.GetOrgVal("MOTO", -1) != null && SubData.Moto != SubData.GetOrgVal("MOTO", -1).ToString() &&
                    SubData.GetOrgVal("IPORDER", -1) != null && TextExtensions.isNotNull(SubData.GetOrgVal("IPORDER", -1).ToString()))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(45661));
                }
                //ロット・使用場所明細在庫の有無
                if (SqlHelper.GetInt("select count(*) from " + AppStartup.ZaikTbl +
                    " where CODE=" + SqlHelper.QuoteValue(SubData.Code) +
                    " and HOKAN=" + SqlHelper.QuoteValue(SubData.Moto)) == 0)
                {
                    AppStartup.Err.Pool(string.Format(MessageTranslator.TransMsg(45006) + "\r\n" + MessageTranslator.TransMsg(45007),
                        SubData.Code, SubData.Moto));
                }
                // Once PickVol is above 0, the source location is fixed: any difference between
                // the original and current MOTO is an error.
                if (SubData.PickVol > 0 && SubData.GetOrgVal("MOTO", -1) != null &&
                    Dh.Database.GetOrgVal("MOTO", -1).ToString() != Dh.Database.GetVal("MOTO").ToString())
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(45284));
                }
                #endregion
            }
            else
            {
                // Main grid: NEED is overwritten with KeyVolume before the checks, so an edited
                // quantity always becomes the required quantity as well.
                Dh.Database.Need = Dh.Database.KeyVolume;

                // For seiban- or history-managed items, KARIVOL on an existing row may not be
                // changed by hand.
                if (Dh.Database.DoSeiban != 0 || Dh.Database.DoRirekiKo != 0)
                {
                    if (!NewRecord)
                    {
                        if (Dh.Database.Changed("KARIVOL"))
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(46014) +
                                "\r\n" + MessageTranslator.TransMsg(46015));
                    }
                }
                // Source and destination must differ; a row that picks from a location into the
                // same location is rejected.
                if (Dh.Database.Moto == Dh.Database.Hokan)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(45010));
                }
            }
        }

        /// <summary>
        /// Field validation hook. It always returns null. For a new row, the CODE check runs only
        /// when IsLogicNasiTextRead is false or DoUpdateCheck is set. An item whose head record has
        /// DOSEIBAN or DORIREKIKO non-zero then ends in Err.Exit.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            if (!AppGlobals.IsLogicNasiTextRead || SystemSettings.DoUpdateCheck)
            {
                if (AllData.DbState == System.Data.DataRowState.Added)
                {
                    if (FName == "CODE")
                    {
                        HeadRecordTable EBFiurd = new HeadRecordTable();
                        if (EBFiurd.GetSQL("select DOSEIBAN,DORIREKIKO from " + AppStartup.HeadTbl +
                            " where CODE=" + SqlHelper.QuoteValue(AllData.Code), false, null))
                        {
                            if (EBFiurd.DoSeiban != 0 || EBFiurd.DoRirekiKo != 0)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(45011));
                            }
                        }
                    }
                }
            }

            // Outside text read/write mode, a CODE change rebuilds both location combos from the
            // stock table, sorted by HOKAN. The lookup uses ActiveData.Code, not the AllData
            // argument.
            if (!AppGlobals.TextReadWrite)
            {
                if (FName == "CODE")
                {
                    PullDownListClear(0);
                    StockEntity LJBaurd = new StockEntity();
                    // GetSQL returns true once a first row is loaded, so the do-while adds that
                    // row before Next moves on. When no stock rows exist, both combos stay empty
                    // after the clear.
                    if (LJBaurd.GetSQL("select HOKAN from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveData.Code) + " Order by HOKAN", false, null))
                    {
                        do
                        {
                            EdMoto.EditDbCmb0.Items.Add(LJBaurd.Hokan);//移動元

                            EdSaki.EditDbCmb0.Items.Add(LJBaurd.Hokan);//移動先
                        }
                        while (LJBaurd.Next());
                    }
                }
            }
            return default(bool?);
        }

        /// <summary>
        /// Only sw 0 clears the two combos; any other value does nothing.
        /// </summary>
        public void PullDownListClear(int sw)
        {
            if (sw == 0)
            {
                EdMoto.EditDbCmb0.Items.Clear();//移動元

                EdSaki.EditDbCmb0.Items.Clear();//移動先
            }
        }
        #endregion
        #region--各処理
        /// <summary>
        /// 作成ボタンを押した（作成パネルを表示する）
        /// </summary>
        void Stk_BtnMake_Click(object sender, EventArgs e)
        {
            // Prepares a creation run inside one transaction: it cleans up earlier R instructions,
            // sets a default cutoff date and opens the creation panel. TBtnMake stays disabled
            // until the panel is closed or BtnPickSakusei_Click finishes.
            try
            {
                TBtnMake.Enabled = false;
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(45012), true);

                // Locks head records for every CODE that still has an open R instruction (KVOL
                // above PACTVOL) before the clean-up touches them.
                SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.PickTbl +
                    " where KVOL>PACTVOL and FROMHR=" + SqlHelper.QuoteValue("R") + ")", false, "", false);

                // Default mode removes instructions before recreating them. If any row would be
                // left with nothing shipped, SlipProcessor.DeletePick clears them after the user
                // agrees. Grouped rows that are already partly shipped are deleted as well.
                if (!SystemSettings.NoDeleteJPick)
                {
                    //出荷数0のデータがあったらMsg
                    if (SqlHelper.ExistsSQL("select PORDER from " + AppStartup.PickTbl +
                        " where ((PICKKU in (2,3) and PACTVOL=0)" +
                        " or (PICKKU in (12,13) and DOSEIBAN=0 and DORIREKIKO=0) or ((" +
                        AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + " or DORIREKIKO=1) and PACTVOL=0))" +
                        " and FROMHR=" + SqlHelper.QuoteValue("R")))
                    {
                        // When the form is hidden, the prompt is skipped and the deletion goes
                        // ahead without asking. Declining the prompt calls CancelProc with the
                        // cancel message.
                        if (Visible)
                        {
                            TabCntMain.SelectedTab = TabMain;
                            if (!UiMessages.MsgDlg(
                                    MessageTranslator.TransMsg(45013) + "\r\n" +
                                    MessageTranslator.TransMsg(12997) + "\r\n\r\n" +
                                    MessageTranslator.TransMsg(45014), null)
                            )
                                AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
                        }

                        if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(this.SystemSettings);
                        slipProcessor.DeletePick("", true, null);
                    }
                    // Grouped (PICKKU 2, 3) R rows with any shipped quantity are removed on every
                    // default-mode run, whether or not the prompt appeared.
                    SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl +
                        " where (PICKKU in (2,3)) and PACTVOL>0" +
                        " and FROMHR=" + SqlHelper.QuoteValue("R"));
                }
                else
                {
                    // NoDeleteJPick mode keeps open instructions. It only drops grouped
                    // non-seiban, non-history rows whose NEED is fully covered by PACTVOL;
                    // MakePick later recomputes KARIVOL on the rows it kept.
                    SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl +
                    " where (DOSEIBAN=0 and DORIREKIKO=0 and " +
                    SqlHelper.IsNotNull0("NEED") + " and NEED<=PACTVOL and (PICKKU in (2,3)))" +
                    " and FROMHR=" + SqlHelper.QuoteValue("R"));
                }
                // Refreshes the grid so the deletions show before the panel opens.
                Redisplay(0);

                // Default cutoff: when PickSakuseiCaleNJPick is 0, CalcYYMMDD moves today by
                // PickSakuseiKikanJPick. Otherwise CaleFindStart and CaleOiage count the negated
                // period using that calendar setting, and GetDate turns the result back into a
                // date.
                if (SystemSettings.PickSakuseiCaleNJPick == 0)
                    EtPickSakuseiDate._StrVal = UiMessages.ShowDateFormat(UiMessages.CalcYYMMDD(AppGlobals.Today19S, SystemSettings.PickSakuseiKikanJPick, ""));
                else
                {
                    bool nkdlgStarted;
                    int calestart = UiMessages.CaleFindStart(AppGlobals.Today19S, -1, out nkdlgStarted);
                    int caleend = UiMessages.CaleOiage(calestart, -SystemSettings.PickSakuseiKikanJPick, SystemSettings.PickSakuseiCaleNJPick, true, false, false);
                    EtPickSakuseiDate._StrVal = UiMessages.ShowDateFormat(UiMessages.GetDate(caleend));
                }
                // Switch is applied to the creation panel here; MakePick calls the same Switch
                // when it finishes.
                DblPanelPickSakusei.Switch();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(45012));
            }
            catch (Exception ex)
            {
                // On any failure, the Make button is re-enabled and the whole clean-up is rolled
                // back.
                TBtnMake.Enabled = true;
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(45012), ex);
            }
        }

        /// <summary>
        /// 仮引当数量（KARIUVOL）を増減する
        /// </summary>
        /// <param name="PickRc"></param>
        /// <param name="pm">1（仮ありを増やす）・－１（仮ありを減らす）</param>
        public void MentKariUVol(TPickRc PickRc, int pm = 1)
        {
            // Adds (pm >= 0) or subtracts (pm < 0) PickRc.KVol on KARIUVOL of the actual row the
            // instruction draws from. Items that are neither history- nor seiban-managed return
            // here without any update.
            if (PickRc.DoRirekiKo == 0 && PickRc.DoSeiban == 0)
            {
                return;
            }
            // For history items, nothing changes when an allocation line whose REID equals
            // PickRc.HID already points at the same source order, branch and portion.
            if (PickRc.DoRirekiKo == 1)
            {
                if (SqlHelper.ExistsSQL("select * from " + AppStartup.RHikTbl +
                    " where " + SqlHelper.MakeIPOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun, "") +
                    " and REID=" + PickRc.HID.ToString()))
                {
                    return;
                }
            }

            // pm 0 counts as adding. Example: pm -1 with KVol 5 builds an update that lowers
            // KARIUVOL by 5.
            string pms; if (pm >= 0) { pms = "+"; } else { pms = "-"; }
            // fromPS S, SH, SP or empty means the source is an SActTbl row, keyed by order,
            // branch, KBAN 0 and portion. Any other value updates PActTbl, which is also matched
            // on CODE.
            if (TextExtensions.In(PickRc.fromPS, new string[] { "S", "SH", "SP", "" }))
            {
                SqlHelper.ExeSQL("update " + AppStartup.SActTbl +
                    " set KARIUVOL=KARIUVOL" + pms + SqlHelper.ParenthesizeNumber(PickRc.KVol) + SqlHelper.SetInputDate(false) +
                    " where " + SqlHelper.MakePOrderEKB1Str(PickRc.iPOrder, PickRc.iEda, 0, PickRc.iBun, ""));
                return;
            }
            else
            {
                //販売出庫ではない場合
                SqlHelper.ExeSQL("update " + AppStartup.PActTbl +
                    " set KARIUVOL=KARIUVOL" + pms + SqlHelper.ParenthesizeNumber(PickRc.KVol) + SqlHelper.SetInputDate(false) +
                    " where " + SqlHelper.MakePOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun, "") +
                    " and CODE=" + SqlHelper.QuoteValue(PickRc.Code));
            }
        }

        //出庫指示削除
        public void DeletePick(string RirekiShiboriStr = "")
        {
            // Removes R instructions and undoes what they held. With the history or seiban option,
            // each such instruction with nothing shipped is first cancelled through
            // SlipProcessor.PickHikiateCancelJPick, then deleted. RirekiShiboriStr is appended to
            // those queries as an extra condition, and when it is non-empty the method stops after
            // that step. Otherwise order-linked and grouped rows are cleared too.
            PickBusiness DJqurd = new PickBusiness();
            AppStartup.Counter.NoStop();
            AppStartup.Counter.ResetTitle("Delete");

            //履歴管理・製番管理データのうち、引当戻しすべき出庫指示データを先に抹消する
            if (AppStartup.Opt.Rireki || AppStartup.Opt.Seiban)
            {
                // Only rows with an IPORDER are cancelled one by one, but the delete below also
                // removes history/seiban rows that have no IPORDER.
                if (DJqurd.GetSQL("Select * from " + AppStartup.PickTbl +
                    " where (DORIREKIKO=1 or " +
                    AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + ") and " + SqlHelper.IsNotNull("IPORDER", false) +
                    " and PACTVOL=0" +
                    " and FROMHR=" + SqlHelper.QuoteValue("R") + RirekiShiboriStr, false, null))
                {
                    AppStartup.Counter.Start("HikiateCancel", DJqurd.RecordCount, "", true);
                    if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(AppStartup.Network);
                    do
                    {
                        slipProcessor.PickHikiateCancelJPick(DJqurd);

                        AppStartup.Counter.Count();
                    } while (DJqurd.Next());
                }
                //指示削除
                SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl +
                    " where (DORIREKIKO=1 or " + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + ") and PACTVOL=0" +
                    " and FROMHR=" + SqlHelper.QuoteValue("R") + RirekiShiboriStr);
            }
            // A non-empty filter limits the call to the history/seiban part; the reader is freed
            // and the counter stopped before returning.
            if (TextExtensions.isNotNull(RirekiShiboriStr))
            {
                DJqurd.Free();
                AppStartup.Counter.Stop();
                return;
            }

            // Order-linked (PICKKU 12, 13) non-seiban, non-history rows, in HID order: each
            // allocation line they reference through HID is released before the rows are deleted
            // below.
            if (DJqurd.GetSQL(
                "select HID,PORDER,PEDA,CODE,NEED,PACTVOL from " + AppStartup.PickTbl +
                " where PICKKU in (12,13) and DOSEIBAN=0 and " +
                AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") +
                " and FROMHR=" + SqlHelper.QuoteValue("R") + " order by HID", false, null))
            {
                do
                {
                    // No actual quantity is recorded against this HID, so the allocation line's
                    // PICKVOL and FROMPS are reset in full.
                    if (SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl +
                        " where HID=" + DJqurd.HID.ToString() +
                        " and FROMHR=" + SqlHelper.QuoteValue("R") +
                        " group by HID") == 0)
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.RHikTbl +
                            " set PICKVOL=0,FROMPS=''" + SqlHelper.SetInputDate(false) +
                            " where REID=" + DJqurd.HID.ToString());
                    }
                    else
                    {
                        // Partly shipped: when NEED still exceeds PACTVOL the line is reset too.
                        // Actual rows still tagged KUBU 'H' for this instruction are retagged with
                        // PickDeletedKubu.
                        if (DJqurd.Need > DJqurd.PActVol)
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.RHikTbl +
                                " set PICKVOL=0,FROMPS=''" + SqlHelper.SetInputDate(false) +
                                " where REID=" + DJqurd.HID.ToString());
                        }
                        SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KUBU=" +
                            SqlHelper.QuoteValue(AppGlobals.PickDeletedKubu) + SqlHelper.SetInputDate(false) +
                            " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(DJqurd.POrder, DJqurd.ProcessBranch, DJqurd.Code, DJqurd.HID, DJqurd.fromHR, "") +
                            " and KUBU=" + SqlHelper.QuoteValue("H"));
                    }
                } while (DJqurd.Next());
            }

            // With the lines released, the order-linked rows and every grouped (PICKKU 2, 3) R row
            // are deleted, shipped or not.
            SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl +
                " where PICKKU in (12,13) and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") +
                " and FROMHR=" + SqlHelper.QuoteValue("R"));
            SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl +
                " where (PICKKU in (2,3)) and FROMHR=" + SqlHelper.QuoteValue("R"));

            DJqurd.Free();
            AppStartup.Counter.Stop();
        }

        /// <summary>
        /// アイテム別に出庫数を集計して、製品出庫指示データに記録する。
        /// </summary>
        /// <returns>製品出庫指示データの有無</returns>
        public bool MakePick()
        {
            // Builds R instructions from order allocation lines dated up to PickSakuseiDate.
            // Order-specific lines (SPICKKU 1) arrive one by one and grouped totals (SPICKKU 2) as
            // one row per item and location; history items allocated to S or P actuals are left
            // for MakeRirekiPick. Rows are sorted so that running totals, carried between rows
            // with the same CODE and location, share out destination and source stock. Returns
            // true when any source line was read.
            PickBusiness DJqu = new PickBusiness(),
                DJqu2 = new PickBusiness(),
                DJqu3 = new PickBusiness();
            HikiTable data2 = new HikiTable();
            TPickRc pickrc = new TPickRc(),
                ordpickrc = new TPickRc();
            string moto, msg, excludeStr, DStr, OStr, orderStr, rirekiSql;
            // prevPOrder, prevPEda and prevHID remember the previous order-specific row, so a new
            // order line starts a new instruction even when the item and locations repeat.
            string prevPOrder = "";
            int prevPEda = 0, prevHID = 0;
            // zaik holds source stock. The NoDeleteJPick lambda below also writes it, and the main
            // loop re-reads it for every source row.
            decimal zaik = 0;
            // kariAri, alTJituSumGokei and allPZanSum are running totals for the current CODE and
            // location; each is reset when that pair changes between consecutive rows.
            decimal hokanZaik, hokanZaik0, kariAri, alTJituSumGokei, allPZan, allPZanSum,
                ririmaeari, rirusabari, diff, recePickVol, otherPicked, otherNeed, alTJitu, remain, micro, myKariU;
            decimal pickVolSet = 0;
            bool blIgi = false;
            bool deleteFailed = false;
            // Visible is captured at the start and passed to MsgSW for the closing messages.
            bool visible = Visible;

            // In default mode, if grouped rows with nothing shipped still exist, the method
            // returns false before reading anything.
            if (!SystemSettings.NoDeleteJPick && SqlHelper.ExistsSQL("select PORDER from " + AppStartup.PickTbl +
                " where ((PICKKU in (2,3)) and PACTVOL=0)"))
            {
                deleteFailed = true;
                return false;
            }

            // NoDeleteJPick keeps earlier instructions, so their KARIVOL is first recomputed from
            // current stock, in the same kind of sort order used for new rows.
            if (SystemSettings.NoDeleteJPick)
            {
                // Walks one sorted result set. For each CODE and MOTO run, it reads ZAIK at MOTO
                // once and hands it out in row order as max(0, min(stock left, KVOL - PACTVOL)).
                // Example: ZAIK 10 with open quantities 6, 6 and 6 gives 6, 4 and 0. A row is
                // written only when its KARIVOL changes.
                Action<PickBusiness> TheCalcJPickKariVolNoDelete = new Action<PickBusiness>(pick =>
                {
                    decimal remainingZaik = 0;
                    decimal cumulativeNeed = 0;
                    decimal kariVol;
                    string currentCode = "";
                    string currentMoto = "";
                    do
                    {
                        if (currentCode != pick.Code || currentMoto != pick.Moto)
                        {
                            currentCode = pick.Code;
                            currentMoto = pick.Moto;
                            remainingZaik = 0;
                            cumulativeNeed = 0;
                            zaik = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl +
                                " where CODE=" + SqlHelper.QuoteValue(pick.Code) +
                                " and HOKAN=" + SqlHelper.QuoteValue(pick.Moto));
                        }
                        remainingZaik = zaik - cumulativeNeed;

                        kariVol = UiMessages.Large(0, UiMessages.Small(remainingZaik, pick.KeyVolume - pick.PActVol));

                        if (pick.KariVol != kariVol)  //画面での更新を防ぐ
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set KARIVOL=" + SqlHelper.ParenthesizeNumber(kariVol) + SqlHelper.SetInputDate(false) +
                            " where HID=" + UiMessages.ConvS(pick.HID, false) + " and PORDER=" + SqlHelper.QuoteValue(pick.POrder) +
                            " and PEDA=" + pick.ProcessBranch.ToString() + " and CODE=" + SqlHelper.QuoteValue(currentCode) + " and FROMHR=" + SqlHelper.QuoteValue("R"));
                        }
                        cumulativeNeed += kariVol;
                    } while (pick.Next());
                });

                // With MakeJPickOrderByHDate, open rows are ordered by the earliest order HDATE.
                // The first pass covers rows tied to one allocation line through HID, the second
                // HID 0 rows matched to SPICKKU 2 totals by CODE and HOKAN. Each lambda call
                // starts its stock totals afresh.
                if (SystemSettings.MakeJPickOrderByHDate)
                {
                    if (DJqu2.GetSQL("select p.HID,PORDER,PEDA,p.CODE,MOTO,p.KVOL,PACTVOL,KARIVOL,h.PDATE from " + AppStartup.PickTbl + " p," +
                        "(select CODE,HOKAN,SUM(l.KVOL) as KVOL,MIN(HDATE) as PDATE,REID as HID from " + AppStartup.RHikTbl +
                        " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA group by CODE,HOKAN,REID) h" +
                        " where NEED>PACTVOL and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") +
                        " and p.HID = h.HID and FROMHR=" + SqlHelper.QuoteValue("R") +
                        " order by CODE,MOTO,PICKDATE,PDATE,PORDER,PEDA", false, null))
                    {
                        TheCalcJPickKariVolNoDelete(DJqu2);
                    }
                    if (DJqu2.GetSQL("select p.HID,PORDER,PEDA,p.CODE,MOTO,p.KVOL,PACTVOL,KARIVOL,h.PDATE from " + AppStartup.PickTbl + " p," +
                        "(select CODE,HOKAN,SUM(l.KVOL) as KVOL,MIN(HDATE) as PDATE from " + AppStartup.RHikTbl +
                        " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where SPICKKU=2 group by CODE,HOKAN) h" +
                        " where NEED>PACTVOL and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") +
                        " and p.HID = 0 and p.CODE=h.CODE and p.HOKAN=h.HOKAN and FROMHR=" + SqlHelper.QuoteValue("R") +
                        " order by CODE,MOTO,PICKDATE,PDATE,PORDER,PEDA", false, null))
                    {
                        TheCalcJPickKariVolNoDelete(DJqu2);
                    }
                }
                else
                {
                    // Otherwise a single pass in CODE, MOTO, PICKDATE order.
                    if (DJqu2.GetSQL("select HID,PORDER,PEDA,CODE,MOTO,KVOL,PACTVOL,KARIVOL" +
                        " from " + AppStartup.PickTbl +
                        " where NEED>PACTVOL and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") +
                        " and FROMHR=" + SqlHelper.QuoteValue("R") +
                        " order by CODE,MOTO,PICKDATE,PORDER,PEDA", false, null))
                    {
                        TheCalcJPickKariVolNoDelete(DJqu2);
                    }
                }
            }

            // One row per order-specific (SPICKKU 1) allocation line of a non-seiban order up to
            // the cutoff, skipping lines whose IPORDER is 'Mihikiate'. The last condition leaves
            // out history items whose line is allocated to an S or P actual; MakeRirekiPick
            // selects exactly those.
            DStr = "Select\r\n"
            + "l.SORDER as PORDER,\r\n"
            + "l.SEDA as PEDA,\r\n"
            + "r.CODE,\r\n"
            + "'' as BUMO,\r\n"
            + "r.HOKAN,\r\n"
            + "l.KVOL,\r\n"
            + "l.TJITU,\r\n"
            + "l.KVOL - l.TJITU as ZAN,\r\n"
            + "l.SEIBAN,\r\n"
            + "l.BEDA,\r\n"
            + "0 as HAND,\r\n"
            + "r.DOFUKUSUU,\r\n"
            + "r.SPICKKU,\r\n"
            + "h.DORIREKIKO,\r\n"
            + "h.MAINBUMO as BUMO,\r\n"
            + "l.MOTO as HOKAN_ITEM,\r\n"
            + "i.PICKLOTS,\r\n"
            + "r.DOSEIBAN,\r\n"
            + "h.SEIBHKU,\r\n"
            + "r.HDATE as PDATE,\r\n"
            + "l.REID as HID,\r\n"
            + "l.IPORDER,\r\n"
            + "l.IEDA,\r\n"
            + "l.IBUN,\r\n"
            + "l.FROMPS\r\n"
            + "From\r\n"
            + AppStartup.RHikTbl + " l\r\n"
            + "left join\r\n"
            + AppStartup.ReceTbl + " r\r\n"
            + "on l.SORDER=r.SORDER\r\n"
            + "and l.SEDA=r.SEDA\r\n"
            + "left join\r\n"
            + AppStartup.HeadTbl + " h\r\n"
            + "on r.CODE=h.CODE\r\n"
            + "left join\r\n"
            + AppStartup.ItemTbl + " i\r\n"
            + "on h.CODE=i.CODE\r\n"
            + "and h.MAINBUMO=i.BUMO\r\n"
            + "Where (l.IPORDER<>" + SqlHelper.QuoteValue("Mihikiate") + " or l.IPORDER is NULL)\r\n"
            + "and r.DOSEIBAN=0 and r.SPICKKU=1\r\n"
            + "and r.HDATE<=" + SqlHelper.QuoteValue(PickSakuseiDate) + "\r\n"
            + " and ((" + SqlHelper.IsNull("l.IPORDER", false) + " or l.FROMPS not in('S','P')) or h.DORIREKIKO<>1)";

            // Same sources for grouped (SPICKKU 2) orders, summed per item, destination, source
            // and item settings. Order keys, HID and allocation keys become empty or zero
            // placeholders and PDATE a constant, so each total is handled as one grouped
            // instruction.
            OStr = "Select\r\n"
            + SqlHelper.MojiIns_Cast("") + " as PORDER,\r\n"
            + "0 as PEDA,\r\n"
            + "r.CODE,\r\n"
            + "'' as BUMO,\r\n"
            + "r.HOKAN,\r\n"
            + "SUM(l.KVOL) as KVOL,\r\n"
            + "SUM(l.TJITU) as TJITU,\r\n"
            + "SUM(l.KVOL - l.TJITU) as ZAN,\r\n"
            + SqlHelper.MojiIns_Cast("") + " as SEIBAN,\r\n"
            + "0 as BEDA,\r\n"
            + "0 as HAND,\r\n"
            + "r.DOFUKUSUU,\r\n"
            + "r.SPICKKU,\r\n"
            + "h.DORIREKIKO,\r\n"
            + "h.MAINBUMO as BUMO,\r\n"
            + "l.MOTO as HOKAN_ITEM,\r\n"
            + "i.PICKLOTS,\r\n"
            + "r.DOSEIBAN,\r\n"
            + "h.SEIBHKU,\r\n"
            + SqlHelper.MojiIns_Cast("999999999") + " as PDATE,\r\n"
            + "0 as HID,\r\n"
            + SqlHelper.MojiIns_Cast("") + " as IPORDER,\r\n"
            + "0 as IEDA,\r\n"
            + "0 as IBUN,\r\n"
            + SqlHelper.MojiIns_Cast("") + " as FROMPS\r\n"
            + "From\r\n"
            + AppStartup.RHikTbl + " l\r\n"
            + "left join\r\n"
            + AppStartup.ReceTbl + " r\r\n"
            + "on l.SORDER=r.SORDER\r\n"
            + "and l.SEDA=r.SEDA\r\n"
            + "left join\r\n"
            + AppStartup.HeadTbl + " h\r\n"
            + "on r.CODE=h.CODE\r\n"
            + "left join\r\n"
            + AppStartup.ItemTbl + " i\r\n"
            + "on h.CODE=i.CODE\r\n"
            + "and h.MAINBUMO=i.BUMO\r\n"
            + "Where (l.IPORDER<>" + SqlHelper.QuoteValue("Mihikiate") + " or l.IPORDER is NULL)\r\n"
            + "and r.DOSEIBAN=0 and r.SPICKKU=2\r\n"
            + "and r.HDATE<=" + SqlHelper.QuoteValue(PickSakuseiDate) + "\r\n"
            + " and ((" + SqlHelper.IsNull("l.IPORDER", false) + " or l.FROMPS not in('S','P')) or h.DORIREKIKO<>1)\r\n"
            + "group by r.CODE,r.HOKAN,r.DOFUKUSUU,r.SPICKKU,h.DORIREKIKO,h.MAINBUMO,l.MOTO,i.PICKLOTS,r.DOSEIBAN,h.SEIBHKU";

            // Both sort orders put CODE first; MakeJPickOrderByHDate decides whether the date
            // comes before or after the destination. Since running totals reset whenever CODE or
            // location changes, this order decides which rows share stock.
            orderStr = "order by CODE,PDATE,HOKAN,PORDER,PEDA";
            if (!SystemSettings.MakeJPickOrderByHDate)
            { orderStr = "order by CODE,HOKAN,PDATE,PORDER,PEDA"; }

            rirekiSql = SqlHelper.MakeUnionSQLStr("union all", new string[] { DStr, OStr }, orderStr);
            if (data2.GetSQL(rirekiSql, false, null))
            {
                // The order-number length check runs only when there is something to create; a bad
                // setting ends creation with false.
                if (!GetLastNumFromCont()) { return false; }

                // blIgi is the return value. It becomes true as soon as any source line is read,
                // even if no instruction is written.
                blIgi = true;
                ordpickrc.Clear();
                kariAri = 0;
                alTJituSumGokei = 0;
                allPZanSum = 0;
                DJqu.Open();
                AppStartup.Counter.Start("MakePickData", data2.RecordCount, "", true);
                do
                {
                    AppStartup.Counter.CMsg(data2.Code);
                    AppStartup.Counter.CMsg2(data2.Hokan, false);
                    AppStartup.Counter.Count();
                    // History items with portion 0 are only logged when DoJizenHikiateAll is set,
                    // and no instruction is made for them.
                    if (data2.DoRirekiKo == 1 && data2.iBun == 0 && SystemSettings.DoJizenHikiateAll)
                    {
                        AppStartup.Err.Log(MessageTranslator.TransMsg(45961) + "\r\n" + MessageTranslator.TransMsg(45740),
                            SqlHelper.MakeCodeSOrderEMsg(data2.Code, data2.POrder, data2.ProcessBranch) +
                            " REID=" + data2.HID.ToString());
                    }
                    else
                    {
                        // The destination needs a stock row. With AddHokanJPick one is inserted
                        // and logged; otherwise Err.Exit is called with the item and location.
                        if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.ZaikTbl +
                            " where CODE=" + SqlHelper.QuoteValue(data2.Code) +
                            " and HOKAN=" + SqlHelper.QuoteValue(data2.Hokan)) == 0)
                        {
                            if (SystemSettings.AddHokanJPick)
                            {
                                SqlHelper.ExeSQL_for_InsertWithUserSql(
                                    "Insert into " + AppStartup.ZaikTbl +
                                    " (CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") values" +
                                    " (" + SqlHelper.QuoteValue(data2.Code) +
                                    "," + SqlHelper.QuoteValue(data2.Hokan) +
                                    "," + SqlHelper.QuoteValue(data2.Hokan) + SqlHelper.DateUserVal(false) + ")", true);
                                AppStartup.Err.Log(MessageTranslator.TransMsg(45285),
                                    MessageTranslator.TransMsg(1612) + data2.Code + MessageTranslator.TransMsg(18) + data2.Hokan);
                            }
                            else
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(45286),
                                    MessageTranslator.TransMsg(1612) + data2.Code + MessageTranslator.TransMsg(18) + data2.Hokan);
                            }
                        }
                        // HOKAN_ITEM is the allocation line's MOTO, the source. zaik is stock
                        // there and hokanZaik is stock at the destination HOKAN.
                        moto = data2.GetStr("HOKAN_ITEM");
                        zaik = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl +
                            " where CODE=" + SqlHelper.QuoteValue(data2.Code) +
                            " and HOKAN=" + SqlHelper.QuoteValue(moto));
                        hokanZaik = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl +
                            " where CODE=" + SqlHelper.QuoteValue(data2.Code) +
                            " and HOKAN=" + SqlHelper.QuoteValue(data2.Hokan));
                        hokanZaik0 = hokanZaik;
                        pickrc.Clear();
                        pickrc.Code = data2.Code;
                        pickrc.Moto = moto;
                        pickrc.Hokan = data2.Hokan;
                        pickrc.fromHR = "R";
                        alTJitu = data2.ActualQuantity;
                        // Order-specific rows carry their order, branch and allocation ID.
                        // pickVolSet keeps the line quantity, which is later written to the line's
                        // PICKVOL.
                        if (data2.SPickKu == 1 || TextExtensions.NotIn(data2.DoSeiban, new int[] { 0 }))
                        {
                            pickrc.POrder = data2.POrder;
                            pickrc.PEda = data2.ProcessBranch;
                            pickrc.HID = data2.HID;
                            pickVolSet = data2.KeyVolume;
                        }
                        pickrc.PickDate = AppGlobals.Today19S;
                        // When source equals destination, the row is only logged; no instruction
                        // is made and the previous-row snapshot is left unchanged.
                        if (pickrc.Moto == pickrc.Hokan)
                        {
                            string logJYO = "";
                            string logGYO = "";
                            if (TextExtensions.isNotNull(data2.POrder)) { logGYO = MessageTranslator.TransMsg(8254) + data2.POrder + MessageTranslator.TransMsg(2) + data2.ProcessBranch.ToString() + " "; }
                            AppStartup.Err.Log(MessageTranslator.TransMsg(44542) + logJYO,
                                        logGYO + MessageTranslator.TransMsg(1612) + pickrc.Code + MessageTranslator.TransMsg(45016) + pickrc.Moto);
                        }
                        else
                        {
                            if (AppStartup.Opt.Seiban)
                            {
                                pickrc.Seiban = data2.Seiban;
                                pickrc.BEda = data2.BEda;
                            }
                            // Later rows for the same CODE and destination see destination stock
                            // reduced by what earlier rows already counted, so one stock figure is
                            // not used twice.
                            if (ordpickrc.Code == pickrc.Code && ordpickrc.Hokan == pickrc.Hokan)
                            {
                                hokanZaik -= alTJituSumGokei;
                            }
                            else
                            {
                                alTJituSumGokei = 0;
                            }

                            // Quantities are computed only for rows whose ProductionClass is not
                            // 1.
                            if (data2.ProductionClass != 1)
                            {
                                // Order-specific rows start from recePickVol, the PICKVOL already
                                // on their allocation line.
                                if (data2.SPickKu == 1)
                                {
                                    //受注明細からの出庫
                                    recePickVol = SqlHelper.GetDcm(
                                            "select PICKVOL from " + AppStartup.RHikTbl +
                                            " where REID=" + pickrc.HID.ToString());
                                    excludeStr = "";
                                    // fromSP: the line is allocated to an S or P actual.
                                    bool fromSP = TextExtensions.isNotNull(data2.iPOrder) && TextExtensions.In(data2.fromPS, new string[] { "S", "P" });
                                    // With SakiZaikHaneiJPick, stock already at the destination
                                    // lowers what must be moved. History lines allocated to S or P
                                    // actuals, and history lines when DoJizenHikiateAll is set,
                                    // fall through to the plain PICKVOL subtraction.
                                    if (SystemSettings.SakiZaikHaneiJPick &&
                                        (data2.DoRirekiKo != 1 || !fromSP && !SystemSettings.DoJizenHikiateAll))
                                    {
                                        ririmaeari = 0;
                                        rirusabari = 0;
                                        // History branch: ririmaeari is the free quantity (JITU0 -
                                        // TUVOL - KARIUVOL) of history actual rows already at the
                                        // destination, taken from both SActTbl and PActTbl.
                                        if (data2.DoRirekiKo == 1 && !fromSP && !SystemSettings.DoJizenHikiateAll)
                                        {
                                            ririmaeari = SqlHelper.GetDcm(
                                                "select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.SActTbl +
                                                " where CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                " and JITU0>(TUVOL+KARIUVOL)" +
                                                " and (DORIREKIKO=1)" + SqlHelper.AndPlus(
                                                    CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "")) + SqlHelper.AndPlus(
                                                    SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "")) +
                                                " group by CODE,HOKAN");
                                            ririmaeari += SqlHelper.GetDcm(
                                                "select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.PActTbl +
                                                " where CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                " and JITU0>(TUVOL+KARIUVOL)" +
                                                " and (DORIREKIKO=1) and FROMHR=" + SqlHelper.QuoteValue("R") +
                                                " group by CODE,HOKAN");

                                            // rirusabari adds the surplus of other lines and other
                                            // unshipped instructions at this destination (PICKVOL
                                            // over KVOL, and KVOL over NEED), floored at 0.
                                            rirusabari = UiMessages.Large(0,
                                                SqlHelper.GetDcm(
                                                "select sum(l.PICKVOL-l.KVOL) as KVOL" +
                                                " from " + AppStartup.RHikTbl + " l" +
                                                " left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA" +
                                                " where " + SqlHelper.NotEqOrNull("REID", pickrc.HID.ToString()) +
                                                " and r.CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                " and r.HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                " and l.PICKVOL>0 " + excludeStr +
                                                " and l.REID in(select HID from " + AppStartup.PickTbl + " where " +
                                                    SqlHelper.NotEqOrNull("HID", pickrc.HID.ToString()) +
                                                    " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                    " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                    " and PACTVOL=0)" +
                                                " group by CODE,HOKAN") +
                                                SqlHelper.GetDcm(
                                                "select sum(KVOL-NEED) from " + AppStartup.PickTbl +
                                                " where " + SqlHelper.NotEqOrNull("HID", pickrc.HID.ToString()) +
                                                " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                    " and PACTVOL=0 " + excludeStr +
                                                    " and HID not in (select REID from " + AppStartup.RHikTbl +
                                                        " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where" +
                                                        SqlHelper.NotEqOrNull("REID", pickrc.HID.ToString()) +
                                                        " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                        " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) + ")" +
                                                    " group by CODE,HOKAN"));
                                            // allPZan is the destination quantity still free for
                                            // this line; earlier rows for the same CODE and
                                            // destination have already used allPZanSum of it.
                                            allPZan = ririmaeari + rirusabari;
                                            if (ordpickrc.Code == pickrc.Code && ordpickrc.Hokan == pickrc.Hokan)
                                            {
                                                allPZan -= allPZanSum;
                                            }
                                            else
                                            {
                                                allPZanSum = 0;
                                            }

                                            // myKariU is this instruction's own current share of
                                            // KARIUVOL.
                                            myKariU = SqlHelper.GetMyKariUVolOfNow(pickrc.HID, pickrc.POrder, pickrc.PEda, pickrc.Code);

                                            // When the line's PICKVOL exceeds that share and an
                                            // actual row exists for this instruction, the share is
                                            // subtracted instead of PICKVOL.
                                            if (recePickVol > myKariU && 0 < SqlHelper.GetInt(
                                                "select count(HID) from " + AppStartup.PActTbl +
                                                " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(
                                                                pickrc.POrder, pickrc.PEda, pickrc.Code, pickrc.HID, pickrc.fromHR, "")))
                                            {
                                                // Example: KVol 10, myKariU 0, TJITU 2 and allPZan 5
                                                // give Need max(0, min(10, 3)) = 3, and allPZanSum
                                                // grows by min(8, 5) = 5.
                                                pickrc.Need = UiMessages.Large(0, UiMessages.Small(data2.KeyVolume, data2.KeyVolume - myKariU - data2.ActualQuantity - allPZan));
                                                allPZanSum += UiMessages.Small(data2.KeyVolume - myKariU - data2.ActualQuantity, allPZan);
                                            }
                                            else
                                            {
                                                pickrc.Need = UiMessages.Large(0, UiMessages.Small(data2.KeyVolume, data2.KeyVolume - recePickVol - data2.ActualQuantity - allPZan));
                                                allPZanSum += UiMessages.Small(data2.KeyVolume - recePickVol - data2.ActualQuantity, allPZan);
                                            }
                                        }
                                        else
                                        {
                                            // Non-history branch: otherPicked is what other lines
                                            // at this destination have picked but not yet
                                            // received, and otherNeed is what other open
                                            // instructions still bring there. hokanZaik0 -
                                            // otherPicked + otherNeed is treated as the
                                            // destination stock free for this line.
                                            otherPicked = SqlHelper.GetDcm(
                                                "select sum(l.PICKVOL-l.TJITU) as KVOL from " + AppStartup.RHikTbl + " l" +
                                                " left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA" +
                                                " where " + SqlHelper.NotEqOrNull("REID", pickrc.HID.ToString()) +
                                                " and r.CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                " and r.HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                " and l.PICKVOL>0 and l.KVOL>l.TJITU " + excludeStr +
                                                " group by r.CODE,r.HOKAN");
                                            if (SystemSettings.NoDeleteJPick)
                                            {
                                                otherNeed = SqlHelper.GetDcm(
                                                    "select sum(NEED-PACTVOL) as NEED from " + AppStartup.PickTbl +
                                                    " where " + SqlHelper.NotEqOrNull("HID", pickrc.HID.ToString()) +
                                                    " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                    " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                    " and NEED>PACTVOL and FROMHR=" + SqlHelper.QuoteValue("R") + " " + excludeStr +
                                                    " group by CODE,HOKAN");
                                            }
                                            else
                                            {
                                                otherNeed = SqlHelper.GetDcm(
                                                    "select sum(NEED) as NEED from " + AppStartup.PickTbl +
                                                    " where " + SqlHelper.NotEqOrNull("HID", pickrc.HID.ToString()) +
                                                    " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                                    " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                                    " and PACTVOL=0 and FROMHR=" + SqlHelper.QuoteValue("R") + " " + excludeStr +
                                                    " group by CODE,HOKAN");
                                            }
                                            // A line that already has PICKVOL keeps only the part
                                            // the destination stock does not cover; a diff at or
                                            // below 0 drops it to 0.
                                            if (recePickVol > 0)
                                            {
                                                diff = recePickVol - data2.ActualQuantity - (hokanZaik0 - otherPicked + otherNeed);
                                                if (diff > 0)
                                                {
                                                    recePickVol = diff;
                                                }
                                                else
                                                {
                                                    recePickVol = 0;
                                                }
                                            }
                                            // Example: KVol 10, TJITU 0, recePickVol 0, hokanZaik0
                                            // 4, otherPicked 1 and otherNeed 0 give free stock 3
                                            // and Need 7.
                                            pickrc.Need = UiMessages.Large(0, UiMessages.Small(data2.KeyVolume,
                                                data2.KeyVolume - data2.ActualQuantity - recePickVol - (hokanZaik0 - otherPicked + otherNeed)));
                                            // Fully covered at the destination: the line's PICKVOL
                                            // is set to pickVolSet, and no instruction follows for
                                            // it.
                                            if (pickrc.Need <= 0)
                                            {
                                                SqlHelper.ExeSQL("update " + AppStartup.RHikTbl +
                                                    " set PICKVOL=" + UiMessages.ConvS(pickVolSet, false) + SqlHelper.SetInputDate(false) +
                                                    " where REID=" + pickrc.HID.ToString());
                                            }
                                        }
                                        // Optional log of lines that need nothing. The message
                                        // depends on whether history stock or other lines' surplus
                                        // covered them.
                                        if (SystemSettings.LogWriteNoMakePickSakiJPick && pickrc.Need <= 0)
                                        {
                                            string logDetail = "\r\n" + MessageTranslator.TransMsg(3297) + "=" + pickrc.POrder +
                                                " " + MessageTranslator.TransMsg(3311) + "=" + UiMessages.ConvS(pickrc.PEda, false) +
                                                " " + MessageTranslator.TransMsg(1739) + "=" + pickrc.Code +
                                                " HID=" + UiMessages.ConvS(pickrc.HID, false) +
                                                " " + MessageTranslator.TransMsg(3227) + "=" + UiMessages.ConvS(data2.KeyVolume, false);
                                            if (data2.DoRirekiKo == 1 && !fromSP && !SystemSettings.DoJizenHikiateAll && rirusabari > 0)
                                            {
                                                if (ririmaeari > 0)
                                                { AppStartup.Log.Write(1, MessageTranslator.TransMsg(45017) + logDetail, true); }
                                                else
                                                { AppStartup.Log.Write(1, MessageTranslator.TransMsg(45018) + logDetail, true); }
                                            }
                                            else
                                            { AppStartup.Log.Write(1, MessageTranslator.TransMsg(45019) + logDetail, true); }
                                        }
                                    }
                                    else
                                    {
                                        // Without destination-stock reflection, Need is the line
                                        // quantity minus what the line has already picked.
                                        pickrc.Need = UiMessages.Large(0, data2.KeyVolume - recePickVol);
                                    }
                                }
                                else
                                {
                                    // Grouped rows: Need is KVol minus TJITU minus destination
                                    // stock. In NoDeleteJPick mode, the open remainder of matching
                                    // kept instructions is also taken off until Need reaches 0.
                                    // Example: KVol 20, TJITU 5 and stock 3 give 12; kept rows
                                    // with 4 and 10 open leave 8, then 0.
                                    pickrc.Need = UiMessages.Large(0, data2.KeyVolume - data2.ActualQuantity - hokanZaik);

                                    if (SystemSettings.NoDeleteJPick && pickrc.Need > 0)
                                    {
                                        //出庫数を消さないで、出庫数が残っている指示数量を差し引く
                                        if (DJqu2.GetSQL("select NEED,KVOL,PACTVOL from " + AppStartup.PickTbl +
                                            " where CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                            " and MOTO=" + SqlHelper.QuoteValue(pickrc.Moto) +
                                            " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) +
                                            " and DOSEIBAN=0 and NEED>PACTVOL and FROMHR=" + SqlHelper.QuoteValue("R"), false, null))
                                        {
                                            do
                                            {
                                                remain = UiMessages.Large(0, DJqu2.KeyVolume - DJqu2.PActVol);
                                                pickrc.Need = UiMessages.Large(0, pickrc.Need - remain);
                                            } while (DJqu2.Next() && pickrc.Need > 0);
                                        }
                                    }
                                }
                                // Records the destination stock this row consumed, for the next
                                // row with the same CODE and destination.
                                alTJituSumGokei += UiMessages.Small(data2.KeyVolume - alTJitu, hokanZaik);

                                // Same CODE and source as the previous row: in default mode,
                                // source stock is reduced by what earlier rows of the run already
                                // reserved. A new run restarts kariAri at 0.
                                if (ordpickrc.Code == pickrc.Code && ordpickrc.Moto == pickrc.Moto)
                                {
                                    if (!SystemSettings.NoDeleteJPick)
                                    {
                                        //在庫から引くために次のデータへ渡す
                                        zaik = zaik - kariAri;
                                    }
                                }
                                else
                                {
                                    kariAri = 0;
                                }
                                // Non-seiban rows round Need through LotMatomePick with the item's
                                // pick lot; seiban rows use Need unchanged.
                                if (data2.DoSeiban == 0 && TextExtensions.isNull(pickrc.Seiban))
                                {
                                    pickrc.KVol = SqlHelper.LotMatomePick(pickrc.Need, data2.PickLotS);
                                }
                                else
                                {
                                    pickrc.KVol = pickrc.Need;
                                }

                                // History items reserve the whole quantity here; PickHikiate later
                                // reserves it against specific actual rows.
                                if (data2.DoRirekiKo == 1)
                                {
                                    pickrc.KariVol = UiMessages.Large(0, pickrc.KVol);
                                    micro = 0;
                                }
                                else
                                {
                                    // Otherwise KARIVOL is capped by the source stock left. In
                                    // NoDeleteJPick mode, the KARIVOL already held by kept open
                                    // instructions for this CODE and source (micro) is taken off
                                    // first. Example: zaik 10, micro 3, KVol 8 gives KARIVOL 7.
                                    if (SystemSettings.NoDeleteJPick &&
                                        DJqu2.GetSQL("select sum(KARIVOL) as KARIVOL from " + AppStartup.PickTbl +
                                        " where CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                        " and MOTO=" + SqlHelper.QuoteValue(pickrc.Moto) +
                                        " and NEED>PACTVOL and FROMHR=" + SqlHelper.QuoteValue("R") +
                                        " group by CODE,MOTO", false, null))
                                    {
                                        micro = DJqu2.KariVol;
                                    }
                                    else
                                        micro = 0;
                                    pickrc.KariVol = UiMessages.Large(0, UiMessages.Small(pickrc.KVol, zaik - micro));
                                    kariAri += pickrc.KariVol;
                                }
                            }
                            // Order-specific lines become PICKKU 12 and grouped totals PICKKU 2.
                            if (data2.SPickKu == 1)
                            {
                                pickrc.PickKu = 12;
                            }
                            else if (data2.SPickKu == 2)
                            {
                                pickrc.PickKu = 2;
                            }
                            pickrc.DoRirekiKo = data2.DoRirekiKo;
                            pickrc.DoSeiban = data2.DoSeiban;
                            // Only a positive Need writes anything. History items go to
                            // PickHikiate. A new item, location, seiban or order line starts a new
                            // instruction, or adds to an existing one for the same order line. A
                            // repeat of the previous key adds to the row just written.
                            if (pickrc.Need > 0)
                            {
                                if (pickrc.DoRirekiKo == 1)
                                {
                                    PickHikiate(ref pickrc, data2.PickLotS);
                                }
                                else if (ordpickrc.Code != pickrc.Code ||
                                    ordpickrc.Moto != pickrc.Moto ||
                                    ordpickrc.Hokan != pickrc.Hokan ||
                                    ordpickrc.Seiban != pickrc.Seiban ||
                                    ordpickrc.BEda != pickrc.BEda ||
                                    (data2.SPickKu == 1 &&
                                    (prevPOrder != data2.POrder || prevPEda != data2.ProcessBranch || prevHID != data2.HID)))
                                {
                                    // An order line may already have an R instruction with the
                                    // same HID, order, branch and CODE; its quantities are
                                    // increased instead of inserting a second row.
                                    if (data2.SPickKu == 1 &&
                                        SqlHelper.ExistsSQL("Select HID from " + AppStartup.PickTbl +
                                        " where HID=" + UiMessages.ConvS(pickrc.HID, false) +
                                        " and PORDER=" + SqlHelper.QuoteValue(pickrc.POrder) +
                                        " and PEDA=" + UiMessages.ConvS(pickrc.PEda, false) +
                                        " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                        " and FROMHR=" + SqlHelper.QuoteValue("R")))
                                    {
                                        SqlHelper.ExeSQL("update " + AppStartup.PickTbl +
                                            " set NEED=NEED+" + SqlHelper.ParenthesizeNumber(pickrc.Need) +
                                            ",KVOL=KVOL+" + SqlHelper.ParenthesizeNumber(pickrc.KVol) +
                                            ",KARIVOL=KARIVOL+" + SqlHelper.ParenthesizeNumber(pickrc.KariVol) + SqlHelper.SetInputDate(false) +
                                            " where HID=" + UiMessages.ConvS(pickrc.HID, false) +
                                            " and PORDER=" + SqlHelper.QuoteValue(pickrc.POrder) +
                                            " and PEDA=" + UiMessages.ConvS(pickrc.PEda, false) +
                                            " and CODE=" + SqlHelper.QuoteValue(pickrc.Code) +
                                            " and FROMHR=" + SqlHelper.QuoteValue("R"));
                                    }
                                    else if (MakeOrderPick(ref pickrc))
                                    {
                                        // If a newly numbered grouped instruction's order number
                                        // already exists on an R row, Err.Exit is called before
                                        // the insert.
                                        if (data2.SPickKu == 2 &&
                                            TextExtensions.isNotNull(SqlHelper.GetStr("select PORDER from " + AppStartup.PickTbl +
                                            " where PORDER=" + SqlHelper.QuoteValue(pickrc.POrder) + " and FROMHR=" + SqlHelper.QuoteValue("R"))))
                                        {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(45020)
                                                + "\r\n" + MessageTranslator.TransMsg(1612) + pickrc.Code +
                                                MessageTranslator.TransMsg(44971) + pickrc.Moto + MessageTranslator.TransMsg(44984) + pickrc.Hokan
                                                + " " + MessageTranslator.TransMsg(44991) + pickrc.POrder + MessageTranslator.TransMsg(2) + pickrc.PEda.ToString());
                                        }

                                        DJqu.Insert(pickrc, TDMode.err);
                                    }
                                    else
                                    {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(45021),
                                            MessageTranslator.TransMsg(1612) + pickrc.Code + MessageTranslator.TransMsg(15275) + pickrc.Moto + MessageTranslator.TransMsg(15276) + pickrc.Hokan);
                                    }
                                    // For order-linked kinds, the line's PICKVOL is set to its
                                    // full quantity once an instruction covers it.
                                    if (TextExtensions.In(pickrc.PickKu, new int[] { 12, 13 }))
                                    {
                                        SqlHelper.ExeSQL("update " + AppStartup.RHikTbl +
                                        " set PICKVOL=" + UiMessages.ConvS(pickVolSet, false) + SqlHelper.SetInputDate(false) +
                                        " where REID=" + pickrc.HID.ToString());
                                    }
                                }
                                else if (ordpickrc.Need > 0)
                                {
                                    //同じアイテム・場所の指示が作成済みなら数量を集計する
                                    string szKouSEI = "";
                                    // Same key as the previous row, and that row produced an
                                    // instruction: its quantities grow. The match uses item,
                                    // locations, seiban and branch, plus HID, order and branch for
                                    // order-linked kinds, because SEIBAN may be null.
                                    if (TextExtensions.In(pickrc.PickKu, new int[] { 12, 13 }))
                                    { szKouSEI = " and HID=" + UiMessages.ConvS(pickrc.HID, false) + " and PORDER=" + SqlHelper.QuoteValue(pickrc.POrder) + " and PEDA=" + UiMessages.ConvS(pickrc.PEda, false); }
                                    SqlHelper.ExeSQL("update " + AppStartup.PickTbl +
                                        " set NEED=NEED+" + SqlHelper.ParenthesizeNumber(pickrc.Need) +
                                        ",KVOL=KVOL+" + SqlHelper.ParenthesizeNumber(pickrc.KVol) +
                                        ",KARIVOL=KARIVOL+" + SqlHelper.ParenthesizeNumber(pickrc.KariVol) + SqlHelper.SetInputDate(false) +
                                        " where CODE=" + SqlHelper.QuoteValue(pickrc.Code) + " and MOTO=" + SqlHelper.QuoteValue(pickrc.Moto) + " and HOKAN=" + SqlHelper.QuoteValue(pickrc.Hokan) + " and " +
                                        SqlHelper.EqChkNull("SEIBAN", pickrc.Seiban) + " and BEDA=" + pickrc.BEda.ToString()  //SEIBANはNULLが入ってくることもあるので
                                        + " and FROMHR=" + SqlHelper.QuoteValue("R") + szKouSEI);
                                }
                                else if (MakeOrderPick(ref pickrc))
                                {
                                    // Same key, but the previous row produced nothing: a new
                                    // instruction is numbered and inserted.
                                    DJqu.Insert(pickrc, TDMode.err);
                                    if (TextExtensions.In(pickrc.PickKu, new int[] { 12, 13 }))
                                    {
                                        SqlHelper.ExeSQL("update " + AppStartup.RHikTbl +
                                        " set PICKVOL=" + UiMessages.ConvS(pickVolSet, false) + SqlHelper.SetInputDate(false) +
                                        " where REID=" + pickrc.HID.ToString());
                                    }
                                }
                                else
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(45021), MessageTranslator.TransMsg(1612) + pickrc.Code + MessageTranslator.TransMsg(44971) + pickrc.Moto + MessageTranslator.TransMsg(44984) + pickrc.Hokan);
                                }
                            }

                            // Snapshot of this row for the comparisons on the next one. Order keys
                            // are kept only for order-specific rows, so grouped rows never match
                            // on them.
                            ordpickrc = pickrc.All;
                            if (data2.SPickKu == 1)
                            {
                                prevPOrder = data2.POrder;
                                prevPEda = data2.ProcessBranch;
                                prevHID = data2.HID;
                            }
                            else
                            {
                                prevPOrder = "";
                                prevPEda = 0;
                                prevHID = 0;
                            }
                        }
                    }
                } while (data2.Next());
            }
            // Copies AppGlobals.LastNumOrderSPick, loaded by GetLastNumFromCont and used for
            // numbering, back into the settings object.
            SystemSettings.LastNumOrderSPick = AppGlobals.LastNumOrderSPick;
            if (blIgi)
            {
                // After creation, instructions whose CODE and location are flagged JYOGAI = 1 in
                // the stock table are reported in one message and logged one by one.
                if (DJqu3.GetSQL(
                "SELECT * FROM " + AppStartup.PickTbl + " xp \r\n" +
                        "WHERE xp.CODE=(SELECT xz.CODE FROM " + AppStartup.ZaikTbl + " xz WHERE xz.CODE=xp.CODE and xz.HOKAN=xp.HOKAN and xz.JYOGAI=1) and FROMHR=" + SqlHelper.QuoteValue("R") + "\r\n" +
                        "and xp.HOKAN=(SELECT xz.HOKAN FROM " + AppStartup.ZaikTbl + " xz WHERE xz.CODE=xp.CODE and xz.HOKAN=xp.HOKAN and xz.JYOGAI=1) \r\n" +
                        "ORDER BY xp.PORDER,xp.PEDA,xp.CODE", false, null))
                {
                    msg = MessageTranslator.TransMsg(45022);
                    UiMessages.MsgSW(visible, msg + "\r\n" + MessageTranslator.TransMsg(45023), null);
                    do
                    {
                        AppStartup.Err.Log(msg,
                                   MessageTranslator.TransMsg(44991) + DJqu3.POrder + " " + MessageTranslator.TransMsg(56) + DJqu3.ProcessBranch.ToString()
                                   + " CODE=" + DJqu3.Code
                                   + " HOKAN=" + DJqu3.Hokan);
                    } while (DJqu3.Next());
                }
            }
            // Readers are freed, the counter is stopped, and the creation panel's Switch is called
            // again.
            DJqu.Free();
            DJqu2.Free();
            data2.Free();
            AppStartup.Counter.Stop();
            DJqu3.Free();
            DblPanelPickSakusei.Switch();
            if (deleteFailed)
                UiMessages.MsgSW(visible, MessageTranslator.TransMsg(45024) +
                                        "\r\n" + MessageTranslator.TransMsg(30849) +
                                        "\r\n" + MessageTranslator.TransMsg(12997) +
                                        "\r\n" + MessageTranslator.TransMsg(45025), null);
            return blIgi;
        }

        /// <summary>
        /// 選択されたレコードのPSUMIをZにして印刷データを出力し、
        /// 印刷後にPSUMIを更新する
        /// </summary>
        void Stk_BtnFuriwake_Click(object sender, EventArgs e)
        {
            // Prints the chosen instructions. A first transaction marks the target rows PSUMI 'Z'
            // and writes the CSV files. runPrint then sets the printed rows to 'P' in its own
            // transaction, or puts back the earlier PSUMI ('' or 'A'). The control CSV stays open
            // until the method ends.
            DataRowEditor pickedNormal, pickedSpecial;
            DataGridViewColumn sortColumn;
            ListSortDirection sortDirection;
            int retryCount;
            bool lockRetried;
            Action refreshAction;

            // In the printed view printing does nothing; BtnShousaiSaiHakkou_Click requeues rows
            // instead.
            if (BtnPrinted.Checked) { return; }

            string ExcelPath = AppStartup.Network.ExcelPrintDirectory;
            string ExcelDesignPath = AppStartup.Network.ExcelPrintDesignDirectory;

            // Directories are joined to file names by plain concatenation, so both need a trailing
            // backslash.
            if (!ExcelPath.EndsWith("\\")) { ExcelPath += "\\"; }
            if (!ExcelDesignPath.EndsWith("\\")) { ExcelDesignPath += "\\"; }

            Encoding enc = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
            string ctrlPath = ExcelPath + "TxPrintControl.csv";
            FileStream csfs = null;

            // With automatic Excel modes 1 to 3, the design workbook must exist before anything is
            // marked.
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }) &&
                !ClickInvoker.ExcelFileChk(ExcelDesignPath + AppStartup.Network.ExcelDesignNamePick))
                return;

            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(30850), null);
                return;
            }
            if (!this.PrintMaeChk(this.ActiveDh, "p", false, false))
            {
                return;
            }

            // Partial print means some rows, but not every grid row, are selected. An empty
            // selection prints everything shown.
            int listCount = ActiveDh.Grid.SelectedList(0, true, null).Count;
            bool isPartPrint = listCount > 0 && listCount < ActiveDh.Grid.Rows.Count;

            #region --印刷

            // tananiDTbl is the row set chosen through DbFilter; null means the choice was
            // cancelled.
            DataRowEditor tananiDTbl = ClickInvoker.DbFilter(MainDh, MessageTranslator.TransMsg(1936), true);
            MainDh.SelectedList(0, false, "");
            if (tananiDTbl == null)
            {
                return;
            }

            #region " 印刷方法選択 "

            TResultRc[] tiqData;

            // The print-method dialog offers radio options. Index 0 becomes method 1 and index 1
            // becomes method 2, and that number is appended to the design names passed to
            // MakePickData.
            if (TextExtensions.In(UiMessages.InputQuery(
                    MessageTranslator.TransMsg(45287),
                    "",
                    new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel },
                    MessageTranslator.TransMsg(32897),
                    MessageTranslator.TransMsg(46016),
                    "0", TIQType.RBtn, out tiqData, null), new DialogButton[] { DialogButton.Cancel }))
            {
                return;
            }
            int printMethod = 0;
            if (tiqData[0].SelectedIndex == 0) { printMethod = 1; }
            else if (tiqData[0].SelectedIndex == 1) { printMethod = 2; }

            #endregion
            #endregion

            #region 印刷条件を作る

            string CodeStr = "";
            string PermitWhereCode = "";
            // When the chosen set is smaller than the grid, or only part is selected, an OR of
            // each row's HID, order, branch and CODE is built, excluding rows already 'Z'.
            // CodeStr, the print query's filter, is set only in the first case.
            if (MainDh.Database.RecordCount_Old != tananiDTbl.RecordCount_Old || isPartPrint)
            {
                tananiDTbl.First();
                do
                {
                    string addWhere = UiMessages.Kakko(SqlHelper.MakeHIDPOrderECodeStr(tananiDTbl.HID, tananiDTbl.POrder, tananiDTbl.ProcessBranch, tananiDTbl.Code, "p"));
                    PermitWhereCode = SqlHelper.BetweenOr(PermitWhereCode, addWhere);
                }
                while (tananiDTbl.Next());
                PermitWhereCode = PermitWhereCode + " and " + SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z"));
                if (MainDh.Database.RecordCount_Old != tananiDTbl.RecordCount_Old)
                {
                    CodeStr = UiMessages.Kakko(PermitWhereCode);
                }
            }
            #endregion

            // Select() returns an array of the rows, so removing rows from the table inside the
            // loop does not shift the iteration. Rows already 'Z' are dropped, as are rows with
            // KARIVOL 0 unless CanPrinKarivol0Pick is set.
            DataRow[] dRow = tananiDTbl.Table.Select();
            bool exZ = false, ex0 = false;
            for (int i = 0; i < dRow.Length; i++)
            {
                if (UiMessages.ConvS(dRow[i]["PSUMI"], false) == "Z")
                {
                    tananiDTbl.Table.Rows.Remove(dRow[i]);
                    exZ = true;
                }
                else if (!SystemSettings.CanPrinKarivol0Pick && UiMessages.ConvD(dRow[i]["KARIVOL"]) == 0)
                {
                    tananiDTbl.Table.Rows.Remove(dRow[i]);
                    ex0 = true;
                }
            }

            // Each kind of dropped row asks whether to continue; declining stops before any
            // update.
            if (exZ && !UiMessages.MsgDlg(MessageTranslator.TransMsg(41461) +
                "\r\n" + MessageTranslator.TransMsg(43470), null))
            {
                return;
            }

            if (ex0 && !UiMessages.MsgCheck3("PPick", "MsgForPrintPick", "\r\n" +
                    UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(45027), AppStartup.Pipeline.CanPrinKarivol0Pick, true, true) +
                    "\r\n\r\n" + MessageTranslator.TransMsg(93) +
                    "\r\n" + MessageTranslator.TransMsg(39363) +
                    "\r\n\r\n", null, false))
            {
                return;
            }

            if (tananiDTbl.Table.Rows.Count <= 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(30850), null);
                return;
            }

            // The KARIVOL condition is added to the print filter too, so the CSV matches the rows
            // kept above.
            string karivolStr = "";
            if (!SystemSettings.CanPrinKarivol0Pick)
            {
                karivolStr = UiMessages.Kakko("p.KARIVOL>0");
                CodeStr = SqlHelper.BetweenAnd(CodeStr, karivolStr);
            }

            DataRowEditor ponkanDTbl, ponkanDTbl2;
            // ponkanDTbl holds the print rows; DesDivideTblMk splits each row by PCAPA for the
            // second CSV.
            ponkanDTbl = MakePickData(this, false, CodeStr, "JPICK" + printMethod.ToString(), "JPICKGENP" + printMethod.ToString());
            ponkanDTbl2 = DesDivideTblMk(ponkanDTbl);
            // Two empty tables with the grid's columns (the where 1=2 query returns none) receive
            // copies of the chosen rows, split by whether PSUMI was 'A', so each group can get its
            // own value back.
            pickedNormal = new DataRowEditor();
            pickedSpecial = new DataRowEditor();
            pickedNormal.tName = MainDh.Database.tName;
            pickedNormal.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2", false, null);
            pickedSpecial.tName = MainDh.Database.tName;
            pickedSpecial.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2", false, null);
            sortColumn = null;
            sortDirection = ListSortDirection.Ascending;
            retryCount = 0;
            lockRetried = false;

            // Restores the state before marking: rows still 'Z' become '' for normal rows and 'A'
            // for reissue rows.
            refreshAction = () =>
            {
                SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.PickTbl +
                    " where PSUMI=" + SqlHelper.QuoteValue("Z") + " and FROMHR=" + SqlHelper.QuoteValue("H") + ")", true, "", lockRetried);
                PickSet(pickedNormal, "");
                PickSet(pickedSpecial, "A");
            };

            // Runs the post-print update in its own transaction. markAll true calls refreshAction
            // to undo the 'Z' marks, and false sets the target rows to 'P'. A lock failure rolls
            // back, waits LockLocalWaitMSec and retries. The user is asked on the first failure
            // and past LockMaxRetryCount, and declining returns false.
            Func<DataRowEditor, bool, bool> runPrint = (targetTbl, markAll) =>
            {
                string retryMsg = MessageTranslator.TransMsg(42501);
                if (markAll)
                {
                    retryMsg = MessageTranslator.TransMsg(42502);
                }
                retryMsg = retryMsg + "\r\n" + MessageTranslator.TransMsg(42513) + "\r\n" + MessageTranslator.TransMsg(42514);
                while (true)
                {
                    try
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);
                        if (markAll)
                        {
                            refreshAction();
                        }
                        else
                        {
                            SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.PickTbl +
                                " where PSUMI=" + SqlHelper.QuoteValue("Z") + " and FROMHR=" + SqlHelper.QuoteValue("H") + ")", true, "", lockRetried);
                            PickSet(targetTbl, "P");
                        }
                    }
                    catch (Exception ex)
                    {
                        // SuccessLock false marks a lock failure, the only case that is retried;
                        // other errors go to Err.InCatch.
                        if (!AppGlobals.SuccessLock)
                        {
                            retryCount++;
                            if (AppStartup.Counter.Visible && AppStartup.Counter.Canceled ||
                                (retryCount == 1 || retryCount > AppGlobals.LockMaxRetryCount) &&
                                !UiMessages.MsgDlg(retryMsg + "\r\n\r\n" + MessageTranslator.TransMsg(42503), null))
                            {
                                AppStartup.Counter.Stop();
                                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                                Redisplay(0);
                                UiMessages.MsgS(AppGlobals.cDoPSumiSet, null);
                                return false;
                            }
                            // Past the limit the count restarts at 1, so the next failure asks the
                            // user again.
                            if (retryCount > AppGlobals.LockMaxRetryCount)
                            {
                                retryCount = 1;
                                AppStartup.Counter.Stop();
                            }
                            SqlHelper.RBTrans(MessageTranslator.TransMsg(32749));
                            // The last two ErrList entries, or the only one, are removed before
                            // retrying.
                            if (AppStartup.Err.ErrList.Count > 1)
                            {
                                AppStartup.Err.ErrList.RemoveRange(AppStartup.Err.ErrList.Count - 2, 2);
                            }
                            else
                            {
                                AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                            }
                            Thread.Sleep(AppGlobals.LockLocalWaitMSec);
                            if (retryCount == 1)
                            {
                                AppStartup.Counter.Start(MessageTranslator.TransMsg(42504), AppGlobals.LockMaxRetryCount, "", true);
                            }
                            else if (AppStartup.Counter.Visible)
                            {
                                AppStartup.Counter.Count();
                            }
                            // lockRetried is passed to the lock helper on every later attempt.
                            lockRetried = true;
                            continue;
                        }
                        AppStartup.Counter.Stop();
                        AppStartup.Err.InCatch(ex, false, false);
                    }
                    break;
                }
                AppStartup.Counter.Stop();
                // After marking rows printed, the grid is reloaded and its earlier sort applied
                // again.
                if (!markAll)
                {
                    MainDh.bSrc.DataSource = null;
                    MainDh.GetData();
                    if (sortColumn != null)
                    {
                        MainDh.Grid.Sort(sortColumn, sortDirection);
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
                return true;
            };

            // Copies each chosen row into the reissue table when its PSUMI is 'A', otherwise into
            // the normal table.
            foreach (DataRow dr in tananiDTbl.Table.Select())
            {
                if (dr.Field<string>("PSUMI") == "A")
                {
                    pickedSpecial.Table.ImportRow(dr);
                }
                else
                {
                    pickedNormal.Table.ImportRow(dr);
                }
            }
            string delP, delGP;
            delP = SystemSettings.ExcelPrintFileNamePick;
            delGP = SystemSettings.ExcelPrintFileNameGenpP;

            try
            {
                // First transaction: lock the affected heads, mark targets 'Z' and write the
                // control and data CSV files. A partial print marks only the keyed rows; otherwise
                // every row matching the grid's current From and Where that is not already 'Z' is
                // marked.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42316), true);

                if (isPartPrint)
                {
                    SqlHelper.LockWithAllHead(" where CODE in (select p.CODE from " + AppStartup.PickTbl + " p " +
                        SqlHelper.PlusWhere(SqlHelper.BetweenAnd(UiMessages.Kakko(PermitWhereCode), karivolStr)) +
                        ")", true, "", false);
                    SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu("update " + AppStartup.PickTbl +
                    " p set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) +
                    SqlHelper.PlusWhere(SqlHelper.BetweenAnd(UiMessages.Kakko(PermitWhereCode), karivolStr))));
                }
                else
                {
                    SqlHelper.LockWithAllHead(" where CODE in (select pp.CODE from " + AppStartup.PickTbl +
                        " pp  where exists(select p.PORDER,p.PEDA,p.CODE,p.HID " +
                        ActiveDh.FromActStr + ActiveDh.WhereActStr +
                        " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " +
                        SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(karivolStr) + "))", true, "", false);
                    SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu(
                    "update " + AppStartup.PickTbl + " pp set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) +
                     " where exists(select p.PORDER,p.PEDA,p.CODE,p.HID " +
                    ActiveDh.FromActStr + ActiveDh.WhereActStr +
                    " and p.PORDER = pp.PORDER and p.PEDA = pp.PEDA and p.CODE = pp.CODE and p.HID = pp.HID and " +
                    SqlHelper.NotEqOrNull("p.PSUMI", SqlHelper.QuoteValue("Z")) + SqlHelper.AndPlus(karivolStr) + ")"));
                }
                // The control file is written, then opened with FileShare.Read. While this stream
                // is open, other opens that ask for write access fail. It is closed only when the
                // method ends.
                UiMessages.WritePrintCtrlCSV(ctrlPath, printMethod, enc, 2, false, false);
                csfs = new FileStream(ctrlPath, FileMode.Open, FileAccess.Read, FileShare.Read);

                // The grid sort is captured here because runPrint reloads the grid and reapplies
                // it.
                if (MainDh.Grid.SortedColumn != null)
                {
                    sortColumn = MainDh.Grid.SortedColumn;
                    switch (MainDh.Grid.SortOrder)
                    {
                        case SortOrder.Ascending:
                            sortDirection = ListSortDirection.Ascending;
                            break;
                        case SortOrder.Descending:
                            sortDirection = ListSortDirection.Descending;
                            break;
                    }
                }

                ponkanDTbl.WriteCSV(ExcelPath + delP, null, false, true, enc, false, false, false, MainDh.UserSQLList, false, false, true);
                ponkanDTbl2.WriteCSV(ExcelPath + delGP, null, false, true, enc, false, false, false, MainDh.UserSQLList, false, false, true);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(42316));
            }
            catch (IOException)
            {
                // An IOException is reported as a locked control file under ExcelPath, and the
                // marks are rolled back.
                SqlHelper.RBTrans(MessageTranslator.TransMsg(42316));

                UiMessages.MsgS(ExcelPath + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780), null);
                if (csfs != null) csfs.Close();
                return;
            }
            catch (Exception ex)
            {
                if (csfs != null) csfs.Close();
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42316), ex);
                return;
            }

            try
            {
                // Automatic Excel: the design workbook is opened and the user confirms whether
                // printing worked; yes marks the rows 'P', no restores them. Without automatic
                // Excel, the marks are restored at once and only a message is shown.
                if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }))
                {
                    ClickInvoker.OpenExcel(ExcelDesignPath + AppStartup.Network.ExcelDesignNamePick, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 2, 3 }));
                    if (UiMessages.MsgDlg(
                       MessageTranslator.TransMsg(30856) + "\r\n" +
                        MessageTranslator.TransMsg(30857), null))
                    {
                        if (runPrint(tananiDTbl, false))
                        {
                            UiMessages.MsgEnd(AppGlobals.EndMsg, null);
                        }
                    }
                    else
                    {
                        if (runPrint(tananiDTbl, true))
                        {
                            UiMessages.MsgEnd(AppGlobals.EndMsg, null);
                        }
                    }
                }
                else
                {
                    if (runPrint(tananiDTbl, true))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(30856), null);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                Redisplay(0);
                UiMessages.MsgS(AppGlobals.cDoPSumiSet, null);
                return;
            }
            finally
            {
                if (csfs != null) csfs.Close();
            }
        }

        /// <summary>
        /// Sets PSUMI to saivol on each row of the given table whose instruction, matched by
        /// FROMHR, HID, order, branch and CODE, is still 'Z'. Rows no longer 'Z' are left alone,
        /// and an empty table does nothing.
        /// </summary>
        void PickSet(DataRowEditor tananiDTbl, string saivol)
        {
            if (TextExtensions.isNotNull(tananiDTbl) && tananiDTbl.RecordCount > 0)
            {
                tananiDTbl.First();
                do
                {
                    string cnd = " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(tananiDTbl.fromHR, tananiDTbl.HID, tananiDTbl.POrder, tananiDTbl.ProcessBranch, tananiDTbl.Code, "")
                         + " and PSUMI=" + SqlHelper.QuoteValue("Z");

                    SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set PSUMI=" + SqlHelper.QuoteValue(saivol) + SqlHelper.SetInputDate(false) + cnd);
                }
                while (tananiDTbl.Next());
            }
        }

        /// <summary>
        /// この画面用の印刷ＳＱＬ
        /// </summary>
        /// <param name="Frm">この画面のＦｒｍ</param>
        /// <param name="DoSum">レコード毎かＩＴＥＭ別か</param>
        public DataRowEditor MakePickData(DataEntryForm Frm, bool DoSum, string addWhere = "", string Desname = "", string DesnameGenp = "")
        {
            // Builds the print query from the form's grid SQL. DoSum true gives one row per CODE
            // and source with summed NEED, KVOL and KARIVOL. DoSum false takes the grid's select
            // list, contact fields from s2 and the two design names as constant columns, in grid
            // order. addWhere is ANDed onto the grid conditions.
            string SelectStr = "",
                FromStr = "",
                WhereStr = "";
            ClickInvoker.GetSQLStr(Frm, out SelectStr, out FromStr, out WhereStr);
            FromStr = SqlHelper.SQL.GetFromStr(FromStr, false);
            WhereStr = SqlHelper.SQL.GetWhereStr(WhereStr, false);
            DataRowEditor Dt = new DataRowEditor();
            string DStr, SerokakuStr;
            string PermitWhereKous = "";
            string OStr = "";
            string SStr = "";
            string PrefixStr = "";

            // Only the form matching JPickForm.Current is handled; any other form gets null.
            if (TextExtensions.In(Frm, JPickForm.Current))
            {
                if (DoSum)
                {
                    DStr = "Select p.CODE,h.NAME,p.MOTO,v.BNAME as MOTONAME,SUM(p.NEED) as NEED,SUM(p.KVOL) as KVOL,SUM(p.KARIVOL) as KARIVOL";
                    OStr = "group by p.CODE,h.NAME,p.MOTO,v.BNAME";
                    SStr = "order by p.CODE,p.MOTO";
                }
                else
                {
                    DStr = Frm.ActiveDh.SelectOrgStr +
                        ",s2.BUSHO,s2.HITO,s2.TEL,s2.FAX,s2.ZIP,s2.ADR1,s2.ADR2,s2.MAIL," +
                        SqlHelper.MojiIns_Cast(Desname) + " as DESNAMETEMP," +
                    SqlHelper.MojiIns_Cast(DesnameGenp) + " as DESNAMEGENPTEMP ";
                    SStr = Frm.ActiveDh.OrderByActStr;
                }
                SerokakuStr = "from " + FromStr;
                PermitWhereKous = SqlHelper.PlusWhere(SqlHelper.BetweenAnd(WhereStr, addWhere));    //フィルタリング部の検索条件をつける
                // MakeWhereStrKouseiHyouji may return a prefix, which is placed before the select
                // clause.
                PermitWhereKous = ActiveDh.MakeWhereStrKouseiHyouji(PermitWhereKous, out PrefixStr, false);
            }
            else
            {
                return null;
            }

            Dt.GetSQL(UiMessages.BetweenAddStr(" \r\n ", PrefixStr + DStr, SerokakuStr, PermitWhereKous, OStr) + "\r\n" + SStr, false, null);
            Dt.tName = AppStartup.PickTbl;
            return Dt;
        }

        /// <summary>
        /// 印刷時に数量を分割する為に、テーブル作成⇒戻り値：印刷用DataTable
        /// 列名の追加
        /// ・「INNER_VOL」ブロック出力個数
        /// ・「SEQ_NUM」内回数
        /// ・「DIVIDE_COUNT」分割回数
        /// 行の複写（PCAPAが0以外の行のみ）
        /// </summary>
        private DataRowEditor DesDivideTblMk(DataRowEditor ponkanDTbl)
        {
            // Without PCAPA or KARIVOL columns, null is returned. The result copies each column's
            // name and type, then adds INNER_VOL, SEQ_NUM and DIVIDE_COUNT. Rows with PCAPA 0 are
            // left out, since they would divide by zero.
            if (!ponkanDTbl.Table.Columns.Contains("PCAPA") || !ponkanDTbl.Table.Columns.Contains("KARIVOL")) { return null; }
            DataRowEditor retDt = new DataRowEditor();

            //全ての列をコピー
            foreach (DataColumn dc in ponkanDTbl.Table.Columns)
            {
                DataColumn newDc = new DataColumn();
                newDc.ColumnName = dc.ColumnName;
                newDc.DataType = dc.DataType;
                retDt.Table.Columns.Add(newDc);
            }

            DataColumn dcIVol = new DataColumn();
            dcIVol.ColumnName = "INNER_VOL";
            dcIVol.DataType = typeof(decimal);
            retDt.Table.Columns.Add(dcIVol);

            DataColumn dcSN = new DataColumn();
            dcSN.ColumnName = "SEQ_NUM";
            dcSN.DataType = typeof(int);
            retDt.Table.Columns.Add(dcSN);

            DataColumn dcDC = new DataColumn();
            dcDC.ColumnName = "DIVIDE_COUNT";
            dcDC.DataType = typeof(int);
            retDt.Table.Columns.Add(dcDC);


            for (int i = 0; i < ponkanDTbl.Table.Rows.Count; i++)
            {
                if (UiMessages.ConvD(ponkanDTbl.Table.Rows[i]["PCAPA"]) == 0) { continue; }
                DataRow nDr = retDt.Table.NewRow();
                nDr.ItemArray = ponkanDTbl.Table.Rows[i].ItemArray;
                nDr["INNER_VOL"] = nDr["KARIVOL"];
                // DIVIDE_COUNT is KARIVOL over PCAPA rounded up. Example: KARIVOL 25 and PCAPA 10
                // give three rows with INNER_VOL 10, 10, 5 and SEQ_NUM 1, 2, 3. KARIVOL 20 gives
                // 10 and 10 with count 2, and KARIVOL 0 gives one row with count 0.
                nDr["DIVIDE_COUNT"] = System.Math.Ceiling(UiMessages.ConvD(nDr["KARIVOL"]) / UiMessages.ConvD(nDr["PCAPA"]));
                if (UiMessages.ConvD(nDr["INNER_VOL"]) <= UiMessages.ConvD(nDr["PCAPA"]))
                {
                    nDr["SEQ_NUM"] = 1;
                    retDt.Table.Rows.Add(nDr);
                }
                else
                {
                    // Full-capacity copies are added while more than one capacity remains. The
                    // original row, holding the remainder, is added last with the final sequence
                    // number.
                    int divideCnt = 1;
                    do
                    {
                        DataRow ivDr = retDt.Table.NewRow();
                        ivDr.ItemArray = nDr.ItemArray;
                        ivDr["INNER_VOL"] = UiMessages.ConvD(ivDr["PCAPA"]);
                        ivDr["SEQ_NUM"] = divideCnt++;
                        retDt.Table.Rows.Add(ivDr);
                        nDr["INNER_VOL"] = UiMessages.ConvD(nDr["INNER_VOL"]) - UiMessages.ConvD(nDr["PCAPA"]);
                    } while (UiMessages.ConvD(nDr["INNER_VOL"]) > UiMessages.ConvD(nDr["PCAPA"]));
                    nDr["SEQ_NUM"] = divideCnt;
                    retDt.Table.Rows.Add(nDr);
                }
            }
            retDt.tName = ponkanDTbl.tName;
            return retDt;
        }

        #region --出庫指示作成

        /// <summary>
        /// Creation run: the entered date becomes PickSakuseiDate, then one transaction covers
        /// seiban relinking, MakePick and MakeRirekiPick. Any exception rolls all of it back. Both
        /// buttons are re-enabled and the grid is reloaded in every case.
        /// </summary>
        void BtnPickSakusei_Click(object sender, EventArgs e)
        {
            PickSakuseiDate = UiMessages.SetDateFormat(EtPickSakuseiDate._StrVal);
            // An invalid date returns before any transaction starts.
            if (!UiMessages.IsDate(PickSakuseiDate, true, true))
                return;

            try
            {
                SBtnPickSakusei.Enabled = false;
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44537), true);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(44538) + EtPickSakuseiDate._StrVal, true);

                // SeibanHikiateRHik runs first because MakeRirekiPick joins allocation lines to
                // actual rows through IPORDER; only lines that already have a link can be picked.
                if (AppStartup.Opt.Seiban && SystemSettings.HikiateKoSlip)
                {
                    SeibanHikiateRHik(PickSakuseiDate);
                }

                bool blIgi = MakePick();
                // MakeRirekiPick sets blIgi to true when history or seiban lines exist.
                if (AppStartup.Opt.Rireki || AppStartup.Opt.Seiban)
                {
                    MakeRirekiPick(ref blIgi);
                }

                SharedState.ErrF.Return(null);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(44537));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44537), ex);
            }
            finally
            {
                SBtnPickSakusei.Enabled = true;
                TBtnMake.Enabled = true;
            }
            MainDh.GetAllData();
        }


        /// <summary>
        /// 製番管理の受注引当明細を注番製番明細に紐付け直す
        /// </summary>
        /// <param name="pickDate"></param>
        public void SeibanHikiateRHik(string pickDate)
        {
            // Links unpicked seiban allocation lines (DOSEIBAN 1, 2 or 4, PICKVOL 0, IPORDER empty
            // or 'Mihikiate') of order-specific orders up to pickDate to purchase-side links with
            // the same SEIBAN and BEDA. A line larger than a link's HVolume is split, and its
            // remainder waits for the next link. A line that fits is linked in place, or merged
            // into an existing line with the same keys.
            RHikTable lnksRc = new RHikTable(),
            rhikRc = new RHikTable();
            SalesLinkLedger slipDa = new SalesLinkLedger();
            PurchaseLinkLedger pOrdDa = new PurchaseLinkLedger();
            SlipTable pOrdRc2 = new SlipTable();
            decimal byDsVl,
            byUKetsVl;
            string sityuu = "order by l.REID";

            // With MakeJPickOrderByHDate, lines of older orders are linked first.
            if (SystemSettings.MakeJPickOrderByHDate)
            { sityuu = " order by r.HDATE,l.REID"; }

            if (lnksRc.GetSQL("select l.* from " + AppStartup.RHikTbl + " l left join " + AppStartup.ReceTbl +
                " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where r.SPICKKU=1 and r.HDATE<=" + SqlHelper.QuoteValue(pickDate) +
                " and r.DOSEIBAN in(1,2,4)  and l.PICKVOL=0 and (" + SqlHelper.IsNull("l.IPORDER", false) +
                " or l.IPORDER=" + SqlHelper.QuoteValue("Mihikiate") + ")" + sityuu, false, null))
            {
                do
                {
                    // byDsVl is the part of this line still to link; the inner loop stops once it
                    // reaches 0.
                    byDsVl = lnksRc.KeyVolume;
                    if (slipDa.GetSQL("select * from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSOrderEStr(lnksRc.SOrder, lnksRc.SlipNumber, ""), false, null))
                    {
                        do
                        {
                            if (pOrdDa.GetSQL("select * from " + AppStartup.LnkPTbl + " where " +
                                "SEIBAN=" + SqlHelper.QuoteValue(slipDa.Seiban) +
                                " and BEDA=" + slipDa.BEda.ToString(), false, null))
                            {
                                do
                                {
                                    // A link is used when its order is 'Mihikiate' or no line with
                                    // this SEIBAN and BEDA already points at it.
                                    if (pOrdDa.POrder == "Mihikiate" ||
                                        SqlHelper.GetInt("select count(*) from " + AppStartup.RHikTbl + " where " +
                                                    "SEIBAN=" + SqlHelper.QuoteValue(lnksRc.Seiban) +
                                                    " and BEDA=" + lnksRc.BEda.ToString() +
                                                    " and IPORDER=" + SqlHelper.QuoteValue(pOrdDa.POrder) +
                                                    " and IEDA=" + pOrdDa.ProcessBranch.ToString()) <= 0)
                                    {
                                        if (lnksRc.ExistRecord)
                                        {
                                            if (pOrdRc2.GetSQL(
                                                "select PORDER,PEDA from " + AppStartup.SlipTbl +
                                                " where " + SqlHelper.MakePOrderEKStr(pOrdDa.POrder, pOrdDa.ProcessBranch, 0, ""), false, null))
                                            {
                                                byUKetsVl = pOrdDa.HVolume;
                                                // Example: a line of 10 meets a link of 4. A line
                                                // for 4 is added or merged, and this line drops to
                                                // 6; a following link of 8 then takes the remaining
                                                // 6 in place.
                                                if (byDsVl > byUKetsVl)
                                                {
                                                    if (rhikRc.GetSQL("select * from " + AppStartup.RHikTbl + " where SORDER=" + SqlHelper.QuoteValue(lnksRc.SOrder) +
                                                         " and SEDA=" + lnksRc.SlipNumber.ToString() +
                                                         " and IPORDER=" + SqlHelper.QuoteValue(pOrdDa.POrder) +
                                                         " and IEDA=" + pOrdDa.ProcessBranch.ToString() +
                                                         " and IBUN=" + lnksRc.iBun.ToString() +
                                                         " and FROMPS=" + SqlHelper.QuoteValue(lnksRc.fromPS), false, null))
                                                    {
                                                        rhikRc.KeyVolume = rhikRc.KeyVolume + byUKetsVl;
                                                        rhikRc.Post(true, false, true);
                                                    }
                                                    else
                                                    {
                                                        // The new line copies this one with the link's
                                                        // quantity, order, branch and SEIBAN, and a new REID
                                                        // from CommonLib.GetMaxID.
                                                        RHikRecord rknsRc = lnksRc.All;
                                                        rknsRc.KVol = byUKetsVl;
                                                        rknsRc.IPOrder = pOrdDa.POrder;
                                                        rknsRc.IEda = pOrdDa.ProcessBranch;
                                                        rknsRc.Seiban = pOrdDa.Seiban;
                                                        rknsRc.REID = CommonLib.GetMaxID(AppStartup.RHikTbl);
                                                        lnksRc.Insert(rknsRc);
                                                    }
                                                    byDsVl -= byUKetsVl;
                                                    lnksRc.KeyVolume = byDsVl;
                                                    lnksRc.Update(false, "", false, true);
                                                }
                                                else
                                                {
                                                    lnksRc.iPOrder = pOrdDa.POrder;
                                                    lnksRc.iEda = pOrdDa.ProcessBranch;
                                                    lnksRc.Seiban = pOrdDa.Seiban;
                                                    lnksRc.KeyVolume = byDsVl;

                                                    // If a line with the same order, link, portion and
                                                    // FROMPS exists, it absorbs the quantity and this
                                                    // line is deleted; otherwise this line keeps the
                                                    // link.
                                                    if (rhikRc.GetSQL("select * from " + AppStartup.RHikTbl + " where SORDER=" + SqlHelper.QuoteValue(lnksRc.SOrder) +
                                                        " and SEDA=" + lnksRc.SlipNumber.ToString() +
                                                        " and IPORDER=" + SqlHelper.QuoteValue(pOrdDa.POrder) +
                                                        " and IEDA=" + pOrdDa.ProcessBranch.ToString() +
                                                        " and IBUN=" + lnksRc.iBun.ToString() +
                                                        " and FROMPS=" + SqlHelper.QuoteValue(lnksRc.fromPS), false, null))
                                                    {
                                                        rhikRc.KeyVolume = rhikRc.KeyVolume + lnksRc.KeyVolume;
                                                        rhikRc.Post(true, false, true);
                                                        lnksRc.Delete(true, false, true);
                                                    }
                                                    else
                                                    {
                                                        lnksRc.Update(false, "", false, true);
                                                    }
                                                    byDsVl = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                                while (pOrdDa.Next() && byDsVl > 0);
                            }
                        }
                        while (slipDa.Next());
                    }
                }
                while (lnksRc.Next());
            }
        }

        /// <summary>
        /// FROM and WHERE part for lines allocated to SActTbl rows (KBAN 0). It selects open lines
        /// of order-specific orders up to PickSakuseiDate, limited by the Kubu settings, with no
        /// GDATE or one not before the order date. A line qualifies as a history item allocated
        /// with FROMPS 'S' on the same portion, or when the order is seiban-managed.
        /// </summary>
        public string SQL_MakeRirekiPick
        {
            get
            {
                return
                    " from " + AppStartup.RHikTbl + " h," + AppStartup.ReceTbl + " s left join " + AppStartup.HeadTbl + " hd on s.CODE=hd.CODE" +
                    "," + AppStartup.SActTbl + " a where h.KVOL>h.TJITU and h.KVOL>h.PICKVOL and s.SPICKKU=1" +
                    "and h.SORDER=s.SORDER and s.SEDA=h.SEDA and h.IPORDER=a.PORDER and h.IEDA=a.PEDA and a.KBAN=0" +
                    " and s.HDATE<=" + SqlHelper.QuoteValue(PickSakuseiDate) +
                    "\r\n and (a.JITU0-a.TUVOL-a.KARIUVOL>0 or s.DOSEIBAN=0) " + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "a")) +
                    SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "a")) +
                    " and (" + SqlHelper.IsNull("a.GDATE", false) + " or (a.GDATE>=s.HDATE))" +
                    " and ((" + SqlHelper.IsNotNull("h.IPORDER", false) +
                        " and hd.DORIREKIKO=1 and h.IBUN=a.BUN and h.FROMPS=" + SqlHelper.QuoteValue("S") + ")" +
                        " or (" + AppStartup.LedgerDb.NotEqOrNull("s.DOSEIBAN", "0") + "))";
            }
        }

        /// <summary>
        /// Same for PActTbl rows, also matched on CODE. It selects history, non-seiban items
        /// allocated with FROMPS 'P' on the same portion, or any seiban order. The date is quoted
        /// through LedgerDb.QuoteValue.
        /// </summary>
        public string SQL_MakeRirekiPick_PA
        {
            get
            {
                return
                    " from " + AppStartup.RHikTbl + " h," + AppStartup.ReceTbl + " s left join " + AppStartup.HeadTbl + " hd on s.CODE=hd.CODE," + AppStartup.PActTbl + " a" +
                    " where h.KVOL>h.TJITU and h.KVOL>h.PICKVOL and s.SPICKKU=1" +
                    " and h.SORDER=s.SORDER and s.SEDA=h.SEDA and h.IPORDER=a.PORDER and h.IEDA=a.PEDA" + " and s.CODE=a.CODE" +
                    " and s.HDATE<=" + AppStartup.LedgerDb.QuoteValue(PickSakuseiDate) +
                    " and (" + SqlHelper.IsNull("a.GDATE", false) + " or (a.GDATE>=s.HDATE))" +
                    " and ((" + SqlHelper.IsNotNull("h.IPORDER", false) +
                    " and hd.DORIREKIKO=1 and h.IBUN=a.BUN and hd.DOSEIBAN=0 and h.FROMPS=" + SqlHelper.QuoteValue("P") + ")" +
                    " or s.DOSEIBAN <> 0 )";
            }
        }

        /// <summary>
        /// 履歴管理・製番管理の受注引当明細から出庫指示を作る
        /// </summary>
        /// <param name="TargetAri">対象データがあればtrue</param>
        public void MakeRirekiPick(ref bool TargetAri)
        {
            // Creates R instructions for the history and seiban lines the two SQL_MakeRirekiPick
            // properties select, sorted by CODE, HOKAN and order date. Each line with something
            // still needed goes to PickHikiateGenr. TargetAri becomes true when any line exists
            // and is left unchanged otherwise. A cancel on the counter returns early.
            TPickRc pickrc = new TPickRc(),
                ordpickrc = new TPickRc();
            RHikTable data = new RHikTable();
            ItemTable HBt = new ItemTable();
            int dwid = 0;
            if (data.GetSQL(
                SqlHelper.MakeUnionSQLStr("Union all", new string[] {
                    "Select "+SqlHelper.QuoteValue("S")+" as FROMPS,h.*,h.SEIBAN,h.BEDA,1 as DORIREKIOYA,a.BUN" +
                        ",s.DOSEIBAN,s.SPICKKU,s.CODE,s.HOKAN,s.HDATE as PDATE,hd.DORIREKIKO" +
                        SQL_MakeRirekiPick,
                    "Select "+SqlHelper.QuoteValue("P")+" as FROMPS,h.*,h.SEIBAN,h.BEDA,1 as DORIREKIOYA,a.BUN" +
                        ",s.DOSEIBAN,s.SPICKKU,s.CODE,s.HOKAN,s.HDATE as PDATE,hd.DORIREKIKO" +
                        SQL_MakeRirekiPick_PA,
                }, " Order By CODE,HOKAN,PDATE"), false, null))
            {
                ordpickrc.Clear();
                TargetAri = true;
                AppStartup.Counter.Start("MakePickDataRireki", data.RecordCount, "", true);

                do
                {
                    if (AppStartup.Counter.Canceled)
                        return;
                    AppStartup.Counter.CMsg(data.Code);
                    AppStartup.Counter.CMsg2(data.Hokan, false);
                    // A missing destination stock row is inserted when AddHokanJPick is set;
                    // otherwise the line is logged and skipped. In a do-while, continue jumps to
                    // the Next() test, so skipping still advances.
                    if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.ZaikTbl +
                        " where CODE=" + SqlHelper.QuoteValue(data.Code) +
                        " and HOKAN=" + SqlHelper.QuoteValue(data.Hokan)) == 0)
                    {
                        if (SystemSettings.AddHokanJPick)
                        {
                            SqlHelper.ExeSQL_for_InsertWithUserSql(
                                "insert into " + AppStartup.ZaikTbl + " (CODE,HOKAN" + SqlHelper.DateUserStr(false) + ") values (" +
                                SqlHelper.QuoteValue(data.Code) + "," + SqlHelper.QuoteValue(data.Hokan) + SqlHelper.DateUserVal(false) + ")", true);
                            AppStartup.Err.Log(MessageTranslator.TransMsg(45075),
                                MessageTranslator.TransMsg(1612) + data.Code + MessageTranslator.TransMsg(18) + data.Hokan);
                        }
                        else
                        {
                            AppStartup.Err.Log(MessageTranslator.TransMsg(45076),
                                MessageTranslator.TransMsg(1612) + data.Code + MessageTranslator.TransMsg(18) + data.Hokan);
                            continue;
                        }
                    }
                    // When the same REID comes again, its KVOL and PICKVOL are reread, because
                    // PickHikiateGenr may have changed them on the earlier row.
                    if (dwid == data.REID)
                    {
                        //同じ引当明細が続く場合は最新の数量を読み直す
                        data.KeyVolume = SqlHelper.GetDcm("Select KVOL from " + AppStartup.RHikTbl +
                            " where REID=" + UiMessages.ConvS(data.REID, false));
                        data.PickVol = SqlHelper.GetDcm("Select PICKVOL from " + AppStartup.RHikTbl +
                            " where REID=" + UiMessages.ConvS(data.REID, false));
                        RHikTable work = new RHikTable();
                        work.GetSQL("Select KVOL,PICKVOL from " + AppStartup.RHikTbl +
                            " where REID=" + UiMessages.ConvS(data.REID, false), false, null);
                        data.KeyVolume = work.KeyVolume;
                        data.PickVol = work.PickVol;
                    }

                    // The item's pick lot is loaded, using the bumo from getHokan, only when CODE
                    // changes.
                    if (ordpickrc.Code != data.Code)
                        HBt.FindCodeBumoF("HOKAN,PICKLOTS", data.Code, getHokan(data.Code, data.Hokan), true);

                    pickrc.Clear();
                    pickrc.Code = data.Code;
                    pickrc.Hokan = data.Hokan;
                    pickrc.POrder = data.SOrder;
                    pickrc.PEda = data.SlipNumber;
                    pickrc.fromHR = "R";

                    // Non-seiban lines not allocated to an S or P actual take their source from
                    // MOTO. If that source equals the destination, the line is skipped; for
                    // order-specific orders its PICKVOL is first set to KVOL.
                    if (TextExtensions.isNull(data.iPOrder) || TextExtensions.NotIn(data.fromPS, new string[] { "S", "P" }))
                    {
                        if (TextExtensions.In(data.DoSeiban, new int[] { 0 }))
                        {
                            pickrc.Moto = data.Moto;
                            if (pickrc.Moto == pickrc.Hokan)
                            {
                                string jiGYO = "";
                                if (data.SPickKu == 1)
                                {
                                    SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set PICKVOL=KVOL" + SqlHelper.SetInputDate(false) +
                                       " where REID=" + UiMessages.ConvS(data.REID, false));
                                    jiGYO = "\r\n" + MessageTranslator.TransMsg(45288) + "REID=" + UiMessages.ConvS(data.REID, false);
                                }
                                AppStartup.Err.Log(MessageTranslator.TransMsg(44542) + jiGYO, this.ErrInfo(pickrc));
                                continue;
                            }
                        }
                    }

                    pickrc.Seiban = data.Seiban;
                    pickrc.BEda = data.BEda;
                    pickrc.DoRirekiKo = getJituKobetu(data.Code);
                    pickrc.DoSeiban = data.DoSeiban;
                    pickrc.PickKu = getSPickKu(data.SPickKu);
                    pickrc.HID = data.REID;
                    // Need is the smaller of what is unreceived and what is unpicked. Example:
                    // KVOL 10, TJITU 3 and PICKVOL 5 give min(7, 5) = 5.
                    pickrc.Need = UiMessages.Small(data.KeyVolume - data.ActualQuantity, data.KeyVolume - data.PickVol);
                    // A line with nothing needed is accepted without a call. Otherwise only a true
                    // result from PickHikiateGenr updates the snapshot and dwid.
                    if (!(pickrc.Need > 0) || PickHikiateGenr(ref pickrc, data, HBt.PickLotS))   //引当が出来る時だけ計上する
                    {
                        ordpickrc = pickrc.All;
                        dwid = data.REID;
                        AppStartup.Counter.Count();
                    }

                } while (data.Next());
            }
            data.Free();
            HBt.Free();
            AppStartup.Counter.Stop();
        }

        /// <summary>
        /// Returns the Bumo field of the item record found for this CODE and location.
        /// </summary>
        string getHokan(string itcd, string hkcd)
        {
            TItemMemoryRc itmRc = new TItemMemoryRc();
            SqlHelper.GetItemRcFromHokan(itcd, hkcd, ref itmRc, "", true);
            return itmRc.Bumo;
        }
        /// <summary>
        /// 出庫指示のPICKKUを返す
        /// 12=受注
        /// 2=合算
        /// </summary>
        /// <param name="SPickKu">受注・合算のフラグ</param>
        /// <returns></returns>
        int getSPickKu(int SPickKu)
        {
            // Any SPICKKU value other than 1 or 2 returns 0.
            int ret = 0;
            if (SPickKu == 1)
                ret = 12;
            else if (SPickKu == 2)
                ret = 2;
            return ret;
        }
        /// <summary>
        /// Reads DoRirekiKo from the item record, so the instruction's history flag follows the
        /// item master.
        /// </summary>
        int getJituKobetu(string Code)
        {
            TItemMemoryRc itmrc = new TItemMemoryRc();
            SqlHelper.GetItemRc(Code, "", ref itmrc, "", true);
            return itmrc.DoRirekiKo;
        }
        /// <summary>
        /// 履歴管理アイテムの実績を引き当てて出庫指示を作る
        /// </summary>
        /// <param name="PickRc"></param>
        /// <param name="PLotS">製品出庫単位</param>
        public void PickHikiate(ref TPickRc PickRc, decimal PLotS)
        {
            // Spreads one history line's quantity over free history actual rows at the source,
            // writing one instruction per actual row and reserving each through
            // SlipProcessor.MentKariUVolJPick. When an actual row covers only part of the line,
            // the allocation line is split so each instruction has its own HID. Quantities below
            // SystemSettings.Gosa count as zero.
            PickBusiness DJqu = new PickBusiness(), existPick = new PickBusiness();
            decimal remainVol, avail, kVol, needRemain, tJitu, pickVol;
            remainVol = PickRc.KVol;
            needRemain = PickRc.Need;
            HikiTable rhik = new HikiTable();
            rhik.GetSQL("Select PICKVOL,TJITU,KVOL,KVOL as KVOL0 from " + AppStartup.RHikTbl +
                " where REID=" + UiMessages.ConvS(PickRc.HID, false), false, null);
            pickVol = rhik.PickVol;
            tJitu = rhik.ActualQuantity;
            kVol = rhik.KeyVolume;
            // overLot: the line quantity is larger than one pick lot.
            bool overLot = kVol > PLotS;
            bool canContinue = false;
            // With a positive lot, canContinue records whether all free history actuals at the
            // source together cover the remaining quantity. Only then may the loop go on after
            // finishing a line.
            if (PLotS > 0)
            {
                decimal usable = SqlHelper.GetDcm("select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.SActTbl +
                        " where CODE=" + SqlHelper.QuoteValue(PickRc.Code) +
                        " and HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto) +
                        " and JITU0>(TUVOL+KARIUVOL)" +
                        " and (DORIREKIKO=1)" + SqlHelper.AndPlus(
                         CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "")) + SqlHelper.AndPlus(
                        SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "")) +
                        " group by CODE,HOKAN");
                usable += SqlHelper.GetDcm("select sum(JITU0-TUVOL-KARIUVOL) from " + AppStartup.PActTbl +
                        " where CODE=" + SqlHelper.QuoteValue(PickRc.Code) +
                            " and HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto) +
                            " and JITU0>(TUVOL+KARIUVOL)" +
                            " and (DORIREKIKO=1) and FROMHR=" + SqlHelper.QuoteValue("R") +
                        " group by CODE,HOKAN");
                if (remainVol <= usable)
                    canContinue = true;
            }
            // ownAvail and kariU are the free quantity and KARIUVOL of this instruction's own
            // actual row. otherKariU is the part of that KARIUVOL held for other lines.
            decimal ownAvail = SqlHelper.GetDcm("select JITU0-TUVOL-KARIUVOL from " + AppStartup.PActTbl +
                    " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));

            decimal kariU = SqlHelper.GetDcm("select KARIUVOL from " + AppStartup.PActTbl +
                    " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
            decimal myKariU = SqlHelper.GetMyKariUVolOfNowForRece(PickRc.HID, PickRc.POrder, PickRc.PEda, PickRc.Code);
            decimal otherKariU = kariU - myKariU;
            decimal splitVol = 0;
            // splitVol is what this line already accounts for (received, own reservation and own
            // free quantity); it sizes the kept line when an existing instruction must be split.
            if (pickVol > 0 && otherKariU > 0)
            {
                splitVol = tJitu + myKariU + ownAvail;
            }
            bool blCanPickSkip;
            // When the line has picked more than its own reservation and an actual row exists for
            // this instruction, pickVol is cut to that reservation. blCanPickSkip then selects the
            // split that sets KVOL without adding TJITU.
            if (pickVol > myKariU && 0 < SqlHelper.GetInt(
            "select count(HID) from " + AppStartup.PActTbl +
                " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(
                    PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, "")))
            {
                //数量を分ける
                blCanPickSkip = true;
                pickVol = myKariU;
            }
            else
            {
                blCanPickSkip = false;
            }
            string fromJoin, sActSel, pActSel, pActWhere, orderBy;
            string withStr = SqlHelper.MakeWithKuRirePActHikiateOrderBySActFDate(out fromJoin, out sActSel, out pActSel, out pActWhere, out orderBy,
                PickRc.Code);
            // Actual rows must have no GDATE, or one on or after the order's HDATE.
            string gdateCond = " and (" + SqlHelper.IsNull("a.GDATE", false) + " or (a.GDATE>=(Select HDATE from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(PickRc.POrder, PickRc.PEda, "") + ")))";

            // Candidate actuals: free history rows at the source from SActTbl (KBAN 0, Kubu
            // filters) and from PActTbl, built on the helper's WITH clause and sorted by its
            // ordering.
            string hikiSql = withStr + SqlHelper.MakeUnionSQLStr("union", new string[]{
            "(Select a.PORDER,a.PEDA,a.CODE,a.BUN,a.BUMO,a.VENDOR,a.HOKAN,a.LOTNAME,a.JITU0,a.TUVOL,a.KARIUVOL,a.GDATE,a.APRICE,a.ADTIME,a.ATIME,a.FDATE,a.FTIME," + SqlHelper.MojiIns_Cast("S") + " as FROMPS\r\n" + sActSel +
            " from " + AppStartup.SActTbl + " a "
            + "\r\nwhere a.CODE=" + SqlHelper.QuoteValue(PickRc.Code)
            + " and a.HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto)
            + " and a.JITU0>(a.TUVOL+a.KARIUVOL) and (a.DORIREKIKO=1) and a.KBAN=0 "
            + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu, "a"))
            + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo, "a")) + "\r\n" + gdateCond
            + ")",
            "(Select a.PORDER,a.PEDA,a.CODE,a.BUN," + SqlHelper.MojiIns_Cast("") + " as BUMO," + SqlHelper.MojiIns_Cast("") + " as VENDOR,a.HOKAN,a.LOTNAME,a.JITU0,a.TUVOL,a.KARIUVOL,a.GDATE,a.HPRICE as APRICE,0 as ADTIME,0 as ATIME,a.FDATE," + SqlHelper.MojiIns_Cast("000") + " as FTIME" +
             "," + SqlHelper.MojiIns_Cast("P") + " as FROMPS\r\n" + pActSel + "from " + fromJoin + AppStartup.PActTbl + " a "
            + "\r\nwhere a.CODE=" + SqlHelper.QuoteValue(PickRc.Code)
            + " and a.HOKAN=" + SqlHelper.QuoteValue(PickRc.Moto)
            + " and a.JITU0>(a.TUVOL+a.KARIUVOL) and (a.DORIREKIKO=1)\r\n\r\n" + gdateCond + "\r\n" + pActWhere + ")"
            }, orderBy);

            if (actData.GetSQL(hikiSql, false, null))
            {
                while (remainVol > SystemSettings.Gosa && actData.NotEof)
                {
                    PickRc.iPOrder = actData.POrder;
                    PickRc.iEda = actData.ProcessBranch;
                    PickRc.iBun = actData.Portion;
                    PickRc.fromPS = actData.fromPS;
                    PickRc.LotName = actData.LotName;
                    PickRc.GDate = actData.GDate;
                    // avail is OriginalUnitPrice minus TotalVolume minus KariUVol of the candidate
                    // row; below Gosa the row is skipped.
                    avail = actData.OriginalUnitPrice - actData.TotalVolume - actData.KariUVol;
                    if (avail < SystemSettings.Gosa)
                    {
                        actData.Next();
                        continue;
                    }
                    // PLotS -1 takes the row's whole free quantity; otherwise only what is still
                    // to pick.
                    if (PLotS == -1)
                    {
                        PickRc.KVol = avail;
                    }
                    else
                    {
                        PickRc.KVol = UiMessages.Small(avail, remainVol);
                    }
                    PickRc.KariVol = PickRc.KVol;
                    // PLotS 0 makes NEED equal the picked quantity. Otherwise NEED is capped by
                    // the line quantity and by what remains of the original Need. Example: Need 7
                    // with picks of 5 and then 4 gives NEED 5, then 2.
                    if (PLotS == 0)
                    {
                        PickRc.Need = PickRc.KVol;
                    }
                    else
                    {
                        PickRc.Need = UiMessages.Large(0, UiMessages.Small(kVol, PickRc.KVol));
                        if (needRemain >= PickRc.Need)
                        {
                            needRemain -= PickRc.Need;
                        }
                        else
                        {
                            PickRc.Need = needRemain;
                            needRemain = 0;
                        }
                    }
                    if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(this.SystemSettings);
                    slipProcessor.MentKariUVolJPick(PickRc, 1);
                    if (remainVol > SystemSettings.Gosa)
                    {
                        //同じ出庫指示が既にある場合は、引当明細を分割する
                        if (existPick.GetSQL("Select * from " + AppStartup.PickTbl + " where HID=" + UiMessages.ConvS(PickRc.HID, false) +
                        " and CODE=" + SqlHelper.QuoteValue(PickRc.Code) + " and PORDER=" + SqlHelper.QuoteValue(PickRc.POrder) +
                        " and PEDA=" + UiMessages.ConvS(PickRc.PEda, false) + " and FROMHR=" + SqlHelper.QuoteValue("R"), false, null))
                        {
                            // An R instruction for this HID, CODE and order already exists, so the
                            // allocation line is split and the new instruction references the new
                            // line's HID.
                            RHikTable work = new RHikTable();
                            work.GetSQL("Select * from " + AppStartup.RHikTbl + " where REID=" + UiMessages.ConvS(PickRc.HID, false), false, null);
                            RHikRecord sr = work.All;

                            // There are three ways to size the kept line: to splitVol when the
                            // existing instruction is larger (adding ownAvail to its NEED and
                            // KARIUVOL), to the existing quantity when blCanPickSkip is set, or to
                            // TJITU plus that quantity. The new line gets the rest.
                            if (splitVol > 0 && existPick.KeyVolume > splitVol)
                            {
                                SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set KVOL=" + SqlHelper.ParenthesizeNumber(splitVol) + SqlHelper.SetInputDate(false) +
                                    " where REID=" + UiMessages.ConvS(PickRc.HID, false));
                                sr.KVol = sr.KVol - splitVol;
                                if (ownAvail > 0)
                                {
                                    pickVol += ownAvail;
                                    SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set NEED=NEED+" + SqlHelper.ParenthesizeNumber(ownAvail) + SqlHelper.SetInputDate(false) +
                                        " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
                                    SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + SqlHelper.ParenthesizeNumber(ownAvail) + SqlHelper.SetInputDate(false) +
                                        " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(PickRc.POrder, PickRc.PEda, PickRc.Code, PickRc.HID, PickRc.fromHR, ""));
                                }
                            }
                            else if (blCanPickSkip)
                            {
                                SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set KVOL=" +
                                SqlHelper.ParenthesizeNumber(existPick.KeyVolume) + SqlHelper.SetInputDate(false) +
                                " where REID=" + UiMessages.ConvS(PickRc.HID, false));
                                sr.KVol = sr.KVol - existPick.KeyVolume;
                            }
                            else
                            {
                                SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set KVOL=TJITU+" + SqlHelper.ParenthesizeNumber(existPick.KeyVolume) + SqlHelper.SetInputDate(false) +
                                    " where REID=" + UiMessages.ConvS(PickRc.HID, false));
                                sr.KVol = sr.KVol - sr.TJitu - existPick.KeyVolume;
                            }

                            sr.REID = CommonLib.GetMaxID(AppStartup.RHikTbl);
                            sr.PickVol = 0;
                            sr.TJitu = 0;
                            sr.FromPS = "";
                            work.Insert(sr);
                            PickRc.HID = sr.REID;
                        }
                        DJqu.Insert(PickRc, TDMode.err);
                        // remainVol counts down what is left to pick, and kVol what is left of the
                        // line.
                        remainVol -= PickRc.KVol;
                        kVol -= PickRc.KVol;
                        // The line is finished when, for a line within one lot, nothing remains to
                        // pick, or when the line has no unpicked, unreceived quantity left. Its
                        // PICKVOL then grows and FROMPS gets the 'H' suffix.
                        if ((!overLot && Math.Abs(remainVol) < SystemSettings.Gosa) || kVol - pickVol - tJitu < SystemSettings.Gosa)
                        {
                            SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set PICKVOL=PICKVOL+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) +
                                 ",FROMPS=" + SqlHelper.QuoteValue(PickRc.fromPS + "H") + SqlHelper.SetInputDate(false) +
                                    " where REID=" + UiMessages.ConvS(PickRc.HID, false));
                            // Returns unless free stock covers the rest. Otherwise the loop
                            // continues on the next actual row with Need 0 and a new HID from
                            // CommonLib.GetMaxID.
                            if (!canContinue || Math.Abs(remainVol) < SystemSettings.Gosa)
                            {
                                return;
                            }
                            PickRc.Need = 0;
                            PickRc.HID = CommonLib.GetMaxID(AppStartup.RHikTbl);
                            actData.Next();
                        }
                        else
                        {
                            //引当可能数より必要数が大きい場合は引当明細を分割する
                            RHikTable work = new RHikTable();
                            work.GetSQL("Select * from " + AppStartup.RHikTbl + " where REID=" + UiMessages.ConvS(PickRc.HID, false), false, null);
                            RHikRecord sr = work.All;

                            if (blCanPickSkip)
                            {
                                SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set KVOL=" + SqlHelper.ParenthesizeNumber(PickRc.KVol) +
                                    ",PICKVOL=PICKVOL+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) +
                                    ",FROMPS=" + SqlHelper.QuoteValue(PickRc.fromPS + "H") + SqlHelper.SetInputDate(false) +
                                    " where REID=" + UiMessages.ConvS(PickRc.HID, false));
                                sr.KVol = sr.KVol - PickRc.KVol;
                            }
                            else
                            {
                                SqlHelper.ExeSQL("Update " + AppStartup.RHikTbl + " set KVOL=TJITU+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) +
                                    ",PICKVOL=PICKVOL+" + SqlHelper.ParenthesizeNumber(PickRc.KVol) +
                                    ",FROMPS=" + SqlHelper.QuoteValue(PickRc.fromPS + "H") + SqlHelper.SetInputDate(false) +
                                    " where REID=" + UiMessages.ConvS(PickRc.HID, false));
                                sr.KVol = sr.KVol - sr.TJitu - PickRc.KVol;
                            }
                            sr.REID = CommonLib.GetMaxID(AppStartup.RHikTbl);
                            sr.TJitu = 0;
                            sr.PickVol = 0;
                            work.Insert(sr);
                            PickRc.HID = sr.REID;
                            PickRc.Need = 0;
                            PickRc.KVol = 0;
                            PickRc.KariVol = 0;
                            PickRc.iPOrder = "";
                            PickRc.iEda = 0;
                            PickRc.iBun = 0;
                            PickRc.fromPS = "";
                            actData.Next();
                        }
                    }
                }
            }
            else if (SystemSettings.LogWriteNoMakePickMotoJPick)
            {
                // No free actuals: a log entry is written when LogWriteNoMakePickMotoJPick is set.
                AppStartup.Log.Write(1,
                    MessageTranslator.TransMsg(45028) +
                    "\r\n" + MessageTranslator.TransMsg(12035) + "=" + PickRc.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + UiMessages.ConvS(PickRc.PEda, false) +
                    " " + MessageTranslator.TransMsg(1739) + "=" + PickRc.Code +
                    " HID=" + UiMessages.ConvS(PickRc.HID, false) + " " + MessageTranslator.TransMsg(3227) + "=" + UiMessages.ConvS(kVol, false), true);
            }
            DJqu.Free();
            existPick.Free();
        }

        /// <summary>
        /// 受注引当明細の引当先実績から出庫指示を作る
        /// </summary>
        /// <param name="PickRc"></param>
        /// <param name="lnkrData"></param>
        /// <param name="PLotS">製品出庫単位</param>
        /// <returns>処理を続けてよい場合はtrue</returns>
        public bool PickHikiateGenr(ref TPickRc PickRc, RHikTable lnkrData
            , decimal PLotS)
        {
            // Writes the instruction for one history or seiban allocation line from the actual row
            // it is allocated to. It returns false only when the 'D' branch cannot assign an order
            // number. Every other early exit returns true, so MakeRirekiPick counts the line as
            // handled.
            bool result = true;
            PickBusiness DJqu = new PickBusiness();
            DataRowEditor actTbl = new DataRowEditor();

            // Lines without IPORDER are logged and counted as handled.
            if (TextExtensions.isNull(lnkrData.iPOrder))
            {
                AppStartup.Err.Log(MessageTranslator.TransMsg(45289), this.ErrInfo(PickRc));
                return result;
            }

            PickRc.PickDate = AppGlobals.Today19S;
            PickRc.fromPS = lnkrData.fromPS;
            PickRc.iPOrder = lnkrData.iPOrder;
            PickRc.iEda = lnkrData.iEda;
            PickRc.iBun = lnkrData.iBun;

            // A line portion of 0 is replaced by the line's Portion value.
            if (lnkrData.iBun == 0)
                PickRc.iBun = lnkrData.Portion;
            string fromps0 = SqlHelper.GetStr("Select FROMPS from " + AppStartup.RHikTbl +
                " where REID=" + lnkrData.REID.ToString());

            decimal available, reserved;
            // For FROMPS 'D' with a nonzero PLotS, a zero-quantity instruction is written using
            // the existing instruction's source, provided that instruction's destination matches
            // the line. PLotS -1 sets 'D' further down.
            if (PLotS != 0 && fromps0 == "D")
            {
                actTbl.GetSQL("Select CODE,MOTO,HOKAN from " + AppStartup.PickTbl +
                    " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(PickRc.fromHR, PickRc.HID, PickRc.iPOrder, PickRc.iEda, PickRc.Code, "") +
                    " and FROMPS=" + SqlHelper.QuoteValue(lnkrData.fromPS), false, null);
                if (actTbl.Hokan == lnkrData.Hokan)
                {
                    if (!MakeOrderPick(ref PickRc))
                    {
                        AppStartup.Err.Log(MessageTranslator.TransMsg(45021), this.ErrInfo(PickRc));
                        result = false;
                        return result;
                    }
                    PickRc.Moto = actTbl.Moto;
                    PickRc.KVol = 0;
                    PickRc.KariVol = 0;
                    DJqu.Insert(PickRc, TDMode.err);
                }
                else
                {
                    AppStartup.Err.Log(MessageTranslator.TransMsg(45030), this.ErrInfo(PickRc));
                    return result;
                }
            }
            else
            {
                string zanExpr = "";
                string keyWhere = "";
                // History lines allocated to S or P actuals use JITU0 - TUVOL on their own
                // portion. Other lines also subtract KARIUVOL and key on the line's Portion.
                if (TextExtensions.isNotNull(lnkrData.iPOrder) &&
                    TextExtensions.In(lnkrData.fromPS, new string[] { "S", "P" }) && lnkrData.DoRirekiKo == 1)
                {
                    zanExpr = "JITU0-TUVOL";
                    keyWhere = SqlHelper.MakePOrderEKBStr(PickRc.iPOrder, PickRc.iEda, 0, PickRc.iBun, "");
                }
                else
                {
                    zanExpr = "JITU0-TUVOL-KARIUVOL";
                    keyWhere = SqlHelper.MakePOrderEKBStr(PickRc.iPOrder, PickRc.iEda, 0, lnkrData.Portion, "");
                }

                string SQLstrSToP;
                // fromPS S or empty reads SActTbl; anything else reads PActTbl.
                if (TextExtensions.In(PickRc.fromPS, new string[] { "S", "" }))
                {
                    SQLstrSToP = "Select CODE,HOKAN,LOTNAME," + zanExpr + " as ZAN,KARIUVOL,GDATE,PORDER,PEDA,KBAN,BUN from " + AppStartup.SActTbl +
                    " where " + keyWhere;
                }
                else
                {
                    SQLstrSToP =
                    "Select CODE,HOKAN,LOTNAME," + zanExpr + " as ZAN,KARIUVOL,GDATE,HID,PORDER,PEDA,CODE,BUN from " + AppStartup.PActTbl +
                    " where " + SqlHelper.MakePOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun, "");
                }

                if (actTbl.GetSQL(SQLstrSToP, false, null))
                {
                    PickRc.Moto = actTbl.Hokan;
                    // When source equals destination, no instruction is written.
                    if (PickRc.Moto == PickRc.Hokan)
                    {
                        return result;
                    }
                    reserved = 0;
                    // With PLotS -1, quantity already held by this line at this source (KVOL -
                    // TJITU) is subtracted, except when GetGku for the source returns 2.
                    if (PLotS == -1)
                    {
                        if (SqlHelper.GetGku(PickRc.Moto, true) == 2)
                        {
                            reserved = 0;
                        }
                        else
                        {
                            reserved = SqlHelper.GetDcm("Select sum(KVOL-TJITU) from " + AppStartup.RHikTbl +
                               " where REID=" + PickRc.HID.ToString() +
                               " and MOTO=" + SqlHelper.QuoteValue(PickRc.Moto));
                        }
                    }
                    available = actTbl.Balance - reserved;
                    // PLotS -1 takes all available quantity and adds the part beyond Need to the
                    // actual row's KARIUVOL; otherwise the instruction takes min(available, Need).
                    // Example: available 8 and Need 5 give KVol 8 with KARIUVOL +3 under -1, or
                    // KVol 5 otherwise.
                    if (PLotS == -1)
                    {
                        decimal nokory = available - UiMessages.Small(available, PickRc.Need);
                        actTbl.KariUVol = actTbl.KariUVol + nokory;
                        actTbl.Post(true, false, true);
                        PickRc.KVol = available;
                    }
                    else
                    {
                        //今回指示書作成する数量
                        PickRc.KVol = UiMessages.Small(available, PickRc.Need);
                    }
                    PickRc.KariVol = PickRc.KVol;
                    PickRc.LotName = actTbl.LotName;
                    PickRc.GDate = actTbl.GDate;

                    if (PickRc.KVol > 0)
                    {
                        // Lines not tied to an S or P actual, and seiban lines, are reserved now
                        // and rewritten as picked (PICKVOL = KVOL, TJITU 0, FROMPS with 'H'). A
                        // full pick updates the line in place. A partial pick lowers the line's
                        // KVOL and inserts a new line for the picked part.
                        if (TextExtensions.isNull(lnkrData.iPOrder) ||
                            TextExtensions.NotIn(lnkrData.fromPS, new string[] { "S", "P" }) ||
                            lnkrData.DoSeiban != 0)
                        {
                            PickRc.iBun = actTbl.Portion;
                            if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(this.SystemSettings);
                            slipProcessor.MentKariUVolJPick(PickRc, 1);

                            RHikRecord lnkrdata = lnkrData.All;
                            lnkrdata.KVol = PickRc.KVol;
                            lnkrdata.PickVol = lnkrdata.KVol;
                            lnkrdata.TJitu = 0;

                            if (lnkrdata.FromPS == "S") lnkrdata.FromPS = "SH";
                            else if (lnkrdata.FromPS == "P") lnkrdata.FromPS = "PH";
                            else lnkrdata.FromPS = "H";

                            if (lnkrData.KeyVolume == PickRc.KVol)
                            {
                                lnkrData.Put(lnkrdata);
                                lnkrData.Update(false, "", false, true);
                                PickRc.HID = lnkrdata.REID;
                            }
                            else
                            {
                                SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set KVOL=KVOL-" + SqlHelper.ParenthesizeNumber(PickRc.KVol) + SqlHelper.SetInputDate(false) +
                                " where REID=" + lnkrData.REID.ToString());
                                lnkrdata.REID = CommonLib.GetMaxID(AppStartup.RHikTbl);
                                lnkrData.Insert(lnkrdata);
                                PickRc.HID = lnkrdata.REID;
                                PickRc.Need = lnkrdata.KVol;
                            }
                        }
                        DJqu.Insert(PickRc, TDMode.err);
                        // With PLotS -1, the line is marked FROMPS 'D' when its MOTO differs from
                        // this source and it is still unreceived.
                        if (PLotS == -1)
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set FROMPS=" + SqlHelper.QuoteValue("D") + SqlHelper.SetInputDate(false) +
                                " where REID=" + PickRc.HID.ToString() +
                                " and " + AppStartup.LedgerDb.NotEqOrNull("MOTO", SqlHelper.QuoteValue(PickRc.Moto)) + " and KVOL>TJITU");
                        }
                    }
                }
            }

            // Lines allocated to a specific S or P portion get PICKVOL raised by the instruction
            // quantity and FROMPS set to SH or PH. Any other PickRc.fromPS ends in Err.Exit.
            if (TextExtensions.isNotNull(lnkrData.iPOrder) && lnkrData.iBun > 0 &&
                TextExtensions.In(lnkrData.fromPS, new string[] { "S", "P" }))
            {
                string pst = "H";
                if (PickRc.fromPS == "S") pst = "SH";
                else if (PickRc.fromPS == "P") pst = "PH";
                else AppStartup.Err.Exit("fromPSが想定していない文字です。" + PickRc.fromPS);
                SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set PICKVOL=PICKVOL+" + PickRc.KVol.ToString() +
                    ",FROMPS=" + SqlHelper.QuoteValue(pst) + SqlHelper.SetInputDate(false) +
                    " where REID=" + PickRc.HID.ToString());
            }
            DJqu.Free();
            actTbl.Free();
            return result;
        }
        /// <summary>
        /// 受注以外の出庫指示に出庫注番を採番する
        /// </summary>
        /// <param name="PickRc"></param>
        /// <returns>注番があればtrue</returns>
        public bool MakeOrderPick(ref TPickRc PickRc)
        {
            // Order-linked kinds (12, 13) keep the order number they carry. Every other kind gets
            // a new one from GetSetLastOrder with branch 0. Returns whether an order number is
            // present.
            if (TextExtensions.NotIn(PickRc.PickKu, new int[] { 12, 13 }))
            {
                PickRc.POrder = UiMessages.GetSetLastOrder(29, SystemSettings.MultiSetHandOrder);
                PickRc.PEda = 0;
            }
            return TextExtensions.isNotNull(PickRc.POrder);
        }

        /// <summary>
        /// 出庫注番の桁数と最終番号を取得する
        /// </summary>
        /// <returns></returns>
        public bool GetLastNumFromCont()
        {
            // The digit count for new instruction numbers is LengthOrder minus the prefix length,
            // and the last used number is loaded. Example: LengthOrder 10 with a 3-character
            // prefix gives 7 digits. A prefix as long as the whole order gives 0, which shows a
            // message and returns false.
            bool result = true;
            AppGlobals.LengthNumSPick = SystemSettings.LengthOrder - SystemSettings.HeadOrderSPick.Length;
            AppGlobals.LastNumOrderSPick = SystemSettings.LastNumOrderSPick;

            if (AppGlobals.LengthNumSPick <= 0)
            {
                UiMessages.MsgS("出庫注番桁数は、先頭文字桁数より大きくして下さい。\r\n" +
                    SystemSettings.HeadOrderSPick + ":" + UiMessages.Kakko(AppGlobals.LengthNumSPick.ToString()), null);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 製品出庫指示書情報を返す
        /// </summary>
        /// <param name="Rc"></param>
        /// <returns></returns>
        public string ErrInfo(TPickRc Rc)
        {
            // Builds a label with the order number, branch and item CODE for log and error
            // messages.
            return " 出庫注番=" + Rc.POrder + " 枝番=" + Rc.PEda.ToString() + " アイテムコード=" + Rc.Code;
        }
        #endregion



        /// <summary>
        /// 指示書を削除する際の引当戻し
        /// </summary>
        /// <param name="Dh"></param>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // Runs before a main-grid row is deleted. History or seiban instructions with an order
            // number are cancelled through SlipProcessor.PickHikiateCancelJPick, unless KUBU 'H'
            // actuals already record a quantity; then Err.Exit refuses the delete. Order-linked
            // instructions also give back their share of the line's PICKVOL.
            if (Dh == MainDh)
            {
                //履歴管理・製番管理アイテムの指示
                if (Dh.Database.DoRirekiKo == 1 || TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    if (TextExtensions.isNotNull(Dh.Database.POrder))
                    {
                        if (0 == SqlHelper.GetDcm(
                            "select Sum(JITU0) from " + AppStartup.PActTbl +
                            " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(Dh.Database.POrder, Dh.Database.ProcessBranch, Dh.Database.Code, Dh.Database.HID, Dh.Database.fromHR, "") +
                            " and KUBU=" + SqlHelper.QuoteValue("H")))
                        {
                            if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(this.SystemSettings);
                            slipProcessor.PickHikiateCancelJPick(Dh.Database);
                        }
                        else
                        {
                            AppStartup.Err.Exit("履歴管理アイテムまたは製番管理アイテムで、製品出庫実績計上済みの製品出庫指示データは抹消できません。");
                        }
                    }
                }


                // With no actual under this HID, PICKVOL returns to 0. Otherwise only the
                // unshipped part goes back and 'H' actuals are retagged. Example: NEED 10 and
                // PACTVOL 4 lower PICKVOL by 6.
                if (TextExtensions.In(Dh.Database.PickKu, new int[] { 12, 13 }))
                {
                    //指示残数を戻す
                    if (SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + Dh.Database.HID.ToString()
                                     + " and FROMHR=" + SqlHelper.QuoteValue("R") + " group by HID") == 0)
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set PICKVOL=0" + SqlHelper.SetInputDate(false) +
                            " where REID=" + Dh.Database.HID.ToString());
                    }
                    else
                    {
                        if (Dh.Database.Need > Dh.Database.PActVol)
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set PICKVOL=PICKVOL-" + SqlHelper.ParenthesizeNumber(Dh.Database.Need - Dh.Database.PActVol) + SqlHelper.SetInputDate(false)
                                + " where REID=" + Dh.Database.HID.ToString());
                        }
                        SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KUBU=" +
                            SqlHelper.QuoteValue(AppGlobals.PickDeletedKubu) + SqlHelper.SetInputDate(false) +
                            " where " + SqlHelper.MakePOrderECodeHIDFromHRStr(Dh.Database.POrder, Dh.Database.ProcessBranch, Dh.Database.Code, Dh.Database.HID, Dh.Database.fromHR, "") +
                            " and KUBU=" + SqlHelper.QuoteValue("H"));
                    }
                }
            }
        }

        /// <summary>
        /// フィルター
        /// </summary>
        /// <param name="Dh"></param>
        /// <returns></returns>
        public override string MakeFilter(DataHouseControl Dh)
        {
            // Builds the main grid filter from the toggle buttons. The partly-shipped and
            // not-started filters apply only when exactly one of them is checked. The printed view
            // shows PSUMI other than null, 'Z' and 'A', and the default view shows exactly those
            // three. Fully shipped rows are always hidden, and the base filter is ANDed on last.
            string filter = "";
            if (Dh == MainDh)
            {
                if (BtnBunnou.Checked && !BtnMiChakushu.Checked)
                {
                    filter = SqlHelper.BetweenAnd(filter, "(p.KVOL>p.PACTVOL and p.PACTVOL>0 ) ");
                }
                else if (!BtnBunnou.Checked && BtnMiChakushu.Checked)
                {
                    filter = SqlHelper.BetweenAnd(filter, " (p.PACTVOL=0)");
                }
                if (BtnPrinted.Checked)
                {
                    filter = SqlHelper.BetweenAnd(filter, SqlHelper.SQL.IsNotNull("p.PSUMI", false) + " and p.PSUMI<>" + SqlHelper.QuoteValue("Z") +
                        " and p.PSUMI<>" + SqlHelper.QuoteValue("A"));
                }
                else
                {
                    filter = SqlHelper.BetweenAnd(filter, UiMessages.Kakko(SqlHelper.SQL.IsNull("p.PSUMI", false) + " or p.PSUMI=" + SqlHelper.QuoteValue("Z") +
                        " or p.PSUMI=" + SqlHelper.QuoteValue("A")));
                }
                if (BtnZero.Checked)
                {
                    filter = SqlHelper.BetweenAnd(UiMessages.Kakko(filter), "p.KARIVOL>0");
                }

                filter = SqlHelper.BetweenAnd(UiMessages.Kakko(filter), "(p.KVOL>p.PACTVOL)");
                return SqlHelper.BetweenAnd(UiMessages.Kakko(filter), base.MakeFilter(Dh));
            }
            return base.MakeFilter(Dh);
        }

        /// <summary>
        /// Shared click handler of the filter toggles: it applies the button interplay, turns off
        /// the bar's other buttons and redisplays the grid.
        /// </summary>
        void BtnCheck_RadioButtonKiri_Click(object sender, EventArgs eventArgs)
        {
            MacroButton EiVbrd = null;
            bool SelectChecked = false, OnClick = false;
            if (sender is MacroButton)
            {
                EiVbrd = (MacroButton)sender;
                SelectChecked = EiVbrd.Checked;
                OnClick = true;
            }

            MentBtnsChecked(EiVbrd, SelectChecked, OnClick, null);

            ClickInvoker.OffAllBtns(this.ActiveDh.BarDesName);
            Redisplay(0);
        }

        /// <summary>
        /// The All button, or a string argument containing 'LinkSQL', clears every toggle.
        /// Unchecking the printed view clears the two shipment filters. Print is enabled only
        /// outside the printed view, and reissue and the shipment filters only inside it.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl d;
            if (TextExtensions.isNull(MyDh)) d = this.ActiveDh; else d = MyDh;

            base.MentBtnsChecked(obj, SelectChecked, OnClick, d);
            MacroButton selBtn = null;
            if (obj is MacroButton) selBtn = (MacroButton)obj;

            bool LinkSQL = false;
            if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
            {
                LinkSQL = true;
            }

            if (selBtn == d.BtnAll || LinkSQL)
            {
                BtnMiChakushu.Checked = false; BtnBunnou.Checked = false; BtnPrinted.Checked = false; BtnZero.Checked = false;
            }
            else if (selBtn == BtnPrinted && BtnPrinted.Checked == false)
            {
                BtnBunnou.Checked = false; BtnMiChakushu.Checked = false;
            }

            TBtnPrintPick.Enabled = !BtnPrinted.Checked;
            BtnSaihakkou.Enabled = BtnPrinted.Checked;
            BtnBunnou.Enabled = BtnPrinted.Checked;
            BtnMiChakushu.Enabled = BtnPrinted.Checked;
        }

        /// <summary>
        /// Queues printed instructions for reissue by setting PSUMI 'A'. The grid then returns to
        /// the default view, where 'A' rows are listed and can be printed again.
        /// </summary>
        void BtnShousaiSaiHakkou_Click(object sender, System.EventArgs e)
        {
            if (MainData.RecordCount_Old <= 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(698), null);
                return;
            }
            try
            {
                // seGs lists the chosen row indexes: null means cancelled, and an empty list
                // selects every row.
                List<int> seGs = ClickInvoker.MsgDlgDh(MainDh, MessageTranslator.TransMsg(30859), true, false);
                if (seGs == null) { return; }
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(30858), true);

                // Head records of the affected codes are locked before the updates.
                SqlHelper.LockWithCodesFromDt(ClickInvoker.DbFilter(MainDh, "", true));

                MainData.First();
                do
                {
                    if (seGs == null || seGs.Count == 0 || seGs.Contains(MainData.CurrentIndex))
                    {
                        string condition = "where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(MainData.fromHR, MainData.HID, MainData.POrder, MainData.ProcessBranch, MainData.Code, "");
                        SqlHelper.ExeSQL("update " + AppStartup.PickTbl +
                            " set PSUMI=" + SqlHelper.QuoteValue("A") + " " + SqlHelper.SetInputDate(false) + condition);
                    }
                } while (MainData.Next());
                SqlHelper.EndTrans(MessageTranslator.TransMsg(30858));
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(30858), ex);
            }
            // Whether or not the update worked, the filters are reset and the grid is redisplayed.
            BtnBunnou.Checked = false;
            BtnMiChakushu.Checked = false;
            BtnPrinted.Checked = false;
            BtnCheck_RadioButtonKiri_Click(sender, e);
            DModeSentakuBtn_Click(sender, e);
            UiMessages.MsgEnd(AppGlobals.EndMsg, null);

        }

        private void JPickForm_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The conversion menu and the delete navigator are enabled only on the main tab; switching
        /// to the sub tab also hides the batch panel.
        /// </summary>
        public override void On_TabCntMain_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            base.On_TabCntMain_SelectedIndexChanged(sender, e);
            if (ActiveDh == MainDh)
            {
                MenuHenkan.Enabled = true;
                ActiveDh.nvDel.Enabled = true;
            }
            else if (ActiveDh == SubDh)
            {
                BatchPanel.Switch(false);
                MenuHenkan.Enabled = false;
                ActiveDh.nvDel.Enabled = false;
            }
        }
        #endregion

        #region Windows フォーム デザイナによって生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose: releases the components container, then the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JPickForm));
            this.TBarMake = new StatefulToolStrip();
            this.TBtnMake = new MacroButton();
            this.TBtnPrintPick = new MacroButton();
            this.TBarMode = new StatefulToolStrip();
            this.TBtnNew = new MacroButton();
            this.TBtnModi = new MacroButton();
            this.TBtnDel = new MacroButton();
            this.DblPanelPickSakusei = new TransactionPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.EtPickSakuseiDate = new TextBoxWithLabel();
            this.SBtnPickSakusei = new MacroButton2();
            this.BarSonota = new SingleButtonToolBar();
            this.BtnPrinted = new MacroButton();
            this.BtnBunnou = new MacroButton();
            this.BtnMiChakushu = new MacroButton();
            this.BtnSaihakkou = new MacroButton();
            this.BarYoteiSuuZero = new StatefulToolStrip();
            this.BtnZero = new MacroButton();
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
            this.TBarMake.SuspendLayout();
            this.DblPanelPickSakusei.SuspendLayout();
            this.BarSonota.SuspendLayout();
            this.BarYoteiSuuZero.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(902, 58);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarYoteiSuuZero);
            this.PnlHeader.Controls.Add(this.BarSonota);
            this.PnlHeader.Controls.Add(this.TBarMode);
            this.PnlHeader.Controls.Add(this.TBarMake);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.TBarMake, 0);
            this.PnlHeader.Controls.SetChildIndex(this.TBarMode, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarSonota, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarYoteiSuuZero, 0);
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
            // TBarMake
            // 
            this.TBarMake._AllUpOnClosing = true;
            this.TBarMake.AllowItemReorder = true;
            this.TBarMake.Dock = System.Windows.Forms.DockStyle.None;
            this.TBarMake.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBtnMake,
            this.TBtnPrintPick});
            this.TBarMake.Location = new System.Drawing.Point(642, 2);
            this.TBarMake.Name = "TBarMake";
            this.TBarMake.Size = new System.Drawing.Size(120, 25);
            this.TBarMake.TabIndex = 22;
            // 
            // TBtnMake
            // 
            this.TBtnMake.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnMake.ForeColor = System.Drawing.Color.Maroon;
            this.TBtnMake.Image = ((System.Drawing.Image)(resources.GetObject("TBtnMake.Image")));
            this.TBtnMake.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnMake.Name = "TBtnMake";
            this.TBtnMake.Size = new System.Drawing.Size(72, 22);
            this.TBtnMake.Text = MessageTranslator.TransMsg(44543);
            this.TBtnMake.Click += new System.EventHandler(this.Stk_BtnMake_Click);
            // 
            // TBtnPrintPick
            // 
            this.TBtnPrintPick.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnPrintPick.ForeColor = System.Drawing.Color.Maroon;
            this.TBtnPrintPick.Image = ((System.Drawing.Image)(resources.GetObject("TBtnPrintPick.Image")));
            this.TBtnPrintPick.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnPrintPick.Name = "TBtnPrintPick";
            this.TBtnPrintPick.Size = new System.Drawing.Size(36, 22);
            this.TBtnPrintPick.Text = MessageTranslator.TransMsg(1936);
            this.TBtnPrintPick.Click += new System.EventHandler(this.Stk_BtnFuriwake_Click);
            // 
            // TBarMode
            // 
            this.TBarMode._AllUpOnClosing = false;
            this.TBarMode.AllowDrop = true;
            this.TBarMode.Dock = System.Windows.Forms.DockStyle.None;
            this.TBarMode.Location = new System.Drawing.Point(673, 2);
            this.TBarMode.Name = "TBarMode";
            this.TBarMode.Size = new System.Drawing.Size(111, 25);
            this.TBarMode.TabIndex = 10001;
            // 
            // TBtnNew
            // 
            this.TBtnNew.AccessibleName = "KoshiMode";
            this.TBtnNew.CheckOnClick = true;
            this.TBtnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnNew.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnNew.Image = ((System.Drawing.Image)(resources.GetObject("TBtnNew.Image")));
            this.TBtnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnNew.Name = "TBtnNew";
            this.TBtnNew.Size = new System.Drawing.Size(36, 22);
            this.TBtnNew.Tag = "0";
            this.TBtnNew.Text = MessageTranslator.TransMsg(3771);
            // 
            // TBtnModi
            // 
            this.TBtnModi.AccessibleName = "KoshiMode";
            this.TBtnModi.CheckOnClick = true;
            this.TBtnModi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnModi.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnModi.Image = ((System.Drawing.Image)(resources.GetObject("TBtnModi.Image")));
            this.TBtnModi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnModi.Name = "TBtnModi";
            this.TBtnModi.Size = new System.Drawing.Size(36, 22);
            this.TBtnModi.Tag = "0";
            this.TBtnModi.Text = MessageTranslator.TransMsg(3773);
            // 
            // TBtnDel
            // 
            this.TBtnDel.AccessibleName = "KoshiMode";
            this.TBtnDel.CheckOnClick = true;
            this.TBtnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnDel.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnDel.Image = ((System.Drawing.Image)(resources.GetObject("TBtnDel.Image")));
            this.TBtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnDel.Name = "TBtnDel";
            this.TBtnDel.Size = new System.Drawing.Size(36, 22);
            this.TBtnDel.Tag = "0";
            this.TBtnDel.Text = MessageTranslator.TransMsg(3772);
            // 
            // DblPanelPickSakusei
            // 
            this.DblPanelPickSakusei._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DblPanelPickSakusei._BtnDoText = MessageTranslator.TransMsg(3852);
            this.DblPanelPickSakusei._CanClose = true;
            this.DblPanelPickSakusei._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelPickSakusei._HeaderText = MessageTranslator.TransMsg(44628);
            this.DblPanelPickSakusei.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DblPanelPickSakusei.Controls.Add(this.label12);
            this.DblPanelPickSakusei.Controls.Add(this.EtPickSakuseiDate);
            this.DblPanelPickSakusei.Controls.Add(this.SBtnPickSakusei);
            this.DblPanelPickSakusei.Location = new System.Drawing.Point(343, 109);
            this.DblPanelPickSakusei.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelPickSakusei.Name = "DblPanelPickSakusei";
            this.DblPanelPickSakusei.OriginalHeight = 0;
            this.DblPanelPickSakusei.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.DblPanelPickSakusei.Size = new System.Drawing.Size(294, 122);
            this.DblPanelPickSakusei.TabIndex = 97;
            this.DblPanelPickSakusei.TabStop = true;
            this.DblPanelPickSakusei.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 43);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(253, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = MessageTranslator.TransMsg(44629);
            // 
            // EtPickSakuseiDate
            // 
            this.EtPickSakuseiDate.EditorWidth = 143;
            this.EtPickSakuseiDate._Caption = "";
            this.EtPickSakuseiDate._FieldType = AppGlobals.TFieldType.ftDate;
            this.EtPickSakuseiDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EtPickSakuseiDate._LblPos = AppGlobals.EditLabelPos.Upper;
            this.EtPickSakuseiDate.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EtPickSakuseiDate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EtPickSakuseiDate._PropertyName = "";
            this.EtPickSakuseiDate._RowCount = 0;
            this.EtPickSakuseiDate._StrVal = "";
            this.EtPickSakuseiDate._UseSSBinding = false;
            this.EtPickSakuseiDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EtPickSakuseiDate.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EtPickSakuseiDate.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EtPickSakuseiDate.Location = new System.Drawing.Point(19, 74);
            this.EtPickSakuseiDate.Name = "EtPickSakuseiDate";
            this.EtPickSakuseiDate.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EtPickSakuseiDate.Size = new System.Drawing.Size(143, 19);
            this.EtPickSakuseiDate.TabIndex = 5;
            this.EtPickSakuseiDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EtPickSakuseiDate.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EtPickSakuseiDate.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // SBtnPickSakusei
            // 
            this.SBtnPickSakusei.Location = new System.Drawing.Point(216, 74);
            this.SBtnPickSakusei.Name = "SBtnPickSakusei";
            this.SBtnPickSakusei.Size = new System.Drawing.Size(53, 20);
            this.SBtnPickSakusei.TabIndex = 1;
            this.SBtnPickSakusei.Text = MessageTranslator.TransMsg(4127);
            this.SBtnPickSakusei.UseVisualStyleBackColor = true;
            this.SBtnPickSakusei.Click += new System.EventHandler(this.BtnPickSakusei_Click);
            // 
            // BarSonota
            // 
            this.BarSonota._AllUpOnClosing = false;
            this.BarSonota._Hint = "";
            this.BarSonota.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSonota.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnPrinted,
            this.BtnBunnou,
            this.BtnMiChakushu,
            this.BtnSaihakkou});
            this.BarSonota.Location = new System.Drawing.Point(486, 13);
            this.BarSonota.Name = "BarSonota";
            this.BarSonota.Size = new System.Drawing.Size(35, 25);
            this.BarSonota.TabIndex = 23;
            this.BarSonota.Text = "tBar1";
            // 
            // BtnPrinted
            // 
            this.BtnPrinted.AccessibleName = "pm";
            this.BtnPrinted.CheckOnClick = true;
            this.BtnPrinted.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrinted.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnPrinted.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrinted.Name = "BtnPrinted";
            this.BtnPrinted.Size = new System.Drawing.Size(48, 22);
            this.BtnPrinted.Text = MessageTranslator.TransMsg(30866);
            this.BtnPrinted.ToolTipText = MessageTranslator.TransMsg(30867);
            this.BtnPrinted.Visible = false;
            this.BtnPrinted.Click += new System.EventHandler(this.BtnCheck_RadioButtonKiri_Click);
            // 
            // BtnBunnou
            // 
            this.BtnBunnou.AccessibleName = "bm";
            this.BtnBunnou.CheckOnClick = true;
            this.BtnBunnou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnBunnou.Enabled = false;
            this.BtnBunnou.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnBunnou.Image = ((System.Drawing.Image)(resources.GetObject("BtnBunnou.Image")));
            this.BtnBunnou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBunnou.Name = "BtnBunnou";
            this.BtnBunnou.Size = new System.Drawing.Size(36, 22);
            this.BtnBunnou.Text = MessageTranslator.TransMsg(30868);
            this.BtnBunnou.ToolTipText = MessageTranslator.TransMsg(30869);
            this.BtnBunnou.Visible = false;
            this.BtnBunnou.Click += new System.EventHandler(this.BtnCheck_RadioButtonKiri_Click);
            // 
            // BtnMiChakushu
            // 
            this.BtnMiChakushu.AccessibleName = "bm";
            this.BtnMiChakushu.CheckOnClick = true;
            this.BtnMiChakushu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMiChakushu.Enabled = false;
            this.BtnMiChakushu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMiChakushu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMiChakushu.Name = "BtnMiChakushu";
            this.BtnMiChakushu.Size = new System.Drawing.Size(48, 22);
            this.BtnMiChakushu.Text = MessageTranslator.TransMsg(45004);
            this.BtnMiChakushu.ToolTipText = MessageTranslator.TransMsg(45005);
            this.BtnMiChakushu.Visible = false;
            this.BtnMiChakushu.Click += new System.EventHandler(this.BtnCheck_RadioButtonKiri_Click);
            // 
            // BtnSaihakkou
            // 
            this.BtnSaihakkou.AccessibleName = "bm";
            this.BtnSaihakkou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSaihakkou.Enabled = false;
            this.BtnSaihakkou.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnSaihakkou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSaihakkou.Name = "BtnSaihakkou";
            this.BtnSaihakkou.Size = new System.Drawing.Size(48, 22);
            this.BtnSaihakkou.Text = MessageTranslator.TransMsg(3240);
            this.BtnSaihakkou.ToolTipText = MessageTranslator.TransMsg(30872);
            this.BtnSaihakkou.Visible = false;
            this.BtnSaihakkou.Click += new System.EventHandler(this.BtnShousaiSaiHakkou_Click);
            // 
            // BarYoteiSuuZero
            // 
            this.BarYoteiSuuZero._AllUpOnClosing = false;
            this.BarYoteiSuuZero.Dock = System.Windows.Forms.DockStyle.None;
            this.BarYoteiSuuZero.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnZero});
            this.BarYoteiSuuZero.Location = new System.Drawing.Point(389, 19);
            this.BarYoteiSuuZero.Name = "BarYoteiSuuZero";
            this.BarYoteiSuuZero.Size = new System.Drawing.Size(41, 25);
            this.BarYoteiSuuZero.TabIndex = 21;
            this.BarYoteiSuuZero.Text = "tBar1";
            // 
            // BtnZero
            // 
            this.BtnZero.CheckOnClick = true;
            this.BtnZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZero.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZero.Image = ((System.Drawing.Image)(resources.GetObject("BtnZero.Image")));
            this.BtnZero.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZero.Name = "BtnZero";
            this.BtnZero.Size = new System.Drawing.Size(29, 22);
            this.BtnZero.Text = ">0";
            this.BtnZero.ToolTipText = MessageTranslator.TransMsg(44665);
            this.BtnZero.Click += new System.EventHandler(this.BtnCheck_RadioButtonKiri_Click);
            // 
            // JPickForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Controls.Add(this.DblPanelPickSakusei);
            this.Name = "JPick";
            this.Text = "JPick";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.JPickForm_KeyDown);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DblPanelPickSakusei, 0);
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
            this.TBarMake.ResumeLayout(false);
            this.TBarMake.PerformLayout();
            this.DblPanelPickSakusei.ResumeLayout(false);
            this.DblPanelPickSakusei.PerformLayout();
            this.BarSonota.ResumeLayout(false);
            this.BarSonota.PerformLayout();
            this.BarYoteiSuuZero.ResumeLayout(false);
            this.BarYoteiSuuZero.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public StatefulToolStrip TBarMake;
        /// <summary>
        /// Opens the creation panel; it is disabled while the panel is in use.
        /// </summary>
        public MacroButton TBtnMake;
        public MacroButton TBtnPrintPick;

        #endregion
        private StatefulToolStrip TBarMode;
        private MacroButton TBtnNew;
        private MacroButton TBtnModi;
        private MacroButton TBtnDel;
        /// <summary>
        /// Creation panel holding the cutoff date field and its execute button.
        /// </summary>
        public TransactionPanel DblPanelPickSakusei;
        private System.Windows.Forms.Label label12;
        private MacroButton2 SBtnPickSakusei;
        /// <summary>
        /// Cutoff date entry: Stk_BtnMake_Click fills in a default and BtnPickSakusei_Click reads
        /// it into PickSakuseiDate.
        /// </summary>
        private TextBoxWithLabel EtPickSakuseiDate;
        private SingleButtonToolBar BarSonota;
        /// <summary>
        /// Switches the grid to printed instructions; see MakeFilter and MentBtnsChecked.
        /// </summary>
        private MacroButton BtnPrinted;
        private MacroButton BtnBunnou;
        private MacroButton BtnMiChakushu;
        private MacroButton BtnSaihakkou;
        private StatefulToolStrip BarYoteiSuuZero;
        /// <summary>
        /// Limits the grid to rows with KARIVOL above 0.
        /// </summary>
        public MacroButton BtnZero;
    }
}
