/*
 * Moves allocated quantity between source rows when an order-entry row's allocation source or
 * quantity changes, keeping the KARIUVOL or TUVOL column of the production or shipping actuals
 * tables in line with the edited row. MentRireHikiateVol reads both the row's current values and
 * its original values (OrgVal) from Dh.Database and compares them. A first pass, only for the two
 * entry forms with an unchanged source reference, corrects KARIUVOL on the source row itself. A
 * second pass checks that the new source has enough remaining quantity, then takes the old
 * quantity off the old source row and adds the new quantity to the new source row.
 */
using System.Windows.Forms;
using AlneNix;

using System.Linq;
using System.Data.OleDb;

namespace OrderEntry
{
    public partial class FormManager
    {
        /// <summary>
        /// Adjusts allocation totals for the row held in Dh. KariUVolMode picks KARIUVOL (true) or
        /// TUVOL (false) as the column moved by the second pass. DaitaiMode makes that pass also
        /// run when the original DORIREKIKO was 1, and makes it find the old production row by the
        /// original CODE instead of the current one.
        /// </summary>
        public void MentRireHikiateVol(DataHouseControl Dh, bool KariUVolMode = true, bool DaitaiMode = false)
        {
            // The first pass runs only when the owner form is InputForm.Current or
            // ASingForm.Instance.
            if (TextExtensions.In(Dh.OwnerFrm, new Form[] { InputForm.Current, ASingForm.Instance }) == true)
            {
                // Only when the source reference is unchanged; a changed source is handled by the
                // general move further down.
                if (Dh.Database.IPOrderChanged() == false)
                {
                    // Needs either DoRirekiKo 1 together with DORIREKIOYA 1 on the slip row (KBAN
                    // 0) for this POrder and branch, or a DoSeiban value in temp_fbs_SeibanSet.
                    if (Dh.Database.DoRirekiKo == 1 && 1 == sqlHelper.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch + " and KBAN=0") || TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.temp_fbs_SeibanSet))
                    {
                        // A positive UnitPrice with a zero OriginalUnitPrice means the quantity
                        // has not been set yet. It is filled from the original JITU0 and
                        // HActJituZeroSet is run.
                        if (Dh.Database.UnitPrice > 0 && Dh.Database.OriginalUnitPrice == 0)
                        {
                            Dh.Database.OriginalUnitPrice = appHelper.ConvD(Dh.Database.OrgVal("JITU0", null));
                            HActJituZeroSet(Dh);
                            // When the row is its own source (same order and branch), nothing more
                            // is done. Otherwise control drops to the general move below.
                            if (Dh.Database.POrder == Dh.Database.iPOrder && Dh.Database.ProcessBranch == Dh.Database.iEda)
                            {
                                return;
                            }
                        }
                        else if (Dh.Database.POrder == Dh.Database.iPOrder && Dh.Database.ProcessBranch == Dh.Database.iEda && TextExtensions.isNull(Dh.Database.iPOrder) == false)
                        {
                            // Taken only when the source row for fromPS ("P" production, "S"
                            // shipping with KBAN 0) has a non-null KARIUVOL, so fromPS is always
                            // "P" or "S" inside this branch.
                            if (Dh.Database.fromPS == "P" && TextExtensions.isNotNull(sqlHelper.GetDcmEx("Select p.KARIUVOL from " + AppStartup.PActTbl + " p where " + "p.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and p.PEDA=" + Dh.Database.iEda + " and p.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and p.BUN=" + Dh.Database.iBun + " and p.HID=" + Dh.Database.HID)) || Dh.Database.fromPS == "S" && TextExtensions.isNotNull(sqlHelper.GetDcmEx("Select s.KARIUVOL from " + AppStartup.SActTbl + " s where s.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and s.PEDA=" + Dh.Database.iEda + " and s.KBAN=0 and s.BUN=" + Dh.Database.iBun + " and s.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code))))
                            {
                                // Quantity still open on the allocation row for this HID: KVOL
                                // minus TJITU.
                                decimal JiTUVOL = sqlHelper.GetDcm("select KVOL-TJITU from " + AppStartup.HikiTbl + " where HID=" + Dh.Database.HID);
                                decimal nKARIUVOL = 0;
                                if (Dh.Database.fromPS == "P")
                                {
                                    // nKARIUVOL is the source row's KARIUVOL minus two JITU0 sums
                                    // from HActTbl, each taken as 0 when no rows match. Both sums
                                    // cover rows with the same CODE and HID, the IsNull condition
                                    // on IDATE, and an AID passing NotEqOrNull against this
                                    // account. The first sum is built with NotEqOrNull on PORDER
                                    // or PEDA, and the second takes rows of this exact source
                                    // order and branch.
                                    nKARIUVOL = sqlHelper.GetDcm("Select p.KARIUVOL-(select " + sqlHelper.SQL.Case("",new WhenThenPair("sum(h.JITU0) is null ","0"),"sum(h.JITU0)") + " from " + AppStartup.HActTbl +
                                                                  " h where (" + sqlHelper.NotEqOrNull("h.PORDER", sqlHelper.QuoteValue(Dh.Database.iPOrder)) + " or " + sqlHelper.NotEqOrNull("h.PEDA", Dh.Database.iEda.ToString()) +
                                                                  ") " + "and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ")-("+
 "select " + sqlHelper.SQL.Case("",new WhenThenPair("sum(h.JITU0) is null ","0"),"sum(h.JITU0)") + " from " + AppStartup.HActTbl + " h where h.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) +
                                             " and h.PEDA=" + Dh.Database.iEda + " and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ") from " + AppStartup.PActTbl + " p where p.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and p.PEDA=" + Dh.Database.iEda + " and p.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and p.BUN=" + Dh.Database.iBun + " and p.HID=" + Dh.Database.HID);
                                    // If the row's quantity fits within nKARIUVOL, KARIUVOL is
                                    // adjusted at most once and the method returns.
                                    if (Dh.Database.OriginalUnitPrice <= nKARIUVOL)
                                    {
                                        // Example: nKARIUVOL 10, OriginalUnitPrice 6, JiTUVOL 8
                                        // gives 6 < 10 and 8 < 10. KARIUVOL then loses 10 and
                                        // gains appHelper.Large(6, 8). When OriginalUnitPrice
                                        // equals nKARIUVOL, nothing is written.
                                        if (Dh.Database.OriginalUnitPrice < nKARIUVOL && JiTUVOL < nKARIUVOL)
                                        {
                                            sqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(nKARIUVOL) + "+" + sqlHelper.ParenthesizeNumber(appHelper.Large(Dh.Database.OriginalUnitPrice, JiTUVOL)) + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and PEDA=" + Dh.Database.iEda + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and BUN=" + Dh.Database.iBun + " and HID=" + Dh.Database.HID);
                                        }
                                        return;
                                    }
                                }
                                else if (Dh.Database.fromPS == "S")
                                {
                                    // Same computation as the production branch, but the source
                                    // row is read from SActTbl with KBAN 0 and without an HID
                                    // filter.
                                    nKARIUVOL = sqlHelper.GetDcm("Select s.KARIUVOL-(select " + sqlHelper.SQL.Case("", new WhenThenPair("sum(h.JITU0) is null ", "0"), "sum(h.JITU0)") + " from " + AppStartup.HActTbl +
                                                                       " h where (" + sqlHelper.NotEqOrNull("h.PORDER", sqlHelper.QuoteValue(Dh.Database.iPOrder)) + " or " + sqlHelper.NotEqOrNull("h.PEDA", Dh.Database.iEda.ToString()) + ") " + "and h.CODE=" +
                                                                         sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ")-(select " + sqlHelper.SQL.Case("",new WhenThenPair("sum(h.JITU0) is null ","0"),"sum(h.JITU0)") + " from " + AppStartup.HActTbl + " h where h.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) +
                                                 " and h.PEDA=" + Dh.Database.iEda + " and h.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and h.HID=" + Dh.Database.HID + " and " + sqlHelper.IsNull("h.IDATE", false) + " and " + sqlHelper.NotEqOrNull("h.AID", Dh.Database.AccountId.ToString()) + ") from " + AppStartup.SActTbl + " s where s.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) +
                                         " and s.PEDA=" + Dh.Database.iEda + " and s.KBAN=0 and s.BUN=" + Dh.Database.iBun + " and s.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));
                                    // Same rule as the production branch: fits within nKARIUVOL,
                                    // adjust at most once, then return.
                                    if (Dh.Database.OriginalUnitPrice <= nKARIUVOL)
                                    {
                                        if (Dh.Database.OriginalUnitPrice < nKARIUVOL && JiTUVOL < nKARIUVOL)
                                        {
                                            sqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(nKARIUVOL) + "+" + sqlHelper.ParenthesizeNumber(appHelper.Large(Dh.Database.OriginalUnitPrice, JiTUVOL)) + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) +
                                    " and PEDA=" + Dh.Database.iEda + " and KBAN=0 and BUN=" + Dh.Database.iBun + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));
                                        }
                                        return;
                                    }
                                }



                                // Reached when OriginalUnitPrice exceeds nKARIUVOL. The quantity
                                // must then fit within what the source row can still take.
                                bool Err = false;
                                decimal torikomikanousuu = 0;
                                if (Dh.Database.fromPS == "P")
                                {
                                    // Takeable amount is nKARIUVOL plus the row's free quantity
                                    // JITU0 - TUVOL - KARIUVOL - HAIKI. Example: nKARIUVOL 10,
                                    // JITU0 50, TUVOL 20, KARIUVOL 18, HAIKI 2 gives 10 + 10 = 20.
                                    torikomikanousuu = (nKARIUVOL + sqlHelper.GetDcm("Select p.JITU0-p.TUVOL-p.KARIUVOL-p.HAIKI from " + AppStartup.PActTbl + " p where p.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) +
                                                                        " and p.PEDA=" + Dh.Database.iEda + " and p.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and p.BUN=" + Dh.Database.iBun + " and p.HID=" + Dh.Database.HID));
                                    if (Dh.Database.OriginalUnitPrice <= torikomikanousuu)
                                    {
                                        // Replaces the nKARIUVOL portion with the row's quantity.
                                        // With the example above and a quantity of 15, KARIUVOL
                                        // becomes 18 - 10 + 15 = 23.
                                        sqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(nKARIUVOL) + "+" + sqlHelper.ParenthesizeNumber(Dh.Database.OriginalUnitPrice) + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and PEDA=" + Dh.Database.iEda + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code) + " and BUN=" + Dh.Database.iBun + " and HID=" + Dh.Database.HID);
                                        return;
                                    }
                                    // The quantity exceeds what the production row can take.
                                    Err = true;

                                }
                                else if (Dh.Database.fromPS == "S")
                                {
                                    torikomikanousuu = (nKARIUVOL + sqlHelper.GetDcm("Select s.JITU0-s.TUVOL-s.KARIUVOL-s.HAIKI from " + AppStartup.SActTbl + " s where s.PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) +
                     " and s.PEDA=" + Dh.Database.iEda + " and s.KBAN=0 and s.BUN=" + Dh.Database.iBun + " and s.CODE=" + sqlHelper.QuoteValue(Dh.Database.Code)));
                                    if (Dh.Database.OriginalUnitPrice <= torikomikanousuu)
                                    {
                                        sqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + sqlHelper.ParenthesizeNumber(nKARIUVOL) + "+" + sqlHelper.ParenthesizeNumber(Dh.Database.OriginalUnitPrice) + " where PORDER=" + sqlHelper.QuoteValue(Dh.Database.iPOrder) + " and PEDA=" + Dh.Database.iEda + " and KBAN=0 and BUN=" + Dh.Database.iBun + " and CODE=" + sqlHelper.QuoteValue(Dh.Database.Code));
                                        return;
                                    }
                                    Err = true;
                                }
                                // The message lists code, source order, branch, sub-number, fromPS
                                // and the takeable amount.
                                if (Err == true)
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(14702)
                                + "\r\n" +
                                MessageTranslator.TransMsg(1612) + Dh.Database.Code
                                + " " +
MessageTranslator.TransMsg(34927) + Dh.Database.iPOrder
+ " "
+
MessageTranslator.TransMsg(34928) + appHelper.ConvS(Dh.Database.iEda, false)
+ " "
+
MessageTranslator.TransMsg(34929) + appHelper.ConvS(Dh.Database.iBun, false)
+ " "
+
MessageTranslator.TransMsg(16862) + Dh.Database.fromPS
+ " "
+
MessageTranslator.TransMsg(11569) + appHelper.ConvS(torikomikanousuu, false));
                                }
                            }
                        }
                    }
                }
            }
            //全社・単票共通
            if (Dh.Database.DoRirekiKo == 1 || TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.temp_fbs_SeibanSet) || (DaitaiMode == true && appHelper.ConvI(Dh.Database.OrgVal("DORIREKIKO", null)) == 1))
            {
                // iusu is the new quantity to place on the source, and coln is the column in Dh
                // that holds it.
                decimal iusu = 0;
                string coln = "";
                // Allocation rows carry their quantity in KVOL; other tables use JITU0 (exposed as
                // OriginalUnitPrice).
                if (Dh.Database.tName == AppStartup.HikiTbl)
                {
                    iusu = Dh.Database.KeyVolume;
                    coln = "KVOL";
                }
                else
                {
                    iusu = Dh.Database.OriginalUnitPrice;
                    coln = "JITU0";
                }

                // Nothing moves unless the source reference or the quantity column changed.
                if (Dh.Database.IPOrderChanged() || Dh.Database.Changed(coln))
                {
                    // Every update in the move below writes to this one column, on both the old
                    // and the new source.
                    string cmbTUorKARI;
                    if (KariUVolMode)
                    {
                        cmbTUorKARI = "KARIUVOL";
                    }
                    else
                    {
                        cmbTUorKARI = "TUVOL";
                    }

                    // Original values from before the edit identify the old source and the
                    // quantity it currently holds.
                    string ofromPS = appHelper.ConvS(Dh.Database.OrgVal("FROMPS", null), false);
                    string oiPOrder = appHelper.ConvS(Dh.Database.OrgVal("IPORDER", null), false);
                    int oiEda = appHelper.ConvI(Dh.Database.OrgVal("IEDA", null));
                    int oiBun = appHelper.ConvI(Dh.Database.OrgVal("IBUN", null));
                    decimal oiusu = appHelper.ConvD(Dh.Database.OrgVal(coln, null));

                    // An HActTbl production row with no previous source is skipped when the
                    // allocation row has PICKVOL > 0 and the production row for the new source
                    // carries the same HID.
                    if (TextExtensions.isNull(oiPOrder) && Dh.Database.tName == AppStartup.HActTbl && Dh.Database.fromPS == "P")
                    {
                        //生産予定の引当製造ではないか．
                        if (sqlHelper.GetDcm("Select PICKVOL from " + AppStartup.HikiTbl + " where HID=" + Dh.Database.HID) > 0 && Dh.Database.HID == sqlHelper.GetInt("Select HID from " + AppStartup.PActTbl + " where " + sqlHelper.MakePOrderEBStr(Dh.Database.iPOrder, Dh.Database.iEda, Dh.Database.iBun)))
                        {
                            return;
                        }

                    }

                    // ncTbl and ncWhere locate the old source row whose column is decreased.
                    string ncTbl;
                    string ncWhere = "";

                    // Any old fromPS other than "S", including empty, is treated as a production
                    // source.
                    if (ofromPS == "S")
                    {
                        ncTbl = AppStartup.SActTbl;
                        ncWhere = sqlHelper.MakePOrderEKBStr(oiPOrder, oiEda, 0, oiBun);
                    }
                    else
                    {
                        ncTbl = AppStartup.PActTbl;
                        // 部品代替設定でCODEが異なる場合は変更前のCODEを使用
                        var cBuhinCode = Dh.Database.Code;
                        // In DaitaiMode the row's CODE may have been replaced, so the old row is
                        // found by the original CODE.
                        if( DaitaiMode == true)
                            cBuhinCode = appHelper.ConvS(Dh.Database.OrgVal("CODE", null), false);
                        ncWhere = sqlHelper.MakePOrderECodeBStr(oiPOrder, oiEda, cBuhinCode, oiBun);
                    }

                    string nfromPS = Dh.Database.fromPS;
                    string niPOrder = Dh.Database.iPOrder;
                    int niEda = Dh.Database.iEda;
                    int niBun = Dh.Database.iBun;
                    string nTbl = "";
                    string nWhere = "";
                    string nMinus = "";
                    // nHokanWhere limits the new source to the row's HOKAN.
                    string nhokan = Dh.Database.Hokan;
                    string nHokanWhere;
                    // For allocation rows whose PickKu is in PickKoSet, the HOKAN returned by
                    // GetHokan for the code and Bumo is also accepted.
                    if (Dh.Database.tName == AppStartup.HikiTbl && TextExtensions.In(Dh.Database.PickKu, AppGlobals.PickKoSet))
                    {
                        var hBuhinHokan = sqlHelper.GetHokan(Dh.Database.Code, Dh.Database.Bumo);
                        nHokanWhere = " and HOKAN in (" +
                             sqlHelper.QuoteValue(nhokan) + "," + sqlHelper.QuoteValue(hBuhinHokan) + ")";
                    }
                    else
                    {
                        nHokanWhere = " and HOKAN = " + sqlHelper.QuoteValue(nhokan);
                    }

                    //引当元が変わらない場合は変更前の数量分を差し引く
                    if (oiPOrder == niPOrder && oiEda == niEda && oiBun == niBun && ofromPS == nfromPS)
                    {
                        // When the source is unchanged, the old quantity is already counted in
                        // TUVOL+KARIUVOL. Appending "- (oiusu)" to the comparison lowers the right
                        // side, so a row that is full only because of this row still qualifies.
                        // Example: JITU0 10, TUVOL+KARIUVOL 10 including 4 from this row gives 10
                        // > 6.
                        nMinus = " - " + sqlHelper.ParenthesizeNumber(oiusu);
                    }

                    // The new source must have DORIREKIKO not 0 or DOSEIBAN 1, 2 or 4, and must
                    // have room (JITU0 above TUVOL+KARIUVOL). It must also match CODE and HOKAN,
                    // and for shipping rows the kubu filters as well.
                    if (nfromPS == "S")
                    {
                        nTbl = AppStartup.SActTbl;
                        nWhere = sqlHelper.MakePOrderEKBStr(niPOrder, niEda, 0, niBun) + " and  (DORIREKIKO<>0 or DOSEIBAN in(1,2,4) ) and (JITU0)>(TUVOL+KARIUVOL) " +
                                   nMinus + " and CODE= " + sqlHelper.QuoteValue(Dh.Database.Code) + nHokanWhere + sqlHelper.AndPlus(sqlHelper.MakeKubu(AppStartup.Network.SikaJituKubu)) + sqlHelper.AndPlus(sqlHelper.MakeNotKubuHojyo(AppStartup.Network.SikaJituKubuHojyo));
                    }
                    else if (nfromPS == "P")
                    {
                        nTbl = AppStartup.PActTbl;
                        nWhere = sqlHelper.MakePOrderECodeBStr(niPOrder, niEda, Dh.Database.Code, niBun) + " and  (DORIREKIKO<>0 or DOSEIBAN in(1,2,4) ) and (JITU0) > (TUVOL + KARIUVOL)" +
                            nMinus +
                            nHokanWhere;
                    }
                    else
                    {
                        // With no new fromPS and no new source order, the allocation is being
                        // cleared.
                        if (TextExtensions.isNull(Dh.Database.iPOrder)) //引当数量ゼロの時
                        {

                            // For DoRirekiKo 1 rows whose DoSeiban is outside temp_fbs_SeibanSet,
                            // the old quantity is taken back from the old source, if there was
                            // one, and the method returns. In other cases nTbl stays empty and the
                            // not-found message below is reported.
                            if (Dh.Database.DoRirekiKo == 1 ||  (DaitaiMode == true && appHelper.ConvI(Dh.Database.OrgVal("DORIREKIKO", null)) == 1))
                            {
                                if (TextExtensions.NotIn(Dh.Database.DoSeiban, AppGlobals.temp_fbs_SeibanSet))
                                {
                                    if (TextExtensions.isNotNull(oiPOrder))
                                    {
                                        sqlHelper.ExeSQL("Update " + ncTbl + " set " + cmbTUorKARI + "=" + cmbTUorKARI + "-" + sqlHelper.ParenthesizeNumber(oiusu) + sqlHelper.SetInputDate(false) + " where " + ncWhere);

                                    }
                                    return;
                                }
                            }
                        }
                    }
                    // Loads the new source row so its remaining quantity can be checked before any
                    // update.
                    DataRowEditor MentRireHikiateBU = new DataRowEditor();
                    if (TextExtensions.isNotNull(nTbl))
                    {
                        // If no row matches nWhere, or nTbl is empty, control falls to the
                        // not-found message below.
                        if (MentRireHikiateBU.GetSQL("Select DORIREKIKO,JITU0,TUVOL,KARIUVOL from " + nTbl + " where " + nWhere, false))
                        {
                            // The shortage check applies only when the matched row has DORIREKIKO
                            // 1; rows admitted only through DOSEIBAN skip it.
                            if (MentRireHikiateBU.DoRirekiKo == 1)
                            {
                                // zankou is what the new source can still take: JITU0 minus TUVOL
                                // minus KARIUVOL of the loaded row.
                                decimal zankou = MentRireHikiateBU.OriginalUnitPrice - MentRireHikiateBU.TotalVolume - MentRireHikiateBU.KariUVol;
                                if (niPOrder == oiPOrder && niEda == oiEda && niBun == oiBun && ofromPS == nfromPS)
                                {
                                    // When the source is unchanged, the old quantity is added back
                                    // because it is being replaced. Example: JITU0 100, TUVOL 60,
                                    // KARIUVOL 30 and oiusu 5 give 10 + 5 = 15.
                                    zankou = zankou + oiusu;
                                }
                                // A shortage larger than AppStartup.Network.Gosa is reported.
                                // Continuing the example with iusu 16, the shortage is 1.
                                if (iusu - zankou > AppStartup.Network.Gosa)
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(14702) + "\r\n" + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + niPOrder + " " + MessageTranslator.TransMsg(34928) + appHelper.ConvS(niEda, false) + " " + MessageTranslator.TransMsg(34929) + appHelper.ConvS(niBun, false) + " " + MessageTranslator.TransMsg(16862) + nfromPS + " " + MessageTranslator.TransMsg(11569) + appHelper.ConvS(zankou, false));
                                }
                            }
                            // The old source loses the old quantity first, then the new source
                            // gains the new one. When the source is unchanged, these two updates
                            // hit the same row and the net change is iusu - oiusu.
                            sqlHelper.ExeSQL("Update " + ncTbl + " set " + cmbTUorKARI + "=" + cmbTUorKARI + "-" + sqlHelper.ParenthesizeNumber(oiusu) + sqlHelper.SetInputDate(false) + " where " + ncWhere);
                            sqlHelper.ExeSQL("Update " + nTbl + " set " + cmbTUorKARI + "=" + cmbTUorKARI + "+" + sqlHelper.ParenthesizeNumber(iusu) + sqlHelper.SetInputDate(false) + " where " + nWhere);


                            return;
                        }
                    }
                    // Reached when there is no new source table or no matching source row with
                    // room. The message lists the new source's code, order, branch, sub-number and
                    // fromPS.
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(38732) + "\r\n" + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + niPOrder + " " + MessageTranslator.TransMsg(34928) + appHelper.ConvS(niEda, false) + " " + MessageTranslator.TransMsg(34929) + appHelper.ConvS(niBun, false) + " " + MessageTranslator.TransMsg(16862) + nfromPS + "\r\n\r\n" + MessageTranslator.TransMsg(38733));
                }
            }

        }




    }

}
