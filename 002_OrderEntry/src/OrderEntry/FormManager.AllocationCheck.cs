/*
 * Keeps the booked quantity columns KARIUVOL or TUVOL on part and product actual rows in line with
 * a delivery plan row when its quantity or its plan link changes, and handles a change of the Maxb
 * setting by rebuilding plan and time data. MentRireHikiateVolJInpt first tries a direct rebalance
 * of KARIUVOL on the row's own order when called from ReceiptEntryForm. If that does not return,
 * it moves the old booking from the original row to the new destination row. Both methods build
 * SQL through sqlHelper against table names held in AppStartup, and a shortage or missing
 * destination row ends in AppStartup.Err.Exit. The last two methods reopen a form and report the
 * window state of other open entry forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using System.Drawing.Printing;

namespace OrderEntry
{
    /// <summary>
    /// 《受注システムフォーム制御系》  表示・非表示、印刷前などを制御する
    /// </summary>
    public partial class FormManager
    {
        /// <summary>
        /// 《当日受渡計画入力》数量入力時他、《修正可能分》配分可能実焼変更等時に，どの引当に対して行うべきかを チェック
        /// </summary>
        /// <param name="Dh">当日受渡計画入力Fm.DBｵﾌﾞｼﾞｪｸﾄ</param>
        /// <param name="KariUVolMode">引当数(原ｺｰﾄﾞ)=true or 生産数(実ｺｰﾄﾞ)=false</param>
        public void MentRireHikiateVolJInpt(DataHouseControl Dh, bool KariUVolMode = true)
        {
            // Fetched once and used in both blocks below, as a gate and in the later NotIn check
            // that picks the release-only path.
            int DoSeiban = sqlHelper.GetDoSeibanRece(Dh.Database.SOrder, Dh.Database.SlipNumber, Dh.Database.Code);  //製番処理可否ﾌﾗｸﾞ取得
            decimal iVol;
            string fldName, fldHokan;

            // The first block runs only for ReceiptEntryForm and only when the plan link is
            // unchanged; if it does not return, control falls through to the general move logic at
            // the second block.
            if (TextExtensions.In(Dh.OwnerFrm, new Form[] { ReceiptEntryForm.Instance }) && !Dh.Database.IPOrderChanged())  //当日受渡計画入力、かつ計画緒言変化無し
            {

                if (Dh.Database.DoRirekiKo == 1 || TextExtensions.In(DoSeiban, AppGlobals.temp_fbs_SeibanSet))  //履を行うか製はする
                {
                    // Requires the row to point at its own order, SOrder equal to iPOrder and
                    // SlipNumber equal to iEda, with a non-null iPOrder.
                    if (Dh.Database.SOrder == Dh.Database.iPOrder && Dh.Database.SlipNumber == Dh.Database.iEda && TextExtensions.isNotNull(Dh.Database.iPOrder))
                    {
                        bool setStart = false; //アイテム持出・持帰に関してここは通さない

                        // setStart is true only when the source P or S row has a non-null
                        // KARIUVOL; any other fromPS value leaves it false and skips straight to
                        // the second block.
                        if (Dh.Database.fromPS == "P")
                        {
                            setStart = TextExtensions.isNotNull(sqlHelper.GetDcmEx("Select p.KARIUVOL from " + AppStartup.PActTbl + " p where p.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder)
                                + " and p.PEDA=" + Dh.Database.iEda + " and p.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and p.BUN=" + Dh.Database.iBun + " and p.HID=" + Dh.Database.HID));
                        }
                        else if (Dh.Database.fromPS == "S")
                        {
                            setStart = TextExtensions.isNotNull(sqlHelper.GetDcmEx("Select s.KARIUVOL from " + AppStartup.SActTbl + " s where s.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder)
                                + " and s.PEDA=" + Dh.Database.iEda + " and s.KBAN=0 and s.BUN=" + Dh.Database.iBun + " and s.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code)));
                        }

                        if (setStart)
                        {
                            //「順立引当数」を求める
                            decimal KVol = sqlHelper.GetDcm("select KVOL-TJITU from " + AppStartup.RHikTbl + " where REID=" + Dh.Database.REID);

                            // KVol above is KVOL minus TJITU of the RHikTbl row with this REID;
                            // TmpVol is filled per source type below and stays 0 only if fromPS
                            // matches neither branch, which setStart already rules out.
                            decimal TmpVol = 0; //この段階の順立引当数 ※生産数から他に引当(投入済も含む)済の数量を引いた数(部品のみ)

                            if (Dh.Database.fromPS == "P")  //From部品
                            {
                                // KARIUVOL minus two sums of h.JITU0 over HActTbl rows with the
                                // same CODE and HID, the IDATE filter, and an AID other than this
                                // account: first where PORDER or PEDA differ or are null, then
                                // where both match. The CASE turns a null sum from an empty set
                                // into 0. Example: KARIUVOL 20, other orders 5, same order 3 gives
                                // TmpVol 12.
                                TmpVol = sqlHelper.GetDcm("Select p.KARIUVOL-(select " + sqlHelper.SQL.Case("", new WhenThenPair("sum(h.JITU0) is null ", "0"), "sum(h.JITU0)") + " from " + AppStartup.HActTbl + " h where (" + sqlHelper.NotEqOrNull("h.PORDER", sqlHelper.QuoteValue(Dh.Database.iPOrder)) + " or "
                                                         + sqlHelper.NotEqOrNull("h.PEDA", Dh.Database.iEda.ToString()) + ") and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code)
                                                         + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ")"
                                                         + "-(select " + sqlHelper.SQL.Case("", new WhenThenPair("sum(h.JITU0) is null ", "0"), "sum(h.JITU0)") + " from " + AppStartup.HActTbl + " h where h.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and h.PEDA=" + Dh.Database.iEda
                                                         + " and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and "
                                                         + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ") from " + AppStartup.PActTbl + " p where p.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and p.PEDA=" + Dh.Database.iEda
                                                         + " and p.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and p.BUN=" + Dh.Database.iBun + " and p.HID=" + Dh.Database.HID);

                                // When the needed quantity fits in TmpVol, the method returns here
                                // and the TimeStep part below is not used.
                                if (Dh.Database.OriginalUnitPrice <= TmpVol) //今回必要数が順立引当可能数以下なら、
                                {
                                    if (Dh.Database.OriginalUnitPrice < TmpVol && KVol < TmpVol)  //今回必要数が順立引当可能数より小さい場合(KVol<TmpVolの考慮は割付が異常値の場合)
                                    {
                                        // Replaces the TmpVol share of KARIUVOL with
                                        // appHelper.Large(OriginalUnitPrice, KVol). Example:
                                        // TmpVol 12, OriginalUnitPrice 4, KVol 6 writes
                                        // KARIUVOL-12+Large(4,6). When OriginalUnitPrice equals
                                        // TmpVol, nothing is written and the method still returns.
                                        sqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(TmpVol) + "+" + sqlHelper.ParenthesizeNumber(appHelper.Large(Dh.Database.OriginalUnitPrice, KVol))
                                            + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and PEDA=" + Dh.Database.iEda + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and BUN=" + Dh.Database.iBun
                                            + " and HID=" + Dh.Database.HID);
                                    }
                                    return;
                                }
                            }
                            else if (Dh.Database.fromPS == "S")  //From製品
                            {
                                // Same computation for a product source row, keyed by KBAN=0, BUN
                                // and CODE, with no HID filter on the SActTbl row.
                                TmpVol = sqlHelper.GetDcm("Select s.KARIUVOL-(select " + sqlHelper.SQL.Case("", new WhenThenPair("sum(h.JITU0) is null ", "0"), "sum(h.JITU0)") + " from " + AppStartup.HActTbl + " h where (" + sqlHelper.NotEqOrNull("h.PORDER", sqlHelper.QuoteValue(Dh.Database.iPOrder)) + " or "
                                                         + sqlHelper.NotEqOrNull("h.PEDA", Dh.Database.iEda.ToString()) + ") and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and "
                                                         + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ")"
                                                         + "-(select " + sqlHelper.SQL.Case("", new WhenThenPair("sum(h.JITU0) is null ", "0"), "sum(h.JITU0)") + " from " + AppStartup.HActTbl + " h where h.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and h.PEDA=" + Dh.Database.iEda + " and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code)
                                                         + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ") from " + AppStartup.SActTbl + " s where s.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder)
                                                         + " and s.PEDA=" + Dh.Database.iEda + " and s.KBAN=0 and s.BUN=" + Dh.Database.iBun + " and s.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));

                                if (Dh.Database.OriginalUnitPrice <= TmpVol) //今回必要数が順立引当可能数以下なら、
                                {
                                    if (Dh.Database.OriginalUnitPrice < TmpVol && KVol < TmpVol)  //今回必要数が順立引当可能数より小さい場合(KVol<TmpVolの考慮は割付が異常値の場合)
                                    {
                                        sqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(TmpVol) + "+" + sqlHelper.ParenthesizeNumber(appHelper.Large(Dh.Database.OriginalUnitPrice, KVol))
                                            + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and PEDA=" + Dh.Database.iEda + " and KBAN=0 and BUN=" + Dh.Database.iBun + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));
                                    }
                                    return;
                                }
                            }

                            //ここまで通過した場合は不足数をTimeStepで補う

                            bool ErrFlg = false;

                            // HikiVol is TmpVol plus the row's free quantity,
                            // JITU0-TUVOL-KARIUVOL-HAIKI.
                            decimal HikiVol = 0;  //順立+TimeStep引当数

                            if (Dh.Database.fromPS == "P")  //From部品
                            {
                                // Example: TmpVol 12, JITU0 50, TUVOL 20, KARIUVOL 20, HAIKI 2
                                // gives 8 free, so HikiVol is 20; a need of 15 fits.
                                HikiVol = TmpVol + sqlHelper.GetDcm("Select p.JITU0-p.TUVOL-p.KARIUVOL-p.HAIKI from " + AppStartup.PActTbl + " p where p.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder)
                                    + " and p.PEDA=" + Dh.Database.iEda + " and p.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and p.BUN=" + Dh.Database.iBun + " and p.HID=" + Dh.Database.HID);

                                if (Dh.Database.OriginalUnitPrice <= HikiVol)
                                {
                                    // Swaps the TmpVol share for the full needed quantity. In the
                                    // example, KARIUVOL becomes KARIUVOL-12+15.
                                    sqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(TmpVol) + "+" + sqlHelper.ParenthesizeNumber(Dh.Database.OriginalUnitPrice) + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder)
                                                     + " and PEDA=" + Dh.Database.iEda + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and BUN=" + Dh.Database.iBun + " and HID=" + Dh.Database.HID);

                                    return;
                                }
                                else
                                {
                                    // Set only when the needed quantity exceeds TmpVol plus free
                                    // quantity.
                                    ErrFlg = true; //ｴﾗｰｶﾞが発生した場合の処理
                                }
                            }
                            else if (Dh.Database.fromPS == "S")  //From製品
                            {
                                HikiVol = TmpVol + sqlHelper.GetDcm("Select s.JITU0-s.TUVOL-s.KARIUVOL-s.HAIKI from " + AppStartup.SActTbl + " s where s.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and s.PEDA=" + Dh.Database.iEda
                                                     + " and s.KBAN=0 and s.BUN=" + Dh.Database.iBun + " and s.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));

                                if (Dh.Database.OriginalUnitPrice <= HikiVol)
                                {
                                    sqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(TmpVol) + "+" + sqlHelper.ParenthesizeNumber(Dh.Database.OriginalUnitPrice) + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder)
                                        + " and PEDA=" + Dh.Database.iEda + " and KBAN=0 and BUN=" + Dh.Database.iBun + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));
                                    return;
                                }
                                else
                                {
                                    ErrFlg = true; //ｴﾗｰｶﾞが発生した場合の処理
                                }
                            }

                            if (ErrFlg)
                            {
                                // The message carries code, order, branch, BUN, fromPS and HikiVol
                                // as the quantity that was available.
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(14702) + "\r\n" + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + Dh.Database.iPOrder + " "
                                        + MessageTranslator.TransMsg(34928) + appHelper.ConvS(Dh.Database.iEda) + " " + MessageTranslator.TransMsg(34929) + appHelper.ConvS(Dh.Database.iBun) + " " + MessageTranslator.TransMsg(16862) + Dh.Database.fromPS + " " + MessageTranslator.TransMsg(11569) + appHelper.ConvS(HikiVol));
                            }
                        }
                    }
                }
            }

            // Runs for any owner form, including after the first block falls through, when
            // DoRirekiKo is 1 or 2 or DoSeiban is in the set.
            if (TextExtensions.In(Dh.Database.DoRirekiKo, new int[] { 1, 2 }) || TextExtensions.In(DoSeiban, AppGlobals.temp_fbs_SeibanSet)) //履を行う＝通常入力分か、梳+製する
            {
                // RHikTbl rows move their remaining KVOL minus actual quantity, with Moto as the
                // storage location. Other rows move JITU0, with Hokan. fldHokan later filters the
                // destination row by HOKAN.
                if (Dh.Database.tName == AppStartup.RHikTbl) { iVol = Dh.Database.KeyVolume - Dh.Database.ActualQuantity; fldName = "KVOL"; fldHokan = Dh.Database.Moto; }
                else { iVol = Dh.Database.OriginalUnitPrice; fldName = "JITU0"; fldHokan = Dh.Database.Hokan; }

                // Nothing is moved unless the plan link or the quantity field differs from the
                // originally read record.
                if (Dh.Database.IPOrderChanged() || Dh.Database.Changed(fldName)) //オリジナルレコードと取得レコードの受注レコードに関するフィールドを比較←コードはフィールド名
                {
                    string UpdKmk;

                    // KariUVolMode picks which column the old amount leaves and the new amount
                    // enters.
                    if (KariUVolMode) { UpdKmk = "KARIUVOL"; }
                    else { UpdKmk = "TUVOL"; }

                    // These original values locate the row the old quantity was booked on, which
                    // may differ from the current destination.
                    string OriginFromPS = appHelper.ConvS(Dh.Database.OrgVal("FROMPS")); //オリジナルFromPSフィールド値を取得
                    string OriginIPOrder = appHelper.ConvS(Dh.Database.OrgVal("IPORDER")); //オリジナル計画緒言を取得
                    int OriginIEda = appHelper.ConvI(Dh.Database.OrgVal("IEDA")); //オリジナルIEdaフィールド値を取得
                    int OriginIBun = appHelper.ConvI(Dh.Database.OrgVal("IBUN")); //オリジナルIBunフィールド値を取得
                    decimal OldVol = appHelper.ConvD(Dh.Database.OrgVal(fldName)); //オリジナルVolフィールド値を取得
                    if (Dh.Database.tName == AppStartup.RHikTbl)
                    {
                        // Mirrors iVol for RHikTbl, so the old and new amounts are measured the
                        // same way.
                        OldVol = appHelper.ConvD(Dh.Database.OrgVal("KVOL")) - appHelper.ConvD(Dh.Database.OrgVal("TJITU"));  //オリジナルVolフィールド値を取得
                    }

                    string Table;
                    string MakeOrgWhere = "";

                    // Any original FromPS other than "S", including an empty one, is treated as a
                    // part row in PActTbl.
                    if (OriginFromPS == "S")
                    {
                        Table = AppStartup.SActTbl;
                        MakeOrgWhere = sqlHelper.MakePOrderEKBStr(OriginIPOrder, OriginIEda, 0, OriginIBun);
                    }
                    else
                    {
                        Table = AppStartup.PActTbl;
                        MakeOrgWhere = sqlHelper.MakePOrderECodeBStr(OriginIPOrder, OriginIEda, Dh.Database.Code, OriginIBun);
                    }

                    String FromPS = Dh.Database.fromPS;
                    string IPOrder = Dh.Database.iPOrder;
                    int IEda = Dh.Database.iEda;
                    int IBun = Dh.Database.iBun;

                    string ActFromPSTable = "", WhereSakiVol = "", TijuMinus = "";

                    // When the destination is the original row, OldVol is already inside that
                    // row's TUVOL+KARIUVOL, so it is subtracted in the free-quantity test.
                    // Example: JITU0 100 and TUVOL+KARIUVOL 100 with OldVol 10 still matches,
                    // since 100 > 90.
                    if (OriginIPOrder == IPOrder && OriginIEda == IEda && OriginIBun == IBun && OriginFromPS == FromPS)
                    {
                        TijuMinus = " - " + sqlHelper.ParenthesizeNumber(OldVol);
                    }

                    if (FromPS == "S")  //移動先FROMPSが製品
                    {
                        ActFromPSTable = AppStartup.SActTbl;
                        // The destination must allow booking through DORIREKIKO or DOSEIBAN, must
                        // have JITU0 above its booked total, and must match code, HOKAN and the
                        // kubu conditions from Network.
                        WhereSakiVol = sqlHelper.MakePOrderEKBStr(IPOrder, IEda, 0, IBun) + " and  (DORIREKIKO<>0 or DOSEIBAN in(1,2,4) ) and (JITU0)>(TUVOL+KARIUVOL) "
                            + TijuMinus + " and CODE= " + sqlHelper.QuoteValue(Dh.Database.Code) + " and HOKAN = " + sqlHelper.QuoteValue(fldHokan) + sqlHelper.AndPlus(sqlHelper.MakeKubu(AppStartup.Network.SikaJituKubu)) + sqlHelper.AndPlus(sqlHelper.MakeNotKubuHojyo(AppStartup.Network.SikaJituKubuHojyo));
                    }
                    else if (FromPS == "P")  //移動先FROMPSが部品
                    {
                        ActFromPSTable = AppStartup.PActTbl;
                        WhereSakiVol = sqlHelper.MakePOrderECodeBStr(IPOrder, IEda, Dh.Database.Code, IBun) + " and  (DORIREKIKO<>0 or DOSEIBAN in(1,2,4) ) and (JITU0) > (TUVOL + KARIUVOL)"
                            + TijuMinus + " and HOKAN = " + sqlHelper.QuoteValue(fldHokan);
                    }
                    else if (TextExtensions.isNull(IPOrder) && Dh.Database.DoRirekiKo == 1 && TextExtensions.NotIn(DoSeiban, AppGlobals.temp_fbs_SeibanSet))
                    {
                        // With the link cleared on a normal input row, the old booking is only
                        // released from the original row, and nothing is added anywhere.
                        if (TextExtensions.isNotNull(OriginIPOrder))
                        {
                            sqlHelper.ExeSQL("Update " + Table + " set " + UpdKmk + "=" + UpdKmk + "-" + sqlHelper.ParenthesizeNumber(OldVol)
                                + sqlHelper.SetInputDate(false) + " where " + MakeOrgWhere);
                        }
                        return;
                    }

                    DataRowEditor RS = new DataRowEditor();

                    if (TextExtensions.isNotNull(ActFromPSTable))
                    {
                        // GetSQL returning true means a destination row matched WhereSakiVol;
                        // otherwise control drops to the checks after this block.
                        if (RS.GetSQL("Select DORIREKIKO,JITU0,TUVOL,KARIUVOL from " + ActFromPSTable + " where " + WhereSakiVol))
                        {
                            if (RS.DoRirekiKo == 1)
                            {
                                // The old amount is credited back only when it sits on this same
                                // row.
                                decimal OrigVol = (OriginIPOrder == IPOrder && OriginIEda == IEda && OriginIBun == IBun && OriginFromPS == FromPS) ? OldVol : 0;

                                // Free quantity of the destination read from RS, plus the credited
                                // old amount. Example: 100 - 30 - 50 + 10 gives 30.
                                decimal BID_Vol = RS.OriginalUnitPrice - RS.TotalVolume - RS.KariUVol + OrigVol;

                                // The shortfall must exceed the Network.Gosa tolerance to stop.
                                // Example: iVol 35 against 30 with Gosa 0.5 gives 5 > 0.5, so
                                // Err.Exit is called.
                                if (iVol - BID_Vol > AppStartup.Network.Gosa)
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(14702) + "\r\n" + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + IPOrder + " " + MessageTranslator.TransMsg(34928) + appHelper.ConvS(IEda)
                                        + " " + MessageTranslator.TransMsg(34929) + appHelper.ConvS(IBun) + " " + MessageTranslator.TransMsg(16862) + FromPS + " " + MessageTranslator.TransMsg(11569) + appHelper.ConvS(BID_Vol));
                                }
                            }

                            // Releases first, then books at the destination with the same filter
                            // used for the read. On the same row the net change is iVol-OldVol,
                            // for example 15-10 = +5.
                            sqlHelper.ExeSQL("Update " + Table + " set " + UpdKmk + "=" + UpdKmk + "-" + sqlHelper.ParenthesizeNumber(OldVol) + sqlHelper.SetInputDate(false) + " where " + MakeOrgWhere);
                            sqlHelper.ExeSQL("Update " + ActFromPSTable + " set " + UpdKmk + "=" + UpdKmk + "+" + sqlHelper.ParenthesizeNumber(iVol) + sqlHelper.SetInputDate(false) + " where " + WhereSakiVol);
                            return;
                        }
                    }

                    // No destination matched and the link is now empty, so only the old booking is
                    // released.
                    if (TextExtensions.isNull(IPOrder) && TextExtensions.isNotNull(OriginIPOrder)) //移動元が入力モードで計画緒言空、かつ移動元が入力レコードで引当があった場合
                    {
                        sqlHelper.ExeSQL("Update " + Table + " set " + UpdKmk + "=" + UpdKmk + "-" + sqlHelper.ParenthesizeNumber(OldVol) + sqlHelper.SetInputDate(false) + " where " + MakeOrgWhere);
                        return;
                    }
                    else if (TextExtensions.isNotNull(IPOrder))
                    {
                        // A link is set but no destination row qualified, so Err.Exit reports it
                        // with messages 38732 and 38733. With both links empty, nothing is done.
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(38732) + "\r\n" + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + IPOrder + " " + MessageTranslator.TransMsg(34928) + appHelper.ConvS(IEda) + " " + MessageTranslator.TransMsg(34929)
                                + appHelper.ConvS(IBun) + " " + MessageTranslator.TransMsg(16862) + FromPS + "\r\n\r\n" + MessageTranslator.TransMsg(38733));
                    }
                }
            }
        }

        /// <summary>
        /// Maxb変更
        /// </summary>
        /// <param name="NewVal">新しいマックスブ</param>
        /// <param name="FromDBTool">DBToolからの呼出しか</param>
        /// <returns>-1=Cancel,0=変更不要,1=処理終了</returns>
        public int MaxB_Changed(object NewVal, bool FromDBTool = true)
        {
            // Returns -1 on cancel, error or a failed rebuild, 0 when the value is not larger, and
            // 1 when done. The finally block restores the mouse cursor on every return.
            int max = AppGlobals.Maxb;   //現マックスブー
            int iMax = appHelper.ConvI(NewVal); //新マックスブー
            // Network.Maxb takes the new value before any check and keeps it on every return of
            // this method.
            AppStartup.Network.Maxb = iMax;
            string Msg = "";

            bool MaxbOnlyProc = false;  //マックスブーのみ変更か

            // The keys name the records reloaded into Teigi.Seik and Teigi.Time by RestoreIsWrong;
            // SortedList orders them as PV, then TM.
            SortedList<string, TxTable> ParamTblS = new SortedList<string, TxTable>();
            ParamTblS.Add("PV", AppStartup.Teigi.Seik);
            ParamTblS.Add("TM", AppStartup.Teigi.Time);

            // Asks through a dialog whether to clear memory, runs AllMemoryClose on yes, and shows
            // any exception instead of throwing it.
            System.Func<bool> RestoreIsWrong = () => //エラー時のリストア処理
            {
                appHelper.MouseD();

                if (appHelper.MsgDlg(AppGlobals.EndMsg, null, 0, MessageTranslator.TransMsg(33390) + Char.ToString((char)13) + MessageTranslator.TransMsg(33391) + Char.ToString((char)13) + MessageTranslator.TransMsg(8325) + Convert.ToString((char)13) + Char.ToString((char)13) + MessageTranslator.TransMsg(33392),
                    MessageBoxDefaultButton.Button2))
                {
                    try  //メモリを消去
                    {
                        appHelper.MouseH();
                        AppStartup.MonitorLib.AllMemoryClose();
                    }
                    catch (Exception ex)
                    {
                        AppStartup.Err.Show(MessageTranslator.TransMsg(32727) + Char.ToString((char)13) + MessageTranslator.TransMsg(32896), ex);
                    }
                }

                // Each parameter table is reloaded from its record whatever the dialog answer was.
                TxTable[] param = new TxTable[ParamTblS.Count()];//パラメータを読出し
                for (int i = 0; i < ParamTblS.Count(); i++)
                {
                    param[i] = ParamTblS.Values[i];
                    sqlHelper.SetRecordToGeneric<TxTable>(ParamTblS.Keys[i], param[i]);//ﾚｺｰﾄﾞ読み込み
                }

                // The lambda always returns false.
                return false;
            };

            // Runs the restore and then shows the end message.
            Action restoreClose = () => //エラー時の終了処理
            {
                RestoreIsWrong.Invoke();
                appHelper.MsgEnd(AppGlobals.EndMsg, null, default);
            };

            try
            {
                appHelper.MouseH();

                // Inited is cleared before Init so both tables are read again even if already
                // initialised.
                AppStartup.Teigi.GetTable(AppStartup.SeikTbl).Inited = false;//初期化を強制
                AppStartup.Teigi.GetTable(AppStartup.SeikTbl).Init();
                AppStartup.Teigi.GetTable(AppStartup.TimeTbl).Inited = false;//初期化を強制
                AppStartup.Teigi.GetTable(AppStartup.TimeTbl).Init();

                // A real change is refused with -1 when ExistAnotherUser reports another user.
                if (max != iMax && appHelper.ExistAnotherUser(true, "[" + AppStartup.Pipeline.Maxb.Title + "] " + MessageTranslator.TransMsg(12506), FromDBTool))
                {
                    return -1;
                }

                // Only an increase continues; an equal or smaller value returns 0 at the else
                // branch.
                if (max < iMax)
                {
                    if (!appHelper.MsgDlg(MessageTranslator.TransMsg(33385) + "\r\n\r\n" + MessageTranslator.TransMsg(23122), null))  //メッセージ表示
                    {
                        return -1;
                    }

                    if (RestoreIsWrong.Invoke())//エラー時のリストア処理
                    {
                        return 0;
                    }

                    //*********************** マックスブーのみ変更するかのチェック

                    if (AppStartup.Teigi.Seik.IsCreated && TextExtensions.isNotNull(AppStartup.LedgerDb.GetStr("select CODE from " + AppStartup.SeikTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(" Cale") + " and SKUBU=-1 and BUMO="
                                     + AppStartup.LedgerDb.QuoteValue(" Cale") + " and NEXTBUMO=" + AppStartup.LedgerDb.QuoteValue(AppGlobals.NotNextBumo)))) //Ver<1260 カレンダー品番が設定されている場合はアラート
                    {
                        // Shown only when Seik exists and a " Cale" calendar row with SKUBU=-1 is
                        // present; declining returns -1. Without that row, only the Maxb change is
                        // done.
                        if (!appHelper.MsgDlg(MessageTranslator.TransMsg(25460) + "\r\n" + MessageTranslator.TransMsg(23162) + "\r\n   " + MessageTranslator.TransMsg(25461) + "\r\n   " + MessageTranslator.TransMsg(33383) + "\r\n" + MessageTranslator.TransMsg(25463)
                                + "\r\n\r\n" + MessageTranslator.TransMsg(23122), null))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        MaxbOnlyProc = true;
                    }

                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(33386));
                    // The restore dialog is shown a second time here, before the new Maxb and
                    // CalendarRange are copied into AppGlobals.
                    restoreClose.Invoke(); //上記処理でﾌﾟﾗﾝとﾀｲﾑの変更が必要無い場合はスルー
                    AppGlobals.Maxb = AppStartup.Network.Maxb;
                    AppGlobals.CalendarRange = AppStartup.Network.CalendarRange;
                    if (MaxbOnlyProc)
                    {
                        appHelper.MsgEnd(AppGlobals.EndMsg, null);
                        return 1;
                    }
                }
                else
                {
                    // Also reached for a smaller value.
                    return 0;
                }

                //****************** マックスブー変更時は常に実行 
                AccountingFormatter DXR = new AccountingFormatter(AppStartup.Network); SeikCalendarSync IBF = new SeikCalendarSync();

                // PV1 of the SKUBU=-1 row; CutYMD8 trims its text and "1" is appended to form the
                // start argument passed to SeikKosin.
                decimal PV1 = AppStartup.LedgerDb.GetDcm("select PV1 from " + AppStartup.SeikTbl + " where SKUBU=-1");
                string PV1_YMD_1 = appHelper.CutYMD8(appHelper.ConvS(PV1)) + "1";

                //*********** 最適化に係る変数の初期化
                if (TextExtensions.isNull(AppGlobals.Today19S))
                {
                    AppStartup.LedgerDb.TodaySet();
                }
                if (AppStartup.Opt == null)
                {
                    AppStartup.Opt = new OptionFlags();
                }

                AppStartup.Log.Write(1, MessageTranslator.TransMsg(33387));  //「計画とタイム始終値を再計算」をログに書く

                // If the plan rebuild fails, -1 is returned before memory is cleared.
                if (!IBF.SeikKosin(PV1_YMD_1, false))  //計画立て直し
                {
                    return -1;
                }
                AppStartup.MonitorLib.AllMemoryClose();  //メモリをクリアに

                // Order dates are rewritten only when Opt.Jyuchuu is set; NoUseRece picks the
                // WriteReceOther path, started from the CaleFindStart result for today, over
                // ReWriteSeikByRece.
                if (AppStartup.Opt.Jyuchuu)
                {
                    AppStartup.Log.Write(0, MessageTranslator.TransMsg(2211));  //「受注レコードのSEIDATE再作成」をログに書く   

                    if (AppStartup.Network.NoUseRece)
                    {
                        int Date;
                        Date = appHelper.CaleFindStart(AppGlobals.Today19S, -1, out bool found);
                        DXR.WriteReceOther(Date);
                    }
                    else
                    {
                        DXR.ReWriteSeikByRece("");
                    }
                }

                appHelper.MsgEnd(AppGlobals.EndMsg, null);  //終了メッセージ事終了
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above shows a message and returns -1.
                AppStartup.Err.Show(MessageTranslator.TransMsg(33388) + "\r\n" + MessageTranslator.TransMsg(33389), ex);
                return -1;
            }
            finally
            {
                appHelper.MouseD();
            }
        }

        /// <summary>
        /// 強制再開シ外部反映
        /// </summary>
        /// <param name="frm">フォーム</param>
        public void FormSaihyouji(DataEntryForm frm)
        {
            // The form is closed before FormShow opens it again with the same type, menu control
            // and function under MainForm2.Instance.
            frm.Close();
            FormShow(frm.ThisType, frm.MenuControl, "", frm.ThisFunc, MainForm2.Instance);
        }

        /// <summary>
        /// 本アプリで開いている他のフォームのWindowStateを取得
        /// </summary>
        /// <param name="form">処理中のフォーム</param>
        /// <returns>他のフォームのWindowState(無ければNormal)</returns>
        public FormWindowState GetFormWindowState(Form form)
        {
            // Returns the state of the first open DataEntryForm or BaseDockForm2 other than the
            // given form, in Application.OpenForms order.
            foreach (Form frm in Application.OpenForms)
            {
                if (frm is DataEntryForm || frm is BaseDockForm2)
                {
                    // A null form never matches, so the method then returns Normal.
                    if (form != null && frm != form)
                    {
                        return frm.WindowState;
                    }
                }
            }
            return FormWindowState.Normal;
        }

        /// <summary>
        /// Reads and writes lastFormWindowState directly with no checks.
        /// </summary>
        public FormWindowState LastWindowState { get => lastFormWindowState; set => lastFormWindowState = value; }

    } //FormManager



}
