/*
 * Posts stock deductions for the pending deduction-history rows of one order line, or of every
 * order when no order is given, and keeps the linked stock, allocation and parent actual records
 * in step. DoHikiotosi first decides whether slip mode applies and whether a modification needs
 * any re-deduction at all. It then walks the history rows with no deduction date through the
 * shared UAct_HActData cursor, using UAct_ItemData and UAct_ZaikData as per-row working records.
 * Backdated rows are mirrored into the previous-month table. MentKariuvol splits an allocation's
 * excess key volume into a new row, and MentKariUVolOnAKubuI adjusts a parent actual row's
 * KariUVol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.Remoting;
using WeifenLuo.WinFormsUI.Docking;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml.Serialization;
using System.DirectoryServices;
using System.Data.OracleClient;
using Oracle.ManagedDataAccess;
using Oracle.ManagedDataAccess.Client;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace AlneNix {
    public partial class StockAllocator {

        /// <summary>
        /// 引き落とし時の在庫関連更新処理
        /// </summary>
        /// <param name="Footer">ステータス表示用パネルコントロール</param>
        /// <param name="dHikiOrder">親となる実績情報</param>
        /// <param name="dEda">枝番号</param>
        /// <param name="dBun">分納番号</param>
        /// <param name="dWCode">ワークセンターコード</param>
        /// <param name="Frm">フォーム</param>
        /// <param name="dSlipMode">伝票入力モード</param>
        /// <param name="IkkatuMode">一括モード</param>
        /// <param name="KoRirekiHiki">受払い子を引き落とす</param>
        /// <param name="GenryoTouroku">原料登録</param>
        /// <param name="OyaOrgRc">変更モード時の変更前の親情報</param>
        /// <param name="OyaNewRc">変更後の親情報</param>
        /// <param name="DMode">引き落とし元の実績入力モード</param>
        /// <returns></returns>
        public bool DoHikiotosi(ProgressStatusStrip Footer, string dHikiOrder, int dEda, int dBun, string dWCode, object Frm, bool dSlipMode, bool IkkatuMode, bool KoRirekiHiki, bool GenryoTouroku, TSActRc OyaOrgRc, TSActRc OyaNewRc, TDMode DMode) {
            string strCond;
            string EigyouDate = "";
            bool boFlag;
            bool boErr;
            int iCode1, iDoSeiban;
            string sGosa;
            string sGdate;
            decimal dTatTjitu, dJitu, dKariUVol, dMinasiZaik, dHikiVol, dTUVol;
            string Akubu;

            // Each parent actual row found in the linking section below is passed to this delegate
            // just after its TUVOL/KARIUVOL update.
            System.Action<DataRowEditor> _SRFunc = ExitOnInvalidData;
            // Cleared on entry and set again only at the very end, so any early return leaves it
            // false.
            NeedShowHiki_on_DoHikiotosi = false;

            // The incoming dSlipMode is always replaced: it is forced on when either the deduction
            // order or the new parent's order is empty, and otherwise worked out from the parent
            // row.
            if (!(TextExtensions.isNotNull(dHikiOrder) && TextExtensions.isNotNull(OyaNewRc.POrder))) {
                dSlipMode = true;
            }
            else {
                if (TextExtensions.In(Settings.KouteiType, new int[] { 1, 2 })) {
                    // && binds tighter than ||, so slip mode holds when the parent's kubu is in
                    // SeikiHaneiSet and its KBan equals the smallest KBAN on file for its order,
                    // branch and work centre, or when the kubu is in ExceptHikiAriKubuSet and KBan
                    // is 0.
                    dSlipMode = TextExtensions.In(OyaNewRc.AKubu, AppGlobals.SeikiHaneiSet) && OyaNewRc.KBan == Sql.GetInt("Select Min(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns(OyaNewRc.POrder) + " and PEDA=" + OyaNewRc.PEda.ToString() + " and WCODE=" + Sql.MojiIns(OyaNewRc.WCode))
                            || TextExtensions.In(OyaNewRc.AKubu, AppGlobals.ExceptHikiAriKubuSet) && OyaNewRc.KBan == 0;

                }
                else {
                    // For other process types, only the parent row with KBan 0 drives the
                    // deduction.
                    dSlipMode = OyaNewRc.KBan == 0;
                }
            }
            // When slip mode does not apply, nothing is deducted and the method reports success.
            if (!dSlipMode) return true;

            if (DMode == TDMode.Modi) {
                if (TextExtensions.isNotNull(dHikiOrder) && TextExtensions.isNotNull(OyaOrgRc.POrder)) {
                    // In modify mode with both orders present, NeedHikiTeisei compares the old and
                    // new parent records and can end the run early.
                    if (!NeedHikiTeisei(OyaOrgRc, OyaNewRc, false)) {
                        //引き落とし訂正の必要なし
                        return true;
                    }
                }
            }
            if (TextExtensions.isNull(dHikiOrder)) {
                // An empty filter means the delete and select below cover pending rows for every
                // order.
                strCond = "";
            }
            else {
                // An empty work centre is replaced by the literal NONE so the WCODE clause still
                // has a value to compare with.
                if (TextExtensions.isNull(dWCode)) dWCode = "NONE";

                strCond = " and PORDER=" + Sql.MojiIns(dHikiOrder) + " and PEDA=" + dEda.ToString()
                    + " and BUN=" + dBun.ToString() + " and WCODE=" + Sql.MojiIns(dWCode);
                // The deduction date comes from the matching actual row's IDATE; when that is
                // empty, today's value is used instead.
                EigyouDate = Sql.GetStr("Select IDATE from " + AppStartup.SActTbl + " where PORDER=" + Sql.MojiIns(dHikiOrder) + " and PEDA=" + dEda.ToString() + " and BUN=" + dBun.ToString() + " and WCODE=" + Sql.MojiIns(dWCode));
            }
            if (TextExtensions.isNull(EigyouDate)) EigyouDate = AppGlobals.Today19S;
            if (TextExtensions.isNull(dHikiOrder) || !AppStartup.Opt.Singouki) {
                sGosa = "";
            }
            else {
                // sGosa holds the slip's BDATE only when the Singouki option is on and an order is
                // given; a non-empty value later turns on the ChakushuZaik deduction.
                sGosa = Sql.GetStr("Select BDATE from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns(dHikiOrder) + " and PEDA=" + dEda.ToString());
            }
            int HikiCt = 0;
            string WhereStr = "";
            // In text read/write mode, rows whose MANUHIKI is 2 or 3 are left out of the
            // selection.
            if (AppGlobals.TextReadWrite) WhereStr += " and (" + AppStartup.LedgerDb.NotEqOrNull("MANUHIKI", "2") + ") and (" + AppStartup.LedgerDb.NotEqOrNull("MANUHIKI", "3") + ")";
            // Pending rows with zero JITU and JITU0 are deleted first, but only where their
            // allocation row has a non-zero KVOL, so they never reach the loop.
            Sql.ExeSQL("delete from " + AppStartup.HActTbl + " where " + Sql.IsNull("IDATE", false) + " and JITU=0 and JITU0=0 " + strCond + " and 0<>(Select KVOL from " + AppStartup.HikiTbl + " where HID=" + AppStartup.HActTbl + ".HID)");
            // GetSQLw loads the pending rows into the shared cursor; the do-while below runs once
            // per row and moves on through Next.
            if (UAct_HActData.GetSQLw("Select * from " + AppStartup.HActTbl + " where " + Sql.IsNull("IDATE", false) + WhereStr + strCond)) {
                do {
                    // The allocation row's DOSEIBAN decides the fbs-set checks and the parent
                    // quantity rule further down.
                    iDoSeiban = Sql.GetInt("select DOSEIBAN from " + AppStartup.HikiTbl + " where HID=" + UAct_HActData.HID.ToString());
                    Akubu = Util.GetAKubu(UAct_HActData.AccountClass, UAct_HActData.AccountClass2);

                    // Loads the item record that supplies HikiKu and MinZaik for this row.
                    UAct_ItemData.FindCodeBumoH(UAct_HActData.Code, UAct_HActData.Bumo, true);
                    if (TextExtensions.In(Akubu, AppGlobals.SeikiHaneiSet)) {
                        // For kubu in SeikiHaneiSet, the deduction class comes from the allocation
                        // row; otherwise it comes from the item master. The values 8, 9 and 0/1/7
                        // then choose the TJITU updates and the check below.
                        iCode1 = Sql.GetInt("Select HIKIKU from " + AppStartup.HikiTbl + " where HID=" + UAct_HActData.HID.ToString());
                    }
                    else {
                        iCode1 = UAct_ItemData.HikiKu;
                    }

                    // dTatTjitu is replaced with the previous month's TMHIKI before it is used in
                    // the stock branch.
                    dTatTjitu = UAct_HActData.OriginalUnitPrice; dMinasiZaik = UAct_HActData.MinasiZaik;

                    ///過去にさかのぼって更新するか
                    boFlag = (string.Compare(UAct_HActData.FDate, Settings.TogetuStartDate) < 0);
                    ///過去分の在庫日報用更新するか
                    strCond = " WHERE Y4MMDD=" + Sql.MojiIns(Sql.GetZengetu("", false))
                          + "\r\nand CODE=" + Sql.MojiIns(UAct_HActData.Code)
                          + "\r\nand HOKAN=" + Sql.MojiIns(UAct_HActData.Hokan);
                    // True when a previous-month stock row exists for this item and location.
                    // Together with boFlag, it decides whether backdated changes are mirrored into
                    // that table.
                    boErr = (Sql.GetInt("Select count ( * ) FROM " + AppStartup.ZOldTbl + strCond) > 0);
                    dTUVol = 0;

                    // A backdated row with no previous-month stock row is pooled as an error.
                    // continue jumps to the Next() condition, so the row never reaches its Post
                    // and keeps no deduction date.
                    if (boFlag && !boErr) {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(46367) + "\r\n" + MessageTranslator.TransMsg(46368) + Sql.GetZengetu("", false) + MessageTranslator.TransMsg(10) + UAct_HActData.Code + MessageTranslator.TransMsg(18) + UAct_HActData.Hokan + MessageTranslator.TransMsg(6) + UAct_HActData.POrder + MessageTranslator.TransMsg(9781) + UAct_HActData.AccountClass);
                        continue;
                    }

                    // Stock is touched only when the row names a location.
                    if (TextExtensions.isNotNullBumo(UAct_HActData.Hokan)) {
                        // A location row is processed when its quantity or MinasiZaik is non-zero,
                        // or when its DOSEIBAN is in the fbs set and its kubu is J, N or K.
                        if (UAct_HActData.OriginalUnitPrice != 0 || UAct_HActData.MinasiZaik != 0 || (TextExtensions.In(iDoSeiban, AppGlobals.fbs_SeibanSet)
                                && TextExtensions.In(Akubu, new string[] { "J", "N", "K" }))) {
                            // Without a stock record, the row is reported through Err.Exit and
                            // skipped like a failed backdate.
                            if (!UAct_ZaikData.FindZaik(UAct_HActData.Code, UAct_HActData.Hokan, 9)) {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(19840) + "\r\n" + MessageTranslator.TransMsg(395) + UAct_HActData.Code + MessageTranslator.TransMsg(18) + UAct_HActData.Hokan + MessageTranslator.TransMsg(6) + UAct_HActData.POrder + MessageTranslator.TransMsg(9781) + UAct_HActData.AccountClass);
                                continue;
                            }

                            //アクト日報数量
                            dJitu = UAct_HActData.OriginalUnitPrice;
                            ///過去在庫日報数量
                            dTatTjitu = Sql.GetDcm("Select TMHIKI from " + AppStartup.ZOldTbl + " Where CODE=" + Sql.MojiIns(UAct_HActData.Code) + " and HOKAN=" + Sql.MojiIns(UAct_HActData.Hokan)
                                             + " and Y4MMDD=" + Sql.MojiIns(Sql.GetZengetu("", false)));

                            // Only kubu J, N, K, T and F change stock here; any other kubu passes
                            // through to the allocation section untouched.
                            switch (Akubu) {
                                case "J":
                                case "N":
                                case "K":
                                case "T":
                                case "F":
                                    // A child of a linked parent is rejected when the parent's
                                    // GDATE is earlier than the new parent's FDate.
                                    if (UAct_HActData.DoRirekiKo == 1 && TextExtensions.isNotNull(UAct_HActData.iPOrder)) {
                                        sGdate = Sql.GetStr("Select GDATE from " + AppStartup.SActTbl + " where PORDER=" + Sql.MojiIns(UAct_HActData.iPOrder) + " and PEDA=" + UAct_HActData.iEda.ToString() + " and BUN=" + UAct_HActData.iBun.ToString());
                                        if (TextExtensions.isNotNull(sGdate) && string.Compare(sGdate, OyaNewRc.FDate) < 0) {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(23581) + "\r\n" + MessageTranslator.TransMsg(395) + UAct_HActData.Code + MessageTranslator.TransMsg(6) + UAct_HActData.POrder
                                                + MessageTranslator.TransMsg(34274) + UAct_HActData.iPOrder + MessageTranslator.TransMsg(34275) + UAct_HActData.iEda.ToString() + MessageTranslator.TransMsg(34276) + UAct_HActData.iBun.ToString()
                                                + MessageTranslator.TransMsg(9781) + UAct_HActData.AccountClass);
                                            continue;
                                        }
                                    }
                                    // When allocation to the history parent is checked at entry
                                    // time (setting 0), the parent must exist and still have
                                    // enough remaining allocation; the pooled messages below do
                                    // not skip the row.
                                    if (UAct_HActData.DoRirekiKo == 2 && Settings.RirekiHikiateAfterJituInpt == 0) {
                                        if (TextExtensions.isNull(UAct_HActData.iPOrder)) {
                                            AppStartup.Err.Pool(MessageTranslator.TransMsg(34277) + "\r\n" + MessageTranslator.TransMsg(1612) + UAct_HActData.Code + MessageTranslator.TransMsg(8766) + UAct_HActData.POrder
                                                + MessageTranslator.TransMsg(2) + UAct_HActData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + UAct_HActData.Portion.ToString());
                                        }
                                        else {
                                            bool boOyaFound = false;
                                            ActTable2 OyaData = new ActTable2();
                                            // An unknown fromPS is looked up first among SAct rows
                                            // with KBAN 0 and the configured kubu filters, then
                                            // among PAct rows for the same item. The table where
                                            // it is found is stored as S or P; a fixed fromPS
                                            // searches only its own table.
                                            if (UAct_HActData.fromPS == "S" || TextExtensions.isNull(UAct_HActData.fromPS)) {
                                                boOyaFound = OyaData.GetSQL("Select * from " + AppStartup.SActTbl + " where PORDER=" + Sql.MojiIns(UAct_HActData.iPOrder) + " and PEDA=" + Util.ConvS(UAct_HActData.iEda)
                                                    + " and BUN=" + Util.ConvS(UAct_HActData.iBun) + " and KBAN=0 " + Sql.AndPlus(Sql.MakeKubu(Settings.SikaJituKubu, "")) + Sql.AndPlus(Sql.MakeNotKubuHojyo(Settings.SikaJituKubuHojyo, "")));
                                                if (boOyaFound && TextExtensions.isNull(UAct_HActData.fromPS)) {
                                                    UAct_HActData.fromPS = "S";
                                                }
                                            }
                                            if (UAct_HActData.fromPS == "P" || TextExtensions.isNull(UAct_HActData.fromPS)) {
                                                boOyaFound = OyaData.GetSQL("Select * from " + AppStartup.PActTbl + " where PORDER=" + Sql.MojiIns(UAct_HActData.iPOrder) + " and PEDA=" + Util.ConvS(UAct_HActData.iEda)
                                                    + " and BUN=" + Util.ConvS(UAct_HActData.iBun) + " and CODE=" + Sql.MojiIns(UAct_HActData.Code));
                                                if (boOyaFound && TextExtensions.isNull(UAct_HActData.fromPS)) {
                                                    UAct_HActData.fromPS = "P";
                                                }
                                            }
                                            if (!boOyaFound) {
                                                AppStartup.Err.Pool(MessageTranslator.TransMsg(34278) + "\r\n" + MessageTranslator.TransMsg(1612) + UAct_HActData.Code + MessageTranslator.TransMsg(8766) + UAct_HActData.POrder
                                                    + MessageTranslator.TransMsg(2) + UAct_HActData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + UAct_HActData.Portion.ToString()
                                                    + MessageTranslator.TransMsg(34274) + UAct_HActData.iPOrder + MessageTranslator.TransMsg(34275) + UAct_HActData.iEda.ToString() + MessageTranslator.TransMsg(34276) + UAct_HActData.iBun.ToString()
                                                    + MessageTranslator.TransMsg(34279) + UAct_HActData.fromPS);
                                            }
                                            else {
                                                decimal dHikiZan = OyaData.GetHikiZan();
                                                // Parents whose DoSeiban is in the fbs set are
                                                // exempt. For example, a quantity of 12 against
                                                // GetHikiZan of 10 is pooled as an over-allocation.
                                                if (TextExtensions.NotIn(OyaData.DoSeiban, AppGlobals.fbs_SeibanSet) && UAct_HActData.OriginalUnitPrice > dHikiZan) {
                                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(34280) + "\r\n" + MessageTranslator.TransMsg(1612) + UAct_HActData.Code + MessageTranslator.TransMsg(8766) + UAct_HActData.POrder
                                                        + MessageTranslator.TransMsg(2) + UAct_HActData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + UAct_HActData.Portion.ToString()
                                                        + MessageTranslator.TransMsg(34274) + UAct_HActData.iPOrder + MessageTranslator.TransMsg(34275) + UAct_HActData.iEda.ToString() + MessageTranslator.TransMsg(34276) + UAct_HActData.iBun.ToString()
                                                        + MessageTranslator.TransMsg(34279) + UAct_HActData.fromPS + MessageTranslator.TransMsg(34281) + Util.ConvS(dHikiZan));
                                                }
                                            }
                                        }
                                    }

                                    if (UAct_HActData.OriginalUnitPrice != 0) {
                                        ///アクト日報数量と在庫数量の差引き
                                        UAct_ZaikData.StockQuantity2 = UAct_ZaikData.StockQuantity2 - UAct_HActData.OriginalUnitPrice;
                                        // Rows with boFlag set and no previous-month row were
                                        // skipped above, so here boFlag alone already implies that
                                        // the previous-month row exists.
                                        if (boFlag && boErr) {
                                            Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set ZAIK=ZAIK-" + Sql.KakkoF(UAct_HActData.OriginalUnitPrice) + "\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond);
                                        }
                                    }

                                    ///在庫在荷数量の差引き
                                    if (TextExtensions.isNotNull(sGosa)) {
                                        // This deduction uses UnitPrice, not OriginalUnitPrice as
                                        // the main stock quantity does.
                                        UAct_ZaikData.ChakushuZaik = UAct_ZaikData.ChakushuZaik - UAct_HActData.UnitPrice;
                                        if (boFlag && boErr) {
                                            Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set CHAKUSHUZAIK=(CHAKUSHUZAIK-" + Sql.KakkoF(UAct_HActData.UnitPrice) + ")\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond);
                                        }
                                    }
                                    // Only kubu J and K release MinasiZaik from the stock record.
                                    if (Akubu == "J" || Akubu == "K") {
                                        if (dMinasiZaik != 0) {
                                            UAct_ZaikData.MinasiZaik = UAct_ZaikData.MinasiZaik - dMinasiZaik;
                                        }
                                    }
                                    // Everything below, including the count in HikiCt, applies
                                    // only to rows that moved a non-zero quantity.
                                    if (UAct_HActData.OriginalUnitPrice != 0) {
                                        // The minimum-stock warning is written to the log in bulk
                                        // mode and otherwise shown through Util.MsgIkkatu on the
                                        // footer.
                                        if (Settings.DoJituMsgMinZaik && UAct_ZaikData.StockQuantity2 < UAct_ItemData.MinZaik) {
                                            if (IkkatuMode) {
                                                AppStartup.Log.Write(1, MessageTranslator.TransMsg(13611), MessageTranslator.TransMsg(395) + UAct_HActData.Code
                                                  , MessageTranslator.TransMsg(11) + UAct_HActData.Hokan, true);
                                            }
                                            else Util.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(13611) + "\r\n" + MessageTranslator.TransMsg(395) + UAct_HActData.Code + MessageTranslator.TransMsg(11) + UAct_HActData.Hokan);
                                        }
                                        // Saigo keeps the latest FDate seen; the previous-month
                                        // update below matches this by changing only rows where
                                        // SAIGO is null or earlier.
                                        if (string.Compare(UAct_ZaikData.Saigo, UAct_HActData.FDate) < 0) {
                                            UAct_ZaikData.Saigo = UAct_HActData.FDate;
                                        }
                                        if (boFlag && boErr) {
                                            Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set SAIGO=" + Sql.MojiIns(UAct_HActData.FDate) + "\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond
                                                 + " and (" + Sql.IsNull("SAIGO", false) + " or SAIGO<" + Sql.MojiIns(UAct_HActData.FDate) + ")");
                                        }
                                        ///引き落とし日
                                        if (string.Compare(UAct_HActData.FDate, Settings.TogetuStartDate) < 0) {
                                            // Backdated rows change only the previous-month table:
                                            // T and F add to TMOHIKI, and other kubu set TMHIKI to
                                            // the earlier-read value plus this quantity, e.g. 40 +
                                            // 5 = 45. Current-month rows add to the stock record's
                                            // TMOHiki or TimeDeduction instead.
                                            if (boFlag) {
                                                if (boErr) {
                                                    if (TextExtensions.In(Akubu, new string[] { "T", "F" })) {
                                                        Sql.ExeSQL("update " + AppStartup.ZOldTbl + " Set TMOHIKI=(TMOHIKI+" + Sql.KakkoF(UAct_HActData.OriginalUnitPrice) + ")\r\n" + Sql.SetInputDate(false)
                                                             + "\r\nwhere Y4MMDD=" + Sql.MojiIns(Sql.GetZengetu("", false))
                                                             + "\r\nand CODE=" + Sql.MojiIns(UAct_HActData.Code)
                                                             + "\r\nand HOKAN=" + Sql.MojiIns(UAct_HActData.Hokan));
                                                    }
                                                    else {
                                                        Sql.ExeSQL("update " + AppStartup.ZOldTbl + " Set TMHIKI=" + Sql.KakkoF(dTatTjitu + dJitu) + "\r\n" + Sql.SetInputDate(false)
                                                            + "\r\nwhere Y4MMDD=" + Sql.MojiIns(Sql.GetZengetu("", false))
                                                          + "\r\nand CODE=" + Sql.MojiIns(UAct_HActData.Code)
                                                          + "\r\nand HOKAN=" + Sql.MojiIns(UAct_HActData.Hokan));
                                                    }
                                                }
                                            }
                                        }
                                        else {
                                            if (TextExtensions.In(Akubu, new string[] { "T", "F" })) {
                                                UAct_ZaikData.TMOHiki = UAct_ZaikData.TMOHiki + UAct_HActData.OriginalUnitPrice;
                                            }
                                            else {
                                                UAct_ZaikData.TimeDeduction = UAct_ZaikData.TimeDeduction + UAct_HActData.OriginalUnitPrice;
                                            }
                                        }

                                        // T and F add to the same-day outgoing totals only when
                                        // SonotaHanei is set; other kubu always do. The amount is
                                        // ATumiPrice times quantity, e.g. 120 × 5 = 600.
                                        if (TextExtensions.In(Akubu, new string[] { "T", "F" })) {
                                            if (Settings.SonotaHanei) {
                                                ///同日受払数量の差引き
                                                UAct_ZaikData.SousuuOut = UAct_ZaikData.SousuuOut + UAct_HActData.OriginalUnitPrice;
                                                ///同日受払金額の差引き
                                                UAct_ZaikData.SouOutKinGaku = UAct_ZaikData.SouOutKinGaku + UAct_ZaikData.ATumiPrice * UAct_HActData.OriginalUnitPrice;

                                                if (boFlag && boErr) {
                                                    Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set SOUSUUOUT=(SOUSUUOUT+" + Sql.KakkoF(UAct_HActData.OriginalUnitPrice) + ")\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond);
                                                    // The previous-month amount is priced with that
                                                    // row's own ATUMIPRICE, not with the current stock
                                                    // record's price.
                                                    dTUVol = Sql.GetDcm("Select ATUMIPRICE From " + AppStartup.ZOldTbl + strCond);
                                                    dTUVol *= UAct_HActData.OriginalUnitPrice;
                                                    Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set SOUOUTKINGAKU=(SOUOUTKINGAKU+" + Sql.KakkoF(dTUVol) + ")\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond);
                                                }
                                            }
                                        }
                                        else {
                                            ///同日受払数量の差引き
                                            UAct_ZaikData.SousuuOut = UAct_ZaikData.SousuuOut + UAct_HActData.OriginalUnitPrice;
                                            ///同日受払金額の差引き
                                            UAct_ZaikData.SouOutKinGaku = UAct_ZaikData.SouOutKinGaku + UAct_ZaikData.ATumiPrice * UAct_HActData.OriginalUnitPrice;

                                            if (boFlag && boErr) {
                                                Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set SOUSUUOUT=(SOUSUUOUT+" + Sql.KakkoF(UAct_HActData.OriginalUnitPrice) + ")\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond);
                                                dTUVol = Sql.GetDcm("Select ATUMIPRICE From " + AppStartup.ZOldTbl + strCond);
                                                dTUVol *= UAct_HActData.OriginalUnitPrice;
                                                Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set SOUOUTKINGAKU=(SOUOUTKINGAKU+" + Sql.KakkoF(dTUVol) + ")\r\n" + Sql.SetInputDate(false) + "\r\n" + strCond);
                                            }
                                        }
                                        // The history row keeps the stock unit price used, gets
                                        // its deduction date, and the stock record is written
                                        // before the allocation updates below.
                                        UAct_HActData.HPrice = UAct_ZaikData.ATumiPrice;
                                        UAct_HActData.IDate = EigyouDate;
                                        UAct_ZaikData.Post(true, false, true);
                                        HikiCt++;
                                    }
                                    break;
                            }
                        }

                    }

                    // Every row, with a location or without one, updates its allocation here; a
                    // row that moved no stock (no location, or a zero quantity) also gets its
                    // deduction date here, so it is not taken up again on the next run.
                    {
                        ///引落日の更新
                        if (TextExtensions.isNullBumo(UAct_HActData.Hokan) || UAct_HActData.OriginalUnitPrice == 0) UAct_HActData.IDate = EigyouDate;
                        if (UAct_HActData.AccountClass != "A" || UAct_HActData.AccountClass == "A") {
                            if (TextExtensions.In(Akubu, new string[] { "I", "L" })) {
                                /*==在庫逆引落ここより=====*/
                                switch (Akubu) {
                                    ///在庫逆引落
                                    case "I":
                                        // For kubu I, the allocation's TJITU grows by UnitPrice
                                        // and its IDATE is stamped with the deduction date.
                                        Sql.ExeSQL("update " + AppStartup.HikiTbl + " Set TJITU=TJITU+" + Sql.KakkoF(UAct_HActData.UnitPrice) + ",IDATE=" + Sql.MojiIns(EigyouDate) + Sql.SetInputDate(false) + " where HID=" + UAct_HActData.HID.ToString());
                                        break;
                                    //在庫逆引落
                                    case "L":
                                        ///カンバン方式は総使用量から引かないので
                                        if (iCode1 == 9) {
                                            // For kubu L, the allocation is updated only when the
                                            // deduction class is 9; any other class leaves it
                                            // unchanged.
                                            Sql.ExeSQL("update " + AppStartup.HikiTbl + " Set TJITU=TJITU+" + Sql.KakkoF(UAct_HActData.UnitPrice) + ",IDATE=" + Sql.MojiIns(EigyouDate) + Sql.SetInputDate(false) + " where HID=" + UAct_HActData.HID.ToString());
                                        }
                                        break;
                                }
                                /*==在庫逆引落ここまで=====*/
                            }
                            /*==手配管理カウント=====*/
                            else if (TextExtensions.In(Akubu, AppGlobals.SeikiHaneiSet) && iCode1 != 8) {
                                // Other kubu in SeikiHaneiSet add UnitPrice to TJITU unless the
                                // deduction class is 8.
                                Sql.ExeSQL("update " + AppStartup.HikiTbl + " Set TJITU=TJITU+" + Sql.KakkoF(UAct_HActData.UnitPrice) + ",IDATE=" + Sql.MojiIns(EigyouDate) + Sql.SetInputDate(false) + " where HID=" + UAct_HActData.HID.ToString());
                            }
                        }
                        //HAKARI用積上数量チェック
                        if (Settings.DoTJituCheck && TextExtensions.In(iCode1, new int[] { 0, 1, 7 }) && TextExtensions.In(Akubu, TextExtensions.Remove(AppGlobals.SeikiHaneiSet, new string[] { "I", "L" }))) {
                            // TJITU is read after the update above, so it already includes this
                            // row.
                            dJitu = Sql.GetDcm("Select TJITU from " + AppStartup.HikiTbl + " where HID=" + UAct_HActData.HID.ToString());
                            // This row is still unposted and so has no stored IDATE, which is why
                            // its UnitPrice is added to the settled sum. Example: TJITU 30,
                            // settled sum 25 and UnitPrice 5 match, and no error is raised.
                            dKariUVol = Sql.GetDcm("Select Sum(JITU) from  " + AppStartup.HActTbl + " where HID=" + UAct_HActData.HID.ToString()
                                + " and (AKUBU in(" + AppGlobals.SeikiHaneiKubu + ") or (AKUBU=" + Sql.MojiIns("A") + " and AKUBU2 in (" + AppGlobals.SeikiHaneiKubu + "))) and " + Sql.IsNotNull("IDATE", false));
                            dKariUVol = dKariUVol + UAct_HActData.UnitPrice;

                            // A gap larger than Settings.Gosa is reported through Err.Exit with
                            // both totals.
                            if (Math.Abs(dJitu - dKariUVol) > Settings.Gosa) {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35449) + "\r\n" + MessageTranslator.TransMsg(352) + UAct_HActData.POrder + MessageTranslator.TransMsg(2) + UAct_HActData.ProcessBranch.ToString() +
                                             MessageTranslator.TransMsg(118) + UAct_HActData.Code + " HID=" + UAct_HActData.HID.ToString() + MessageTranslator.TransMsg(11333) + Util.ConvS(dJitu) + MessageTranslator.TransMsg(29229) + Util.ConvS(dKariUVol)
                                             + "\r\n" + MessageTranslator.TransMsg(25491) + "\r\n" + MessageTranslator.TransMsg(13612));
                            }
                        }
                        /*=ここまで======*/
                    }//引落ヒストリー
                    #region 材料引当紐付け情報の親を連動して変更する
                    // This runs only for rows linked to a parent order (iPOrder).
                    if (TextExtensions.isNotNull(UAct_HActData.iPOrder)) {
                        if (RirekiOyaMode == 2) {
                            dHikiVol = UAct_HActData.OriginalUnitPrice;
                        }
                        else {
                            // By default the parent's KARIUVOL drops by the row quantity. For fbs
                            // rows, or history children when RirekiOyaMode is 1, that share the
                            // parent's order and branch, the larger UnitPrice is used (the smaller
                            // one for MinusJitu). Example: UnitPrice 12 against 10 gives 12.
                            dHikiVol = UAct_HActData.OriginalUnitPrice;
                            if (TextExtensions.In(iDoSeiban, AppGlobals.fbs_SeibanSet)
                                || (UAct_HActData.DoRirekiKo == 1 && RirekiOyaMode == 1)) {
                                if (UAct_HActData.POrder == UAct_HActData.iPOrder && UAct_HActData.ProcessBranch == UAct_HActData.iEda) {
                                    if ((DMode != TDMode.MinusJitu && UAct_HActData.UnitPrice > UAct_HActData.OriginalUnitPrice)
                                      || (DMode == TDMode.MinusJitu && UAct_HActData.UnitPrice < UAct_HActData.OriginalUnitPrice)) {
                                        dHikiVol = UAct_HActData.UnitPrice;
                                    }
                                }
                            }
                        }

                        if (RirekiOyaMode != 2) {
                            // For minus entries, and for modifications of a parent whose original
                            // Jitu0 was negative, no allocation is taken back. The exception is a
                            // MinusJitu row on its own order and branch.
                            if (DMode == TDMode.MinusJitu || (DMode == TDMode.Modi && OyaOrgRc.Jitu0 < 0)) {
                                if (DMode != TDMode.MinusJitu || !(UAct_HActData.POrder == UAct_HActData.iPOrder && UAct_HActData.ProcessBranch == UAct_HActData.iEda)) {
                                    dHikiVol = 0;
                                }
                            }
                        }
                        if (UAct_HActData.DoRirekiKo == 1 || TextExtensions.In(UAct_HActData.DoSeiban, AppGlobals.temp_fbs_SeibanSet)) {
                            // Both quantities must exceed Settings.Gosa before the parent is
                            // updated, so near-zero amounts leave it unchanged.
                            if (Math.Abs(UAct_HActData.OriginalUnitPrice) > Settings.Gosa || Math.Abs(dHikiVol) > Settings.Gosa) {
                                DataRowEditor poUAct_HikotoData = new DataRowEditor();
                                bool boHikotoFound = false;
                                // The parent is looked up in SAct for S and in PAct for P. Its
                                // TUVOL grows by the row quantity and its KARIUVOL drops by
                                // dHikiVol; a missing parent goes to Err.Exit.
                                if (UAct_HActData.fromPS == "S") {
                                    if (poUAct_HikotoData.GetSQL("Select PORDER,PEDA,BUN,JITU0,TUVOL,KARIUVOL from " + AppStartup.SActTbl
                                                                           + " where " + Sql.MakePOrderEKBStr(UAct_HActData.iPOrder, UAct_HActData.iEda, 0, UAct_HActData.iBun, ""))) {
                                        Sql.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Sql.KakkoF(UAct_HActData.OriginalUnitPrice) + ",KARIUVOL=KARIUVOL-" + Sql.KakkoF(dHikiVol) +
                                                  Sql.SetInputDate(false) + " where " + Sql.MakePOrderEKBStr(UAct_HActData.iPOrder, UAct_HActData.iEda, 0, UAct_HActData.iBun, ""));
                                        _SRFunc(poUAct_HikotoData);
                                        boHikotoFound = true;
                                    }
                                }
                                if (!boHikotoFound && UAct_HActData.fromPS == "P") {
                                    if (poUAct_HikotoData.GetSQL("Select PORDER,PEDA,BUN,JITU0,TUVOL,KARIUVOL from " + AppStartup.PActTbl +
                                                                " where " + Sql.MakePOrderECodeBStr(UAct_HActData.iPOrder, UAct_HActData.iEda, UAct_HActData.Code, UAct_HActData.iBun, ""))) {
                                        Sql.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL+" + Sql.KakkoF(UAct_HActData.OriginalUnitPrice) + ",KARIUVOL=KARIUVOL-" + Sql.KakkoF(dHikiVol) +
                                                  Sql.SetInputDate(false) + " where " + Sql.MakePOrderECodeBStr(UAct_HActData.iPOrder, UAct_HActData.iEda, UAct_HActData.Code, UAct_HActData.iBun, ""));
                                        _SRFunc(poUAct_HikotoData);
                                        boHikotoFound = true;
                                    }
                                }
                                if (!boHikotoFound) {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(38798) + "\r\n" + MessageTranslator.TransMsg(1612) + UAct_HActData.Code + " " + MessageTranslator.TransMsg(34927) + UAct_HActData.iPOrder
                                        + " " + MessageTranslator.TransMsg(34928) + Util.ConvS(UAct_HActData.iEda) + " " + MessageTranslator.TransMsg(34929) + Util.ConvS(UAct_HActData.iBun)
                                        + " " + MessageTranslator.TransMsg(16862) + UAct_HActData.fromPS);
                                }
                            }
                        }
                        // Runs for every linked row, whether or not the parent update above took
                        // place.
                        MentHikiateHVol_on_Hikiotosi(UAct_HActData, DMode, false);
                    }
                    #endregion
                    // The history row is posted only after the stock and allocation updates, and
                    // its transaction is then logged for the current mode.
                    UAct_HActData.Post(true, false, false);
                    UAct_HActData.WriteATrn(AppStartup.HActTbl, DMode, null, true);
                } while (UAct_HActData.Next());
            }
            // The footer shows how many rows moved stock, or a separate message when none did.
            if (HikiCt > 0) {
                Util.MsgF(Footer, HikiCt.ToString() + MessageTranslator.TransMsg(2342));
            }
            else {
                Util.MsgF(Footer, MessageTranslator.TransMsg(2343));
            }
            // The flag is set only on this path, which also ends the method with Err.Return.
            NeedShowHiki_on_DoHikiotosi = true;
            AppStartup.Err.Return();
            return true;
        }

        /// <summary>
        /// 材料リストによる引当紐付け情報の引当数を更新する
        /// </summary>
        /// <param name="AllData"></param>
        /// <param name="HID"></param>
        /// <returns></returns>
        public bool MentKariuvol(DataRowEditor AllData, int HID) {
            // Returns false when no allocation row has this HID; nothing is changed in that case.
            HikiTable HikiData = new HikiTable();
            if (HikiData.GetSQL("select * from " + AppStartup.HikiTbl + " where HID =" + HID.ToString())) {
                THikiRc rc = HikiData.All;
                // The copy in rc has its parent link cleared, so any new row split off from it is
                // unlinked.
                rc.iPOrder = ""; rc.iEda = 0; rc.iBun = 0;
                //積上げたのに引当が無くなった数量
                rc.KVol = HikiData.KeyVolume - (AllData.OriginalUnitPrice - AllData.KariUVol + AllData.TotalVolume);

                //引当残の削減
                HikiData.KeyVolume = Util.Small(HikiData.KeyVolume, AllData.OriginalUnitPrice - AllData.KariUVol + AllData.TotalVolume);
                // The trimmed allocation is saved before its new KeyVolume is added to AllData.
                HikiData.Post(true, false);

                //積下げを引当紐付けに更新
                AllData.KariUVol = AllData.KariUVol + HikiData.KeyVolume;
                // A new allocation row with the next free HID is added only when there is a
                // positive surplus.
                if (rc.KVol > 0) {
                    rc.HID = Code.GetMaxID(AppStartup.HikiTbl);
                    Sql.AddHiki(HikiData, ref rc, true);
                }
                return true;
            }
            else return false;
        }
        /// <summary>
        ///手配管理だけに必要なため、AKuBu=Isの時は不要だが・・・
        /// </summary>
        /// <param name="HikiRc"></param>
        /// <param name="dJitu"></param>
        /// <param name="DelMode"></param>
        public void MentKariUVolOnAKubuI(THikiRc HikiRc, decimal dJitu, bool DelMode = false) {
            // Only applies to rows that are not history children, whose pick kubu is in
            // PickKoByPoSet, that have a positive PickVol and whose fromPS is SP or PP.
            if (HikiRc.DoRirekiKo == 0 && TextExtensions.In(HikiRc.PickKu, AppGlobals.PickKoByPoSet)
                && HikiRc.PickVol > 0 && TextExtensions.In(HikiRc.fromPS, new string[] { "SP", "PP" })) {
                string StrTempSql = "(Select " + Sql.NullFunc0("Sum(JITU0)") + " as JITU0 from " + AppStartup.HActTbl + " where HID=" + AppStartup.PickTbl + ".HID and AKUBU in(" + AppGlobals.SeikiHaneiKubu + "))";
                // The remaining need is NEED minus the larger of the summed history JITU0 and
                // TJitu. Example: NEED 50, sum 20 and TJitu 30 give 20.
                decimal dRowRemainVol = Sql.GetDcm("Select NEED-(case when " + StrTempSql + ">" + Sql.KakkoF(HikiRc.TJitu) + " then " + StrTempSql + " else " + Sql.KakkoF(HikiRc.TJitu) + " end) from " + AppStartup.PickTbl + " where HID=" + HikiRc.HID.ToString());

                if (dRowRemainVol > 0) {
                    // The adjustment is Util.Small of the remaining need and dJitu, and it is
                    // applied only when positive.
                    decimal dSmallVol = Util.Small(dRowRemainVol, dJitu);
                    if (dSmallVol > 0) {
                        PActBusiness PActData = new PActBusiness();
                        // The parent PAct row is found by the same HID; if none exists, nothing
                        // changes.
                        if (PActData.GetSQL("Select * from " + AppStartup.PActTbl + " where HID=" + HikiRc.HID.ToString())) {
                            //01.delモードでは親データの戻し数量が引当残を上回る場合には引当残だけ戻す
                            if (DelMode) {
                                // In delete mode, KariUVol is raised by Util.Small of the
                                // adjustment and the parent's GetHikiZan.
                                decimal dHikiZanVol = PActData.All.GetHikiZan();

                                PActData.KariUVol = PActData.KariUVol + Util.Small(dSmallVol, dHikiZanVol);
                                PActData.Post(true, false);
                            }
                            else {
                                //02.入力モードでは親データの引当数量を上限として減算
                                PActData.KariUVol = PActData.KariUVol - Util.Small(dSmallVol, PActData.KariUVol);
                                PActData.Post(true, false);
                            }
                        }
                    }
                }
            }
        }
    }
}
