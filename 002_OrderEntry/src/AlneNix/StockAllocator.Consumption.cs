/*
 * Builds HAct records from the Hiki rows of the order behind one record, Mrc, and reports whether
 * the panel must be shown. MakeHAct first decides whether Mrc is the record that drives the Hiki
 * rows, and turns away existing H rows and AKubu M. It then walks the Hiki rows, sizes each
 * record's Jitu and Jitu0 from Mrc's quantities, resolves its i keys and HOKAN, adjusts it against
 * stock and inserts it through UAct_HActData. The panel flag is the return value, while success
 * and MadeHAct come back through ref parameters. The class fields UAct_HikiData, UAct_ZaikData and
 * UAct_HActData hold the rows it reads and writes, and Hikiate and MakeHAct_Aka work on the same
 * record and group quantities by ref.
 */
using System;
using System.Windows.Forms;
using System.Data.OracleClient;
using Oracle.ManagedDataAccess.Client;
using ClosedXML.Excel;

namespace AlneNix
{
    public partial class StockAllocator
    {
        //----------------------------------------------------------
        //  H作製
        //----------------------------------------------------------
        public bool MakeHAct(ProgressStatusStrip Footer, TSActRc Mrc, decimal OyaKvol, decimal OyaTJitu
            , bool dSlipMode, bool IkkatuMode, ref bool success, ref bool MadeHAct
            , TSActRc OyaOrgRc, TSActRc OyaNewRc, TDMode DMode, TSActRc AkaMotoRc, bool AlwaysShowHikiPnl = false)
        {
            // t is one record variable reused for every Hiki row and cleared at the start of each.
            // The HikiMsg lambda captures the variable itself, so a message shows whatever t holds
            // at the moment it is invoked.
            THActRc t = default(THActRc);
            bool isShowHikiPnl, ret, hiki1;
            THikiRc HikiRc;
            ActTable BUBeUDbi;
            ActTable2 BUBeUDbt;
            ItemTable BUBeNFUj;
            HikiTable hikiCodes;
            bool hiki2;
            // hikiCount counts the rows of the current RirekiHikiateByKeshikomi group that still
            // follow the current row. It is set on the first row of a group and decremented on
            // each later row.
            int huti, hikiCount = 0;
            decimal vol;
            // orgjitu and voll carry the group's quantities from row to row. They are passed by
            // ref to Hikiate and MakeHAct_Aka, so those calls can change them before the next row
            // of the group is handled.
            decimal sDate = 0, orgjitu = 0, voll = 0;
            string Msg, Msg1 = "", Msg2 = "";
            string Hikimotosikibetu = "";
            bool prtsFuryou = false;
            bool isPickWarning = false;
            // aborted is set by any error that must stop the row loop, and it also blocks the
            // stock check that runs after the loop.
            bool aborted = false;

            // The forced panel comes from either the caller or the setting. It is only used
            // outside TextReadWrite mode: at the stock refusal inside the loop and again just
            // before the result is computed.
            AlwaysShowHikiPnl = AlwaysShowHikiPnl || Settings.AlwaysShowHikimoto;

            // The message has three parts: a prefix from AppGlobals.DoSeiban when seiban is
            // nonzero, a fixed line when pickKu is nonzero, and then t's code, pickVol and order
            // keys as they stand when the lambda is called.
            Func<int, int, decimal, string> HikiMsg = (seiban, pickKu, pickVol) =>
            {
                return (seiban == 0 ? "" : AppGlobals.DoSeiban[seiban] + MessageTranslator.TransMsg(30108) + " :\r\n") +
                  (pickKu == 0 ? "" : "やむを得ず下記資材の引当を行います" + " :\r\n") +
                  "品名：" + t.Code + "　取り置き数：" + pickVol + "\r\n" +
                  "対象受注　" + t.POrder + " - " + t.PEda;
            };
            #region 事前チェック
            #region 工程実績からの取り置き作成チェック
            // Loads the slip row of the order keyed with 0 in the third position. Only its PickKu
            // is used, and it is handed to Hikiate further down.
            SlipTable bu1 = new SlipTable();
            bu1.GetSQL("Select * from " + AppStartup.SlipTbl + " where " + Sql.MakePOrderEKStr(Mrc.POrder, Mrc.PEda, 0), false, null);
            TSlipRc sRc = bu1.All;

            // wc stays empty unless KouteiType is 1 or 2. When set, it adds Mrc's WCODE to the
            // Hiki and HAct queries below through Sql.AndPlus.
            string wc = "";
            // The incoming dSlipMode is always overwritten. With KouteiType 1 or 2 it is true when
            // the KBAN 0 slip has no JCODE. Otherwise it needs Hiki rows for the order under wc
            // and Mrc.KBan equal to the lowest KBAN under wc. Other types accept only KBan 0.
            if (Settings.KouteiType.In(1, 2))
            {
                wc = "WCODE=" + Sql.QuoteValue(Mrc.WCode);
                if (Sql.GetStr("select JCODE from " + AppStartup.SlipTbl + " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + " and KBAN=0").isNull())
                    dSlipMode = true;
                else
                    dSlipMode = UAct_HikiData.GetSQL("select * from " + AppStartup.HikiTbl + " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + Sql.AndPlus(wc)
                      , false, null) && Mrc.KBan == Sql.GetInt("Select Min(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + Sql.AndPlus(wc));
            }
            else dSlipMode = Mrc.KBan == 0;
            #endregion
            // Returning here leaves success and MadeHAct as the caller passed them, because both
            // are first assigned only after this point.
            if (!dSlipMode)
            {
                return false;
            }
            #endregion
            // From here success starts true and MadeHAct false. Every failure below clears
            // success, and MadeHAct becomes true only after an insert or when existing H rows
            // already cover the quantity.
            success = true;
            hiki2 = false; vol = 0;
            bool writea = true;
            MadeHAct = false;
            // AKubu combines both kubu fields and drives the I, L and M branches below. The check
            // of existing H rows further down still tests Mrc.AKubu alone.
            string AKubu = Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2);

            Util.MsgF(Footer, "MakeHAct");
            isShowHikiPnl = hiki1 = false;
            BUBeUDbi = new ActTable(); BUBeUDbt = new ActTable2(); BUBeNFUj = new ItemTable();
            hikiCodes = new HikiTable();

            // Under TDMode.Modi, nothing is rebuilt and true is returned when OyaOrgRc has an
            // order and NeedHikiTeisei returns false. In other modes OyaTJitu, a by-value
            // parameter, gains Mrc.Jitu so the completion test below sees the total including this
            // entry.
            if (DMode == TDMode.Modi)
            {
                if ((OyaOrgRc.POrder.isNotNull() && NeedHikiTeisei(OyaOrgRc, OyaNewRc) == false))
                {
                    return true;
                }
            }
            else OyaTJitu += Mrc.Jitu;

            UAct_HikiData.Open();
            // huti keeps Mrc.DoRirekiOya. Value 1 enables the prompt near the insert, and both 1
            // and 2 can trigger the stock check after the loop.
            huti = Mrc.DoRirekiOya;
            // Looks for H rows of the same order and Bun joined to Hiki rows whose HIKIKU is not 8
            // and whose AKUBU is not C. Only the first returned row is tested: a blank IDATE
            // always returns false, and a dated row returns false unless Mrc.AKubu is L.
            if (BUBeUDbi.GetSQL("Select a.IDATE from " + AppStartup.HActTbl + " a," + AppStartup.HikiTbl
                + " h where a.PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and a.PEDA=" + Mrc.PEda + " and a.BUN=" + Mrc.Bun + " and a.PORDER=h.PORDER" + Sql.AndPlus(Sql.AddBetumei("a.", wc)) + " and a.PEDA=h.PEDA and a.CODE=h.CODE and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "8") + "  and " + AppStartup.LedgerDb.NotEqOrNull("a.AKUBU", Sql.QuoteValue("C")), false, null))
            {
                if (BUBeUDbi.IDate.isNull())
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(25507) + "\r\n" +
                        Mrc.POrder + "/" + Mrc.PEda + "/" + Mrc.Bun + "\r\n" + MessageTranslator.TransMsg(31580)
                        );
                    success = false;
                    return false;
                }
                else if (Mrc.AKubu != "L")
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(17291) + Mrc.POrder + "/" + Mrc.PEda + "/" + Mrc.Bun + "\r\n"
                        + MessageTranslator.TransMsg(17292));
                    success = false;
                    return false;
                }
            }
            // Any AKUBU H row tied to a Hiki row of the order whose HIKIKU is not 8 is reported
            // unless the combined AKubu is L. This branch only clears success; it does not return,
            // so processing continues.
            if (AKubu != "L" && 0 < Sql.GetInt("select count(AID) from "
                + AppStartup.HActTbl + " ha," + AppStartup.HikiTbl + " h where ha.PORDER=" + Sql.QuoteValue(Mrc.POrder)
                + " and ha.PEDA=" + Mrc.PEda + " and ha.AKUBU=" + Sql.QuoteValue("H") + " and ha.HID=h.HID"
                + " and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "8") + " "))
            {
                success = false;
                AppStartup.Err.Exit(MessageTranslator.TransMsg(8652) + "\r\n" +
                    MessageTranslator.TransMsg(31584) + "\r\n" +
                    MessageTranslator.TransMsg(352) + Mrc.POrder + MessageTranslator.TransMsg(2) + Mrc.PEda);
            }
            // Returns true with success set and MadeHAct false, after the checks of existing H
            // rows above have already run.
            if (AKubu.In("M"))
            { // 手入力は引当てしない
                return true;
            }
            // WStr selects Hiki rows whose PICKKU is 12 or 13 and whose FROMPS ends in H. With the
            // seiban or rireki option on, every such code flagged DOSEIBAN 1, 2 or 4 or DORIREKIKO
            // 1 is reported as one list, and the report does not stop the method.
            string WStr = Sql.MakePOrderEStr(Mrc.POrder, Mrc.PEda) + Sql.AndPlus(wc) + " and PICKKU in (12,13) and FROMPS like " + Sql.QuoteValue("%H");
            string qs = "Select distinct CODE from " + AppStartup.HikiTbl + " where " + WStr;
            string ordbystr = "";
            if (AppStartup.Opt.Seiban || AppStartup.Opt.Rireki)
            {
                if (hikiCodes.GetSQL(qs + " and (DOSEIBAN in(1,2,4)" + "  or DORIREKIKO=1 )", false, null))
                {
                    string uc = MessageTranslator.TransMsg(1348);
                    // The do-while is valid because GetSQL returned true, so the first code is
                    // already current. DelLastComma then strips the comma added after the last
                    // code.
                    do
                    {
                        uc = uc.AddStr(hikiCodes.Code + ",");
                    } while (hikiCodes.Next());
                    uc = Util.DelLastComma(uc);
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(35450) + "\r\n" + MessageTranslator.TransMsg(34606) + "\r\n" + uc);
                }
            }
            if (AppStartup.Opt.Seiban && Settings.HikiateKoSlip)
            {
                // 工程実績→資材引当
                if (dataSource == null) dataSource = new AllocationManager(Settings);
                // The PDATE of the slip with Mrc's own KBan is passed to HikiateKoSlip. dataSource
                // is created on first use and kept in the field for later calls.
                string kdate = Sql.GetStr("Select PDATE from " + AppStartup.SlipTbl + " where " + Sql.MakePOrderEKStr(Mrc.POrder, Mrc.PEda, Mrc.KBan));
                dataSource.HikiateKoSlip(kdate, true, Mrc.POrder, Mrc.PEda);
            }
            // The grouping below detects a new group only by comparing each row's key with the
            // previous one. Rows of one CODE, or one CODE and KEDA, must therefore arrive
            // together. Under TDMode.MinusJitu each group is walked in descending HID order.
            if (Settings.RirekiHikiateByKeshikomi && Mrc.DoRirekiOya == 1)
            {
                ordbystr = " order by CODE,HID";
                if (DMode == TDMode.MinusJitu) ordbystr = " order by CODE,HID desc";
                if (Settings.MakeHikiByEachPrtsData)
                {
                    ordbystr = " order by CODE,KEDA,HID";
                    if (DMode == TDMode.MinusJitu) ordbystr = " order by CODE,KEDA,HID desc";
                }
            }
            // When the order has no Hiki rows at all, the else branch at the end runs instead of
            // the loop.
            if (UAct_HikiData.GetSQL("select * from " + AppStartup.HikiTbl + " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + Sql.AndPlus(wc) + ordbystr, false, null))
            {
                // A continue inside this do-while jumps to the Next() test, so a skipped row moves
                // on to the following Hiki row without writing anything.
                do
                {
                    // HikiRc holds the current row through All. Later code reads both HikiRc and
                    // UAct_HikiData fields such as KeyVolume and ActualQuantity.
                    HikiRc = UAct_HikiData.All;
                    t.Clear(); Msg = "";
                    t.POrder = Mrc.POrder; t.PEda = Mrc.PEda; t.Code = HikiRc.Code; t.Bumo = HikiRc.Bumo;
                    t.Bun = Mrc.Bun; t.AKubu = Mrc.AKubu; t.AKubu2 = Mrc.AKubu2; t.WCode = Mrc.WCode;
                    t.FDate = Mrc.FDate; t.FTime = Mrc.FTime; t.OyaCode = Mrc.Code; t.HID = HikiRc.HID;
                    t.KEda = HikiRc.KEda;
                    // lots and lotsFlag are fetched once per row for its code and bumo, and are
                    // handed to every Sql.UseHikiVol call for this row.
                    decimal lots = Sql.GetHikiLotsFloat(t.Code, t.Bumo, out bool lotsFlag);
                    // The grouping applies only when RirekiHikiateByKeshikomi is on, the child's
                    // DoRirekiKo and Mrc's DoRirekiOya are both 1, and the child's DoSeiban is 0.
                    // The same test recurs for Jitu and Jitu0 below.
                    if ((Settings.RirekiHikiateByKeshikomi && UAct_HikiData.DoRirekiKo == 1
                        && Mrc.DoRirekiOya == 1
                        && UAct_HikiData.DoSeiban == 0))
                    {
                        string sikibetu = HikiRc.Code;
                        if (Settings.MakeHikiByEachPrtsData)
                        {
                            sikibetu = sikibetu + Util.ConvS(HikiRc.KEda, false);
                        }
                        // Only the first row of a new group computes the group totals. OyaKvol 0
                        // is refused here because it is the divisor for orgjitu.
                        if (Hikimotosikibetu != sikibetu)
                        {
                            if (OyaKvol == 0)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(43782) + "\r\n" +
                                    MessageTranslator.TransMsg(352) + Mrc.POrder + MessageTranslator.TransMsg(2) + Mrc.PEda +
                                    MessageTranslator.TransMsg(29915) + Mrc.KBan +
                                  MessageTranslator.TransMsg(3) + Mrc.Bun +
                                   MessageTranslator.TransMsg(118) + Mrc.Code);
                                success = false;
                                aborted = true;
                                break;
                            }
                            Hikimotosikibetu = sikibetu;
                            var sikibetus = "";
                            if (Settings.MakeHikiByEachPrtsData)
                            {
                                sikibetus = " and KEDA=" + HikiRc.KEda;
                            }
                            // sumhiki totals KVOL over the order's Hiki rows with this code,
                            // narrowed to the KEDA when MakeHikiByEachPrtsData is on.
                            var sumhiki = Sql.GetDcm("select sum(KVOL) from " + AppStartup.HikiTbl + " where PORDER=" + Sql.QuoteValue(Mrc.POrder)
                                + " and PEDA=" + Mrc.PEda + " and CODE=" + Sql.QuoteValue(t.Code) + sikibetus);
                            // 親実績数
                            orgjitu = sumhiki / OyaKvol * Mrc.Jitu;
                            // vol is chosen by HIKIKU. 0 and 7 use Jitu0, plus FuryouVol under
                            // HikiDefectiveProduct; 1 uses Jitu; 8 uses 0. Any other value leaves
                            // vol as the previous row left it, initially 0.
                            int hhh = HikiRc.HikiKu;
                            switch (hhh)
                            {
                                case 0: case 7:
                                    vol = Mrc.Jitu0;
                                    if (AppStartup.Network.HikiDefectiveProduct)
                                    {
                                        vol += Mrc.FuryouVol;
                                    }
                                    break;
                                case 1: vol = Mrc.Jitu; break;
                                case 8: vol = 0; break;
                            }
                            // voll is the group quantity from Sql.UseHikiVol with sumhiki as the
                            // planned amount. Like orgjitu, it is carried over the later rows of
                            // the group.
                            voll = Sql.UseHikiVol(OyaKvol, sumhiki, vol, lots, lotsFlag);
                            // hikiCount counts the group's other rows, and later rows decrement
                            // it. A group of three therefore sees 2, 1 and 0, and the row that
                            // sees 0 takes voll itself as Jitu0.
                            hikiCount = Sql.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + " and CODE=" + Sql.QuoteValue(t.Code) + " and " + Sql.NotEqOrNull("HID", t.HID.ToString()) + Sql.AndPlus(wc) + sikibetus);
                        }
                        else
                        {
                            hikiCount--;
                            if (DMode == TDMode.MinusJitu)
                            {
                                // On later rows of a group, a row is skipped when both remaining
                                // quantities have the wrong sign for Mrc. Under TDMode.MinusJitu
                                // that means orgjitu and voll both 0 or more while Mrc is
                                // negative. Otherwise it means both 0 or less while Mrc is
                                // positive.
                                if ((Mrc.Jitu < 0 || Mrc.Jitu0 < 0) && (orgjitu >= 0 && voll >= 0))
                                {
                                    continue;
                                }
                            }
                            else if ((Mrc.Jitu > 0 || Mrc.Jitu0 > 0) && (orgjitu <= 0 && voll <= 0))
                            {
                                continue;
                            }
                        }
                        // Under TDMode.MinusJitu a row needs TJitu above 0; in other modes it
                        // needs KVol above TJitu. Rows without that quantity write nothing.
                        if (DMode == TDMode.MinusJitu)
                        {
                            if (HikiRc.TJitu <= 0) continue;
                        }
                        else if (HikiRc.KVol - HikiRc.TJitu <= 0) continue;
                    }
                    if (AppStartup.Opt.Rireki)
                    {
                        // manuHiki is DoRirekiKo squared, so 0 stays 0, 1 stays 1 and 2 becomes 4.
                        // Later steps may overwrite it.
                        t.manuHiki = HikiRc.DoRirekiKo * HikiRc.DoRirekiKo;
                        t.DoRirekiKo = HikiRc.DoRirekiKo;
                    }
                    else
                    {
                        t.manuHiki = 0;
                        t.DoRirekiKo = 0;
                    }
                    if (AppStartup.Opt.Seiban) t.DoSeiban = HikiRc.DoSeiban; else t.DoSeiban = 0;
                    // Once OyaTJitu has reached OyaKvol within Settings.Gosa, the row takes all of
                    // KeyVolume less ActualQuantity. For example, OyaKvol 100, OyaTJitu 99.995 and
                    // Gosa 0.01 give -0.005, which is above -0.01. Otherwise the share is bounded
                    // by that remainder through Util.Small, or through Util.Large when KVol is 0
                    // or negative.
                    if (OyaTJitu - OyaKvol > -Settings.Gosa)
                        t.Jitu = (UAct_HikiData.KeyVolume - UAct_HikiData.ActualQuantity);
                    else if (HikiRc.KVol > 0)
                    {
                        if (Settings.RirekiHikiateByKeshikomi && UAct_HikiData.DoRirekiKo == 1
                            && Mrc.DoRirekiOya == 1
                            && UAct_HikiData.DoSeiban == 0)
                        {
                            t.Jitu = (Util.Small(orgjitu, UAct_HikiData.KeyVolume - UAct_HikiData.ActualQuantity));
                        }
                        else t.Jitu = (Util.Small(Sql.UseHikiVol(OyaKvol, HikiRc.KVol, Mrc.Jitu, lots, lotsFlag), UAct_HikiData.KeyVolume - UAct_HikiData.ActualQuantity));
                    }
                    else t.Jitu = (Util.Large(Sql.UseHikiVol(OyaKvol, HikiRc.KVol, Mrc.Jitu, lots, lotsFlag), UAct_HikiData.KeyVolume - UAct_HikiData.ActualQuantity));
                    // The item lookup supplies MinasiKubu and MinZaik for the stock rules below.
                    // When it fails, an error is reported but the row still goes on to the limit
                    // check and the insert steps.
                    if (BUBeNFUj.FindCodeBumoFH("OYAK,MINASIKUBU,MINZAIK", HikiRc.Code, HikiRc.Bumo))
                    {
                        // && binds tighter than ||. This branch is taken when the row has no
                        // iPOrder, or when it is a temp_fbs_SeibanSet row with iBun 0. Rows with
                        // an iPOrder and any other case take the else branch.
                        if (HikiRc.iPOrder.isNull() || HikiRc.DoSeiban.In(AppGlobals.temp_fbs_SeibanSet) && HikiRc.iBun == 0)
                        {
                            #region 字口違い対応
                            if (HikiRc.DoSeiban.In(AppGlobals.temp_fbs_SeibanSet) && HikiRc.iPOrder.isNotNull())
                            {
                                t.iPOrder = HikiRc.iPOrder;
                                t.iEda = HikiRc.iEda; t.iBun = HikiRc.iBun;
                            }
                            #endregion
                            // MyVol is Mrc.Jitu0, plus FuryouVol under HikiDefectiveProduct, and
                            // is the base quantity for HIKIKU 0 and 7.
                            var MyVol = Mrc.Jitu0;
                            if (AppStartup.Network.HikiDefectiveProduct)
                            {
                                MyVol = Mrc.Jitu0 + Mrc.FuryouVol;
                            }
                            // After completion and with a nonzero t.Jitu, Jitu0 follows Jitu. For
                            // HIKIKU 0 and 7 it is scaled by Sql.UseHikiVol from Mrc.Jitu to MyVol
                            // unless SeibHku is 1. HIKIKU 1 copies Jitu, and 8 and 9 give 0.
                            if (OyaTJitu - OyaKvol > -Settings.Gosa && Math.Abs(t.Jitu) > Settings.Gosa)
                            {
                                switch (HikiRc.HikiKu)
                                {
                                    case 0: case 7:
                                        if (HikiRc.SeibHku == 1) t.Jitu0 = t.Jitu;
                                        else t.Jitu0 = Sql.UseHikiVol(Mrc.Jitu, MyVol, t.Jitu, lots, lotsFlag);
                                        break;
                                    case 1: t.Jitu0 = t.Jitu; break;
                                    case 8: case 9: t.Jitu0 = 0; break;
                                }
                            }
                            else
                            {
                                switch (HikiRc.HikiKu)
                                {
                                    case 0: case 7:
                                        vol = MyVol; break;
                                    case 1: vol = Mrc.Jitu; break;
                                    case 8: case 9: vol = 0; break;
                                }
                                // In the grouping, Jitu0 is bounded by voll while later rows
                                // remain, and the last row of the group takes voll itself. Other
                                // rows get their share of vol.
                                if (Settings.RirekiHikiateByKeshikomi && UAct_HikiData.DoRirekiKo == 1
                                                && Mrc.DoRirekiOya == 1
                                                && UAct_HikiData.DoSeiban == 0)
                                {
                                    if (hikiCount > 0)
                                        t.Jitu0 = (Util.Small(t.Jitu, voll));
                                    else t.Jitu0 = voll;
                                }
                                else t.Jitu0 = Sql.UseHikiVol(OyaKvol, HikiRc.KVol, vol, lots, lotsFlag);
                            }
                        }
                        else
                        {
                            // S and P copy the row's i keys. SP and PP use this order's own keys
                            // instead, take iBun from the PAct row matching the HID, the i keys,
                            // the first letter of FROMPS and FROMHR H, and then act as P. Any
                            // other fromPS leaves t.fromPS as Clear left it, so no HOKAN is read.
                            if (HikiRc.fromPS.In("S", "P"))
                            {
                                t.iPOrder = HikiRc.iPOrder; t.iEda = HikiRc.iEda; t.iBun = HikiRc.iBun;
                                t.fromPS = HikiRc.fromPS;
                            }
                            else if (HikiRc.fromPS.In("SP", "PP"))
                            {
                                t.iPOrder = HikiRc.POrder; t.iEda = HikiRc.PEda;
                                string ps = HikiRc.fromPS.Substr(0, 1);
                                t.iBun = Sql.GetInt("Select BUN from " + AppStartup.PActTbl
                                    + " where HID=" + Util.ConvS(HikiRc.HID, false) + " and IPORDER=" + Sql.QuoteValue(HikiRc.iPOrder)
                                    + " and IEDA=" + Util.ConvS(HikiRc.iEda, false) + " and IBUN=" + Util.ConvS(HikiRc.iBun, false) + " and FROMPS=" + Sql.QuoteValue(ps) + " and FROMHR=" + Sql.QuoteValue("H"));
                                t.fromPS = "P";
                            }
                            switch (t.fromPS)
                            {
                                case "S": t.Hokan = Sql.GetStr("Select HOKAN from " + AppStartup.SActTbl
                                    + " where " + Sql.MakePOrderEKBStr(t.iPOrder, t.iEda, 0, t.iBun)); break;
                                case "P": t.Hokan = Sql.GetStr("Select HOKAN from " + AppStartup.PActTbl
                                    + " where " + Sql.MakePOrderEBStr(t.iPOrder, t.iEda, t.iBun)); break;
                            }
                            // manuHiki is kept only when RirekiShowHikimoto is on outside
                            // TextReadWrite mode; otherwise it is cleared.
                            if (!Settings.RirekiShowHikimoto || AppGlobals.TextReadWrite)
                            {
                                t.manuHiki = 0;
                            }

                            // These rows take their full KVol for HIKIKU 0, 1 and 7 rather than a
                            // share of Mrc's quantities. HIKIKU 8 and 9 take 0.
                            switch (HikiRc.HikiKu)
                            {
                                case 0: case 1: case 7:
                                    t.Jitu0 = HikiRc.KVol; break;
                                case 8: case 9:
                                    t.Jitu0 = 0; break;
                            }
                        }
                        // HIKIKU 7 always sets manuHiki 3. Outside TextReadWrite mode it raises
                        // the panel flag; inside it sets hiki1, which counts the same way in the
                        // return value.
                        if (HikiRc.HikiKu == 7)
                        {
                            t.manuHiki = 3;
                            if (!AppGlobals.TextReadWrite) isShowHikiPnl = true;
                            else hiki1 = true;
                        }
                    }
                    else { AppStartup.Err.Exit(MessageTranslator.TransMsg(31581) + HikiRc.POrder + ":" + HikiRc.Code); }

                    #region 資材の取り置きの上限下限
                    // The limit check adds this record's Jitu and Jitu0 to the totals already held
                    // by H rows of the same HID under other Bun values, so the current Bun is not
                    // counted twice. Results 1 and -1 differ only in their message, and both act
                    // only under HikiLimitCancelInput: they abort in TextReadWrite mode and
                    // otherwise set manuHiki 3 and raise the panel.
                    if (IsTargetToChkHikiLimit(ref sDate, t.Code, t.Bumo))
                    {
                        switch (ChkHikiLimit(sDate, t.Jitu + Sql.GetDcm("Select sum(JITU)  from " + AppStartup.HActTbl + " where PORDER=" + Sql.QuoteValue(t.POrder) + " and PEDA=" + t.PEda + " and " + AppStartup.LedgerDb.NotEqOrNull("BUN", t.Bun.ToString()) + " and HID=" + t.HID)
                            , t.Jitu0 + Sql.GetDcm("Select sum(JITU0) from " + AppStartup.HActTbl + " where PORDER=" + Sql.QuoteValue(t.POrder) + " and PEDA=" + t.PEda + " and " + AppStartup.LedgerDb.NotEqOrNull("BUN", t.Bun.ToString()) + " and HID=" + t.HID)
                            , t.AKubu, new string[] { "I", "L" }))
                        {
                            case 1:
                                if (Settings.HikiLimitCancelInput)
                                {
                                    if (AppGlobals.TextReadWrite)
                                    {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(40430) + " " +
                                                MessageTranslator.TransMsg(352) + t.POrder + " " +
                                              MessageTranslator.TransMsg(56) + t.PEda + " " +
                                              MessageTranslator.TransMsg(8773) + t.Bun + " " + MessageTranslator.TransMsg(1357)
                                              + t.Code);
                                        success = false;
                                        aborted = true;
                                    }
                                    else
                                    {
                                        t.manuHiki = 3;
                                        isShowHikiPnl = true;
                                    }
                                }
                                break;
                            case -1:
                                if (Settings.HikiLimitCancelInput)
                                {
                                    if (AppGlobals.TextReadWrite)
                                    {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(40431) + " " +
                                               MessageTranslator.TransMsg(352) + t.POrder + " " +
                                              MessageTranslator.TransMsg(56) + t.PEda + " " +
                                              MessageTranslator.TransMsg(8773) + t.Bun + " " + MessageTranslator.TransMsg(1357)
                                              + t.Code);
                                        success = false;
                                        aborted = true;
                                    }
                                    else
                                    {
                                        t.manuHiki = 3;
                                        isShowHikiPnl = true;
                                    }
                                }
                                break;
                        }
                    }
                    #endregion
                    // The abort test sits after the limit check, so a refused row gets no TJITU
                    // update and no insert.
                    if (aborted) break;
                    if (AKubu == "I" || HikiRc.HikiKu == 9)
                    {
                        Sql.ExeSQL("update " + AppStartup.HikiTbl + " Set TJITU="
                               + Sql.SQL.Case(""
                              , " when ((" + UAct_HikiData.KeyVolume + ">0 and TJITU + " + Sql.ParenthesizeNumber(t.Jitu) + "<=0) or (" + UAct_HikiData.KeyVolume + "<0 and TJITU + " + Sql.ParenthesizeNumber(t.Jitu) + ">=0)) then 0"
                              + " when ABS(" + UAct_HikiData.KeyVolume + ")<ABS(TJITU+" + Sql.ParenthesizeNumber(t.Jitu)
                              + ") then " + UAct_HikiData.KeyVolume, "TJITU+" + Sql.ParenthesizeNumber(t.Jitu))
                           + ",IDATE="
                                        + Sql.QuoteValue(AppGlobals.Today19S) + Sql.SetInputDate() + " where HID="
                                                                        + UAct_HikiData.HID);
                        if (AKubu == "I")
                        {
                            MentKariUVolOnAKubuI(HikiRc, t.Jitu, false);
                        }
                    }
                    if (!(AKubu == "I" || AKubu == "L") && !(UAct_HikiData.HikiKu == 8 || UAct_HikiData.HikiKu == 9) && !AKubu.In("I", "L"))
                    {
                        if (DMode != TDMode.MinusJitu)
                        {
                            #region 字口違いで親が空っぽなのは取り込めない
                            // The report does not stop the row; it still goes on to Hikiate below.
                            if (UAct_HikiData.DoSeiban.In(AppGlobals.temp_fbs_SeibanSet) && UAct_HikiData.iPOrder.isNull() && UAct_HikiData.KeyVolume != 0)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35451) + "\r\n" +
                                    MessageTranslator.TransMsg(1348) + UAct_HikiData.Code + " " + MessageTranslator.TransMsg(8766) + UAct_HikiData.POrder +
                                    MessageTranslator.TransMsg(2) + UAct_HikiData.ProcessBranch + " HID=" + UAct_HikiData.HID);
                            }
                            #endregion
                            // Hikiate runs in two cases. The first is a rireki row with no
                            // iPOrder, when TextReadWrite is on or RirekiHikiateByManual is off,
                            // and RirekiHikiateAfterJituInpt allows it. The second is any
                            // temp_fbs_SeibanSet row. It receives t, orgjitu and voll by ref and
                            // may change all three.
                            if (t.DoRirekiKo == 1 && HikiRc.iPOrder.isNull()
                               && ((AppGlobals.TextReadWrite || !Settings.RirekiHikiateByManual)
                                       && (Settings.RirekiHikiateAfterJituInpt == 0
                                       || (Settings.RirekiHikiateAfterJituInpt == 1
                                       && t.DoRirekiKo != 2)))
                               || HikiRc.DoSeiban.In(AppGlobals.temp_fbs_SeibanSet))
                            {
                                if (Hikiate(ref t, HikiRc.Hokan, true, true, BUBeNFUj.ParentFlag, Mrc.FDate, sRc.PickKu,
                                    ref orgjitu, ref voll, hikiCount, HikiRc.DoFukusuu)
                                    == false)
                                {
                                    // When Hikiate fails but the record's positive Jitu0, with no
                                    // iPOrder, is already covered by MINASIZAIK on H rows of the
                                    // same Bun and code that have an IPORDER, the row counts as
                                    // made and is skipped without an insert.
                                    if (t.iPOrder.isNull() && t.Jitu0 > 0 && t.Jitu0 <= Sql.GetDcm("select sum(MINASIZAIK) from " + AppStartup.HActTbl
                                        + " where PORDER=" + Sql.QuoteValue(t.POrder) + " and PEDA=" + t.PEda + " and BUN=" + t.Bun
                                        + " and CODE=" + Sql.QuoteValue(t.Code) + " and " + Sql.IsNotNull("IPORDER", false)))
                                    {
                                        MadeHAct = true;
                                        t.Clear();
                                        continue;
                                    }
                                    Msg = HikiMsg.Invoke(HikiRc.DoSeiban, HikiRc.PickKu, HikiRc.PickVol);
                                    // Only the first failure prompts. In TextReadWrite mode it
                                    // cancels outright; otherwise MsgDlg returning true cancels.
                                    // Once a failure has been passed, hiki2 stays true, which
                                    // suppresses later prompts and can force the panel below.
                                    if (hiki2 == false)
                                    {
                                        if (AppGlobals.TextReadWrite | isPickWarning || this.Util.MsgDlg(Msg))
                                        {
                                            success = false;
                                            if (AppGlobals.TextReadWrite | isPickWarning)
                                            {
                                                AppStartup.Err.CancelProc(Msg);
                                            }
                                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                            aborted = true;
                                            break;
                                        }
                                    }
                                    hiki2 = true;
                                }
                            }
                        }
                        // prtsFuryou only ever turns true. Once a PrtsTbl row with FURYOU is
                        // found, later rows skip the query and keep raising the panel.
                        if (!AppGlobals.TextReadWrite && Settings.PrtsFuryouShowHikimoto)
                        {
                            if (!prtsFuryou)
                            {
                                prtsFuryou = 0 < Sql.GetDcm("Select Sum(FURYOU) from " + AppStartup.PrtsTbl
                                    + " where CODE=" + Sql.QuoteValue(HikiRc.OyaCode)
                                    + " and KCODE=" + Sql.QuoteValue(HikiRc.Code) + " and " + Sql.MojiBumoAll("", Mrc.Bumo)
                                    + " and OPT=" + Sql.QuoteValue(HikiRc.Opt));
                            }
                            if (prtsFuryou)
                            {
                                isShowHikiPnl = true;
                            }
                        }
                        if (!AppGlobals.TextReadWrite)
                        {
                            // Outside TextReadWrite mode, RirekiShowHikimoto or an earlier Hikiate
                            // failure raises the panel when RirekiOyaMode is 1 or 2.
                            if ((Settings.RirekiShowHikimoto || hiki2)
                                && RirekiOyaMode.In(1, 2))
                            {
                                isShowHikiPnl = true;
                            }
                        }
                        // Under TDMode.MinusJitu, or under TDMode.Modi with a negative Jitu0 and
                        // an AkaMotoRc order, MakeHAct_Aka reworks t, orgjitu and voll by ref.
                        if (DMode == TDMode.MinusJitu ||
                            ((DMode == TDMode.Modi && Mrc.Jitu0 < 0 && AkaMotoRc.POrder.isNotNull())))
                        {
                            MakeHAct_Aka(ref t, Mrc, HikiRc.HikiKu, AkaMotoRc, ref orgjitu, ref voll);
                        }
                        // Without a HOKAN, rireki and seiban records read one from the matching
                        // SAct or PAct row. A record with neither fromPS value and a nonzero Jitu0
                        // raises the panel. RirekiHikiateType 2, or a lookup that found nothing,
                        // falls back to the Hiki row's HOKAN.
                        if (t.Hokan.isNullBumo())
                        {
                            if (t.DoRirekiKo == 1
                                && (Settings.RirekiHikiateAfterJituInpt == 0
                             || (Settings.RirekiHikiateAfterJituInpt == 1
                             && t.DoRirekiKo != 2))
                                || t.DoSeiban.In(AppGlobals.temp_fbs_SeibanSet))
                            {
                                if (t.fromPS == "S")
                                {
                                    t.Hokan = Sql.GetStr("Select HOKAN from " + AppStartup.SActTbl + " where PORDER=" + Sql.QuoteValue(t.iPOrder) + " and PEDA=" + t.iEda + " and BUN=" + t.iBun);
                                }
                                else if (t.fromPS == "P")
                                {
                                    t.Hokan = Sql.GetStr("Select HOKAN from " + AppStartup.PActTbl + " where " + Sql.MakePOrderECodeBStr(t.iPOrder, t.iEda, t.Code, t.iBun));
                                }
                                else
                                {
                                    if (t.Jitu0 != 0) isShowHikiPnl = true;
                                }
                                if (Settings.RirekiHikiateType == 2 || t.Hokan.isNull())
                                    t.Hokan = UAct_HikiData.Hokan;
                                // With stock found and MinasiKubu 3 to 6, SetShortageStock fills
                                // t.MinasiZaik. For a record with no iPOrder and a positive Jitu0,
                                // that amount then comes off both Jitu and Jitu0, so 10, 10 and 3
                                // become 7 and 7.
                                if (UAct_ZaikData.FindZaikR(t.Code, t.Hokan, 9) && BUBeNFUj.MinasiKubu.In(3, 4, 5, 6))
                                {
                                    SetShortageStock(ref t, t.Jitu, t.Jitu0, UAct_ZaikData.StockQuantity2, UAct_ZaikData.MinasiZaik, vol, BUBeNFUj.MinasiKubu, UAct_HikiData);
                                    if (t.iPOrder.isNull() && t.Jitu0 > 0 && t.MinasiZaik > 0)
                                    {
                                        t.Jitu = t.Jitu - t.MinasiZaik;
                                        t.Jitu0 = t.Jitu0 - t.MinasiZaik;
                                    }
                                }
                            }
                            else
                            {
                                // zf records whether stock exists for the code under the Hiki
                                // row's HOKAN, and it gates both the MinasiZaik rules and the
                                // messages below.
                                if (UAct_HikiData.Hokan.isNotNullBumo())
                                {
                                    t.Hokan = UAct_HikiData.Hokan;
                                    var zf = UAct_ZaikData.FindZaik(t.Code, t.Hokan, 9);
                                    if (zf && BUBeNFUj.MinasiKubu.In(3, 4, 5, 6))
                                    {
                                        // For HIKIKU 1 with a nonzero stock MinasiZaik, a
                                        // shortfall even after adding MinasiZaik sets manuHiki 3.
                                        // A negative stock value is copied as is. Otherwise only
                                        // the part of Jitu0 above StockQuantity2 less MinZaik
                                        // moves over: stock 50, MinZaik 10, Jitu0 45 and
                                        // MinasiZaik 8 give a shortfall of 5, which goes with 8 to
                                        // Util.Small, and Jitu0 drops by the result.
                                        if (UAct_HikiData.HikiKu == 1)
                                        {
                                            if (UAct_ZaikData.MinasiZaik != 0)
                                            {
                                                if (UAct_ZaikData.StockQuantity2 - BUBeNFUj.MinZaik + UAct_ZaikData.MinasiZaik < t.Jitu0)
                                                {
                                                    t.manuHiki = 3; isShowHikiPnl = true;
                                                }
                                                if (UAct_ZaikData.MinasiZaik < 0)
                                                {
                                                    t.MinasiZaik = UAct_ZaikData.MinasiZaik;
                                                }
                                                else if (UAct_ZaikData.StockQuantity2 - BUBeNFUj.MinZaik < t.Jitu0)
                                                {
                                                    t.MinasiZaik = Util.Small(t.Jitu0 - (UAct_ZaikData.StockQuantity2 - BUBeNFUj.MinZaik), UAct_ZaikData.MinasiZaik);
                                                    t.Jitu0 = t.Jitu0 - t.MinasiZaik;
                                                }
                                            }
                                        }
                                        else if (UAct_HikiData.ActualQuantity + t.Jitu == UAct_HikiData.KeyVolume)
                                        {
                                            t.MinasiZaik = UAct_ZaikData.MinasiZaik;
                                        }
                                        else if (t.Jitu > t.Jitu0)
                                        {
                                            if (BUBeNFUj.MinasiKubu.In(3, 4, 6))
                                            {
                                                if (BUBeNFUj.MinasiKubu == 3)
                                                {
                                                    t.MinasiZaik = Util.Small(t.Jitu - t.Jitu0, UAct_ZaikData.MinasiZaik);
                                                }
                                                else
                                                {
                                                    t.MinasiZaik = t.Jitu - t.Jitu0;
                                                }
                                            }
                                        }
                                        else if (t.Jitu < t.Jitu0)
                                        {
                                            if (BUBeNFUj.MinasiKubu.In(4, 5, 6))
                                            {
                                                if (BUBeNFUj.MinasiKubu == 5)
                                                {
                                                    t.MinasiZaik = Util.Large(t.Jitu - t.Jitu0, UAct_ZaikData.MinasiZaik);
                                                }
                                                else
                                                {
                                                    t.MinasiZaik = t.Jitu - t.Jitu0;
                                                }
                                            }
                                        }
                                    }
                                    // Outside TextReadWrite mode, a missing stock row sets
                                    // manuHiki 2 and raises the panel. An error is reported first
                                    // when the code has no stock outside cDefBumo at all.
                                    if (!(AppGlobals.TextReadWrite))
                                    {
                                        if (!zf)
                                        {
                                            if (Sql.GetInt(" select count(CODE)  from " + AppStartup.ZaikTbl + " where  HOKAN <> " + Sql.QuoteValue(AppGlobals.cDefBumo) + " and CODE = " + Sql.QuoteValue(t.Code)) == 0)
                                            {
                                                AppStartup.Err.Exit(MessageTranslator.TransMsg(41594) + t.Code + MessageTranslator.TransMsg(39903) + t.OyaCode);
                                            }
                                            t.manuHiki = 2; isShowHikiPnl = true;
                                        }
                                        else
                                        {
                                            // This block runs only outside TextReadWrite mode, so
                                            // the messages below go to MsgS unless IkkatuMode is
                                            // on, in which case they go to Err.Exit. Msg1 adds a
                                            // line only outside IkkatuMode.
                                            if (IkkatuMode) Msg1 = ""; else Msg1 = "\r\n" + MessageTranslator.TransMsg(6727);
                                            // A mismatch between the row's Hand and the stock's
                                            // ExclusionFlag is reported and raises the panel. The
                                            // mismatch is Hand 0 against flag 1, or Hand 1 against
                                            // flag 0. manuHiki becomes 2 only if it is still 0, so
                                            // an earlier 3 is kept.
                                            if (HikiRc.Hand == 0 && UAct_ZaikData.ExclusionFlag == 1)
                                            {
                                                Msg2 = MessageTranslator.TransMsg(17463) + Msg1 + "\r\n"
                                                    + MessageTranslator.TransMsg(395) + t.Code + MessageTranslator.TransMsg(18) + t.Hokan;
                                                if (AppGlobals.TextReadWrite || !IkkatuMode) this.Util.MsgS(Msg2);
                                                else AppStartup.Err.Exit(Msg2);
                                                if (t.manuHiki == 0)
                                                {
                                                    t.manuHiki = 2;
                                                }
                                                isShowHikiPnl = true;
                                            }
                                            if (HikiRc.Hand == 1 && UAct_ZaikData.ExclusionFlag == 0)
                                            {
                                                Msg2 = MessageTranslator.TransMsg(17464) + Msg1 + "\r\n"
                                                    + MessageTranslator.TransMsg(395) + t.Code + MessageTranslator.TransMsg(18) + t.Hokan;
                                                if (AppGlobals.TextReadWrite || !IkkatuMode) this.Util.MsgS(Msg2);
                                                else AppStartup.Err.Exit(Msg2);
                                                if (t.manuHiki == 0)
                                                {
                                                    t.manuHiki = 2;
                                                }
                                                isShowHikiPnl = true;
                                            }

                                            // When MinusShowHikimoto is on and UseRemoteAct is
                                            // off, stock that would fall below zero by more than
                                            // Gosa after Jitu0 raises the panel.
                                            if (Settings.MinusShowHikimoto && !Settings.UseRemoteAct && UAct_ZaikData.StockQuantity2 - t.Jitu0 < -Settings.Gosa)
                                            {
                                                if (t.manuHiki == 0)
                                                {
                                                    t.manuHiki = 2;
                                                }
                                                isShowHikiPnl = true;
                                            }
                                        }
                                        // For DoMultiplicity values in NotNextBumoSet, the panel
                                        // is raised when FindOneZaikHokan returns false for the
                                        // code.
                                        if (Settings.HukusuuShowHikimoto && !Settings.UseRemoteAct && UAct_HikiData.DoMultiplicity.In(AppGlobals.NotNextBumoSet)
                                            && !UAct_ZaikData.FindOneZaikHokan(t.Code, ref Msg, 9))
                                        {
                                            if (t.manuHiki == 0)
                                            {
                                                t.manuHiki = 2;
                                            }
                                            isShowHikiPnl = true;
                                        }
                                    }
                                    // When NoInputHikiZaikBelow0 is on, stock below Jitu0 is
                                    // refused unless a panel is going to be shown. When IkkatuMode
                                    // runs outside TextReadWrite mode the refusal applies
                                    // regardless, and the refusal stops the loop.
                                    if (zf && Settings.NoInputHikiZaikBelow0
                                        && UAct_ZaikData.StockQuantity2 < t.Jitu0
                                        && !((isShowHikiPnl || ((AlwaysShowHikiPnl || (Settings.FuryouShowHikimoto && Mrc.FuryouVol != 0)) && !AppGlobals.TextReadWrite))
                                            && !(!AppGlobals.TextReadWrite & IkkatuMode)))
                                    {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(19813) + "\r\n"
                                        + MessageTranslator.TransMsg(19789) + "\r\n"
                                        + MessageTranslator.TransMsg(395) + t.Code + " " + MessageTranslator.TransMsg(396) + t.Hokan);
                                        success = false;
                                        aborted = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    // A Hiki row without a HOKAN raises the panel.
                                    isShowHikiPnl = true;
                                }
                            }
                        }
                        // In every mode, a code with no HOKAN and no stock outside cDefBumo is
                        // reported, but the record is still inserted.
                        if (t.Hokan.isNullBumo() && Sql.GetInt(" select count(CODE)  from " + AppStartup.ZaikTbl + " where  HOKAN <> " + Sql.QuoteValue(AppGlobals.cDefBumo) + " and CODE = " + Sql.QuoteValue(t.Code)) == 0)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(41595) + t.Code);
                        }
                        // For huti 1 and rireki children under the same automatic conditions, a
                        // record still lacking an iPOrder but holding a nonzero Jitu0 gets the
                        // same single prompt as a failed Hikiate. The two share hiki2.
                        if (huti == 1 && t.DoRirekiKo == 1)
                        {

                            if ((AppGlobals.TextReadWrite || !Settings.RirekiHikiateByManual) && (Settings.RirekiHikiateAfterJituInpt == 0 || (Settings.RirekiHikiateAfterJituInpt == 1 && t.DoRirekiKo != 2))
                            )
                            {
                                if (t.iPOrder.isNull() && t.Jitu0 != 0)
                                {
                                    Msg = HikiMsg.Invoke(t.DoSeiban, 0, 0);
                                    if (hiki2 == false)
                                    {
                                        if (AppGlobals.TextReadWrite | isPickWarning || this.Util.MsgDlg(Msg))
                                        {
                                            success = false;
                                            if (AppGlobals.TextReadWrite | isPickWarning)
                                            {
                                                AppStartup.Err.Exit(Msg);
                                            }
                                            aborted = true;
                                            break;
                                        }
                                    }
                                    hiki2 = true;
                                }
                            }
                        }
                        // AID comes from Code.GetMaxID on the HAct table immediately before each
                        // insert.
                        t.AID = Code.GetMaxID(AppStartup.HActTbl);
                        if (UAct_HActData.Insert(t, DMode))
                        {
                            // In TextReadWrite mode, MadeHAct is set only by a record with a
                            // nonzero quantity, or by a HIKIKU 7 record when no undated
                            // zero-quantity H rows with a nonzero KVOL remain for this Bun and
                            // WCODE. Outside that mode, any insert sets it. Once true, it stays
                            // true.
                            if (AppGlobals.TextReadWrite) MadeHAct = MadeHAct || t.Jitu != 0 || t.Jitu0 != 0 || (HikiRc.HikiKu == 7
                                && Sql.GetInt("select count(HID) from " + AppStartup.HActTbl + " where " + Sql.IsNull("IDATE")
                                + " and JITU=0 and JITU0=0 and PORDER=" + Sql.QuoteValue(t.POrder) + " and PEDA=" + t.PEda + " and BUN=" + t.Bun + " and WCODE=" + Sql.QuoteValue(t.WCode)
                                + " and 0<>" + "(Select KVOL from " + AppStartup.HikiTbl + " where HID=" + AppStartup.HActTbl + ".HID)") == 0);
                            else
                                MadeHAct = true;
                            // writea limits the key comparison to the first successful insert. A
                            // mismatch clears success but lets the loop continue.
                            if (writea == true)
                            {
                                writea = false;
                                if (t.POrder != Mrc.POrder || t.PEda != Mrc.PEda)
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(17221) + "\r\n"
                                        + MessageTranslator.TransMsg(17222) + Mrc.POrder + MessageTranslator.TransMsg(2) + Mrc.PEda + "\r\n"
                                        + MessageTranslator.TransMsg(17223) + UAct_HActData.POrder + MessageTranslator.TransMsg(2) + UAct_HActData.ProcessBranch);
                                    success = false;
                                }
                            }
                        }
                        else
                        {
                            // A failed insert stops the loop and also skips the stock check after
                            // it.
                            success = false;
                            aborted = true;
                            break;
                        }
                    }

                }
                while (UAct_HikiData.Next());
                // && binds tighter than ||, so the check runs for huti 1 with no pending panel, or
                // for huti 2, and only when nothing aborted. It compares ZAIK with the undated
                // JITU0 totals of this Bun's DORIREKIKO 1 rows per code and HOKAN. The query runs
                // before the setting is tested, and rows are reported only under
                // NoInputHikiZaikBelow0.
                if (!aborted && (!isShowHikiPnl && huti == 1 || huti == 2))
                {
                    if (BUBeUDbi.GetSQL("Select z.CODE,z.HOKAN,z.ZAIK,h.VOL from " + AppStartup.ZaikTbl
                                           + " z,(Select CODE,HOKAN,sum(JITU0) as VOL from " + AppStartup.HActTbl
                                                            + " where " + Sql.IsNull("IDATE")
                                                            + " and PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + " and BUN=" + Mrc.Bun
                                                            + " and DORIREKIKO=1 Group by CODE,HOKAN) h  where z.CODE=h.CODE and z.HOKAN=h.HOKAN and ZAIK<VOL", false, null) && Settings.NoInputHikiZaikBelow0)
                    {
                        // mm collects one line per returned row, and the count in the message
                        // comes from RecordCount.
                        var mm = "";
                        do
                        {
                            mm = mm + "\r\n" + MessageTranslator.TransMsg(1612) + BUBeUDbi.Code + MessageTranslator.TransMsg(8762) + BUBeUDbi.Hokan
                             + MessageTranslator.TransMsg(12442) + Util.ConvS(BUBeUDbi.StockQuantity2, false)
                             + MessageTranslator.TransMsg(12961) + Util.ConvS(BUBeUDbi.Volume2, false);
                        } while (BUBeUDbi.Next());
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(14706) + MessageTranslator.TransMsg(10553) + BUBeUDbi.RecordCount + "\r\n" + MessageTranslator.TransMsg(19789) + "\r\n" + MessageTranslator.TransMsg(21711) + mm);
                        success = false;

                    }
                }
            }
            else if (Settings.DoHikiCheck)
            {
                #region チェック
                // With no Hiki rows, item data is reloaded only when it belongs to another code.
                // The warning needs ParentFlag below 255, NoKanri 0, DoMultiplicity 0, a DoSeiban
                // in f0_SeibanSet, and at least one PrtsTbl row whose part and child item both
                // have NOKANRI 0 or 1.
                if (UAct_ItemData.Code != Mrc.Code)
                    UAct_ItemData.FindCodeBumoH(Mrc.Code, Mrc.Bumo, true);
                if ((UAct_ItemData.ParentFlag < 255 && UAct_ItemData.NoKanri == 0 && UAct_ItemData.DoMultiplicity == 0
                    && Mrc.DoSeiban.In(AppGlobals.f0_SeibanSet)
                    && 0 < Sql.GetInt("Select count(p.CODE) from " + AppStartup.PrtsTbl + " p," + AppStartup.ItemTbl
                    + " i where p.CODE=" + Sql.QuoteValue(Mrc.Code) + " and " + Sql.MojiBumoAll("p.", Mrc.Bumo)
                               + " and p.NOKANRI in (0,1) and p.KCODE=i.CODE and i.NOKANRI in (0,1)")))
                {
                    Msg = MessageTranslator.TransMsg(12919) + "\r\n" +
                        MessageTranslator.TransMsg(352) + Mrc.POrder + "   " + MessageTranslator.TransMsg(56) + Mrc.PEda +
                        "\r\n" + MessageTranslator.TransMsg(40432);
                    // IkkatuMode, AutoTask and TextReadWrite runs only log the warning. Otherwise
                    // MsgDlg returning false stops the entry with success false.
                    if (IkkatuMode || AppGlobals.AutoTask.On || AppGlobals.TextReadWrite)
                    {
                        AppStartup.Log.Write(1, Msg, true);
                    }
                    else
                    {
                        if (this.Util.MsgDlg(Msg + "\r\n\r\n" + MessageTranslator.TransMsg(46982)) == false)
                        {
                            success = false; return false;
                        }
                    }
                }
                #endregion
            }

            // The forced panel settings apply here as well, so even an order without Hiki rows
            // returns true outside TextReadWrite mode when they hold and success is true.
            if (!AppGlobals.TextReadWrite)
            {
                if (AlwaysShowHikiPnl || Settings.FuryouShowHikimoto && Mrc.FuryouVol != 0)
                {
                    isShowHikiPnl = true;
                }
            }
            // The result means the panel is needed: isShowHikiPnl or hiki1 is set and success
            // held. Callers read success and MadeHAct separately.
            ret = (isShowHikiPnl == true || hiki1 == true) && success == true;
            // The work tables are freed and Err.Return is called on this final path.
            BUBeUDbi.Free();
            BUBeUDbt.Free();
            BUBeNFUj.Free();
            AppStartup.Err.Return();
            return ret;
        }
    }
}
