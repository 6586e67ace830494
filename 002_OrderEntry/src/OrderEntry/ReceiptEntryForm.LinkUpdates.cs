/*
 * Pushes a receipt line's allocation links into the stock records they came from, with each row of
 * the link set tagged "S" (SActTbl) or "P" (PActTbl). MentHikiateFromLnkA walks the link rows in
 * la from the first one. For each row it first adjusts the RHikTbl total and reads that row's
 * FROMPS. It then moves TUVOL and KARIUVOL on the linked S or P record, and in some cases corrects
 * KARIUVOL on the record that RHikTbl holds when it differs from the link. New, Modi and MinusJitu
 * modes add the amount, while Del subtracts it and deletes the link row.
 */
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class ReceiptEntryForm : DataEntryForm
    {

        /// <summary>
        /// Walks every LnkATbl row for rd's SOrder, SlipNumber and Portion, newest RAID first. For
        /// each row it queries the matching SActTbl or PActTbl record by the link's iPOrder, iEda
        /// and iBun.
        /// </summary>
        public void MentExceptSeibanLnkA(RActTable rd)
        {
            LnkATable lc = new LnkATable();
            PActBusiness uu = new PActBusiness();
            if (lc.GetSQL("select * from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(rd.SOrder, rd.SlipNumber, rd.Portion, "") + " order by RAID desc"))
            {
                do
                {
                    // In a do-while, continue jumps to the lc.Next() test, so an "S" row with no
                    // SActTbl match still advances the loop instead of repeating.
                    if (lc.fromPS == "S")
                    {
                        if (!HistoryDb.GetSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(lc.iPOrder, lc.iEda, 0, lc.iBun, "")))
                            continue;
                    }
                    else if (lc.fromPS == "P")
                    {
                        // Unlike the "S" lookup, the "P" lookup also narrows by rd's Code and
                        // Hokan.
                        uu.GetSQL("select * from " + AppStartup.PActTbl + " where PORDER=" + SqlHelper.MojiIns(lc.iPOrder) + " and PEDA=" + lc.iEda
                            + " and BUN=" + lc.iBun + " and CODE=" + SqlHelper.MojiIns(rd.Code) + " and HOKAN=" + SqlHelper.MojiIns(rd.Hokan));
                    }
                } while (lc.Next());
            }
        }

        /// <summary>引き当てから</summary>
        public void MentHikiateFromLnkA(RActTable rd, LnkATable la, TDMode dMode, bool fromModi = false)
        {
            // New, Modi and MinusJitu all add la's amounts. Only Del takes them back out; any
            // other mode changes nothing.
            if (dMode.In(TDMode.New, TDMode.Modi, TDMode.MinusJitu))
            {
                // Rewinds la so that every link row is processed, even if the caller has already
                // moved through it.
                la.First();
                RHikTable dk = new RHikTable();
                PActBusiness Tba = new PActBusiness();
                do
                {
                    #region 全引当リストの更新
                    // TJITU on the RHikTbl row grows by UnitPrice, while the S and P records below
                    // move by OriginalUnitPrice.
                    SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set TJITU=TJITU+" + SqlHelper.KakkoF(la.UnitPrice) + SqlHelper.SetInputDate(false)
                        + " where REID=" + la.REID.ToString());

                    // ht is read after the update. The later KARIUVOL rules depend on it being one
                    // of "S", "P", "SP" or "PP".
                    string ht = SqlHelper.GetStr("select FROMPS from " + AppStartup.RHikTbl + " where REID=" + la.REID.ToString());

                    // gz is true when the link points at a different record than the one RHikTbl
                    // stores. When fromModi is set, gz stays false, so the correction region below
                    // never runs.
                    bool gz = false;
                    if (!fromModi)
                    {
                        // Only RHikTbl rows with IBUN>0 count. If none matches, gz stays false.
                        if (dk.GetSQL("select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(rd.SOrder, rd.SlipNumber) + " and REID=" + la.REID.ToString() + " and IBUN>0"))
                        {
                            // For direct sources, the comparison is against dk's own key. For
                            // example, la iPOrder "A" with iBun 2 against dk iBun 3 gives gz =
                            // true.
                            if (dk.fromPS.In("S", "SH", "P", "PH"))
                                gz = la.iPOrder != dk.iPOrder || la.iEda != dk.iEda || la.iBun != dk.iBun;
                            else if (dk.fromPS.In("SP", "PP"))
                            {
                                // For "SP" and "PP", the record to compare comes from PActTbl,
                                // found by dk's REID, SOrder and SlipNumber plus rd's Code.
                                if (Tba.GetSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(dk.REID, dk.SOrder, dk.SlipNumber, rd.Code)))
                                    gz = la.iPOrder != Tba.POrder || la.iEda != Tba.iEda || la.iBun != Tba.iBun;
                            }
                        }
                    }

                    #endregion

                    #region 受注、製造指示、購買指示の更新
                    if (la.fromPS == "S")
                    {
                        // Outside MinusJitu, KARIUVOL always drops by OriginalUnitPrice. In
                        // MinusJitu it drops only when DoRirekiKo is 1 or 2, ht is listed and gz
                        // is false. With DoRirekiKo 3, only TUVOL moves.
                        string ms = (
                            (dMode != TDMode.MinusJitu)
                            ||
                            (dMode == TDMode.MinusJitu && rd.DoRirekiKo.In(1, 2) && ht.In("S", "P", "SP", "PP") && !gz)
                            )
                            ? ",KARIUVOL=KARIUVOL-" + SqlHelper.KakkoF(la.OriginalUnitPrice) : "";
                        SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + SqlHelper.KakkoF(la.OriginalUnitPrice) + ms + SqlHelper.SetInputDate(false)
                            + " where " + SqlHelper.MakePOrderEKBStr(la.iPOrder, la.iEda, 0, la.iBun));
                    }
                    else if (la.fromPS == "P")
                    {
                        // Uses the same rule as the "S" branch. The update below also filters by
                        // rd's Code, because PActTbl rows are matched per code.
                        string h = (
                            (dMode != TDMode.MinusJitu)
                            || (dMode == TDMode.MinusJitu && rd.DoRirekiKo.In(1, 2) && ht.In("S", "P", "SP", "PP") && !gz)
                            ) 
                            ? ",KARIUVOL=KARIUVOL-" + SqlHelper.KakkoF(la.OriginalUnitPrice) : "";
                        SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL+" + SqlHelper.KakkoF(la.OriginalUnitPrice) + h + SqlHelper.SetInputDate(false)
                            + " where " + SqlHelper.MakePOrderEBStr(la.iPOrder, la.iEda, la.iBun) + " and CODE=" + SqlHelper.MojiIns(rd.Code));
                    }
                    #endregion

                    #region 連携情報側の未使用の補正
                    // Here the link and the RHikTbl record differ, so the KARIUVOL that the branch
                    // above skipped is subtracted from the dk (or Tba) record instead.
                    if (gz & dMode == TDMode.MinusJitu && rd.DoRirekiKo.In(1, 2) && ht.In("S", "P", "SP", "PP"))
                    {
                        string jo = "KARIUVOL=KARIUVOL-" + SqlHelper.KakkoF(la.OriginalUnitPrice);
                        // hb stays empty unless a record is found where JITU0 - TUVOL - KARIUVOL
                        // is below zero. A non-empty hb triggers the exit below.
                        string hb = "";
                        // "S" and "SH" RHikTbl rows point into SActTbl, and "P" and "PH" rows
                        // point into PActTbl.
                        if (dk.fromPS.In("S", "SH"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set " + jo + " where " + SqlHelper.MakePOrderEKBStr(dk.iPOrder, dk.iEda, 0, dk.iBun));
                            if (SqlHelper.ExistsSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(dk.iPOrder, dk.iEda, 0, dk.iBun) + " and JITU0 - TUVOL - KARIUVOL<0"))
                                hb = SqlHelper.MakeCodePOrderEBMsg(rd.Code, dk.iPOrder, dk.iEda, dk.iBun);
                        }
                        else if (dk.fromPS.In("P", "PH"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set " + jo + " where " + SqlHelper.MakePOrderEBStr(dk.iPOrder, dk.iEda, dk.iBun));
                            if (SqlHelper.ExistsSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(dk.iPOrder, dk.iEda, dk.iBun) + " and JITU0 - TUVOL - KARIUVOL<0"))
                                hb = SqlHelper.MakeCodePOrderEBMsg(rd.Code, dk.iPOrder, dk.iEda, dk.iBun);
                        }
                        else if (dk.fromPS.In("SP", "PP") && Tba.RecordCount > 0)
                        {
                            // The update keys on Tba's HID and Code, but the check that follows
                            // selects by POrder, ProcessBranch and Portion.
                            SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set " + jo + " where " + SqlHelper.MakeHIDPOrderECodeStr(Tba.HID, Tba.POrder, Tba.ProcessBranch, Tba.Code));
                            if (SqlHelper.ExistsSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(Tba.POrder, Tba.ProcessBranch, Tba.Portion) + " and JITU0 - TUVOL - KARIUVOL<0"))
                                hb = SqlHelper.MakeCodePOrderEBMsg(Tba.Code, Tba.POrder, Tba.ProcessBranch, Tba.Portion);
                        }
                        // Passes message 45730 and the offending code/order key to
                        // AppStartup.Err.Exit, which ends processing for this call.
                        if (hb.isNotNull())
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(45730) + "\r\n" + hb);
                    }
                    #endregion
                } while (la.Next());
            }
            else if (dMode == TDMode.Del)
            {
                // The Del branch mirrors the add branch. Here dk is always looked up, and fromModi
                // only suppresses the final correction.
                la.First();
                RHikTable dk = new RHikTable();
                PActBusiness Tba = new PActBusiness();
                do
                {
                    #region 全引当リストの更新
                    // Subtracts the same UnitPrice that the add branch added to TJITU.
                    SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set TJITU=TJITU-" + SqlHelper.KakkoF(la.UnitPrice) + SqlHelper.SetInputDate(false)
                        + " where REID=" + la.REID.ToString());
                    string ht = SqlHelper.GetStr("select FROMPS from " + AppStartup.RHikTbl + " where REID=" + la.REID.ToString());
                    string mm = "";
                    bool gz = false;
                    if (dk.GetSQL("select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(rd.SOrder, rd.SlipNumber) + " and REID=" + la.REID.ToString() + " and IBUN>0"))
                    {
                        if (dk.fromPS.In("S", "SH", "P", "PH"))
                            gz = la.iPOrder != dk.iPOrder || la.iEda != dk.iEda || la.iBun != dk.iBun;
                        else if (dk.fromPS.In("SP", "PP"))
                        {
                            if (Tba.GetSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(dk.REID, dk.SOrder, dk.SlipNumber, rd.Code)))
                                gz = la.iPOrder != Tba.POrder || la.iEda != Tba.iEda || la.iBun != Tba.iBun;
                        }
                    }

                    // KARIUVOL is restored only under the same conditions that let the add path
                    // consume it.
                    if (rd.DoRirekiKo.In(1, 2) && ht.In("S", "P", "SP", "PP") && !gz)
                    {
                        // Adds UnitPrice back but caps KARIUVOL at JITU0. For example, with JITU0
                        // 10 and KARIUVOL 7, a UnitPrice of 2 gives 9, while a UnitPrice of 5
                        // gives 12, which is capped to 10.
                        mm = ",KARIUVOL=(case when JITU0>KARIUVOL+" + SqlHelper.KakkoF(la.UnitPrice) + " then KARIUVOL+" + SqlHelper.KakkoF(la.UnitPrice) + " else JITU0 end)";
                    }
                    #endregion

                    #region 受注、製造指示、購買指示の更新
                    if (la.fromPS == "S")
                    {
                        // mm is empty unless the restore conditions held, so TUVOL is always
                        // reduced and KARIUVOL only sometimes.
                        SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL-" + SqlHelper.KakkoF(la.OriginalUnitPrice) + mm + SqlHelper.SetInputDate(false)
                            + " where " + SqlHelper.MakePOrderEKBStr(la.iPOrder, la.iEda, 0, la.iBun));
                    }
                    else if (la.fromPS == "P")
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL-" + SqlHelper.KakkoF(la.OriginalUnitPrice) + mm + SqlHelper.SetInputDate(false)
                            + " where " + SqlHelper.MakePOrderEBStr(la.iPOrder, la.iEda, la.iBun) + " and CODE=" + SqlHelper.MojiIns(rd.Code));
                    }
                    #endregion

                    /* 引当リストの連携情報の削除 */
                    SqlHelper.ExeSQL("delete from " + AppStartup.LnkATbl + " where RAID=" + la.RAID.ToString());
                    #region 連携情報側の未使用の補正
                    // The link row has already been deleted, but la still holds its values in
                    // memory, so UnitPrice is still read from it here.
                    if (!fromModi & gz && rd.DoRirekiKo.In(1, 2) && ht.In("S", "P", "SP", "PP"))
                    {
                        // Applies the same capped restore to the record RHikTbl holds rather than
                        // to the link's record.
                        string jo = "KARIUVOL=(case when JITU0>KARIUVOL+" + SqlHelper.KakkoF(la.UnitPrice) + " then KARIUVOL+" + SqlHelper.KakkoF(la.UnitPrice) + " else JITU0 end)";
                        string hb = "";
                        if (dk.fromPS.In("S", "SH"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set " + jo + " where " + SqlHelper.MakePOrderEKBStr(dk.iPOrder, dk.iEda, 0, dk.iBun));
                            // The check below still rejects a negative JITU0 - TUVOL - KARIUVOL,
                            // even after the cap.
                            if (SqlHelper.ExistsSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(dk.iPOrder, dk.iEda, 0, dk.iBun) + " and JITU0 - TUVOL - KARIUVOL<0"))
                                hb = SqlHelper.MakeCodePOrderEBMsg(rd.Code, dk.iPOrder, dk.iEda, dk.iBun);
                        }
                        else if (dk.fromPS.In("P", "PH"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set " + jo + " where " + SqlHelper.MakePOrderEBStr(dk.iPOrder, dk.iEda, dk.iBun));
                            if (SqlHelper.ExistsSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(dk.iPOrder, dk.iEda, dk.iBun) + " and JITU0 - TUVOL - KARIUVOL<0"))
                                hb = SqlHelper.MakeCodePOrderEBMsg(rd.Code, dk.iPOrder, dk.iEda, dk.iBun);
                        }
                        else if (dk.fromPS.In("SP", "PP") && Tba.RecordCount > 0)
                        {
                            // As in the add branch, this runs only if the earlier PActTbl lookup
                            // returned a row.
                            SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set " + jo + " where " + SqlHelper.MakeHIDPOrderECodeStr(Tba.HID, Tba.POrder, Tba.ProcessBranch, Tba.Code));
                            if (SqlHelper.ExistsSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(Tba.POrder, Tba.ProcessBranch, Tba.Portion) + " and JITU0 - TUVOL - KARIUVOL<0"))
                                hb = SqlHelper.MakeCodePOrderEBMsg(Tba.Code, Tba.POrder, Tba.ProcessBranch, Tba.Portion);
                        }
                        // Uses the same message and exit as the add branch, carrying the key of
                        // the record that failed the check.
                        if (hb.isNotNull())
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(45730) + "\r\n" + hb);
                    }
                    #endregion
                } while (la.Next());
            }
        }
    }
}
