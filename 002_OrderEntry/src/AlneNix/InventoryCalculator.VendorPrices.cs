/*
 * Maintains stock and allocation figures and looks up vendor unit prices and tax for
 * InventoryCalculator, mostly by building SQL text and running it through the SqlBuilder helpers.
 * Stock quantity changes go to the stock table and, for dates earlier than the current-month
 * start, to the older-month table as well. Allocation records are merged into an existing open row
 * or inserted, and the CHAKUSHUZAIK column of stock is moved in step by the MentChakushuZaik
 * overloads. Every price lookup funnels into _GetVendorVCodeTanka, which picks one price row by an
 * ordered query and then calls GetTax, whose rounding comes from GetHasuuTax and the section
 * record it loads into a shared field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using STimerDate = System.Timers.Timer;
using STimerInterval = System.Timers.Timer;
namespace AlneNix
{
    public partial class InventoryCalculator : SqlBuilder
	{
        /// <summary>
        /// Adds a quantity to column Fld of the stock row keyed by CODE and HOKAN, then repeats the
        /// change in the older-month table when dFdate sorts before the current-month start. Both
        /// values are rounded by Util.RoundVolume and formatted with the Options.PeriodVol format
        /// before being spliced into SQL.
        /// </summary>
        public bool PutZaikVolPlus(int sw, string dCode, ref string dHokan, string Fld,
            decimal v, string dRev, string dFdate, decimal dVol)
        {
            bool VansdefbTemp;
            string S2;
            string S1;
            string S3;
            // Held as a delegate so both table updates below go through the same call shape:
            // table, column, value, WHERE clause, second value.
            Func<string, string, string, string, string, bool> PutZaikFunc = AddToColumn;
            string MainWhere = " where CODE=" + QuoteValue(dCode) + " and HOKAN=" + QuoteValue(dHokan);
            // Global switch raised for the formatting and both updates below and lowered again
            // just before returning; anything that runs in between sees it set.
            AppGlobals.NoComma = true;
            if (Options.UseItemPeriodVol)
            {
                // S1 carries the change amount v and S2 carries dVol, each rounded and then
                // formatted.
                S1 = Util.FormatDcm(Util.MakeFormat(Options.PeriodVol), Util.RoundVolume(v));
                S2 = Util.FormatDcm(Util.MakeFormat(Options.PeriodVol), Util.RoundVolume(dVol));
            }
            else
            {
                S1 = Util.FormatDcm(Util.MakeFormat(Options.PeriodVol), Util.RoundVolume(v));
                S2 = Util.FormatDcm(Util.MakeFormat(Options.PeriodVol), Util.RoundVolume(dVol));
            }
            // 在庫テーブル
            S3 = AppStartup.ZaikTbl;
            // Only this stock-table result is returned; the older-month update further down is not
            // checked.
            VansdefbTemp = PutZaikFunc(S3, Fld, S1, MainWhere, S2);
            // String.Compare orders the two date strings; only a dFdate sorting before
            // TogetuStartDate also touches ZOldTbl.
            if (String.Compare(dFdate, Options.TogetuStartDate) < 0)
            {
                // For TMOIN only the row whose Y4MMDD equals GetY4MM99(dFdate) changes; for any
                // other column every row at or after that value changes, so later month rows shift
                // as well.
                if (Fld == "TMOIN")
                    MainWhere = MainWhere + " and Y4MMDD=" + QuoteValue(GetY4MM99(dFdate));
                else
                    MainWhere = MainWhere + " and Y4MMDD>=" + QuoteValue(GetY4MM99(dFdate));
                PutZaikFunc(AppStartup.ZOldTbl, Fld, S1, MainWhere, S2);
            }
            AppGlobals.NoComma = false;

            return VansdefbTemp;
        }
        /// <summary>
        /// Adds dSikaVol to SIKAVOL of the slip row for the order and branch with KBAN 0 (a
        /// negative value subtracts), stamping the input date through SetInputDate.
        /// </summary>
        public void MentKMotoSikaVol(string dPOrder, int dPEda, decimal dSikaVol)
        {
            ExeSQL("Update " + AppStartup.SlipTbl + " set SIKAVOL=SIKAVOL+" + ParenthesizeNumber(dSikaVol)
                    + SetInputDate(false)
                    + " where PORDER=" + QuoteValue(dPOrder)
                    + " and PEDA=" + Util.ConvS(dPEda, false) + " and KBAN=0");
        }
        /// <summary>
        /// Merges an allocation record into an existing open row of Data's table when one matches,
        /// otherwise inserts it; Hikirc.HID ends up holding the id of the row changed or created.
        /// Returns true on the merge path and the Insert result otherwise.
        /// </summary>
        public bool AddHiki(HikiTable Data, ref THikiRc Hikirc, bool DoMochimawari, bool MentPickedHiki = false, bool MentChakushu = false)
        {
            bool Status;
            Status = true;
            // WhereLsh matches order, branch, code and BUMO; WhereO adds KEDA when
            // Options.MakeHikiByEachPrtsData is set. The existence count below uses WhereLsh, the
            // row load uses WhereO.
            string WhereLsh = MakePOrderECodeStr(Hikirc.POrder, Hikirc.PEda, Hikirc.Code, "") + " and BUMO=" + QuoteValue(Hikirc.Bumo);
            string WhereO = WhereLsh;
            if (Options.MakeHikiByEachPrtsData) WhereO = WhereO + " and KEDA=" + Util.ConvS(Hikirc.KEda, false);
            // An empty Code is only logged; processing carries on.
            if (TextExtensions.isNull(Hikirc.Code))
            {
                AppStartup.Err.Log(MessageTranslator.TransMsg(21487)/*コードが入っていません*/);
            }
            // Merging needs all three: no IPORDER on the incoming record, at least one row for the
            // order/code/BUMO, and a row with null IPORDER and the same NDATE and PDATE loaded
            // into Data. If any fails, the record is inserted.
            if (TextExtensions.isNull(Hikirc.iPOrder) &&
                GetInt("select count(*) from " + Data.tName + " where " + WhereLsh) > 0 &&
                Data.GetSQLw("select * from " + Data.tName + " where " + WhereO + " and " + IsNull("IPORDER", false) + " and NDATE= " + LLWriteTrn.QuoteValue(Hikirc.NDate) + " and PDATE= " + LLWriteTrn.QuoteValue(Hikirc.PDate)))
            {
                // With MentPickedHiki and stock already picked on the row, only KeyVolume and
                // PickVol grow, KeyVolume being passed through Util.Large with ActualQuantity;
                // otherwise key, original and actual quantities all add up before the same
                // Util.Large step.
                if (Data.PickVol > 0 && MentPickedHiki)
                {
                    Data.KeyVolume = Util.Large(Data.KeyVolume + Hikirc.KVol, Data.ActualQuantity);
                    Data.PickVol += Hikirc.PickVol;
                }
                else
                {
                    Data.KeyVolume += Hikirc.KVol;
                    Data.KeyVolumeOriginal += Hikirc.KVol0;
                    Data.ActualQuantity += Hikirc.TJitu;
                    Data.KeyVolume = Util.Large(Data.KeyVolume, Data.ActualQuantity);
                }
                if (TextExtensions.isNotNull(Hikirc.Opt))
                {
                    Data.Opt = Hikirc.Opt;
                }
                // PDate keeps whichever of the two string values sorts earlier.
                if (String.Compare(Hikirc.PDate, Data.PDate) < 0)
                {
                    Data.PDate = Hikirc.PDate;
                }
                // Copies the merged row's id back so the caller refers to the existing row.
                Hikirc.HID = Data.HID;

                Data.Post(true, false, true);

                // If the resulting KeyVolume's magnitude is under Options.Gosa, for example 0 with
                // a positive Gosa, the row just posted is deleted again unless
                // Options.MakeZeroHiki keeps zero rows.
                if (Math.Abs(Data.KeyVolume) < Options.Gosa && !(Options.MakeZeroHiki))
                {
                    Data.Delete(true, false, true);
                }
            }
            else
            {
                // An id of 0 means none was assigned; the next id comes from GetMaxID on the
                // table.
                if (Hikirc.HID == 0) Hikirc.HID = AppStartup.ClientDb.GetMaxID(Data.tName);

                Status = Data.Insert(Hikirc, TDMode.New, true);
            }
            // Runs on both the merge and insert paths, adding the record's KVol to CHAKUSHUZAIK
            // once per call.
            if (MentChakushu)
            {
                MentChakushuZaik(Hikirc);
            }
            return Status;
        }


        /// <summary>
        /// Same merge-or-insert pattern for RHik rows, keyed by SOrder and SEda with a null
        /// IPORDER; REID plays the role HID plays in AddHiki.
        /// </summary>
        public bool AddRHik(RHikTable Data, ref RHikRecord RHikRc, bool MentPickedHiki = false)
        {
            bool Status = true;
            if (TextExtensions.isNull(RHikRc.IPOrder)
                && Data.GetSQLw("select * from " + AppStartup.RHikTbl + " where " + MakeSOrderEStr(RHikRc.SOrder, RHikRc.SEda, "")
                                + " and " + IsNull("IPORDER", false) + ""))
            {
                // Merging happens only when the summed key volume exceeds Options.Gosa; otherwise
                // nothing is written and true is still returned. Example: existing 5 plus incoming
                // -5 gives 0, which fails the test and leaves the row as it was.
                if (Data.KeyVolume + RHikRc.KVol > Options.Gosa)
                {
                    if (Data.PickVol > 0 && MentPickedHiki)
                    {
                        Data.KeyVolume += RHikRc.KVol;
                        Data.PickVol += RHikRc.PickVol;
                    }
                    else
                    {
                        Data.KeyVolume += RHikRc.KVol;
                        Data.ActualQuantity += RHikRc.TJitu;
                    }
                    RHikRc.REID = Data.REID;
                    Data.Post();
                }
            }
            else
            {
                if (RHikRc.REID == 0) RHikRc.REID = AppStartup.ClientDb.GetMaxID(AppStartup.RHikTbl);
                Status = Data.Insert(RHikRc);
            }
            return Status;
        }



        /// <summary>
        /// Scales CHAKUSHUZAIK on the stock rows touched by an order's allocations when a slip's
        /// key volume changes, or adds the full allocated amount when Chakushu is set. Before
        /// updating it calls Err.Exit if an increase would push CHAKUSHUZAIK beyond ZAIK plus
        /// Options.Gosa.
        /// </summary>
        public void MentChakushuZaik(SlipTable sd, TSlipRc OrgRc, bool Chakushu = false)
        {
            if (!AppStartup.Opt.Singouki) return; // オプションに入っていなかったら

            // WhereWcode limits allocations to the slip's WCODE; the slip with the lowest KBan
            // also takes rows marked NONE, and a breakdown item (KoutHiki 1, BatchNumber 0) also
            // takes rows under the WCODE of that lowest-KBan slip.
            int minKBan = GetMinKBan(sd.POrder, sd.ProcessBranch, "", true);
            string POrder = sd.POrder;
            string PEda = sd.ProcessBranch.ToString();
            string WhereWcode = " WCODE=" + QuoteValue(sd.WCode);
            if (minKBan == sd.BatchNumber)
                WhereWcode = BetweenOr(WhereWcode, "  WCODE=" + QuoteValue("NONE"));
            else if (sd.KoutHiki == 1 && sd.BatchNumber == 0) // 内訳品の場合
                WhereWcode = BetweenOr(WhereWcode, "WCODE=" + QuoteValue(GetStr("select WCODE from " + AppStartup.SlipTbl + " where " + MakePOrderEKStr(sd.POrder, sd.ProcessBranch, minKBan, ""))));
            // Bracketed and turned into an extra AND term, because each query below appends it
            // straight after the PEDA condition.
            WhereWcode = AndPlus(SetKakko(WhereWcode));
            decimal rate;
            // rate is the factor applied to the summed KVOL: 1 adds it in full; otherwise it is
            // the relative change in key volume, e.g. OrgRc.KVol 10 to sd.KeyVolume 15 gives 0.5,
            // 10 to 8 gives -0.2, and a zero original gives 0.
            if (Chakushu) rate = 1;
            else if (OrgRc.KVol != 0) rate = sd.KeyVolume / OrgRc.KVol - 1;
            else rate = 0;
            // The over-limit check runs only for increases; decreases and a zero rate go straight
            // to the update.
            if (rate > 0)
            {
                // Counts stock rows where CHAKUSHUZAIK plus rate times this order's summed
                // allocation KVOL would exceed ZAIK plus Options.Gosa, among rows having at least
                // one matching allocation that passes the NotEqOrNull test on HIKIKU 9.
                if (GetInt("select count(CODE) from " + AppStartup.ZaikTbl + " z"
                        + " where (CHAKUSHUZAIK + ((select sum(h.KVOL) from " + AppStartup.HikiTbl + " h"
                        + " where z.CODE = h.CODE and z.HOKAN = h.HOKAN and PORDER = " + QuoteValue(POrder) + " and PEDA = " + PEda + WhereWcode
                        + " group by h.CODE, h.HOKAN) * " + rate.ToString() + ")) "
                        + " > z.ZAIK + " + Options.Gosa.ToString()
                        + " and exists(select h.CODE,h.HOKAN from " + AppStartup.HikiTbl + " h"
                        + " where z.CODE=h.CODE and z.HOKAN=h.HOKAN and PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda + WhereWcode + " and "
                        + NotEqOrNull("h.HIKIKU", "9")
                        + " )") > 0)
                {
                    if (Chakushu)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(43623)/*先送在庫で発注数量を超えました*/);
                    }
                    else
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(43624)/*先送配賦で発注数量を超えました*/ + "\r\n" + MessageTranslator.TransMsg(43625)/*変更前の発注数量と、配賦品の引当状況を確認してください*/);
                    }
                }
            }
            // Applies the same scaled sum to each stock row with a qualifying allocation. The
            // summed KVOL covers every allocation row matching order, branch and WCODE, while
            // HIKIKU is tested only in the EXISTS. With a zero rate the rows are still updated, so
            // only the SetInputDate assignment has an effect.
            ExeSQL("update " + AppStartup.ZaikTbl + " set CHAKUSHUZAIK=CHAKUSHUZAIK+((select sum(h.KVOL) from " + AppStartup.HikiTbl + " h"
                + " where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " + AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda + WhereWcode
                + " group by h.CODE,h.HOKAN)"
                + " *" + rate.ToString()
                + ") " + SetInputDate(false) + "where exists(select h.CODE,h.HOKAN from " + AppStartup.HikiTbl + " h"
                + " where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " + AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda + WhereWcode + " and "
                + NotEqOrNull("h.HIKIKU", "9")
                + " )");
        }
        /// <summary>
        /// Adds one allocation's KVol to CHAKUSHUZAIK of its stock row, skipping HikiKu 9 records
        /// and doing nothing unless Opt.Singouki is set.
        /// </summary>
        public void MentChakushuZaik(THikiRc hr)
        {
            if (!AppStartup.Opt.Singouki) return; // オプションに入っていなかったら
            if (hr.HikiKu != 9)
            {
                ExeSQL("update " + AppStartup.ZaikTbl + " set CHAKUSHUZAIK=CHAKUSHUZAIK+" + hr.KVol.ToString()
                    + " " + SetInputDate(false) + " where CODE=" + QuoteValue(hr.Code) + " and HOKAN=" + QuoteValue(hr.Hokan));
            }
        }
        /// <summary>
        /// Takes back the CHAKUSHUZAIK contribution of the allocation rows matched by the caller's
        /// condition, which goes into the SQL as given and may use the alias h. It reads those
        /// rows, so it has to run before they are deleted. Unlike the other overloads it does not
        /// check Opt.Singouki.
        /// </summary>
        public void MentChakushuZaik_on_HikiDelete(string Jyoken_HikiTbl)
        {
            ExeSQL("update " + AppStartup.ZaikTbl + " set CHAKUSHUZAIK=CHAKUSHUZAIK-(select sum(h.KVOL) from " + AppStartup.HikiTbl + " h"
                        + " where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " + AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and " + Jyoken_HikiTbl
                        + " group by h.CODE,h.HOKAN) " + SetInputDate(false) + "where exists(select h.CODE,h.HOKAN from " + AppStartup.HikiTbl + " h"
                        + " where " + AppStartup.ZaikTbl + ".CODE=h.CODE and " + AppStartup.ZaikTbl + ".HOKAN=h.HOKAN and " + Jyoken_HikiTbl + " and "
                        + NotEqOrNull("h.HIKIKU", "9")
                        + " )");
        }

        /// <summary>
        /// Returns the rounding amount setting from the section record when TblName is the section
        /// table, from the customer record for the customer table, and Options.G45 for any other
        /// name; a failed lookup gives 0. The lookup overwrites HyoujiBumoD or HyoujiCustD, fields
        /// other members share.
        /// </summary>
        public int GetHasuuGaku(string dBumoCust, string TblName)
        {
            int hGaku = 0;
            if (TblName == AppStartup.SectTbl)
            {
                if (GetSectRc(dBumoCust, ref HyoujiBumoD, false, true))
                    hGaku = HyoujiBumoD.HasuuGaku;
            }
            else if (TblName == AppStartup.CustTbl)
            {
                if (GetCustRc(dBumoCust, ref HyoujiCustD, false, true))
                    hGaku = HyoujiCustD.HasuuGaku;
            }
            else
            {
                hGaku = Options.G45;
            }
            return hGaku;
        }
        /// <summary>
        /// Same three-way choice as GetHasuuGaku for the tax rounding setting, falling back to
        /// Options.Tax45.
        /// </summary>
        public int GetHasuuTax(string dBumoCust, string TblName)
        {
            int hTax = 0;
            if (TblName == AppStartup.SectTbl)
            {
                if (GetSectRc(dBumoCust, ref HyoujiBumoD, false, true))
                    hTax = HyoujiBumoD.HasuuTax;
            }
            else if (TblName == AppStartup.CustTbl)
            {
                if (GetCustRc(dBumoCust, ref HyoujiCustD, false, true))
                    hTax = HyoujiCustD.HasuuTax;
            }
            else
            {
                hTax = Options.Tax45; // 仕入先でも販売先でもなかったら
            }
            return hTax;
        }
        /// <summary>
        /// Tax class 0 means no tax. Otherwise the base is dGaku in amount mode or dPrice times
        /// dKVol, converted by Util.CurrVendorGF45 for the vendor and dTDate, multiplied by the
        /// rate percentage and rounded by Util.OrgF45. Example: price 120, quantity 10, rate 10
        /// gives a base of 1200 before conversion, then 10% of the converted amount before
        /// rounding.
        /// </summary>
        public void GetTax(string dVendor, int dTaxKubu, decimal dPrice, decimal dKVol, decimal dGaku,
                            decimal dTaxRate, string dTDate, out decimal Tax, bool GetTaxByGakuMode = false)
        {
            if (dTaxKubu == 0)
            {
                Tax = 0;
            }
            else
            {
                decimal TaxL;
                // The vendor's rounding setting is always read through the section table.
                int hTax = GetHasuuTax(dVendor, AppStartup.SectTbl);
                // A zero rate from the price row falls back to Options.Tax.
                if (dTaxRate == 0) dTaxRate = Options.Tax;
                if (GetTaxByGakuMode)
                    TaxL = Util.CurrVendorGF45(dGaku, dVendor, dTDate) * dTaxRate / 100;
                else
                    TaxL = Util.CurrVendorGF45(dPrice * dKVol, dVendor, dTDate) * dTaxRate / 100;
                Tax = Util.OrgF45(TaxL, Options.PeriodGaku, hTax);
            }
        }
        /// <summary>
        /// Plain price and vendor lookup: no amount-based tax, misses logged through Log, and the
        /// TID and CRate results dropped.
        /// </summary>
        public bool GetVendorVCodeTanka(ref string Code, int KBan, string Bumo, out decimal Price, ref string Vendor,
                                        string WCode, ref string VCode, ref string Hokan, string NDate, string YDate,
                                        decimal KVol, int Ema, out decimal Tax, TUseVCodeMode dUseVCode, bool DoNoSectMsg = true, bool DoNoTankLog = true)
        {
            int TID;
            decimal CRate;
            return _GetVendorVCodeTanka(ref Code, KBan, Bumo, out Price, ref Vendor, out CRate, WCode, ref VCode, ref Hokan, NDate,
                                YDate, KVol, Ema, out Tax, dUseVCode, 0, false, out TID, DoNoSectMsg, 1, DoNoTankLog);
        }
        /// <summary>
        /// Computes tax from dGaku. Price, Vendor, VCode, Code and Hokan are value parameters here,
        /// so what the lookup finds does not reach the caller; only Tax and the found result do.
        /// </summary>
        public bool GetTaxByGaku(string Code, int KBan, string Bumo, decimal Price, string Vendor,
                                        string WCode, string VCode, string Hokan, string NDate, string YDate,
                                        decimal KVol, int Ema, out decimal Tax, TUseVCodeMode dUseVCode, decimal dGaku, bool DoNoTankLog = true)
        {
            int TID;
            decimal CRate;
            return _GetVendorVCodeTanka(ref Code, KBan, Bumo, out Price, ref Vendor, out CRate, WCode, ref VCode, ref Hokan, NDate,
                                YDate, KVol, Ema, out Tax, dUseVCode, dGaku, true, out TID, true, 1, DoNoTankLog);
        }
        /// <summary>
        /// As GetTaxByGaku, but also returns the currency rate and always allows the not-found log.
        /// </summary>
        public bool GetTaxByGakuCRate(string Code, int KBan, string Bumo, decimal Price, string Vendor, out decimal CRate,
                                        string WCode, string VCode, string Hokan, string NDate, string YDate,
                                        decimal KVol, int Ema, out decimal Tax, TUseVCodeMode dUseVCode, decimal dGaku)
        {
            int TID;
            return _GetVendorVCodeTanka(ref Code, KBan, Bumo, out Price, ref Vendor, out CRate, WCode, ref VCode, ref Hokan, NDate,
                                YDate, KVol, Ema, out Tax, dUseVCode, dGaku, true, out TID, true, 1, true);
        }

        /// <summary>
        /// Finds the unit price row for an item, across all vendors or for the given one, then
        /// fills Price, tax, vendor, VCode, currency rate and price id. Returns false for an empty
        /// Code or when no row qualifies; then Price stays 0, TID 0, CRate holds the GetCRate value
        /// or 1, and tax is still computed at the default rate.
        /// </summary>
        public bool _GetVendorVCodeTanka(ref string Code, int KBan, string Bumo, out decimal Price, ref string Vendor, out decimal CRate,
                                       string WCode, ref string VCode, ref string Hokan, string NDate, string YDate,
                                       decimal KVol, int Ema, out decimal Tax, TUseVCodeMode dUseVCode, decimal dGaku, bool GetTaxByGakuMode, out int TID,
                                       bool DoNoSectMsg = true, int How2Log = 1, bool DoNoTankLog = true)
        {
            TID = 0;
            Tax = 0;
            CRate = 1;
            string dTable, IS1, IS3, IS4;
            dTable = "";
            IS1 = "";
            IS3 = "";
            IS4 = "";

            if (TextExtensions.isNull(YDate)) YDate = AppGlobals.Today19S;
            if (TextExtensions.isNull(NDate)) NDate = AppGlobals.Today19S;
            // dTable and IS1 left-join each currency's latest rate row dated on or before YDate
            // and NDate respectively; the alias s must be the section table joined in the main
            // query.
            dTable = " left join (select c1.* from " + AppStartup.CurrTbl + " c1,(select c2.CURRE,max(c2.TDATE) as TDATE from " + AppStartup.CurrTbl + " c2 where c2.TDATE<=" + QuoteValue(YDate) + " group by c2.CURRE) c3 where c3.CURRE=c1.CURRE and c3.TDATE=c1.TDATE) c on s.CURRE=c.CURRE";
            IS1 = " left join (select c1.* from " + AppStartup.CurrTbl + " c1,(select c2.CURRE,max(c2.TDATE) as TDATE from " + AppStartup.CurrTbl + " c2 where c2.TDATE<=" + QuoteValue(NDate) + " group by c2.CURRE) c3 where c3.CURRE=c1.CURRE and c3.TDATE=c1.TDATE) c on s.CURRE=c.CURRE";

            // Setting 0 searches by YDate and 1 by NDate; 2 leaves IS4 empty and lets each
            // vendor's TANKSEARCHKU pick the date inside the union queries below.
            switch (Options.SearchTankDateHouhou)
            {
                case 0: IS4 = YDate; IS3 = dTable; break;
                case 1: IS4 = NDate; IS3 = IS1; break;
                case 2: IS3 = ""; break;
            }
            if (TextExtensions.isNotNull(Vendor))
            {
                // GetCRate receives IS4, which stays empty under setting 2.
                CRate = GetCRate(Vendor, IS4);
            }
            Price = 0;
            // Checked after the rate lookup, so CRate may already be set when false is returned.
            if (TextExtensions.isNull(Code)) return false;
            bool _RC = false;
            ItemTable sd = new ItemTable();
            TankTable td = new TankTable();
            string dOrder = "";
            string cTemaOrder = "";
            string TVolC = "";
            string mk0 = "";
            string mk = "";
            string dSql = "";
            string Syusaku = "";
            string IS2 = "";
            string tW = "";
            string tY = "";
            string C = "";
            string tE = "";
            string tV = "";
            string dTax = "";
            string dPrice = "";
            string TankaT = "";
            try
            {
                // KVol -999 turns off the quantity-break filter and is then treated as 0 for tax;
                // any other value keeps only rows whose TVOL does not exceed it, e.g. KVol 50
                // accepts breaks at 10 and 50 but not 100.
                if (KVol == -999)
                {
                    KVol = 0;
                    TankaT = "";
                }
                else
                {
                    TankaT = " and TVOL<=" + ParenthesizeNumber(KVol);
                }

                // Ema 1 sorts higher TEMA first; with SerchTankByTvol the largest qualifying TVOL
                // comes next, so the nearest break at or under KVol is preferred before price.
                if (Ema == 1)
                {
                    cTemaOrder = "TEMA DESC,";
                }
                else
                {
                    cTemaOrder = "";
                }
                if (Options.SerchTankByTvol)
                {
                    TVolC = "TVOL DESC,";
                }
                // With NoSetTank0, rows priced 0 are excluded and the not-found message changes to
                // match.
                if (Options.NoSetTank0)
                {
                    mk0 = " and " + AppStartup.LedgerDb.NotEqOrNull("PRICE", "0");
                    mk = MessageTranslator.TransMsg(41745)/*該当する単価がマスタに登録されていません。単価=0を登録します*/;
                }
                else
                {
                    mk0 = "";
                    mk = MessageTranslator.TransMsg(41746) /*該当する単価がありません*/;
                }
                // A specific WCode in lenient mode accepts rows for that WCode, NONE or no WCode.
                // The wc column maps NONE to '!!!!', which in usual collations sorts below letters
                // and digits, so descending order puts the exact WCode before NONE. dTax and
                // dOrder are used only in the vendor-specific query.
                if (WCode != "NONE" && TextExtensions.isNotNull(WCode))
                {
                    if (Options.SearchTankByWcode == false)
                    {
                        tW = " and " + SetKakko("WCODE=" + QuoteValue(WCode) + " or WCODE=" + QuoteValue("NONE") + " or " + IsNull("WCODE", false));
                        dOrder = " wc DESC, ";
                        dTax = " REPLACE(WCODE," + QuoteValue("NONE") + "," + QuoteValue("!!!!") + ") as wc, ";
                    }
                    else
                    {
                        // Strict mode accepts only the exact WCode.
                        tW = " and WCODE=" + QuoteValue(WCode);
                    }
                }
                else
                {
                    // With no WCode, or NONE, only rows without a WCode or marked NONE qualify.
                    tW = " and (" + IsNull("WCODE", false) + " or WCODE=" + QuoteValue("NONE") + ")";

                }
                // tY and C keep rows whose TDATE to EDATE window contains YDate or NDate; both are
                // built because the setting-2 unions use them side by side.
                if (TextExtensions.isNotNull(YDate))
                    tY = " and t.TDATE<=" + QuoteValue(YDate) + " and " + QuoteValue(YDate) + "<=t.EDATE";
                if (TextExtensions.isNotNull(NDate))
                    C = " and t.TDATE<=" + QuoteValue(NDate) + " and " + QuoteValue(NDate) + "<=t.EDATE";

                switch (Options.SearchTankDateHouhou)
                {
                    case 0: IS2 = tY; break;
                    case 1: IS2 = C; break;
                    case 2: IS2 = ""; break;
                }
                // With cUseVCode and a VCode, rows for that VCode or with no VCode qualify.
                if (dUseVCode == TUseVCodeMode.cUseVCode && TextExtensions.isNotNull(VCode))
                {
                    if (TextExtensions.isNull(Code))
                    {
                        tV = " and t.VCODE=" + QuoteValue(VCode);
                    }
                    else
                    {
                        tV = " and (t.VCODE=" + QuoteValue(VCode) + " or " + IsNull("t.VCODE", false) + ")";
                    }
                }
                if (TextExtensions.isNotNull(Code))
                {
                    tE = " and t.CODE=" + QuoteValue(Code);
                }
                // Syusaku names the rate column read from the currency row.
                if (Options.UseCRateF)
                {
                    Syusaku = "CRATEF";
                }
                else
                {
                    Syusaku = "CRATES";
                }
                // No vendor given: search prices across every vendor and report the vendor of the
                // chosen row.
                if (TextExtensions.isNullBumo(Vendor))
                {
                    if (dUseVCode != TUseVCodeMode.cUseVCode)
                        VCode = "";
                    // CRATE folds the operator into the rate: a '/' currency yields the negated
                    // rate, and a zero rate becomes 1. Example: rate 110 with COPE '/' gives -110.
                    dPrice = SQL.Case("c.COPE", " when '/' then c." + Syusaku + " * -1 ", SQL.Case("c." + Syusaku, " when 0 then 1", "c." + Syusaku));
                    // With several currencies, DUMPRICE converts each price by its rate ('*'
                    // multiplies, '/' divides), so the cheapest price across currencies sorts
                    // first.
                    if (Options.UseFukusuuCurre)
                    {
                        // Union of vendors searched by YDate (TANKSEARCHKU 0, rates joined at
                        // YDate) and by NDate (TANKSEARCHKU 1, rates joined at NDate).
                        if (Options.SearchTankDateHouhou == 2)
                        {
                            dSql = MakeUnionSQLStr("union all ", new string[] {
                                MakeJoinSQLStr("Select TID,CODE,VENDOR,VCODE,WCODE,HOKAN,COPE,PRICE,TAXRATE,TAXKUBU,TVOL,TEMA," + dPrice + " as CRATE ,"
                                    + SQL.Case("COPE", new List<string>() { "when " + QuoteValue("*") + " then PRICE*" + Syusaku, "when " + QuoteValue("/") + " then PRICE/" + Syusaku }, "else PRICE end") + " as DUMPRICE",
                                    " From " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s", new string[] { dTable },
                                    " Where t.VENDOR=s.BUMO and s.TANKSEARCHKU=0 " + tE + tY + tV + tW + TankaT + mk0),
                                MakeJoinSQLStr("Select TID,CODE,VENDOR,VCODE,WCODE,HOKAN,COPE,PRICE,TAXRATE,TAXKUBU,TVOL,TEMA," + dPrice + " as CRATE ,"
                                    + SQL.Case("COPE", new List<string>() { "when " + QuoteValue("*") + " then PRICE*" + Syusaku, "when " + QuoteValue("/") + " then PRICE/" + Syusaku }, "else PRICE end") + " as DUMPRICE",
                                    " From " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s", new string[] { IS1 },
                                    " Where t.VENDOR=s.BUMO and s.TANKSEARCHKU=1 " + tE + C + tV + tW + TankaT + mk0)
                            }, " Order By " + cTemaOrder + TVolC + "DUMPRICE ASC");
                        }
                        else
                        {
                            dSql = MakeJoinSQLStr("Select TID,CODE,VENDOR,VCODE,WCODE,HOKAN,COPE,PRICE,TAXRATE,TVOL,TAXKUBU," + dPrice + " as CRATE ,"
                                    + SQL.Case("COPE", new List<string>() { "when " + QuoteValue("*") + " then PRICE*" + Syusaku, "when " + QuoteValue("/") + " then PRICE/" + Syusaku }, "else PRICE end") + " as DUMPRICE",
                                    " From " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s", new string[] { IS3 },
                                    " Where t.VENDOR=s.BUMO" + tE + IS2 + tV + tW + TankaT + mk0)
                                + " Order By " + cTemaOrder + TVolC + "DUMPRICE ASC";
                        }
                    }
                    else if (Options.SearchTankDateHouhou == 2)
                    {
                        // Single-currency union: the same TANKSEARCHKU split without rate columns,
                        // ordered by raw PRICE.
                        dSql = MakeUnionSQLStr("Union all", new string[] {
                            "Select t.TID,t.CODE,t.VENDOR,t.VCODE,t.WCODE,t.HOKAN,t.PRICE,t.TAXRATE,t.TAXKUBU,TVOL,t.TEMA from " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s  where t.VENDOR=s.BUMO and s.TANKSEARCHKU=0" + TankaT + tE + tV + tW + tY + mk0,
                            "Select t.TID,t.CODE,t.VENDOR,t.VCODE,t.WCODE,t.HOKAN,t.PRICE,t.TAXRATE,t.TAXKUBU,TVOL,t.TEMA from " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s  where t.VENDOR=s.BUMO and s.TANKSEARCHKU=1" + TankaT + tE + tV + tW + C + mk0
                        }, " Order By " + cTemaOrder + TVolC + "PRICE ASC");
                    }
                    else
                    {
                        // Single currency with one search date reads the price table alone.
                        dSql = "Select t.TID,t.CODE,t.VENDOR,t.VCODE,t.WCODE,t.HOKAN,t.PRICE,t.TAXRATE,t.TAXKUBU from " + AppStartup.TankTbl + " t where 1=1" + TankaT + tE + tV + tW + IS2 + mk0 + " Order By " + cTemaOrder + TVolC + "PRICE ASC";
                    }

                    // td receives the query result; the ORDER BY above puts the preferred row
                    // first.
                    if (true == td.GetSQL(dSql, false, null))
                    {
                        Price = td.Price;
                        Vendor = td.Vendor;
                        VCode = td.VCode;
                        // On this path CRate is replaced only when several currencies are in use
                        // and the row's rate is nonzero; otherwise the GetCRate value stays.
                        if (Options.UseFukusuuCurre && td.CRate != 0)
                            CRate = td.CRate;
                        TID = td.TradeId;
                        // Tax uses the row's tax class and rate and the date chosen by the search
                        // setting, which is empty under setting 2.
                        GetTax(Vendor, td.TaxClass, Price, KVol, dGaku, td.TaxRate, IS4, out Tax, GetTaxByGakuMode);
                        // With cUseVCode, Code may be replaced by the matched row's code.
                        if (dUseVCode == TUseVCodeMode.cUseVCode) Code = td.Code;
                        if (TextExtensions.isNullBumo(Hokan) || Hokan != td.Hokan)
                        {//ItemVendorを修正するとNEXT品の保管場所が上書きされてしまう。該当品は上書きをさせない。
                            if (TextExtensions.isNotNullBumo(td.Hokan) && TextExtensions.In(GetDoFukusuu(Code), AppGlobals.NotNextBumoSet))
                            {
                                Hokan = td.Hokan;
                            }
                        }
                        _RC = true;
                    }
                    else
                    {
                        // No price row: with ItemVendor the item master's vendor for this Code and
                        // Bumo is reported without logging; otherwise the miss goes to Log
                        // (How2Log 1) or Err (2), or nowhere, and the vendor is cleared.
                        if (Options.ItemVendor)
                        {
                            if (sd.FindCodeBumo(Code, Bumo, false))
                                Vendor = sd.Vendor;
                            else
                                Vendor = "";
                        }
                        else
                        {
                            if (DoNoTankLog)
                            {
                                if(How2Log==1) AppStartup.Log.Write(1, mk + Code); //該当単価がありません
                                else if (How2Log == 2) AppStartup.Err.Log(mk + Code);
                            }
                            Vendor = "";
                        }
                        // Tax is still computed, with class 1 and the default rate; with Price 0
                        // it can be nonzero only in amount mode.
                        GetTax(Vendor, 1, Price, KVol, dGaku, Options.Tax, IS4, out Tax, GetTaxByGakuMode);
                    }
                }
                else
                {
                    // Vendor given: the same CRATE expression, limited to that vendor's rows, with
                    // the WCODE preference order placed first.
                    dPrice = SQL.Case("c.COPE", " when '/' then c." + Syusaku + " * -1 ", SQL.Case("c." + Syusaku, " when 0 then 1", "c." + Syusaku));
                    if (Options.SearchTankDateHouhou == 2)
                    {
                        dSql = MakeUnionSQLStr("union all", new string[] {
                            "select " + dTax + " t.TID,t.CODE,t.VCODE,t.WCODE,t.PRICE,t.HOKAN,t.TAXRATE,t.TAXKUBU,TVOL,t.TEMA," + dPrice + " as CRATE"
                            + " from " + AppStartup.TankTbl + " t left join " + AppStartup.SectTbl + " s on t.VENDOR = s.BUMO " + dTable
                            + " Where t.VENDOR=" + QuoteValue(Vendor) + " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=0 " + tE + TankaT + tY + tV + tW + mk0,
                            "select " + dTax + " t.TID,t.CODE,t.VCODE,t.WCODE,t.PRICE,t.HOKAN,t.TAXRATE,t.TAXKUBU,TVOL,t.TEMA," + dPrice + " as CRATE"
                            + " from " + AppStartup.TankTbl + " t left join " + AppStartup.SectTbl + " s on t.VENDOR = s.BUMO " + IS1
                            + " Where t.VENDOR=" + QuoteValue(Vendor) + " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=1 " + tE + TankaT + C + tV + tW + mk0
                        }, " Order By " + dOrder + cTemaOrder + TVolC + "PRICE ASC");
                    }
                    else
                    {
                        dSql = "select " + dTax + " t.TID,t.CODE,t.VCODE,t.WCODE,t.PRICE,t.HOKAN,t.TAXRATE,t.TAXKUBU," + dPrice + " as CRATE"
                        + " from " + AppStartup.TankTbl + " t left join " + AppStartup.SectTbl + " s on t.VENDOR = s.BUMO " + IS3
                        + " Where VENDOR=" + QuoteValue(Vendor) + tE + TankaT + IS2 + tV + tW + mk0 + " Order By " + dOrder + cTemaOrder + TVolC + "PRICE ASC";
                    }
                    // Unlike the all-vendor path, a nonzero row rate replaces CRate whatever
                    // UseFukusuuCurre says, and Vendor is left as passed.
                    if (true == td.GetSQL(dSql, false, null))
                    {
                        _RC = true;
                        Price = td.Price;
                        VCode = td.VCode;
                        if (td.CRate != 0)
                            CRate = td.CRate;
                        TID = td.TradeId;
                        if (TextExtensions.isNullBumo(Hokan) || Hokan != td.Hokan)
                        {//ItemVendorを修正するとNEXT品の保管場所が上書きされてしまう。該当品は上書きをさせない。
                            if (TextExtensions.isNotNullBumo(td.Hokan) && TextExtensions.In(GetDoFukusuu(Code), AppGlobals.NotNextBumoSet))
                            {
                                Hokan = td.Hokan;
                            }
                        }
                        GetTax(Vendor, td.TaxClass, Price, KVol, dGaku, td.TaxRate, IS4, out Tax, GetTaxByGakuMode);
                        if (dUseVCode == TUseVCodeMode.cUseVCode) Code = td.Code;
                    }
                    else
                    {
                        // The not-found log is written only when GetGku returns 0 for the vendor
                        // and the item's GetDoFukusuu value is outside SikyuuSet; the tax below is
                        // computed either way.
                        if (GetGku(Vendor,DoNoSectMsg) == 0 && !TextExtensions.In(GetDoFukusuu(Code), AppGlobals.SikyuuSet)) //指定先以外に行く可能性があるのでここでは止めない。
                            if (DoNoTankLog)
                            {
                                string Todai = mk + " Code=" + Code + " Vendor=" + Vendor + " WCode=" + WCode;
                                if (How2Log == 1) 
                                    AppStartup.Log.Write(1, Todai); //該当単価がありません
                                else if (How2Log == 2)
                                    AppStartup.Err.Log(Todai);
                            }
                        GetTax(Vendor, 1, Price, KVol, dGaku, Options.Tax, IS4, out Tax, GetTaxByGakuMode);
                    }
                }
                // An empty VCode falls back to Code on both the found and not-found paths.
                if (TextExtensions.isNull(VCode)) VCode = Code;
            }
            finally
            {
                // Both table objects are released even when building or running a query throws.
                sd.Free();
                td.Free();
            }
            return _RC;
        }
        /// <summary>
        /// Returns SQL that starts at the given project row and walks back along NEXTEDA links,
        /// each step adding rows whose NEXTEDA equals a JEDA already reached; the outer select
        /// keeps RBAN 0 rows. Example: start JEDA 3, a row JEDA 2 with NEXTEDA 3 and a row JEDA 1
        /// with NEXTEDA 2 all come back. Oracle uses CONNECT BY and returns four key columns; other
        /// databases use a recursive WITH and return every column.
        /// </summary>
        public string ProjSaikiStr(ProjectTable ProjData)
        {
            if (DBType == TDBType.OracleType)
                return "with saiki as ("
                + "select p.SEIBAN as sb, p.BEDA as be, p.JEDA as koj from "
                + " " + AppStartup.ProjTbl + " p "
                + " where p.SEIBAN = " + QuoteValue(ProjData.Seiban) + " and p.BEDA = " + ProjData.BEda.ToString() + " and p.RBAN =  " + ProjData.ReceiptNumber.ToString()
                + " start with p.SEIBAN = " + QuoteValue(ProjData.Seiban)
                + " and p.BEDA = " + ProjData.BEda.ToString() + " and p.JEDA = " + ProjData.JobBranch.ToString()
                + "  connect by prior SEIBAN = p.SEIBAN and prior BEDA = p.BEDA and prior JEDA = p.NEXTEDA and prior RBAN = p.RBAN "
                + ") select p.SEIBAN,p.BEDA,p.JEDA,p.RBAN from " + AppStartup.ProjTbl + " p, saiki Where p.RBAN = 0 and p.SEIBAN = saiki.sb and p.BEDA = saiki.be and p.JEDA = saiki.koj and p.RBAN = 0"
                + " order by p.SEIBAN,p.BEDA,p.NEXTEDA,p.JEDA,p.RBAN";
            else
                return "with base as ("
                + "select  SEIBAN as sb,BEDA as be,JEDA as je "
                + "from " + AppStartup.ProjTbl + " where SEIBAN = " + QuoteValue(ProjData.Seiban) + " and BEDA = " + ProjData.BEda.ToString() + " and JEDA = " + ProjData.JobBranch.ToString() + " and RBAN = " + ProjData.ReceiptNumber.ToString()
                + "), saiki as (select sb, be, je as koj from base union all "
                + "select p.SEIBAN, p.BEDA, p.JEDA as koj from saiki, "
                + "" + AppStartup.ProjTbl + " p where p.SEIBAN = saiki.sb and p.BEDA = saiki.be and p.NEXTEDA = saiki.koj and p.RBAN = 0" //子供の検索で親付属をひろわないようにRBAN = 0がついている
                + ") select p.* from " + AppStartup.ProjTbl + " p "
                + ",saiki Where  p.RBAN = 0 and p.SEIBAN = saiki.sb and p.BEDA = saiki.be and p.JEDA = saiki.koj and p.RBAN = 0"
                + " order by p.SEIBAN,p.BEDA,p.NEXTEDA,p.JEDA,p.RBAN ";
        }

        /// <summary>
        /// Resets an activity record to status 0 and stamps division class, input date and current
        /// user; nothing is saved here.
        /// </summary>
        public void AllActSet(ActivityTable AActData, string dDKubu)
        {
            AActData.AStatus = 0;
            AActData.DivisionClass = dDKubu;
            AActData.InputDate = TodayInputDate(false, false);
            AActData.InputUser = AppGlobals.MyUserID;
        }
    }

}
