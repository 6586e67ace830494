/*
 * Validates and completes order rows and their act rows one field at a time, looks up prices and
 * tax in the BaikTbl table, derives dates from calendar indices, and keeps dependent tables in
 * step when an order is created, changed or deleted. TranMaeShoriRece prepares an order row: it
 * locks keys, merges stored values and calls CheckRece once for CODE and then once per column
 * before copying the row and building OrgRc and NewRc. MentRece then applies the change: optional
 * Kesikomi, stock deltas through SlipProcessor.MentSeikforRece, RHik rows and link slips.
 * CheckRAct and TranMaeShoriRAct do the same checking for act rows. All members share settings,
 * the AppStartup singletons held in fields, and a lazily created slipProcessor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    //受注データの読み取りや書き込みを行うためのユーティリティクラス
    public class ReceManager
    {

        private PartsSearcher partsSearcher;
        private AppSettings settings;

        public StockAllocator amountCalc;
        /// <summary>
        /// Converts between case and key volumes with the item's KanzanJ and KanzanK factors, and
        /// picks the unit price used for amounts. It is built with a reference back to this
        /// manager.
        /// </summary>
        public StockMovementProcessor quantityCalc;
        /// <summary>
        /// Created on first use in MentRece or Kesikomi rather than in the constructor, so it stays
        /// null until one of those runs.
        /// </summary>
        private SlipProcessor slipProcessor;
        /// <summary>
        /// Shared ledger database object; every SQL query, record lookup and lock in this class
        /// goes through it.
        /// </summary>
        public InventoryCalculator database = AppStartup.LedgerDb;
        public AppUtilities util = AppStartup.Ui;
        /// <summary>
        /// Used only to hand out new REID values for RHik rows in AddRHik.
        /// </summary>
        public ContStore sequence = AppStartup.ClientDb;
        private MemoryCache memoryCache = AppStartup.MonitorLib;
        /// <summary>
        /// Reused across calls to CheckRece to fill the Name field from HeadTbl by code.
        /// </summary>
        private HeadRecordTable headTable = new HeadRecordTable();
        private ItemTable itemTable = new ItemTable();
        private SectionTable sectionTable = new SectionTable();
        private CustomerTable customerTable = new CustomerTable();
        private CurrBusiness currBusiness = new CurrBusiness();
        private FieldValueStore fieldValues = AppStartup.MasterLib;

        //コンストラクタ
        public ReceManager(AppSettings _NN)
        {
            // settings is stored first because every helper built below reads from it.
            // quantityCalc also gets this instance, so it can call back into the manager.
            this.settings = _NN;
            this.partsSearcher = new PartsSearcher(this.settings.Search255NoFMRP);
            this.amountCalc = new StockAllocator(this.settings);
            this.quantityCalc = new StockMovementProcessor(this.settings, this);
        }
        //****************************************
        //　納品日計算
        public string CalcSeikDate(string Bumo, decimal Lead, decimal Lead2, string dHDate)
        {

            // An empty order date gives an empty result, so NDate stays empty rather than being
            // computed from nothing.
            if (TextExtensions.isNull(dHDate))
            {
                return "";
            }
            // The date is normalized with SetYMD19S before the calendar lookup. If the date is not
            // in the calendar, this normalized form is what the method returns.
            dHDate = util.SetYMD19S(dHDate);
            int CaleNo, LeadTotal;
            bool found;
            // CaleFind returns the calendar index of the date, and CaleFindIndex is added as an
            // offset. A date outside the calendar ends the calculation with the input date
            // unchanged.
            CaleNo = util.CaleFind(dHDate, -1, out found) + util.CaleFindIndex;
            if (!found)
            {
                return dHDate;
            }
            // LeadTotal holds the calendar number of the item's Bumo. Without a usable Bumo it is
            // 0, and CaleOiage works on the default calendar.
            if (TextExtensions.isNotNullBumo(Bumo))
            {
                LeadTotal = database.GetCaleNo(Bumo);
            }
            else
            {
                LeadTotal = 0;
            }
            // The index is moved by the combined lead Lead + Lead2 on the chosen calendar. For
            // example, leads of 2 and 1 move it by 3 calendar steps.
            CaleNo = util.CaleOiage(CaleNo, (Lead + Lead2), LeadTotal, true, false, false);
            // CheckPastDate converts the moved index back into a date string and may adjust CaleNo
            // through the ref parameter.
            return util.CheckPastDate(ref CaleNo);
        }
        //****************************************
        //　商品、保管の登録
        public void SetItem(string dCode, string dHokan, ref TItemMemoryRc ItemRc)
        {
            string ItemBumo;

            // The Bumo is resolved from the item code and storage location first, because
            // GetItemRc looks the item up by code and that Bumo.
            database.GetBumoFromHokan(dCode, dHokan, out ItemBumo, true);
            database.GetItemRc(dCode, ItemBumo, ref ItemRc, "", true);
        }
        //****************************************
        //　商品、得意先、部門、通貨の登録
        public void SetRcs(string dCode, string dHokan, string dCust, string dTDate, ref TItemMemoryRc ItemRc, ref TSectRc SectRc, ref TCustRc CustRc, ref TCurrRc CurrRc)
        {

            // The order of calls matters. SectRc is keyed on ItemRc.Bumo, which SetItem fills.
            // CurrRc is keyed on CustRc.Curre, which GetCustRc fills.
            SetItem(dCode, dHokan, ref ItemRc);
            database.GetSectRc(ItemRc.Bumo, ref SectRc, true, true);
            database.GetCustRc(dCust, ref CustRc, true, true);
            // With no transaction date, the currency record is taken for today's date, so the
            // exchange rate is the current one.
            if (TextExtensions.isNull(dTDate))
            {
                dTDate = AppGlobals.Today19S;
            }
            database.GetCurrRc(CustRc.Curre, dTDate, ref CurrRc, true);
        }
        //****************************************
        //　少し計算してCheckReceで検査
        //
        // ReceMode:受注処理かどうか。
        public bool CheckRece(bool ReceMode, DataRowEditor AllData, TDMode DMode, string FName, ref int _BID, ref string ErrStr, ref TItemMemoryRc dItemRc, ref TSectRc dSectRc, ref TCustRc dCustRc, ref TCustRc dNoubaRc, ref TCurrRc dCurrRc, bool CorrectCode = true, TReceRc OrgRc = default(TReceRc), bool FromTourok = false, bool FromSeibanHikiate = false, TRActRc OrgActRc = default(TRActRc), bool? CalcCDateFromHDate = null)
        {
            // A null argument means the CalcCDateFromHDate setting decides whether CDate is
            // derived from HDate or HDate from CDate.
            if (!CalcCDateFromHDate.HasValue)
            {
                CalcCDateFromHDate = settings.CalcCDateFromHDate;
            }
            // _CheckRece is the result and only goes false on recoverable errors; fatal cases
            // return false at once. price and tax collect the looked-up or supplied values, and
            // baikvKm holds the volume used to pick a price row.
            bool _CheckRece = true;
            decimal price = 0M;
            decimal tax = 0M;
            decimal baikvKm;
            baikvKm = 0M;

            int _BIDDef;
            // The caller's BID is kept in _BIDDef, and _BID is reset to -1 so this call finds its
            // own price row. Comparing _BID with _BIDDef later decides whether the storage
            // location is replaced.
            _BIDDef = _BID;
            _BID = -1;
            bool taxSet;
            taxSet = true;
            bool needTax;
            needTax = false;
            string dateText;
            dateText = "";
            // The reference date drives currency rounding and tax. In order mode SearchByJDate 1
            // picks JDATE and 0 or 2 picks CDATE, falling back to today if the field is missing.
            // In act mode FDATE is used.
            if (ReceMode)
            {
                if (settings.SearchByJDate == 1 && AllData.FieldExist("JDATE"))
                {
                    dateText = AllData.JDate;
                }
                else if (TextExtensions.In(settings.SearchByJDate, new int[] { 0, 2 }) && AllData.FieldExist("CDATE"))
                {
                    dateText = AllData.CDate;
                }
                else
                {
                    dateText = AppGlobals.Today19S;
                }
            }
            else
            {
                if (AllData.FieldExist("FDATE"))
                {
                    dateText = AllData.FDate;
                }
                else
                {
                    dateText = AppGlobals.Today19S;
                }
            }
            // In interactive mode, when there is an original order or act row, _BIDDef is replaced
            // by the BID that the original row's values select. A price row change can then be
            // detected against the stored state.
            if (!AppGlobals.TextReadWrite)
            {
                if (ReceMode && (TextExtensions.isNotNull(OrgRc.Code) || TextExtensions.isNotNull(OrgRc.CCode)) ||
                !ReceMode && (TextExtensions.isNotNull(OrgActRc.Code) || TextExtensions.isNotNull(OrgActRc.CCode)))
                {
                    _BIDDef = GetBaikBID(ReceMode, OrgRc, OrgActRc);
                }
            }
            // Snapshot of customer, storage location, delivery place and HDate before any edits.
            // These drive the storage check, the recalculation of CDate and HDate, and the NDate
            // refresh further down.
            string orgCust, orgHokan, orgNouba;
            string orgHDate;
            orgCust = AllData.Cust;
            orgHDate = "";
            orgHokan = AllData.Hokan;
            orgNouba = AllData.Nouba;
            if (ReceMode)
            {
                orgHDate = AllData.HDate;
            }
            //アクトの元データから税額をコピーする
            if (!ReceMode)
            {
                // When reading act text for the same SOrder, SEda and Bun with Tax at -999, the
                // stored tax is kept if APrice, Jitu, Jitu0 and Discount are each either -999 or
                // unchanged from the original. Unchanged amounts then keep their stored tax.
                if (AppGlobals.TextReadWrite && AllData.SOrder == OrgActRc.SOrder && AllData.SlipNumber == OrgActRc.SEda && AllData.Portion == OrgActRc.Bun
                    && AllData.Tax == -999M)
                {
                    if (AllData.APrice == -999M || AllData.APrice == OrgActRc.APrice)
                    {
                        if (AllData.UnitPrice == -999M || AllData.UnitPrice == OrgActRc.Jitu)
                        {
                            if (AllData.OriginalUnitPrice == -999M || AllData.OriginalUnitPrice == OrgActRc.Jitu0)
                            {
                                if (AllData.Discount == -999M || AllData.Discount == OrgActRc.Discount)
                                {
                                    AllData.Tax = OrgActRc.Tax;
                                }
                            }
                        }
                    }
                }
            }
            // A supplied order tax other than 0 or -999 is taken as given. A nonzero tax together
            // with a price later lets the text-mode path skip the price lookup.
            if (ReceMode && AppGlobals.TextReadWrite && AllData.Tax != 0M && AllData.Tax != -999M)
            {
                tax = AllData.Tax;
            }
            // Supplied prices are used in this order: the order Price, then the act APrice. Any
            // value equal to AActFloatDefVal counts as not supplied and leaves price at 0, so the
            // price lookup fills it.
            if (ReceMode && AppGlobals.TextReadWrite && AllData.Price != settings.AActFloatDefVal)
            {
                price = AllData.Price;
            }
            else if (AllData.FieldExist("APrice") && AppGlobals.TextReadWrite && AllData.APrice != settings.AActFloatDefVal)
            {
                price = AllData.APrice;
            }
            else if (ReceMode && AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead && AllData.Price != settings.AActFloatDefVal)
            {
                price = AllData.Price;
            }
            // Records the user's answer to the price-change dialog: -1 means not asked, 1 means
            // accepted, 2 means declined. The CDATE re-fetch further down reads it so the user is
            // not asked twice in one check.
            int takeBaikAnswer = -1;
            Action<TItemMemoryRc, TCustRc, int> RecheckBID;
            // Applied after a successful price lookup. In order mode it writes the looked-up
            // price, asking first when configured. In act mode it sets APrice and recalculates
            // UriageGaku and Discount from it.
            RecheckBID = (ItemRc, CustRc, BID) =>
                {
                    if (ReceMode)
                    {
                        // Negative looked-up prices in text mode are not written back. With
                        // DoReCalePrice set, a zero price while editing PRICE is also left alone.
                        if (!AppGlobals.TextReadWrite || price >= 0)
                        {
                            if (!settings.DoReCalePrice || price != 0M || !TextExtensions.In(FName, new string[] { "PRICE" }))
                            {
                                // A CDATE edit is skipped here because the CDATE branch further
                                // down re-fetches the price with the new dates and handles the
                                // dialog itself.
                                if (!TextExtensions.In(FName, new string[] { "CDATE" }))
                                {
                                    decimal GetPrice = price;
                                    if (!TextExtensions.In(FName, new string[] { "PRICE" }))
                                    {
                                        // Unless the PRICE field itself is being edited, the
                                        // looked-up price is converted with the item's KanzanJ and
                                        // KanzanK, provided KanzanK is nonzero.
                                        if (TextExtensions.isNotNull(ItemRc.Code) && ItemRc.KanzanK != 0M)
                                        {
                                            GetPrice = quantityCalc.ResetKanzanJ(GetPrice, ItemRc.KanzanJ, ItemRc.KanzanK);
                                        }
                                    }
                                    // The price is written without asking in these cases: text
                                    // mode, the dialog is disabled, the CODE field is being
                                    // edited, the price is unchanged, or a new row has no fixed
                                    // PRICE value in FVList.
                                    if (AppGlobals.TextReadWrite || !settings.DoMsgForReTakeBaik || TextExtensions.In(FName, new string[] { "CODE" })
                                        || (AllData.Price == GetPrice) || (!FieldValueStore.FVList.ContainsKey("PRICE") && DMode == TDMode.New))
                                    {
                                        AllData.Price = GetPrice;
                                    }
                                    else if (util.MsgDlg(MessageTranslator.TransMsg(42544) + "\r\n" + MessageTranslator.TransMsg(42545)
                                        + "\r\n\r\n" + MessageTranslator.TransMsg(42546) + AllData.Price.ToString()
                                        + "\r\n" + MessageTranslator.TransMsg(42547) + GetPrice.ToString(), null))
                                    {
                                        AllData.Price = GetPrice;
                                        takeBaikAnswer = 1;
                                    }
                                    else
                                    {
                                        takeBaikAnswer = 2;
                                        taxSet = false;
                                        needTax = true;
                                    }
                                }
                            }
                        }
                        // The order amount is kept in step with the price. For example, a key
                        // volume of 10 at price 250 stores 2500 in JYUCHUGAKU.
                        if (AllData.FieldExist("JYUCHUGAKU"))
                        {
                            AllData.SetDcm("JYUCHUGAKU", AllData.KeyVolume * AllData.Price);
                        }
                    }
                    else
                    {
                        decimal Suryou;
                        // In act mode Suryou starts as the looked-up price. SJitu is the unit
                        // price that GetJituForGaku chooses from UnitPrice and OriginalUnitPrice
                        // according to the item's LevelJ.
                        Suryou = price;
                        decimal SJitu = quantityCalc.GetJituForGaku(AllData.UnitPrice, AllData.OriginalUnitPrice, ItemRc.LevelJ);
                        // A real APrice supplied in text mode wins over the looked-up value.
                        if (AppGlobals.TextReadWrite && AllData.APrice != settings.AActFloatDefVal)
                        {
                            Suryou = AllData.APrice;
                        }
                        else if (settings.ReTakeBaikZero && (AllData.APrice == 0M || AllData.APrice == settings.AActFloatDefVal)
                          || !AppGlobals.TextReadWrite && DMode == TDMode.New
                          && TextExtensions.NotIn(AllData.AccountClass, AppGlobals.jSeikiKubuSet)
                          && !FromSeibanHikiate
                          && !FieldValueStore.FVList.ContainsKey("APRICE")
                          && (TextExtensions.In(FName, new string[] { "CODE", "CCODE", "JITU", "JITU0", "FDATE" })
                          || FName == "NOUBA" && settings.SearchByNouba || FName == "CUST" && !settings.SearchByNouba))
                        {
                            if (TextExtensions.isNotNull(ItemRc.Code) && ItemRc.KanzanK != 0M)
                            {
                                Suryou = quantityCalc.ResetKanzanJ(Suryou, ItemRc.KanzanJ, ItemRc.KanzanK);
                            }
                            AllData.APrice = Suryou;
                        }
                        else
                        {
                            // APrice keeps its current value, so the looked-up tax must not be
                            // written; taxSet false blocks that.
                            taxSet = false;
                        }
                        // In text mode an unset discount becomes 0, so the amount arithmetic below
                        // does not use the AActFloatDefVal marker.
                        if (AppGlobals.TextReadWrite && AllData.Discount == settings.AActFloatDefVal)
                        {
                            AllData.Discount = 0;
                        }
                        // When the amount is edited or supplied in text mode, the discount is
                        // derived instead: rounded gross minus rounded amount. For example, SJitu
                        // 10 and APrice 120 give 1200, and an amount of 1100 gives a discount of
                        // 100.
                        if (TextExtensions.In(FName, new string[] { "URIAGEGAKU" }) || (AllData.UriageGaku != settings.AActFloatDefVal && AppGlobals.TextReadWrite))
                        {
                            AllData.Discount = util.CurrCustGF45(SJitu * AllData.APrice, AllData.Cust, dateText)
                              - util.CurrCustGF45(AllData.UriageGaku, AllData.Cust, dateText);
                        }
                        else
                        {
                            decimal JBuriageGaku = AllData.UriageGaku;
                            // Otherwise the amount is derived as rounded gross minus rounded
                            // discount. For example, 1200 − 100 gives 1100. Both terms are rounded
                            // separately with the customer's currency rule for the reference date.
                            AllData.UriageGaku = util.CurrCustGF45(SJitu * AllData.APrice, AllData.Cust, dateText)
                              - util.CurrCustGF45(AllData.Discount, AllData.Cust, dateText);
                            // If APrice was kept but the amount changed, tax is recalculated from
                            // the current BID row's tax class and rate applied to the new amount,
                            // and taxSet is restored.
                            if (!taxSet && JBuriageGaku != AllData.UriageGaku)
                            {
                                BaikRecordTable ws = new BaikRecordTable();
                                if (ws.GetSQL("select TAXKUBU,TAXRATE from " + AppStartup.BaikTbl + " where BID=" + BID.ToString()))
                                {
                                    GetTaxJ(CustRc, ws.TaxClass, 0M, 0M, AllData.UriageGaku, ws.TaxRate, dateText, out tax);
                                    taxSet = true;
                                }
                            }
                        }
                    }
                };
            // コードチェック
            if (TextExtensions.In(FName, new string[] { "CODE" }))
            {
                // A modification that changes the code when CorrectCode is false adds an error. In
                // text mode the message names the CanCorrectCode setting.
                if (DMode == TDMode.Modi && !CorrectCode)
                {
                    if (AppGlobals.TextReadWrite)
                    {
                        ErrStr += "\r\n" + "「" + AppStartup.Pipeline.CanCorrectCode.Title + MessageTranslator.TransMsg(38910);
                    }
                    else
                    {
                        ErrStr += "\r\n" + MessageTranslator.TransMsg(15591) + "\r\n" + MessageTranslator.TransMsg(38894);
                    }
                    _CheckRece = false;
                }
                // In interactive mode a code and CCode pair with no matching BaikTbl row clears
                // CCode, so the following lookup is not limited to that CCode.
                if (!AppGlobals.TextReadWrite && TextExtensions.isNotNull(AllData.Code) && TextExtensions.isNotNull(AllData.CCode) && database.GetInt("select count(*) from " + AppStartup.BaikTbl + " where CODE=" + database.QuoteValue(AllData.Code) + " and CCODE=" + database.QuoteValue(AllData.CCode)) == 0)
                {
                    AllData.CCode = "";
                }
                // The item, section, customer and currency records are reloaded for the new code
                // before any price logic uses them.
                SetRcs(AllData.Code, AllData.Hokan, AllData.Cust, dateText, ref dItemRc, ref dSectRc, ref dCustRc, ref dCurrRc);
                // For an item whose NoKanri is Kanrisinai, ErrStr is replaced rather than appended
                // to, and the result is not set to false here. MentRece rejects such an item as
                // fatal.
                if (TextExtensions.In(dItemRc.NoKanri, new int[] { AppGlobals.Kanrisinai }))
                {
                    ErrStr = MessageTranslator.TransMsg(37994);
                }
            }
            // 受注番号が入っていなければ自動で入力する
            if (FName == "SORDER" && ReceMode)
            {
                // With MakeSOrderAut, an empty order number gets the next number from
                // GetSetLastOrder and branch 0. Both values are also written into fieldValues.
                // Without automatic numbering an empty number is an error.
                if (TextExtensions.isNull(AllData.SOrder))
                {
                    if (settings.MakeSOrderAut)
                    {
                        AllData.SOrder = util.GetSetLastOrder(10, settings.MultiSetSOrder);
                        AllData.SlipNumber = 0;
                        fieldValues.InpVal("SORDER", AllData.SOrder);
                        fieldValues.InpVal("SEDA", (object)AllData.SlipNumber);
                    }
                    else
                    {
                        ErrStr += "\r\n" + MessageTranslator.TransMsg(31572);
                        _CheckRece = false;
                    }
                }
                else if (DMode == TDMode.New && !AppGlobals.TextReadWrite)
                {
                    // For a new interactive order with a given number, the branch comes from
                    // GetMaxSEda1 for that number.
                    AllData.SlipNumber = database.GetMaxSEda1(AllData.SOrder);
                }
            }

            //*** 仮数量から基準数量を求める
            if (FName == "CVOL")
            {
                // Key volume is derived from case volume when editing interactively or when the
                // key volume is still unset. TextNoKanzan turns off the conversion for text input
                // only.
                if (!AppGlobals.TextReadWrite || AllData.KeyVolume == settings.AActFloatDefVal)
                {
                    decimal workVol = AllData.CaseVolume;
                    if (TextExtensions.isNotNull(dItemRc.Code) && dItemRc.KanzanK != 0M)
                    {
                        if (!AppGlobals.TextReadWrite || !settings.TextNoKanzan)
                        {
                            workVol = quantityCalc.SetKanzanJ(workVol, dItemRc.KanzanJ, dItemRc.KanzanK);
                        }
                    }
                    AllData.KeyVolume = workVol;
                }
            }
            //*** 基準数量から仮数量を求める
            if (FName == "KVOL" && AllData.CaseVolume == 0M)
            {
                // The reverse conversion, from key volume to case volume, runs only while the case
                // volume is 0, so an entered case volume is not overwritten.
                decimal workVol = AllData.KeyVolume;
                if (TextExtensions.isNotNull(dItemRc.Code) && dItemRc.KanzanK != 0M)
                {
                    if (!AppGlobals.TextReadWrite || !settings.TextNoKanzan)
                    {
                        workVol = quantityCalc.ResetKanzanJ(workVol, dItemRc.KanzanJ, dItemRc.KanzanK);
                    }
                }
                AllData.CaseVolume = workVol;
            }
            if (!FromTourok)
            {
                // An interactive JITU edit also copies the unit price into OriginalUnitPrice,
                // unless the call comes from a Tourok flow.
                if (FName == "JITU" && !AppGlobals.TextReadWrite)
                {
                    AllData.OriginalUnitPrice = AllData.UnitPrice;
                }
            }
            // Price handling needs a known item, text mode, or a CCODE edit, because a CCode alone
            // can identify a price row. Only the listed fields can affect price, tax, customer or
            // dates.
            if (TextExtensions.isNotNull(dItemRc.Code) || AppGlobals.TextReadWrite || FName == "CCODE")
            {
                if (TextExtensions.In(FName, new string[] { "CODE", "CCODE", "HOKAN", "NOUBA", "CUST", "CVOL", "KVOL", "JITU", "JITU0", "DISCOUNT", "URIAGEGAKU", "HDATE", "JDATE", "PRICE", "FDATE", "CDATE" }))
                {
                    if (TextExtensions.isNotNull(AllData.Code) || TextExtensions.isNotNull(AllData.CCode))
                    {
                        string baikTK = AllData.Code;
                        string baikTS = AllData.CCode;
                        string baikHK = AllData.Hokan;
                        string baikJT, baikTT;
                        string baikCT = "";
                        if (ReceMode)
                        {
                            // For the same SOrder and SEda as the original, volumes and price
                            // still at -999 fall back to the stored values. The lookup then uses
                            // real numbers.
                            if (AllData.SOrder == OrgRc.SOrder && AllData.SlipNumber == OrgRc.SEda)
                            {
                                if (AllData.KeyVolume == -999M && AllData.CaseVolume == -999M)
                                {
                                    AllData.KeyVolume = OrgRc.KVol;
                                    AllData.CaseVolume = OrgRc.CVol;
                                }
                                if (AllData.Price == -999M)
                                {
                                    AllData.Price = OrgRc.Price;
                                }
                            }
                            // Order lookups use HDate and JDate as dates and the key volume as
                            // quantity. The case volume is used when only the case volume is set.
                            baikJT = AllData.HDate;
                            baikTT = AllData.JDate;
                            baikvKm = AllData.KeyVolume;
                            if (AllData.KeyVolume == -999M && AllData.CaseVolume != -999M)
                            {
                                baikvKm = AllData.CaseVolume;
                            }
                        }
                        else
                        {
                            // Act lookups use FDate for every date and the unit price from
                            // GetJituForGaku as the quantity argument.
                            baikJT = AllData.FDate;
                            baikTT = AllData.FDate;
                            baikCT = AllData.FDate;
                            baikvKm = quantityCalc.GetJituForGaku(AllData.UnitPrice, AllData.OriginalUnitPrice, dItemRc.LevelJ);
                        }
                        if (TextExtensions.In(FName, new string[] { "CCODE" }) && TextExtensions.isNotNull(AllData.CCode) && !AppGlobals.TextReadWrite)
                        {
                            // An interactive CCODE edit clears the customer record. The customer
                            // then does not limit the search, and a price row with a customer
                            // fills it back in.
                            dCustRc.Clear();
                        }
                        else if (TextExtensions.In(FName, new string[] { "CUST" }) || AppGlobals.TextReadWrite)
                        {
                            // A CUST edit, and every text-mode call, reloads the customer. The
                            // delivery place follows the customer unless text mode gave one or the
                            // call comes from seiban allocation. CCode is cleared so the lookup
                            // finds it again for the new customer.
                            database.GetCustRc(AllData.Cust, ref dCustRc, true, true);
                            if (!AppGlobals.TextReadWrite || !TextExtensions.isNotNull(AllData.Nouba))
                            {
                                if (!FromSeibanHikiate)
                                {
                                    AllData.Nouba = dCustRc.Cust;
                                    dNoubaRc = dCustRc;
                                    if (TextExtensions.isNotNull(AllData.Code) && TextExtensions.isNotNull(dCustRc.Cust))
                                    {
                                        if (!AppGlobals.TextReadWrite || AppGlobals.IsLogicNasiTextRead)
                                        {
                                            baikTS = "";
                                        }
                                    }
                                    if (AllData.FieldExist("NOUBANAME"))
                                    {
                                        AllData.NoubaName = dCustRc.CName;
                                    }
                                }
                            }
                        }
                        if (TextExtensions.In(FName, new string[] { "PRICE" }) && ReceMode)
                        {
                            // An edited PRICE is passed to the lookup as nonzero, so the lookup
                            // keeps it and only finds the BID and tax.
                            price = AllData.Price;
                        }
                        decimal baikAPrice;
                        // The lookup volume is converted to the case-volume basis with
                        // GetVolAsCVolBase only when no price is known. Act rows in jSeikiKubuSet
                        // are never converted. This volume is compared against the price rows'
                        // TVOL.
                        baikAPrice = baikvKm;
                        if (ReceMode || TextExtensions.NotIn(AllData.AccountClass, AppGlobals.jSeikiKubuSet))
                        {
                            if (price == 0M)
                            {
                                baikAPrice = quantityCalc.GetVolAsCVolBase(baikAPrice, dItemRc);
                            }
                        }
                        // A lookup runs interactively, or in text mode when the price, tax, code
                        // or storage location is missing. Text input that supplies all of them
                        // only needs a matching price row, which the branch at 543 checks.
                        if (!AppGlobals.TextReadWrite || price == 0M || tax == 0M || TextExtensions.isNull(baikTK) || TextExtensions.isNull(baikHK))
                        {
                            bool BaikOk;
                            // With delivery-place search enabled, a NOUBA edit clears CCode so it
                            // is found again for the new delivery place.
                            if (FName == "NOUBA" && AppStartup.Network.SearchByNouba)
                            {
                                if (!AppGlobals.TextReadWrite || AppGlobals.IsLogicNasiTextRead)
                                {
                                    baikTS = "";
                                }
                            }
                            // With no HDate, the lookup date is derived from CDate plus the
                            // delivery place's lead and calendars. The delivery record is loaded
                            // first if it is still empty.
                            if (ReceMode && TextExtensions.isNull(AllData.HDate))
                            {
                                if (TextExtensions.isNull(dNoubaRc.Cust) && TextExtensions.isNotNull(AllData.Nouba))
                                {
                                    database.GetCustRc(AllData.Nouba, ref dNoubaRc, settings.DoNoubaCheck, true);
                                }
                                baikJT = CalcHDate(AllData.CDate, AllData.HDate, dNoubaRc.YLead, dNoubaRc.CaleN, dSectRc.CaleN);
                            }
                            if (ReceMode && TextExtensions.isNotNull(AllData.CDate))
                            {
                                baikCT = AllData.CDate;
                            }
                            // The lookup can change the customer record, the code, the CCode, the
                            // storage location, _BID, price and tax through its ref and out
                            // arguments.
                            BaikOk = GetBaikPriceByAll(ref dCustRc, ref baikTK, ref baikTS, AllData.Nouba, ref baikHK,
                                                    ref _BID, baikJT, baikTT, baikCT,
                              dateText, baikAPrice, ref price, out tax, ref ErrStr);
                            if (ReceMode)
                            {
                                if (TextExtensions.isNotNull(baikTK) || TextExtensions.isNotNull(baikTS))
                                {
                                    if (!(BaikOk))
                                    {
                                        // When no price row matches: with CanInputNoBaik, only an
                                        // interactive CODE edit asks for confirmation, and
                                        // declining returns false. Without it, a message with
                                        // code, customer, delivery place, CCode, volume and dates
                                        // is appended in text mode or shown interactively, and the
                                        // check fails.
                                        if (settings.CanInputNoBaik)
                                        {
                                            if ((FName.ToUpper() == "CODE") && !(AppGlobals.TextReadWrite))
                                            {
                                                string makeType;
                                                if (settings.CanMakeMaster)
                                                {
                                                    makeType = MessageTranslator.TransMsg(37911);
                                                }
                                                else
                                                {
                                                    makeType = MessageTranslator.TransMsg(37912);
                                                }
                                                if (!(util.MsgCheck3("JRece", "MsgForReceInptNoBaik", MessageTranslator.TransMsg(37913) + "\r\n" + MessageTranslator.TransMsg(37914) + "\r\n" + makeType, null, false)))
                                                {
                                                    return false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            string ErrMsg = MessageTranslator.TransMsg(33091) + "\r\n"
                                            + MessageTranslator.TransMsg(33092) + "\r\n"
                                            + MessageTranslator.TransMsg(33093) + "\r\n" + MessageTranslator.TransMsg(34988) + baikTK
                                            + MessageTranslator.TransMsg(299) + dCustRc.Cust
                                            + MessageTranslator.TransMsg(68) + AllData.Nouba
                                            + MessageTranslator.TransMsg(127) + baikTS
                                            + MessageTranslator.TransMsg(15) + baikAPrice.ToString()
                                            + MessageTranslator.TransMsg(9437) + baikJT + MessageTranslator.TransMsg(301) + baikTT + "\r\n" + MessageTranslator.TransMsg(37915);
                                            if (AppGlobals.TextReadWrite)
                                            {
                                                ErrStr += ErrMsg;
                                            }
                                            else
                                            {
                                                util.MsgS(ErrMsg);
                                            }
                                            return false;
                                        }
                                    }
                                }
                            }
                            // On success the CCode from the price row is written back, and order
                            // rows record the row's BID as BuyerId.
                            if (BaikOk)
                            {
                                AllData.CCode = baikTS;
                                if (ReceMode)
                                {
                                    AllData.BuyerId = _BID;
                                }
                            }
                            // Runs even when no row was found. In that case _BID stays -1 and
                            // price stays as it was.
                            RecheckBID(dItemRc, dCustRc, _BID);
                        }
                        else if (AppGlobals.TextReadWrite)
                        {
                            string baikSql = "";
                            // In text mode with complete values, the row is checked by its known
                            // BID when one was passed in, otherwise by the same search conditions
                            // as a lookup.
                            if (_BIDDef >= 0)
                            {
                                baikSql = "select * from " + AppStartup.BaikTbl + " where BID=" + _BIDDef.ToString();
                            }
                            else
                            {
                                GetDateJyokenBln(AllData.Code, AllData.CCode, AllData.Cust, AllData.Nouba, AllData.HDate, AllData.JDate, "", "", baikAPrice, out baikSql);
                            }
                            string bidSql = baikSql;
                            if (ReceMode)
                            {
                                // For orders the query's select list is cut off up to "from" and
                                // replaced by "select BID", so only the matching BID is read and
                                // stored when it is positive.
                                AppStartup.Ui.CutStr("from", ref bidSql, false);
                                bidSql = "select BID from " + bidSql;
                                int foundBID = database.GetInt(bidSql);
                                if (foundBID > 0)
                                {
                                    AllData.BuyerId = foundBID;
                                }
                            }
                            // A missing row is an error, except for orders when CanInputNoBaik
                            // allows them.
                            if (!ReceMode || !settings.CanInputNoBaik)
                            {
                                if (!database.ExistsSQL(baikSql))
                                {
                                    string ErrMsg = MessageTranslator.TransMsg(33091) + "\r\n"
                                    + MessageTranslator.TransMsg(33092) + "\r\n"
                                    + MessageTranslator.TransMsg(33093) + "\r\n" + MessageTranslator.TransMsg(34988) + baikTK
                                    + MessageTranslator.TransMsg(299) + dCustRc.Cust
                                    + MessageTranslator.TransMsg(68) + AllData.Nouba
                                    + MessageTranslator.TransMsg(127) + baikTS
                                    + MessageTranslator.TransMsg(15) + baikAPrice.ToString()
                                    + MessageTranslator.TransMsg(9437) + baikJT + MessageTranslator.TransMsg(301) + baikTT + "\r\n" + MessageTranslator.TransMsg(37915);
                                    ErrStr += ErrMsg;
                                    return false;
                                }
                            }
                        }
                        // 税額の取得
                        if ((ReceMode && tax == 0M) || needTax)
                        {
                            // Tax class 1 is assumed when the BID row is not found. Interactive
                            // orders pass JYUCHUGAKU as the amount. Text mode passes 0, so GetTaxJ
                            // uses price times volume and the default tax rate.
                            int TaxKubu = 1;
                            BaikRecordTable wt = new BaikRecordTable();
                            if (wt.GetSQL("select TAXKUBU,TAXRATE from " + AppStartup.BaikTbl + " where BID=" + _BID.ToString()))
                            {
                                TaxKubu = wt.TaxClass;
                            }
                            decimal JBuriageGaku;
                            JBuriageGaku = 0M;
                            if (!AppGlobals.TextReadWrite)
                            {
                                JBuriageGaku = AllData.GetDcm("JYUCHUGAKU");
                            }
                            GetTaxJ(dCustRc, TaxKubu, price, baikAPrice, JBuriageGaku, 0M, dateText, out tax);
                            if (needTax)
                            {
                                taxSet = true;
                            }
                        }
                        // Act rows with a discount get their tax recalculated on the discounted
                        // UriageGaku, using the BID row's class and rate.
                        if (!ReceMode && AllData.Discount != 0M)
                        {
                            BaikRecordTable ws = new BaikRecordTable();
                            if (ws.GetSQL("select TAXKUBU,TAXRATE from " + AppStartup.BaikTbl + " where BID=" + _BID.ToString()))
                            {
                                GetTaxJ(dCustRc, ws.TaxClass, 0M, 0M, AllData.UriageGaku, ws.TaxRate, dateText, out tax);
                            }
                        }
                        // ユーザー項目を売価マスターからコピーする
                        if (ReceMode && TextExtensions.In(FName, new string[] { "CODE" }) && _BID > 0 && !AppGlobals.TextReadWrite)
                        {
                            // Every non-user column of the order table goes into the exclude list.
                            // CopyDt2Dt therefore copies only user-defined columns from the price
                            // row, and only when at least one exists.
                            List<string> excludeFields = new List<string>();
                            bool hasUserField = false;
                            foreach (FieldDef fd in AppStartup.Teigi.GetTable(AppStartup.ReceTbl).Fields)
                            {
                                if (fd.isUserField)
                                {
                                    hasUserField = true;
                                }
                                else
                                {
                                    excludeFields.Add(fd.Name);
                                }
                            }
                            if (hasUserField)
                            {
                                BaikRecordTable wb = new BaikRecordTable();
                                if (wb.GetSQL("select * from " + AppStartup.BaikTbl + " where BID=" + _BID.ToString()))
                                {
                                    database.CopyDt2Dt(wb, AllData, excludeFields, false, null, true, true);
                                }
                            }
                        }
                        if (TextExtensions.isNull(dNoubaRc.Cust) && TextExtensions.isNotNull(AllData.Nouba))
                        {
                            database.GetCustRc(AllData.Nouba, ref dNoubaRc, settings.DoNoubaCheck, true);
                        }
                        // If the price row belongs to a different customer, Cust and Delivery
                        // place switch to it. This does not happen for edits of quantities, prices
                        // or dates, or for CCODE and NOUBA edits when searching by delivery place.
                        if (TextExtensions.isNotNull(dCustRc.Cust) && dCustRc.Cust != AllData.Cust && TextExtensions.NotIn(FName, new string[] { "CVOL", "KVOL", "JITU", "JITU0", "DISCOUNT", "URIAGEGAKU", "HDATE", "JDATE", "PRICE" }))
                        {
                            if (TextExtensions.NotIn(FName, new string[] { "CCODE", "NOUBA" }) || !AppStartup.Network.SearchByNouba)
                            {
                                AllData.Cust = dCustRc.Cust;
                                AllData.Nouba = dCustRc.Cust;
                                dNoubaRc = dCustRc;
                            }
                        }
                        if (AllData.FieldExist("CUSTNAME") && TextExtensions.isNotNull(dCustRc.CName))
                        {
                            if (TextExtensions.isNull(AllData.CustName) || dCustRc.CName != AllData.CustName)
                            {
                                if (TextExtensions.NotIn(FName, new string[] { "NOUBA", "CCODE" }) || !AppStartup.Network.SearchByNouba)
                                {
                                    AllData.CustName = dCustRc.CName;
                                }
                            }
                        }
                        if (AllData.FieldExist("NOUBANAME"))
                        {
                            if (TextExtensions.isNull(AllData.NoubaName) || dNoubaRc.Cust != AllData.Nouba)
                            {
                                AllData.NoubaName = dNoubaRc.CName;
                            }
                        }
                        // The computed tax is written unless text mode supplied a real tax value.
                        // A zero price or zero APrice forces tax to 0. Otherwise tax is written
                        // only while taxSet is true.
                        if (!AppGlobals.TextReadWrite || !(AllData.Tax != 0M) || !(AllData.Tax != -999M))
                        {
                            //売価が０円の場合は消費税額を０にする
                            if (ReceMode && AllData.Price == 0 || !ReceMode && AllData.APrice == 0)
                            {
                                AllData.Tax = 0M;
                            }
                            else if (taxSet)
                            {
                                AllData.Tax = tax;
                            }
                        }
                        if (TextExtensions.isNull(AllData.Code))
                        {
                            // An entry made by CCode alone takes its code from the price row.
                            AllData.Code = baikTK;
                        }
                        if (AllData.FieldExist("NAME") && TextExtensions.isNull(AllData.Name))
                        {
                            // An empty Name is filled from the HeadTbl row for the code, when the
                            // table has a NAME column.
                            if (headTable.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE = " + database.QuoteValue(baikTK)))
                            {
                                AllData.Name = headTable.Name;
                            }
                        }
                        if (AllData.CCode != baikTS)
                        {
                            AllData.CCode = baikTS;
                        }
                        // Order rows, and act rows for items without DoSeiban and DoRirekiKo, take
                        // the price row's storage location when theirs is empty, or,
                        // interactively, when the price row changed.
                        if (ReceMode || dItemRc.DoSeiban == 0 && dItemRc.DoRirekiKo == 0)
                        {
                            if (TextExtensions.isNull(AllData.Hokan) || _BID != _BIDDef && !AppGlobals.TextReadWrite)
                            {
                                if (AllData.Hokan != baikHK)
                                {
                                    AllData.Hokan = baikHK;
                                }
                            }
                        }
                        // Records are reloaded because the code, storage location or customer may
                        // have changed above. The DoSeiban, DoMultiplicity and SPickKu order
                        // fields then copy the current item.
                        SetRcs(AllData.Code, AllData.Hokan, AllData.Cust, dateText, ref dItemRc, ref dSectRc, ref dCustRc, ref dCurrRc);
                        if (ReceMode)
                        {
                            AllData.DoSeiban = dItemRc.DoSeiban;
                            AllData.DoMultiplicity = dItemRc.DoMultiple;
                            AllData.SPickKu = dItemRc.SPickKu;
                        }
                        // The exchange rate is refreshed on interactive edits of customer, CCode
                        // or dates, on FDATE for act rows when GetCRateForRAct is set or the row
                        // is new, and whenever CRate is still unset.
                        if (!AppGlobals.TextReadWrite && (ReceMode && TextExtensions.In(FName, new string[] { "CUST", "CCODE", "CDATE", "JDATE" })
                            || !ReceMode && (TextExtensions.In(FName, new string[] { "CODE", "CUST", "CCODE" })
                            || (settings.GetCRateForRAct || DMode == TDMode.New) && TextExtensions.In(FName, new string[] { "FDATE" }))) || AllData.CRate == settings.AActFloatDefVal)
                        {
                            AllData.CRate = GetCrateFloat(dCurrRc);
                        }
                    }
                }
            }
            // A row skipped by the price block still gets its customer record loaded when it has a
            // customer and CDate, because the date recalculation below reads the customer's
            // calendar and lead.
            if (AllData.FieldExist("CDATE") && TextExtensions.isNull(dCustRc.Cust) && TextExtensions.isNotNull(AllData.Cust) && TextExtensions.isNotNull(AllData.CDate))
            {
                database.GetCustRc(AllData.Cust, ref dCustRc, true, true);
            }
            if (ReceMode && FName == "CODE")
            {
                AllData.DoMultiplicity = dItemRc.DoMultiple;
            }
            // The remaining checks need an item code. A row without a code leaves this method with
            // only the OPT message check.
            if (TextExtensions.isNotNull(AllData.Code))
            {
                //営業者
                if (FName == "EIGYOU" && TextExtensions.isNull(AllData.SalesOffice))
                {
                    // The sales office defaults to the user name, cut to BumoLen characters when
                    // longer, with a log entry. For example, BumoLen 4 and a 6-character name keep
                    // the first 4 characters.
                    if (AppStartup.Network.BumoLen < AppGlobals.MyUserName.Length)
                    {
                        AllData.SalesOffice = TextExtensions.Substr(AppGlobals.MyUserName, 0, AppStartup.Network.BumoLen);
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(40243) + "\r\n" + MessageTranslator.TransMsg(40244) + "\r\n" + "｢" + MessageTranslator.TransMsg(3923) + "｣=" + AppGlobals.MyUserName + " (" + util.ConvS(AppGlobals.MyUserName.Length, false) + MessageTranslator.TransMsg(40245) + ")" + "\r\n" + "[" + MessageTranslator.TransMsg(27932) + "]=" + util.ConvS(settings.BumoLen, false) + MessageTranslator.TransMsg(40245), true);
                    }
                    else
                    {
                        AllData.SalesOffice = AppGlobals.MyUserName;
                    }
                }
                // Items with HcTenKanri move SLevel 0 to 1 and 3 to 2. Other levels are kept.
                if (ReceMode && dItemRc.HcTenKanri != 0)
                {
                    if (AllData.SLevel == 0)
                    {
                        AllData.SLevel = 1;
                    }
                    else if (AllData.SLevel == 3)
                    {
                        AllData.SLevel = 2;
                    }
                }
                // 保管の存在チェック
                if (TextExtensions.isNotNullBumo(AllData.Hokan))
                {
                    // A changed storage location must have a ZaikTbl row for this code and
                    // location. A missing row adds an error.
                    if (orgHokan != AllData.Hokan)
                    {
                        if (!database.GetIntEx("select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + database.QuoteValue(AllData.Code) + " and HOKAN=" + database.QuoteValue(AllData.Hokan)).HasValue)
                        {
                            ErrStr += "\r\n" + MessageTranslator.TransMsg(31574);
                            _CheckRece = false;
                        }
                    }
                }
                else if (TextExtensions.In(dItemRc.DoMultiple, AppGlobals.MultiHikiSet) && TextExtensions.isNullBumo(AllData.Hokan))
                {
                    if (AppGlobals.TextReadWrite)
                    {
                        ErrStr += "\r\n" + MessageTranslator.TransMsg(33095);
                        _CheckRece = false;
                    }
                    else
                    {
                        util.MsgS(MessageTranslator.TransMsg(33095));
                    }
                }
                else
                {
                    // Any other item without a location gets the item's default storage location
                    // and, if present, its name.
                    AllData.Hokan = dItemRc.Hokan;
                    if (AllData.FieldExist("HokanName"))
                    {
                        AllData.HokanName = database.GetBumoName(AllData.Hokan);
                    }
                }
                // 納入場所の取得
                if (TextExtensions.isNull(AllData.Nouba) && TextExtensions.isNotNull(AllData.Cust))
                {
                    // An empty delivery place defaults to the customer.
                    AllData.Nouba = AllData.Cust;
                }
                // The delivery record is refreshed in text mode, on a NOUBA edit, or when it is
                // missing or does not match the row.
                if (AppGlobals.TextReadWrite || FName == "NOUBA" || TextExtensions.isNull(dNoubaRc.Cust) || AllData.Nouba != dNoubaRc.Cust)
                {
                    if (TextExtensions.isNotNull(AllData.Nouba))
                    {
                        if (AllData.Nouba != dNoubaRc.Cust)
                        {
                            // An interactive NOUBA edit on an order clears the date that is about
                            // to be derived from the other one, so the new delivery lead is
                            // applied.
                            if (!AppGlobals.TextReadWrite && FName == "NOUBA" && ReceMode)
                            {
                                if (CalcCDateFromHDate.Value)
                                {
                                    AllData.CDate = "";
                                }
                                else
                                {
                                    AllData.HDate = "";
                                }
                            }
                            CustomerTable wz = new CustomerTable();
                            if (wz.GetSQL("select * from " + AppStartup.CustTbl + " where CUST=" + database.QuoteValue(AllData.Nouba)))
                            {
                                dNoubaRc = wz.All;
                                if (AllData.FieldExist("NOUBANAME"))
                                {
                                    AllData.NoubaName = wz.CName;
                                }
                            }
                            else
                            {
                                // An unknown delivery place clears its record and name. It only
                                // counts as an error when DoNoubaCheck is set.
                                dNoubaRc.Clear();
                                if (AllData.FieldExist("NOUBANAME"))
                                {
                                    AllData.NoubaName = "";
                                }
                                if (AppStartup.Network.DoNoubaCheck)
                                {
                                    ErrStr += "\r\n" + MessageTranslator.TransMsg(31576);
                                    _CheckRece = false;
                                }
                            }
                        }
                        else if (AllData.FieldExist("NOUBANAME"))
                        {
                            AllData.NoubaName = dNoubaRc.CName;
                        }
                    }
                }
                if (ReceMode)
                {
                    // Dates are normalized to the storage format before any comparison or calendar
                    // arithmetic below.
                    AllData.CDate = util.SetDateFormat(AllData.CDate);
                    AllData.HDate = util.SetDateFormat(AllData.HDate);
                    AllData.NDate = util.SetDateFormat(AllData.NDate);
                    bool dateDone = false;
                    if (!AppGlobals.TextReadWrite || DMode == TDMode.New && !AppGlobals.IsLogicNasiTextRead)
                    {
                        // Setting dateDone stops the HDate recalculation that follows. When the
                        // long condition holds, CDate is kept unchanged. Otherwise CDate is
                        // derived from HDate using the delivery lead, or, after confirmation when
                        // there is no delivery record, using OiageNissuu with the customer
                        // calendar.
                        if (CalcCDateFromHDate.Value)
                        {
                            dateDone = true;
                            if (!TextExtensions.In(FName, new string[] { "HDATE" })
                                && (!TextExtensions.In(FName, new string[] { "CODE" }) || !TextExtensions.isNull(OrgRc.Code))
                                && orgNouba == dNoubaRc.Cust && orgCust == dCustRc.Cust
                                && (!TextExtensions.isNull(AllData.CDate) || !TextExtensions.isNotNull(AllData.HDate))
                                && (!TextExtensions.isNotNull(OrgRc.Code) || OrgRc.Nouba == AllData.Nouba || !TextExtensions.In(FName, new string[] { "CUST", "CCODE", "NOUBA" }))
                                || !TextExtensions.isNotNull(dNoubaRc.Cust)
                                || AppGlobals.TextReadWrite && (FName != "HDATE" && OrgRc.Nouba == AllData.Nouba || TextExtensions.isNotNull(AllData.CDate)))
                            {
                            }
                            else if (TextExtensions.isNotNullBumo(dNoubaRc.Cust))
                            {
                                AllData.CDate = CalcCDate(AllData.HDate, AllData.CDate, dNoubaRc.YLead, dNoubaRc.CaleN, dSectRc.CaleN);
                            }
                            else if (util.MsgCheck3("JRece", "MsgForReceCDateSetNoNouba", MessageTranslator.TransMsg(1567) + "\r\n" + util.MakeSetteiMsg(MessageTranslator.TransMsg(47246), AppStartup.Pipeline.OiageNissuu, true, true), null, false))
                            {
                                AllData.CDate = CalcCDate(AllData.HDate, AllData.CDate, settings.OiageNissuu, dCustRc.CaleN, dSectRc.CaleN);
                            }
                        }
                    }
                    // 納期を取得し直す
                    if (!dateDone && (TextExtensions.In(FName, new string[] { "CDATE" }) || orgCust != dCustRc.Cust || (TextExtensions.isNull(AllData.HDate) && TextExtensions.isNotNull(AllData.CDate) || TextExtensions.isNotNull(OrgRc.Code) && OrgRc.Nouba != AllData.Nouba && TextExtensions.In(FName, new string[] { "CUST", "CCODE", "NOUBA" }))))
                    {
                        if (TextExtensions.isNotNull(dCustRc.Cust))
                        {
                            if (!AppGlobals.TextReadWrite || (FName == "CDATE" || OrgRc.Nouba != AllData.Nouba) && !TextExtensions.isNotNull(AllData.HDate))
                            {
                                // The lead is chosen in this order: the delivery place's YLead,
                                // then OiageNissuu when in text mode or confirmed, then, when
                                // ReadOrCalcDateJ is off or the edit is interactive, the
                                // customer's YLead.
                                if (TextExtensions.isNotNullBumo(dNoubaRc.Cust))
                                {
                                    AllData.HDate = CalcHDate(AllData.CDate, AllData.HDate, dNoubaRc.YLead, dNoubaRc.CaleN, dSectRc.CaleN);
                                }
                                else if (AppGlobals.TextReadWrite || util.MsgCheck3("JRece", "MsgForReceHDateSetNoNouba", MessageTranslator.TransMsg(1567) + "\r\n" + util.MakeSetteiMsg(MessageTranslator.TransMsg(47245), AppStartup.Pipeline.OiageNissuu, true, true), null, false))
                                {
                                    AllData.HDate = CalcHDate(AllData.CDate, AllData.HDate, settings.OiageNissuu, dCustRc.CaleN, dSectRc.CaleN);
                                }
                                else if (!settings.ReadOrCalcDateJ || !AppGlobals.TextReadWrite)
                                {
                                    // 納入場所が無いときは得意先のリード日を見る。
                                    AllData.HDate = CalcHDate(AllData.CDate, AllData.HDate, dCustRc.YLead, dCustRc.CaleN, dSectRc.CaleN);
                                }
                                // When past dates are not allowed and the new HDate is before
                                // today, the user may accept a dialog that moves HDate to today.
                                if (!settings.CanInputPastDateJ && !AppGlobals.TextReadWrite && TextExtensions.isNotNull(AllData.HDate) && AllData.HDate.CompareTo(AppGlobals.Today19S) < 0 && util.MsgDlg(MessageTranslator.TransMsg(34989) + "\r\n" + MessageTranslator.TransMsg(39669) + "\r\n" + MessageTranslator.TransMsg(34990) + "\r\n\r\n" + MessageTranslator.TransMsg(20136) + AllData.CDate, null))
                                {
                                    AllData.HDate = AppGlobals.Today19S;
                                }
                                // 受注日の変更で売価を取得し直す
                                if (!AppGlobals.TextReadWrite && FName == "CDATE")
                                {
                                    string OldbaikTK = AllData.Code;
                                    string OldbaikTS = AllData.CCode;
                                    string OldbaikHK = AllData.Hokan;
                                    decimal OldUriKVol = AllData.KeyVolume;
                                    int TmpBID = 0;
                                    price = 0M;
                                    GetBaikPriceByAll(ref dCustRc, ref OldbaikTK, ref OldbaikTS, AllData.Nouba, ref OldbaikHK,
                                    ref TmpBID, AllData.HDate, AllData.JDate, AllData.CDate, dateText, OldUriKVol,
                                                    ref price, out tax, ref ErrStr);
                                    decimal GetPrice = price;
                                    if (TextExtensions.isNotNull(dItemRc.Code) && dItemRc.KanzanK != 0M)
                                    {
                                        GetPrice = quantityCalc.ResetKanzanJ(GetPrice, dItemRc.KanzanJ, dItemRc.KanzanK);
                                    }
                                    // The answer from the first dialog is reused. A match, a
                                    // disabled dialog or an earlier acceptance applies the new
                                    // price and tax. An earlier refusal (2) changes nothing. When
                                    // never asked (-1), the user is asked now.
                                    if (AllData.Price == GetPrice || !settings.DoMsgForReTakeBaik || takeBaikAnswer == 1)
                                    {
                                        AllData.Price = GetPrice;
                                        if (AllData.FieldExist("JYUCHUGAKU"))
                                        {
                                            AllData.SetDcm("JYUCHUGAKU", AllData.KeyVolume * AllData.Price);
                                        }
                                        AllData.Tax = tax;
                                    }
                                    else if (takeBaikAnswer != 2)
                                    {
                                        if (takeBaikAnswer == -1 && util.MsgDlg(MessageTranslator.TransMsg(42544) + "\r\n" + MessageTranslator.TransMsg(42545)
                                            + "\r\n\r\n" + MessageTranslator.TransMsg(42546) + AllData.Price.ToString()
                                            + "\r\n" + MessageTranslator.TransMsg(42547) + GetPrice.ToString(), null))
                                        {
                                            AllData.Price = GetPrice;
                                            if (AllData.FieldExist("JYUCHUGAKU"))
                                            {
                                                AllData.SetDcm("JYUCHUGAKU", AllData.KeyVolume * AllData.Price);
                                            }
                                            AllData.Tax = tax;
                                        }
                                        else
                                        {
                                            // Refused here: the price stays, and tax is
                                            // recalculated with the tax class of the row BID, or 1
                                            // when the row is not found. Interactively the current
                                            // JYUCHUGAKU is the amount.
                                            int TaxKubu = 1;
                                            BaikRecordTable wt = new BaikRecordTable();
                                            if (wt.GetSQL("select TAXKUBU,TAXRATE from " + AppStartup.BaikTbl + " where BID=" + _BID.ToString()))
                                            {
                                                TaxKubu = wt.TaxClass;
                                            }
                                            decimal JBuriageGaku;
                                            JBuriageGaku = 0M;
                                            if (!AppGlobals.TextReadWrite)
                                            {
                                                JBuriageGaku = AllData.GetDcm("JYUCHUGAKU");
                                            }
                                            decimal dJitu = baikvKm;
                                            if (ReceMode || TextExtensions.NotIn(AllData.AccountClass, AppGlobals.jSeikiKubuSet))
                                            {
                                                if (price == 0M)
                                                {
                                                    dJitu = quantityCalc.GetVolAsCVolBase(dJitu, dItemRc);
                                                }
                                            }
                                            GetTaxJ(dCustRc, TaxKubu, price, dJitu, JBuriageGaku, 0M, dateText, out tax);
                                            AllData.Tax = tax;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // NDate is recalculated from HDate when HDATE was edited or HDate changed. In
                    // text mode this happens only when HDate is empty or ReadOrCalcDateJ applies.
                    if (FName == "HDATE" || orgHDate != AllData.HDate)
                    {
                        if (!AppGlobals.TextReadWrite || TextExtensions.isNull(AllData.HDate) || settings.ReadOrCalcDateJ && !AppGlobals.IsLogicNasiTextRead)
                        {
                            AllData.NDate = CalcSeikDate(dItemRc.Bumo, dItemRc.Lead, dItemRc.Lead2, AllData.HDate);
                        }
                        if (!AppGlobals.TextReadWrite && TextExtensions.isNotNull(AllData.HDate))
                        {
                            bool dummyS;
                            util.CaleFind(AllData.HDate, 0, out dummyS);
                        }
                    }
                    // An empty NDate is filled whenever HDate is known.
                    if (TextExtensions.isNull(AllData.NDate) && TextExtensions.isNotNull(AllData.HDate))
                    {
                        AllData.NDate = CalcSeikDate(dItemRc.Bumo, dItemRc.Lead, dItemRc.Lead2, AllData.HDate);
                    }
                    if (FName == "NDATE" && TextExtensions.isNotNull(AllData.NDate) && !AppGlobals.TextReadWrite)
                    {
                        bool dummyS;
                        util.CaleFind(AllData.NDate, 0, out dummyS);
                    }
                    // New orders may not have CDate or HDate before today unless CanInputPastDateJ
                    // is set. Each message is added only once, because CheckRece runs once per
                    // column during one registration.
                    if (DMode == TDMode.New && !settings.CanInputPastDateJ && !AppGlobals.IsLogicNasiTextRead)
                    {
                        string ErrMsg = MessageTranslator.TransMsg(34271) + "\r\n"
                          + MessageTranslator.TransMsg(34603) + AllData.CDate
                          + "\r\n" + settings.PP.CanInputPastDateJ.Title + "=OFF";
                        if (TextExtensions.isNotNull(AllData.CDate) && AllData.CDate.CompareTo(AppGlobals.Today19S) < 0)
                        {
                            if (!(ErrStr.Contains(ErrMsg)))
                            {
                                ErrStr = TextExtensions.AddLine(ErrStr, ErrMsg);
                            }
                        }
                        ErrMsg = MessageTranslator.TransMsg(34272) + "\r\n" + MessageTranslator.TransMsg(34273) + "\r\n"
                          + MessageTranslator.TransMsg(34604) + AllData.HDate + "\r\n" + settings.PP.CanInputPastDateJ.Title + "=OFF";
                        if (TextExtensions.isNotNull(AllData.HDate) && AllData.HDate.CompareTo(AppGlobals.Today19S) < 0)
                        {
                            if (!(ErrStr.Contains(ErrMsg)))
                            {
                                ErrStr = TextExtensions.AddLine(ErrStr, ErrMsg);
                            }
                        }
                        // Any text in ErrStr at this point fails the check, including messages
                        // added earlier in this call or in earlier per-column calls.
                        if (TextExtensions.isNotNull(ErrStr))
                        {
                            _CheckRece = false;
                        }
                    }
                }
            }

            // For an option on a seiban item in f0_SeibanSet, only a message is shown; the result
            // is unaffected.
            if (FName == "OPT" && TextExtensions.In(AllData.DoSeiban, AppGlobals.f0_SeibanSet) && TextExtensions.isNotNull(AllData.Opt))
            {
                util.MsgS(MessageTranslator.TransMsg(36023));
            }
            AppStartup.Err.Return();
            return _CheckRece;
        }
        //****************************************
        // アクトも少し計算して検査

        public bool CheckRAct(RActTable RActData, ReceiptTableAccess ReceData, decimal thisTaxRate, TItemMemoryRc ItemRc, TCustRc CustRc, string FName = "")
        {

            bool _CheckRAct = true;
            decimal SJitu;
            SJitu = 0M;

            // An empty storage location takes the item's default, and its name when the column
            // exists.
            if (TextExtensions.isNullBumo(RActData.Hokan))
            {
                RActData.Hokan = ItemRc.Hokan;
                if (RActData.FieldExist("HokanName"))
                {
                    RActData.HokanName = database.GetBumoName(ItemRc.Hokan);
                }
            }
            // A zero cost price is read from ATUMIPRICE of the stock row for code and storage
            // location.
            if (RActData.HPrice == 0M)
            {
                RActData.HPrice = database.GetDcm("select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + database.QuoteValue(RActData.Code) + " and HOKAN=" + database.QuoteValue(RActData.Hokan));
            }
            if (RActData.FieldExist("HGAKU"))
            {
                // HGAKU is the original unit price times the cost price. For example, 10 × 35
                // gives 350.
                RActData.SetDcm("HGAKU", RActData.OriginalUnitPrice * RActData.HPrice);
            }
            // SJitu is the original unit price converted with the item's factors when KanzanK is
            // nonzero. It is passed as the quantity to the tax lookup.
            if (ItemRc.KanzanK != 0M)
            {
                SJitu = quantityCalc.ResetKanzanJ(RActData.OriginalUnitPrice, ItemRc.KanzanJ, ItemRc.KanzanK);
            }
            else
            {
                SJitu = RActData.OriginalUnitPrice;
            }
            // In text mode an unset UriageGaku leaves both amount and tax untouched.
            if (!AppGlobals.TextReadWrite || !(RActData.UriageGaku == settings.AActFloatDefVal))
            {
                if (AppGlobals.TextReadWrite && RActData.UriageGaku > 0M)
                {
                    // A positive amount supplied in text mode is only rounded to the customer's
                    // currency rule.
                    RActData.UriageGaku = util.CurrCustGF45(RActData.UriageGaku, RActData.Cust, RActData.FDate);
                }
                else if (TextExtensions.NotIn(RActData.AccountClass, new string[] { "Y" }) && RActData.APrice != 0M)
                {
                    // Accounts other than Y with a nonzero APrice get the amount from APrice ×
                    // unit price − Discount. LevelJ 0 uses OriginalUnitPrice, 1 uses UnitPrice, 2
                    // the smaller of the two. For example, APrice 100, units 5 and 6, discount 20
                    // at level 2 give 480. Other levels leave the amount unchanged.
                    switch (ItemRc.LevelJ)
                    {
                        case 0:
                            RActData.UriageGaku = util.CurrCustGF45(RActData.APrice * RActData.OriginalUnitPrice - RActData.Discount, RActData.Cust, RActData.FDate);
                            break;
                        case 1:
                            RActData.UriageGaku = util.CurrCustGF45(RActData.APrice * RActData.UnitPrice - RActData.Discount, RActData.Cust, RActData.FDate);
                            break;
                        case 2:
                            RActData.UriageGaku = util.CurrCustGF45(RActData.APrice * util.Small(RActData.UnitPrice, RActData.OriginalUnitPrice) - RActData.Discount, RActData.Cust, RActData.FDate);
                            break;
                    }
                    // Tax is recalculated only for edits of a unit price, APrice, discount or
                    // amount, or when no field is named.
                    if (TextExtensions.In(FName, new string[] { "JITU", "JITU0", "APRICE", "DISCOUNT", "URIAGEGAKU", "" }))
                    {
                        if (thisTaxRate != 0M)
                        {
                            // A given rate is multiplied straight onto the amount, with no
                            // currency rounding in this branch.
                            RActData.Tax = RActData.UriageGaku * thisTaxRate;
                        }
                        else if (TextExtensions.isNotNull(RActData.Code) || TextExtensions.isNotNull(RActData.CCode))
                        {
                            string baikTK, baikTS, baikNO, baikHK, baikJT, baikJM;
                            baikTK = RActData.Code;
                            baikTS = RActData.CCode;
                            baikNO = RActData.Nouba;
                            baikHK = RActData.Hokan;
                            string baikJM3 = "";
                            baikJM = "";
                            string baikJM2 = "";
                            decimal R_Price = 0M;
                            decimal R_Tax;
                            int _BID = -1;
                            // For jSeikiKubuSet rows the price dates come from the related order
                            // row, which is reloaded in text mode. The reference date follows
                            // SearchByJDate as in CheckRece.
                            if (TextExtensions.In(RActData.AccountClass, AppGlobals.jSeikiKubuSet))
                            {
                                if (AppGlobals.TextReadWrite)
                                {
                                    if (TextExtensions.isNull(ReceData))
                                    {
                                        ReceData = new ReceiptTableAccess();
                                    }
                                    ReceData.GetSQL("select * from " + AppStartup.ReceTbl + " where SORDER=" + database.QuoteValue(RActData.SOrder) + " and SEDA=" + RActData.SlipNumber.ToString());
                                }
                                if (TextExtensions.isNotNull(ReceData) && ReceData.FieldExist("HDATE"))
                                {
                                    baikJM = ReceData.HDate;
                                }
                                if (TextExtensions.isNotNull(ReceData) && ReceData.FieldExist("JDATE"))
                                {
                                    baikJM2 = ReceData.JDate;
                                }
                                if (settings.SearchByJDate == 1 && TextExtensions.isNotNull(ReceData) && ReceData.FieldExist("JDATE"))
                                {
                                    baikJT = ReceData.JDate;
                                }
                                else if (TextExtensions.In(settings.SearchByJDate, new int[] { 0, 2 }) && TextExtensions.isNotNull(ReceData) && ReceData.FieldExist("CDATE"))
                                {
                                    baikJT = ReceData.CDate;
                                }
                                else
                                {
                                    baikJT = AppGlobals.Today19S;
                                }
                            }
                            else
                            {
                                baikJM = RActData.FDate;
                                baikJM2 = RActData.FDate;
                                baikJT = RActData.FDate;
                            }
                            // GetTaxByUriageGaku passes the amount, so tax comes from UriageGaku
                            // with the matching price row's class and rate.
                            GetTaxByUriageGaku(CustRc, ref baikTK, ref baikTS, baikNO, ref baikHK, ref _BID, baikJM, baikJM2, baikJT, baikJT, SJitu, ref R_Price, out R_Tax, RActData.UriageGaku, ref baikJM3);
                            RActData.Tax = R_Tax;
                            if (RActData.FieldExist("TURIAGE"))
                            {
                                // TURIAGE is amount plus tax. For example, 480 + 48 gives 528.
                                RActData.SetDcm("TURIAGE", RActData.UriageGaku + RActData.Tax);
                            }
                        }
                    }
                }
                else
                {
                    // Account Y, or APrice 0, zeroes both amount and tax.
                    RActData.UriageGaku = 0M;
                    RActData.Tax = 0M;
                }
            }
            // _CheckRAct is never set to false, so this method returns true whenever it returns.
            return _CheckRAct;
        }

        //****************************************
        // 受注データの登録に伴う関連データの更新

        public bool MentRece(TDMode DMode, TReceRc OrgRc, ref TReceRc NewRc, TItemMemoryRc ItemRc, ref TSectRc SectRc, TMakeSeibanMode MakeSeibanMode, bool InLoop, out bool DidNaiji2kakutei, out string Msg, bool? CalcCDateFromHDate = null, bool AllowZeroVol = false)
        {
            // A null argument means the CalcCDateFromHDate setting decides which date is required
            // in text mode.
            if (!CalcCDateFromHDate.HasValue)
            {
                CalcCDateFromHDate = settings.CalcCDateFromHDate;
            }
            DidNaiji2kakutei = false;
            // Moving an existing order into the NaijiKesikomi status is refused; only new entries
            // or rows already in that status may use it.
            if (DMode == TDMode.Modi && OrgRc.RStatus != settings.NaijiKesikomi && NewRc.RStatus == settings.NaijiKesikomi)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(40224));
            }
            // Rows in that status are first matched against earlier orders by Kesikomi. InLoop is
            // true for the nested MentRece calls that Kesikomi makes, which stops them from
            // starting Kesikomi again.
            if (NewRc.RStatus == settings.NaijiKesikomi && TextExtensions.In((object)DMode, new object[] { TDMode.New, TDMode.Modi }) && !InLoop)
            {
                if (!(Kesikomi(DMode, ref NewRc, ItemRc, ref SectRc, MakeSeibanMode, out DidNaiji2kakutei, out Msg)))
                {
                    return false;
                }
            }
            bool _MentRece = true;
            Msg = "";
            TItemMemoryRc OrgItemRc;
            //----- エラー処理
            if (DMode != TDMode.Del)
            {
                // For anything except deletion, a positive quantity requires code, customer,
                // delivery place, storage location and CDate. In text mode a new row also needs
                // HDate when CDate is derived from it.
                if (NewRc.KVol > 0M && TextExtensions.isNull(NewRc.Code))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33096));
                }
                if (NewRc.KVol > 0M && TextExtensions.isNull(NewRc.Cust))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33097));
                }
                if (NewRc.KVol > 0M && TextExtensions.isNullBumo(NewRc.Nouba))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33098));
                }
                if (NewRc.KVol > 0M && TextExtensions.isNullBumo(NewRc.Hokan))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33099));
                }
                if (DMode == TDMode.New && AppGlobals.TextReadWrite && CalcCDateFromHDate.Value && NewRc.KVol > 0M && TextExtensions.isNull(NewRc.HDate))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(54653) + util.MakeSetteiMsg("", AppStartup.Pipeline.CalcCDateFromHDate, false, true) + MessageTranslator.TransMsg(54654));
                }

                if (NewRc.KVol > 0M && TextExtensions.isNull(NewRc.CDate))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(36623));
                }
                //AllowZeroVolがfalseのとき、数量０以下で終了する。
                if (AppGlobals.TextReadWrite && !(InLoop) && !AllowZeroVol && NewRc.KVol <= 0M && NewRc.CVol <= 0M)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(40704));
                }
                // The passed item record must belong to the new code, so stock postings below go
                // to the right item.
                if (NewRc.KVol > 0M && TextExtensions.isNotNull(NewRc.Code) && ItemRc.Code != NewRc.Code)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(38835) + NewRc.Code);
                }
                //----------日付チェック
                bool TODukeFlag;
                TODukeFlag = false;
                // With CanInputOverSeik, CDate, HDate and NDate must lie in the registered
                // calendar; the message shows its first and last dates. Otherwise CaleFindNr is
                // used for the check.
                if (settings.CanInputOverSeik)
                {
                    //カレンダー登録期間外の検査
                    string StartDay = AppStartup.Ui.GetCaleStartDate();
                    string StartDay2 = util.ShowDateFormat(StartDay);
                    string LastDay = AppStartup.Ui.GetCaleLastDate();
                    string LastDay2 = util.ShowDateFormat(LastDay);
                    string a2 = MessageTranslator.TransMsg(37916) + "\r\n"
                        + MessageTranslator.TransMsg(43287) + "\r\n=" + StartDay2 + "～" + LastDay2 + "\r\n";
                    if (TextExtensions.isNotNull(NewRc.CDate))
                    {
                        util.CaleFind(NewRc.CDate, -1, out TODukeFlag);
                        if (!TODukeFlag)
                        {
                            AppStartup.Err.Exit(a2 + MessageTranslator.TransMsg(20137) + util.ShowDateFormat(NewRc.CDate));
                        }
                    }
                    if (TextExtensions.isNotNull(NewRc.HDate))
                    {
                        util.CaleFind(NewRc.HDate, -1, out TODukeFlag);
                        if (!TODukeFlag)
                        {
                            AppStartup.Err.Exit(a2 + MessageTranslator.TransMsg(20136) + util.ShowDateFormat(NewRc.HDate));
                        }
                    }
                    if (TextExtensions.isNotNull(NewRc.NDate))
                    {
                        util.CaleFind(NewRc.NDate, -1, out TODukeFlag);
                        if (!TODukeFlag)
                        {
                            AppStartup.Err.Exit(a2 + MessageTranslator.TransMsg(16182) + util.ShowDateFormat(NewRc.NDate));
                        }
                    }
                }
                else
                {
                    string a3;
                    a3 = MessageTranslator.TransMsg(37807) + "\r\n";
                    if (TextExtensions.isNotNull(NewRc.CDate))
                    {
                        util.CaleFindNr(NewRc.CDate, -1, out TODukeFlag);
                        if (!TODukeFlag)
                        {
                            AppStartup.Err.Exit(a3 + MessageTranslator.TransMsg(20137) + util.ShowDateFormat(NewRc.CDate));
                        }
                    }
                    if (TextExtensions.isNotNull(NewRc.HDate))
                    {
                        util.CaleFindNr(NewRc.HDate, -1, out TODukeFlag);
                        if (!TODukeFlag)
                        {
                            AppStartup.Err.Exit(a3 + MessageTranslator.TransMsg(20136) + util.ShowDateFormat(NewRc.HDate));
                        }
                    }
                    if (TextExtensions.isNotNull(NewRc.NDate))
                    {
                        util.CaleFindNr(NewRc.NDate, -1, out TODukeFlag);
                        if (!TODukeFlag)
                        {
                            AppStartup.Err.Exit(a3 + MessageTranslator.TransMsg(16182) + util.ShowDateFormat(NewRc.NDate));
                        }
                    }
                }
                // For an item with NoKanri equal to Kanrisinai, the order is refused.
                if (TextExtensions.In(ItemRc.NoKanri, new int[] { AppGlobals.Kanrisinai }))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(37994));
                }
            }

            OrgItemRc = default(TItemMemoryRc);
            bool orgRc_Code_kaeru;
            // True for a modification that changes code, SOrder or SEda. Such a change forces the
            // link slip to be replaced instead of edited.
            orgRc_Code_kaeru = TextExtensions.isNotNull(NewRc.Code) && DMode == TDMode.Modi && (
                   NewRc.Code != OrgRc.Code || NewRc.SOrder != OrgRc.SOrder || NewRc.SEda != OrgRc.SEda);
            // When code or storage location changed, the original item record is looked up again,
            // so the subtraction below uses the old item's Bumo, NextBumo and location.
            if (DMode == TDMode.Modi && (NewRc.Code != OrgRc.Code || NewRc.Hokan != OrgRc.Hokan))
            {
                SetItem(OrgRc.Code, OrgRc.Hokan, ref OrgItemRc);
            }
            else
            {
                OrgItemRc = ItemRc;
            }
            if (slipProcessor == null)
            {
                slipProcessor = new SlipProcessor(settings);
            }
            // 元の情報から引く
            if (TextExtensions.isNotNull(OrgRc.Code))
            {
                // The original quantities are posted as negatives and the new ones as positives.
                // For example, changing KVol from 10 to 12 posts −10 then +12, a net +2. New rows
                // have an empty OrgRc, so only the addition runs.
                slipProcessor.MentSeikforRece(OrgRc.Code, OrgItemRc.Bumo, OrgItemRc.NextBumo, OrgItemRc.Hokan, OrgRc.SLevel
                    , -OrgRc.CVol, OrgRc.CDate, -OrgRc.KVol, OrgRc.HDate, OrgRc.DoFukusuu, OrgItemRc.DoSeiban);
            }
            // 新しい情報から足す
            if (TextExtensions.isNotNull(NewRc.Code))
            {
                slipProcessor.MentSeikforRece(NewRc.Code, ItemRc.Bumo, ItemRc.NextBumo, ItemRc.Hokan, NewRc.SLevel
                    , NewRc.CVol, NewRc.CDate, NewRc.KVol, NewRc.HDate, NewRc.DoFukusuu, ItemRc.DoSeiban);
            }
            // 出荷・使用数は訂正不可とする。
            if (DMode == TDMode.Modi)
            {
                // Shipped or used quantities cannot exceed the new order quantity, and an order
                // with any shipment cannot be deleted.
                if (NewRc.TJitu > NewRc.KVol || NewRc.TJituM > NewRc.KVol)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33101) + "\r\n" + MessageTranslator.TransMsg(33102));
                }
            }
            if (DMode == TDMode.Del)
            {
                if (OrgRc.TJitu != 0M || OrgRc.TJituM != 0M)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33103) + "\r\n" + MessageTranslator.TransMsg(33104));
                }
            }
            // RHik rows are maintained when the order picks (SPickKu), when the item has
            // DoRirekiKo, or when a deleted order had SPickKu.
            if (NewRc.SPickKu != 0 || ItemRc.DoRirekiKo == 1 || DMode == TDMode.Del && OrgRc.SPickKu != 0)
            {
                this.MaintainRHik(NewRc, OrgRc, ItemRc.DoRirekiKo, DMode);
            }

            //***** リンク伝票の処理モードを決める
            TDMode DMode_LinkSlip = TDMode.err;
            // A new order, or one modified up from zero quantity, gets a link slip if the item
            // asks for one and the quantity is positive.
            if (DMode == TDMode.New || DMode == TDMode.Modi && OrgRc.KVol == 0M)
            {
                if (ItemRc.LinkSlip > 0) NewRc.LinkSlip = 1;
                if (NewRc.LinkSlip > 0 && NewRc.KVol > 0M)
                {
                    DMode_LinkSlip = TDMode.New;
                }
            }
            else if (DMode == TDMode.Modi)
            {
                // After a code change the flag follows the new item. It stays 1 when the order had
                // a link slip that its old item did not require.
                if (orgRc_Code_kaeru)
                {
                    NewRc.LinkSlip = ItemRc.LinkSlip;
                    if (OrgRc.LinkSlip == 1 && OrgItemRc.LinkSlip == 0)
                    {
                        NewRc.LinkSlip = 1;
                    }
                }
                // Flag transitions decide the action: off to on creates, on to off deletes, and on
                // to on edits only when quantity, status, NDate or code changed.
                if (OrgRc.LinkSlip == 0 && NewRc.LinkSlip > 0)
                {
                    DMode_LinkSlip = TDMode.New;
                }
                else if (OrgRc.LinkSlip > 0 && NewRc.LinkSlip == 0)
                {
                    DMode_LinkSlip = TDMode.Del;
                }
                else if (OrgRc.LinkSlip > 0 && NewRc.LinkSlip > 0)
                {
                    if (OrgRc.KVol != NewRc.KVol || OrgRc.RStatus != NewRc.RStatus || OrgRc.NDate != NewRc.NDate || orgRc_Code_kaeru)
                    {
                        DMode_LinkSlip = TDMode.Modi;
                    }
                }
            }
            else if (DMode == TDMode.Del && OrgRc.LinkSlip > 0)
            {
                DMode_LinkSlip = TDMode.Del;
            }

            if (DMode_LinkSlip == TDMode.New)
            {
                SlipTable A = new SlipTable();
                A.AddRow(true);
                MakeLinkSlip(slipProcessor, A, NewRc, ItemRc, ref SectRc);
            }
            else if (DMode_LinkSlip == TDMode.Modi)
            {
                SlipTable A = new SlipTable();
                // After a code change the old slip is deleted with the code-change check and a new
                // one is made for the new code; otherwise the slip is edited in place.
                if (orgRc_Code_kaeru)
                {
                    DelLinkSlip(slipProcessor, A, OrgRc, true);
                    A.AddRow(true);
                    MakeLinkSlip(slipProcessor, A, NewRc, ItemRc, ref SectRc);
                }
                else
                {
                    MentLinkSlip(slipProcessor, A, OrgRc, NewRc, ItemRc, ref SectRc);
                }
            }
            else if (DMode_LinkSlip == TDMode.Del)
            {
                SlipTable A = new SlipTable();
                // MentCode is true when a non-delete call changed the code. DelLinkSlip then
                // refuses slips that have progress.
                DelLinkSlip(slipProcessor, A, OrgRc, (DMode != TDMode.Del && OrgRc.Code != NewRc.Code));
            }
            // _MentRece is never set to false here; a false result comes only from the Kesikomi
            // branch above.
            return _MentRece;
        }
        //****************************************
        //　仕掛品出庫データのメンテ
        private void MaintainRHik(TReceRc NewRc, TReceRc OrgRc, int DoRirekiKo, TDMode DMode)
        {
            // Nothing is done when neither the relevant side's SPickKu nor DoRirekiKo is set.
            if (TextExtensions.In((object)DMode, new object[] { TDMode.New, TDMode.Modi }) && NewRc.SPickKu == 0 && DoRirekiKo == 0
              || DMode == TDMode.Del && OrgRc.SPickKu == 0 && DoRirekiKo == 0)
            {
                return;
            }
            RHikTable wz = new RHikTable();
            if (DMode == TDMode.New)
            {
                // A new order replaces any RHik rows already stored for the same SOrder and SEda
                // before adding its own.
                if (0 < database.GetInt("select count(*) from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "")))
                {
                    database.ExeSQL("delete from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, ""));
                }
                AddRHik(NewRc);
            }
            else if (DMode == TDMode.Modi && NewRc.KVol != OrgRc.KVol)
            {
                // The difference is applied to the open row, meaning PICKVOL 0 and FROMPS empty.
                // For example, 5 with KVol 10 to 7 gives 2 and is posted; 10 to 5 gives 0 and
                // deletes it; 10 to 4 gives −1 and cannot be absorbed.
                decimal dKVol = (NewRc.KVol - OrgRc.KVol);
                bool IkouOut = false;
                if (wz.GetSQL("select * from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "") + " and PICKVOL=0 and " + database.IsNull("FROMPS", false)))
                {
                    wz.KeyVolume += dKVol;
                    if (wz.KeyVolume < 0M)
                    {
                        IkouOut = true;
                    }
                    else if (wz.KeyVolume == 0M)
                    {
                        wz.Delete(true, false, true);
                    }
                    else
                    {
                        wz.Post(true, false, true);
                    }
                }
                else if (dKVol > 0M)
                {
                    // With no open row, an increase adds a new row holding only the difference,
                    // for example 3 for 10 to 13. A decrease cannot be absorbed.
                    NewRc.KVol = dKVol;
                    AddRHik(NewRc);
                }
                else
                {
                    IkouOut = true;
                }
                if (IkouOut)
                {
                    // A decrease that cannot be absorbed is refused with the total KVOL of rows
                    // that are already transferred (IBUN>0) or picked (PICKVOL>0). If neither kind
                    // exists, nothing is changed.
                    if (database.ExistsSQL("select * from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "") + " and IBUN>0"))
                    {
                        decimal Sumei = database.GetDcm("select sum(KVOL) from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "") + " and IBUN>0");
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(45690) + "\r\n" + database.MakeCodeSOrderEMsg(NewRc.Code, NewRc.SOrder, NewRc.SEda) + " " + MessageTranslator.TransMsg(45691) + Sumei.ToString());
                    }
                    if (database.ExistsSQL("select * from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "") + " and PICKVOL>0"))
                    {
                        decimal Sumei = database.GetDcm("select sum(KVOL) from " + AppStartup.RHikTbl + " where " + database.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "") + " and PICKVOL>0");
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(45692) + "\r\n" + database.MakeCodeSOrderEMsg(NewRc.Code, NewRc.SOrder, NewRc.SEda) + " " + MessageTranslator.TransMsg(45693) + Sumei.ToString());
                    }
                }
            }
            else if (DMode == TDMode.Del)
            {
                DeleteRHik(OrgRc.SOrder, OrgRc.SEda);
            }
        }
        //****************************************
        //　仕掛品出庫登録
        public void AddRHik(TReceRc NewRc)
        {
            RHikRecord RHikRc;
            RHikRc = default(RHikRecord);
            // The new row copies the order keys and quantity. Its source location Moto is the
            // storage location of the Bumo that owns the order's storage location.
            RHikRc.SOrder = NewRc.SOrder;
            RHikRc.SEda = NewRc.SEda;
            RHikRc.KVol = NewRc.KVol;
            string str;

            database.GetBumoFromHokan(NewRc.Code, NewRc.Hokan, out str, true);
            RHikRc.Moto = database.GetHokan(NewRc.Code, str);

            // REID comes from the sequence store for RHikTbl. DeleteRHik later matches pick rows
            // through HID=REID.
            RHikRc.REID = sequence.GetMaxID(AppStartup.RHikTbl);
            RHikTable wk = new RHikTable();
            wk.Insert(RHikRc);
        }
        //****************************************
        //　仕掛品出庫登録削除
        public void DeleteRHik(string SOrder, int SEda)
        {
            RHikTable R_wdata1 = new RHikTable();
            PickBusiness ws = new PickBusiness();
            // The join to the order table brings the order's item code onto each RHik row, because
            // the pick and act lookups below need it.
            string Sqlstr = "select h.*,r.CODE from " + AppStartup.RHikTbl +
                          " h left join " + AppStartup.ReceTbl +
                          " r on h.SORDER=r.SORDER and h.SEDA=r.SEDA where " +
                          database.MakeSOrderEStr(SOrder, SEda, "h.");

            if (R_wdata1.GetSQL(Sqlstr))
            {

                string RST_HID_DoRirekiKo = "", RST_HID_DoSeiban = "";

                PActBusiness ws5 = new PActBusiness();
                // The first pass only collects act rows with DoRirekiKo or DoSeiban. If any exist,
                // Err.Exit runs before any row has been deleted.
                do
                {
                    string Sqlstr1 = "select PORDER,PEDA,CODE,HID,DORIREKIKO,DOSEIBAN from " + AppStartup.PActTbl +
                      " where " + database.MakeFromHrHIDPOrderECodeStr("R", R_wdata1.REID, R_wdata1.SOrder, R_wdata1.SlipNumber, R_wdata1.Code, "");
                    if (ws5.GetSQL(Sqlstr1))
                    {
                        if (ws5.DoRirekiKo != 0)
                        {
                            RST_HID_DoRirekiKo += "\r\n" + database.MakeCodePOrderEMsg(ws5.Code, ws5.POrder, ws5.ProcessBranch)
                              + " HID=" + ws5.HID.ToString();
                        }
                        if (ws5.DoSeiban != 0)
                        {
                            RST_HID_DoSeiban += "\r\n" + database.MakeCodePOrderEMsg(ws5.Code, ws5.POrder, ws5.ProcessBranch)
                              + " HID=" + ws5.HID.ToString();
                        }
                    }
                } while (R_wdata1.Next());

                if (TextExtensions.isNotNull(RST_HID_DoRirekiKo))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(45694) + "\r\n" + MessageTranslator.TransMsg(45695)
                    + RST_HID_DoRirekiKo);
                }
                if (TextExtensions.isNotNull(RST_HID_DoSeiban))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(46995) + "\r\n" + MessageTranslator.TransMsg(46996)
                    + RST_HID_DoSeiban);
                }

                // The result set is rewound for the second pass, which removes the rows.
                R_wdata1.First();
                do
                {
                    // The pick row is matched by the order keys as PORDER and PEDA, the code, and
                    // HID equal to this row's REID.
                    string Sqlstr4 = "select * from " + AppStartup.PickTbl + " where PORDER=" + database.QuoteValue(SOrder) +
                        " and PEDA=" + SEda.ToString() + " and CODE=" + database.QuoteValue(R_wdata1.Code) + " and HID=" + R_wdata1.REID.ToString();
                    if (ws.GetSQL(Sqlstr4))
                    {
                        // Allocations of history or seiban items are cancelled first. The related
                        // act rows are then marked D and the pick row is deleted.
                        if (ws.DoRirekiKo == 1 || ws.DoSeiban != 0)
                        {
                            slipProcessor.PickHikiateCancelJPick(ws);
                        }
                        string Sqlstr2 = "select * from " + AppStartup.PActTbl + " where " +
                          database.MakeFromHrHIDPOrderECodeStr("R", ws.HID, ws.POrder, ws.ProcessBranch, ws.Code, "");
                        if (ws5.GetSQL(Sqlstr2))
                        {
                            do
                            {
                                if (ws5.Kubu != "D")
                                {
                                    ws5.Kubu = "D";
                                }
                            } while (ws5.Next());
                            ws5.Post(true, false, true);
                        }
                        ws.Delete(true, false, true);
                    }
                    // Rows that came from an S or P source give back their quantity to that
                    // source's KariUVol before the RHik row is deleted.
                    if (TextExtensions.In(R_wdata1.fromPS, new string[] { "S", "P" }))
                    {
                        if (R_wdata1.fromPS == "S")
                        {
                            ActTable2 ws9 = new ActTable2();
                            if (ws9.GetSQL("select * from " + AppStartup.SActTbl + " where " + database.MakePOrderEKBStr(R_wdata1.iPOrder, R_wdata1.iEda, 0, R_wdata1.iBun, "")))
                            {
                                ws9.KariUVol = ws9.KariUVol - R_wdata1.KeyVolume;
                                ws9.Post(true, false, true);
                            }
                        }
                        else if (R_wdata1.fromPS == "P")
                        {
                            PActBusiness ws10 = new PActBusiness();
                            if (ws10.GetSQL("select * from " + AppStartup.PActTbl + " where " + database.MakePOrderECodeBStr(R_wdata1.iPOrder, R_wdata1.iEda, R_wdata1.Code, R_wdata1.iBun, "") +
                            " and FROMHR=" + database.QuoteValue("R")))
                            {
                                ws10.KariUVol = ws10.KariUVol - R_wdata1.KeyVolume;
                                ws10.Post(true, false, true);
                            }
                        }
                    }
                    R_wdata1.Delete(true, false, true);
                } while (R_wdata1.Next());
            }

        }
        //****************************************
        //　消込対象の受注を検索するSQL
        public string KesikomiSQLStr(TReceRc NewRc)
        {
            string wchk = "";
            string wAdd;
            // With NaijiKesikomiCodeOnly the match is by code, plus storage location for DoFukusuu
            // in NextBumoSet. Otherwise CCode (null-aware), customer and delivery place must also
            // match.
            if (settings.NaijiKesikomiCodeOnly)
            {
                if (TextExtensions.In(NewRc.DoFukusuu, AppGlobals.NextBumoSet))
                {
                    wAdd = " and HOKAN=" + database.QuoteValue(NewRc.Hokan);
                }
                else { wAdd = ""; }
            }
            else
            {
                wchk = database.EqChkNull("CCODE", NewRc.CCode);
                if (TextExtensions.In(NewRc.DoFukusuu, AppGlobals.NextBumoSet))
                {
                    wAdd = " and " + wchk + " and CUST=" + database.QuoteValue(NewRc.Cust) +
                      " and NOUBA=" + database.QuoteValue(NewRc.Nouba) +
                      " and HOKAN=" + database.QuoteValue(NewRc.Hokan);
                }
                else
                {
                    wAdd = " and " + wchk + " and CUST=" + database.QuoteValue(NewRc.Cust) +
                      " and NOUBA=" + database.QuoteValue(NewRc.Nouba);
                }
            }
            // Candidates are open rows with RSTATUS from 1 up to NaijiKesikomiStatus and nothing
            // shipped or used. For example, with a status limit of 2 this means RSTATUS 1 or 2.
            return "Select * from " + AppStartup.ReceTbl + " where CODE=" + database.QuoteValue(NewRc.Code) + wAdd +
              " and RSTATUS>0 and RSTATUS<=" + settings.NaijiKesikomiStatus.ToString() +
              " and TJITU=0 and TJITUM=0";
        }
        //****************************************
        //　内示の消込
        public bool Kesikomi(TDMode DMode, ref TReceRc NewReceRc, TItemMemoryRc ItemRc, ref TSectRc SectRc, TMakeSeibanMode MakeSeibanMode, out bool DidNaiji2kakutei, out string Msg)
        {
            bool _Kesikomi = true;

            DidNaiji2kakutei = false;
            AllocationManager KK = null;
            Msg = "";
            decimal KNouhin, PNouhin;
            bool LinkSlipB = true;
            // Candidates are read in CDATE order, so the oldest are consumed first.
            string Sqlstr_03 = KesikomiSQLStr(NewReceRc) + " Order By CDATE";
            ReceiptTableAccess R_ws = new ReceiptTableAccess();
            if (R_ws.GetSQLw(Sqlstr_03))
            {
                // KNouhin and PNouhin hold the case and key quantity still to be matched.
                KNouhin = NewReceRc.CVol;
                PNouhin = NewReceRc.KVol;
                R_ws.First();
                if (slipProcessor == null)
                {
                    slipProcessor = new SlipProcessor(settings);
                }
                SlipTable LS2ws = new SlipTable();
                do
                {
                    TReceRc MSaki = R_ws.All;
                    TReceRc NReceRc;
                    // A candidate larger than what remains is only reduced: for example, 50
                    // against 30 leaves 20, and its key volume does not drop below 0. It is posted
                    // through a nested MentRece, and the loop ends.
                    if (R_ws.CaseVolume > KNouhin)
                    {
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(14901) +
                          NewReceRc.Code + ":" + NewReceRc.SOrder + ":" + util.ConvS(NewReceRc.KVol, false) + ":" + NewReceRc.CDate + "/" +
                          R_ws.Code + ":" + R_ws.SOrder + ":" + util.ConvS(R_ws.KeyVolume, false) + ":" + R_ws.CDate, true);
                        R_ws.CaseVolume -= KNouhin;
                        R_ws.KeyVolume = util.Large(R_ws.KeyVolume - PNouhin, 0M);
                        R_ws.InputDate = database.TodayInputDate(false, false);
                        NReceRc = R_ws.All;
                        MentRece(DMode, MSaki, ref NReceRc, ItemRc, ref SectRc, MakeSeibanMode, true, out DidNaiji2kakutei, out Msg, null, false);
                        if (R_ws.HVolume > 0M)
                        {
                            if (KK == null)
                            {
                                KK = new AllocationManager(settings);
                            }
                            // Seiban links of the reduced candidate are adjusted when it had
                            // seiban quantity.
                            KK.MentSeibanFromRece(MSaki, R_ws, ref ItemRc, false, MakeSeibanMode, false, TDMode.Kesikomi);
                        }
                        // Each order's system note records the other order's number once, cut to
                        // 1000 characters.
                        if (TextExtensions.isNull(R_ws.SysNote) || 0 > TextExtensions.Pos(NewReceRc.SOrder, R_ws.SysNote, false))
                        {
                            R_ws.SysNote = util.CutStr(R_ws.SysNote + MessageTranslator.TransMsg(25435) + NewReceRc.SOrder, 1000);
                        }
                        if (TextExtensions.isNull(NewReceRc.SysNote) || 0 > TextExtensions.Pos(R_ws.SOrder, NewReceRc.SysNote, false))
                        {
                            NewReceRc.SysNote = util.CutStr(NewReceRc.SysNote + MessageTranslator.TransMsg(25436) + R_ws.SOrder, 1000);
                        }
                        R_ws.Post(true, true, true);
                        // The reduced candidate's link slip is edited; a candidate without one
                        // clears LinkSlipB.
                        if (R_ws.LinkSlip == 1)
                        {
                            MentLinkSlip(slipProcessor, LS2ws, MSaki, NReceRc, ItemRc, ref SectRc);
                        }
                        else
                        {
                            LinkSlipB = false;
                        }
                        break;

                    }
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(14901) +
                      NewReceRc.Code + ":" + NewReceRc.SOrder + ":" + util.ConvS(NewReceRc.KVol, false) + ":" + NewReceRc.CDate + "/" +
                      R_ws.Code + ":" + R_ws.SOrder + ":" + util.ConvS(R_ws.KeyVolume, false) + ":" + R_ws.CDate, true);
                    if (TextExtensions.isNull(NewReceRc.SysNote) || 0 > TextExtensions.Pos(R_ws.SOrder, NewReceRc.SysNote, false))
                    {
                        NewReceRc.SysNote = util.CutStr(NewReceRc.SysNote + MessageTranslator.TransMsg(25436) + R_ws.SOrder, 1000);
                    }
                    // A fully consumed candidate reduces the remaining quantities by its own. It
                    // is then posted as removed through MentRece with an empty new record, and
                    // deleted.
                    KNouhin -= R_ws.CaseVolume;
                    PNouhin -= R_ws.KeyVolume;
                    NReceRc = default(TReceRc);
                    // The new order temporarily takes the candidate's link flag; after the loop
                    // LinkSlipB decides the final value.
                    NewReceRc.LinkSlip = R_ws.LinkSlip;
                    MentRece(DMode, MSaki, ref NReceRc, ItemRc, ref SectRc, MakeSeibanMode, true, out DidNaiji2kakutei, out Msg, null, false);
                    if (R_ws.HVolume > 0M)
                    {
                        if (KK == null)
                        {
                            KK = new AllocationManager(settings);
                        }
                        SalesLinkLedger AG2 = new SalesLinkLedger();
                        SeibanTable CZsa = new SeibanTable();
                        KK.DeleteFromRece(AG2, CZsa, MSaki.HVol, 0M, R_ws, false, TDMode.Kesikomi);
                        string Sqlstr5 = "select ls2.*,bd.HLEVEL,bd.CODE from " + AppStartup.LnkSTbl + " ls2, " + AppStartup.LnkSTbl + " ls, " + AppStartup.SeibTbl +
                            " bd where " + database.MakeSOrderEStr(R_ws.SOrder, R_ws.SlipNumber, "ls") +
                            " and ls.SEIBAN=ls2.SEIBAN and ls.SEDA=ls2.SEDA and bd.SEIBAN=ls.SEIBAN and bd.SEDA=ls.SEDA";
                        // When the candidate has exactly one link at HLevel 1 and CZsa's code
                        // matches, its seiban is moved to the new order's SOrder and SEda, with
                        // HVOL and the key volume set to the new KVol. DidNaiji2kakutei then
                        // records that.
                        if (AG2.GetSQL(Sqlstr5) && AG2.RecordCount == 1 && AG2.HLevel == 1 && CZsa.Code == R_ws.Code)
                        {
                            KK.ResetPsumiToSlipHiki(AG2.Seiban, AG2.BEda.ToString(), "N", "");
                            SeibanTable w20 = new SeibanTable();
                            if (w20.GetSQL("select * from " + AppStartup.SeibTbl + " where " + database.MakeSeibEStr(AG2.Seiban, AG2.BEda, "")))
                            {
                                if (w20.Seiban == AG2.SOrder && w20.BEda == AG2.BEda)
                                {
                                    string hvolSet = "";
                                    if (AG2.HVolume != NewReceRc.KVol)
                                    {
                                        string Ren_Kensuu_DummyComment_ = "";
                                        TSeibRc CSA = w20.All;
                                        TSeibRc CSB = CSA;
                                        CSB.KVol = NewReceRc.KVol;
                                        hvolSet = ",HVOL=" + NewReceRc.KVol.ToString();
                                        KK.MentSeibAllSeib(w20, CSA, CSB, ref Ren_Kensuu_DummyComment_, false);
                                    }
                                    database.ExeSQL("update " + AppStartup.LnkPTbl + " set SEIBAN=" + database.QuoteValue(NewReceRc.SOrder) + ",BEDA=" + NewReceRc.SEda.ToString() + hvolSet + database.SetInputDate(false) + " where " + database.MakeSeibEStr(w20.Seiban, w20.BEda, ""));
                                    KK.ChangeSeib(w20.Seiban, w20.BEda, NewReceRc.SOrder, NewReceRc.SEda, 2);
                                    w20.Seiban = NewReceRc.SOrder;
                                    w20.BEda = NewReceRc.SEda;
                                    w20.KeyVolume = NewReceRc.KVol;
                                    w20.HVolume = NewReceRc.KVol;
                                    w20.InternalNote = 0;
                                    w20.Update(false, "", false, true);
                                    NewReceRc.HVol = NewReceRc.KVol;
                                }
                                AG2.SOrder = NewReceRc.SOrder;
                                AG2.SlipNumber = NewReceRc.SEda;
                                AG2.Seiban = w20.Seiban;
                                AG2.BEda = w20.BEda;
                                AG2.HVolume = NewReceRc.KVol;
                                AG2.Update(false, "", false, true);
                            }
                            DidNaiji2kakutei = true;
                        }
                    }
                    if (R_ws.LinkSlip == 1)
                    {
                        DelLinkSlip(slipProcessor, LS2ws, R_ws.All, false);
                    }
                    else
                    {
                        LinkSlipB = false;
                    }
                    R_ws.Delete(true, true, true);
                    // Matching stops once the remaining case quantity is below the Gosa tolerance.
                    if (KNouhin < settings.Gosa)
                    {
                        break;
                    }
                    // After a seiban move, the remaining candidates have their seiban links
                    // reduced in this inner loop, and the outer loop ends.
                    if (DidNaiji2kakutei)
                    {
                        decimal SS0CVol = 0M;
                        while (R_ws.Next())
                        {
                            if (KK == null)
                            {
                                KK = new AllocationManager(settings);
                            }
                            SalesLinkLedger R_wN = new SalesLinkLedger();
                            string Sqlstr6 =
                             "select * from " + AppStartup.LnkSTbl + " where " + database.MakeSOrderEStr(R_ws.SOrder, R_ws.SlipNumber, "");
                            if (R_wN.GetSQL(Sqlstr6))
                            {
                                SeibanTable R_wK = new SeibanTable();
                                Sqlstr6 =
                                 "select * from " + AppStartup.SeibTbl + " where " + database.MakeSeibEStr(R_wN.Seiban, R_wN.BEda, "");
                                if (R_wK.GetSQL(Sqlstr6))
                                {
                                    // A link fully covered by the remaining quantity is deleted;
                                    // otherwise it is reduced. For example, 8 remaining against
                                    // HVOL 5 deletes it and leaves 3; the next HVOL 10 is reduced
                                    // by 3 and leaves 0.
                                    if (KNouhin >= R_wN.HVolume)
                                    {
                                        KK.DeleteSeib(R_wK, AllocationManager.TSeibShoriMode.NokosuJitu, false);
                                        R_wK.Delete(true, false, true);
                                        SS0CVol = R_wN.HVolume;
                                    }
                                    else
                                    {
                                        //部分消し
                                        string Ren_Kensuu_DummyComment_ = "";
                                        TSeibRc CSA = R_wK.All;
                                        TSeibRc CSB = CSA;
                                        SS0CVol = KNouhin;
                                        CSB.KVol = CSB.KVol - KNouhin;
                                        KK.MentSeibAllSeib(R_wK, CSA, CSB, ref Ren_Kensuu_DummyComment_, false);
                                        R_wK.KeyVolume = CSB.KVol;
                                        R_wK.HVolume = CSB.KVol;
                                        R_wK.Update(false, "", false, true);
                                    }
                                }
                                if (KNouhin >= R_wN.HVolume)
                                {
                                    R_wN.Delete(true, false, true);
                                }
                                else
                                {
                                    R_wN.HVolume = R_wN.HVolume - KNouhin;
                                    R_wN.Update(false, "", false, true);
                                }
                            }
                            if (KNouhin >= R_ws.HVolume)
                            {
                                R_ws.Delete(true, false, true);
                            }
                            else
                            {
                                R_ws.KeyVolume = R_ws.KeyVolume - KNouhin;
                                R_ws.CaseVolume = R_ws.CaseVolume - KNouhin;
                                R_ws.HVolume = R_ws.HVolume - KNouhin;
                                R_ws.Update(false, "", false, true);
                            }
                            KNouhin = KNouhin - SS0CVol;
                            PNouhin = PNouhin - SS0CVol;
                        }
                    }
                } while (!DidNaiji2kakutei && R_ws.Next());

                // LinkSlipB stays true only if every processed candidate had a link slip; then the
                // new order keeps one.
                if (LinkSlipB)
                {
                    NewReceRc.LinkSlip = 1;
                }

            }
            else
            {
                // With no candidates, only a message is returned; registration continues.
                Msg = MessageTranslator.TransMsg(14902);
            }
            // The status is reset to 0 in every case, so MentRece does not treat the row as
            // NaijiKesikomi again.
            NewReceRc.RStatus = 0;
            return _Kesikomi;
        }
        //****************************************
        //　受注情報を登録する前処理

        public bool TranMaeShoriRece(DataRowEditor AActData, TDMode DMode, out TReceRc OrgRc, out TReceRc NewRc, ref ReceiptTableAccess ReceData, ref TItemMemoryRc ItemRc, ref TSectRc SectRc, ref TCustRc CustRc, ref TCustRc NoubaRc, ref TCurrRc CurrRc, ref string ErrStr, System.Collections.Generic.SortedList<int, string> TargetList = null)
        {

            if (!AActData.FieldExist("SORDER"))
            {
                // Rows imported as production orders have no SORDER or SEDA columns; they are
                // added and filled from PORDER and PEDA.
                AActData.Table.Columns.Add("SORDER", typeof(string));
                AActData.Table.Columns.Add("SEDA", typeof(int));
            }
            if (AActData.FieldExist("PORDER"))
            {
                AActData.SOrder = AActData.POrder;
                AActData.SlipNumber = AActData.ProcessBranch;
            }

            // A missing branch is numbered with GetMaxEdaPlusOne for new orders and becomes 0 for
            // changes and deletions.
            if (AActData.SlipNumber == settings.AActFloatDefVal || TextExtensions.isNull((object)AActData.SlipNumber))
            {
                if (DMode == TDMode.New)
                {
                    AActData.SlipNumber = util.GetMaxEdaPlusOne(10, AActData.SOrder);
                }
                else
                {
                    AActData.SlipNumber = 0;
                }
            }
            string SearchDate = "";
            if (settings.SearchByJDate == 1 && AActData.FieldExist("JDATE"))
            {
                SearchDate = AActData.JDate;
            }
            else if (TextExtensions.In(settings.SearchByJDate, new int[] { 0, 2 }) && AActData.FieldExist("CDATE"))
            {
                SearchDate = AActData.CDate;
            }
            else
            {
                SearchDate = AppGlobals.Today19S;
            }
            // Records are loaded with the reference date chosen as in CheckRece, so the currency
            // matches the date rule.
            SetRcs(AActData.Code, AActData.Hokan, AActData.Cust, SearchDate, ref ItemRc, ref SectRc, ref CustRc, ref CurrRc);
            // These keys are used for locking, and the stored row fills them when the input leaves
            // them empty.
            string t_Code_D = AActData.Code;
            string t_SOrder_D = AActData.SOrder;
            int t_SEda_D = AActData.SlipNumber;
            OrgRc = default(TReceRc);
            NewRc = default(TReceRc);

            if (DMode == TDMode.New)
            {
                database.TranDefvalErase(AActData);
            }
            // An existing row makes a new entry an error. Otherwise it becomes OrgRc, after checks
            // that a code change is allowed and that nothing was shipped.
            if (ReceData.GetSQL("select * from " + AppStartup.ReceTbl +
              " where SORDER=" + database.QuoteValue(AActData.SOrder) + " and SEDA=" + AActData.SlipNumber.ToString()))
            {
                if (DMode == TDMode.New)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34882) + AActData.SOrder + MessageTranslator.TransMsg(2) + AActData.SlipNumber.ToString());
                    return false;
                }
                if (TextExtensions.isNull(AActData.Code))
                {
                    t_Code_D = ReceData.Code;
                }
                if (TextExtensions.isNull(AActData.SOrder))
                {
                    t_SOrder_D = ReceData.SOrder;
                }
                if (TextExtensions.isNull((object)AActData.SlipNumber))
                {
                    t_SEda_D = ReceData.SlipNumber;
                }
                OrgRc = ReceiptTableAccess.GetAll(ReceData, false, false);
                if (DMode == TDMode.Modi && TextExtensions.isNotNull(AActData.Code) &&
                  OrgRc.Code != AActData.Code)
                {
                    if (!(settings.CanCorrectCode))
                    {
                        AppStartup.Err.Exit("[" + AppStartup.Pipeline.CanCorrectCode.Title + MessageTranslator.TransMsg(38911) + "\r\n" +
                            MessageTranslator.TransMsg(38912) + AActData.SOrder + MessageTranslator.TransMsg(2) + AActData.SlipNumber.ToString());
                    }
                    if (OrgRc.TJitu > 0M || OrgRc.TJituM > 0M)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(38887));
                    }
                }
                AActData.InputDate = ReceData.InputDate;
            }
            else if (TextExtensions.In((object)DMode, new object[] { TDMode.Del, TDMode.Modi }))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(34991) + AActData.SOrder + MessageTranslator.TransMsg(2) + AActData.SlipNumber.ToString());
                return false;
            }
            // Orders with link slips are locked together with their allocation keys; others are
            // locked by item code.
            if (TextExtensions.NotIn(AActData.LinkSlip, new int[] { 0 }))
            {
                database.LockWithHiki(t_Code_D, t_SOrder_D, t_SEda_D);
            }
            else
            {
                database.LockWithCode(t_Code_D, true);
            }

            // A deletion locks the original item, reloads records with the original's date,
            // removes its effects through MentRece, and deletes the row through CloseShori.
            if (DMode == TDMode.Del)
            {
                if (TextExtensions.NotIn(OrgRc.LinkSlip, new int[] { 0 }))
                {
                    database.LockWithHiki(OrgRc.Code, OrgRc.SOrder, OrgRc.SEda);
                }
                else if (TextExtensions.NotIn(OrgRc.DoSeiban, new int[] { 0 }))
                {
                    database.LockWithCode(OrgRc.Code, true);
                }
                else
                {
                    database.LockWithCode(OrgRc.Code, true);
                }
                if (settings.SearchByJDate == 1)
                {
                    SearchDate = OrgRc.JDate;
                }
                else
                {
                    SearchDate = OrgRc.CDate;
                }
                SetRcs(OrgRc.Code, OrgRc.Hokan, OrgRc.Cust, SearchDate, ref ItemRc, ref SectRc, ref CustRc, ref CurrRc);
                string Msg;
                bool DidNaiji2kakutei;
                MentRece(TDMode.Del, OrgRc, ref OrgRc, ItemRc, ref SectRc, TMakeSeibanMode.DontCare, false, out DidNaiji2kakutei, out Msg, null, false);
                CloseShori(OrgRc, ItemRc, true, true);
            }
            else
            {
                if (AActData.KeyVolume == 0M)
                {
                    // A zero key volume is turned into the unset marker, so CheckRece derives it
                    // from the case volume or from stored data.
                    AActData.KeyVolume = settings.AActFloatDefVal;
                }
                List<string> WNotNullField = new List<string>();

                if (DMode == TDMode.Modi)
                {
                    List<string> WModiMember = null;
                    // With ReadOrCalcDateJ and a supplied CDate, HDATE and NDATE are recomputed
                    // instead of being filled from the stored row.
                    if (settings.ReadOrCalcDateJ && TextExtensions.isNotNull(AActData.CDate))
                    {
                        WModiMember = new List<string> { "HDATE", "NDATE" };
                    }
                    if (AActData.Note == settings.AActNullVal)
                    {
                        ReceData.Note = "";
                    }
                    if (ItemRc.LinkSlip == 1 && ReceData.LinkSlip != 0)
                    {
                        AActData.LinkSlip = ItemRc.LinkSlip;
                    }
                    // Fields in WNotNullField are skipped in the per-column CheckRece loop below,
                    // so dates that were not supplied do not trigger recalculation.
                    if (TextExtensions.isNull(AActData.CDate) || !settings.ReadOrCalcDateJ)
                    {
                        WNotNullField.Add("CDATE");
                    }
                    if (TextExtensions.isNull(AActData.HDate))
                    {
                        WNotNullField.Add("NDATE");
                        WNotNullField.Add("HDATE");
                    }
                    // A customer change resets the exchange rate unless it may be entered, and
                    // then adds CRATE to the fields being recomputed.
                    if (TextExtensions.isNotNull(AActData.Cust) && AActData.Cust != ReceData.Cust)
                    {
                        if (AActData.CRate != settings.AActFloatDefVal && !(settings.CanInputCRateRece))
                        {
                            AActData.CRate = settings.AActFloatDefVal;
                        }
                        if (AActData.CRate == settings.AActFloatDefVal)
                        {
                            if (TextExtensions.isNull(WModiMember))
                            {
                                WModiMember = new List<string>();
                            }
                            WModiMember.Add("CRATE");
                        }
                    }
                    else
                    {
                        if (!(settings.CanInputCRateRece))
                        {
                            AActData.CRate = settings.AActFloatDefVal;
                        }
                    }

                    //***********  空の項目のときは、元データを代入する
                    bool codeKaettaJ = (ReceData.Code != AActData.Code) && TextExtensions.isNull(AActData.Hokan);
                    database.OrgDataToModiData(ReceData, AActData, WModiMember, false, true, false, TargetList);
                    if (codeKaettaJ)
                    {
                        AActData.Hokan = "";
                    }
                    ReceData.DoSeiban = ItemRc.DoSeiban;
                    ReceData.DoMultiplicity = ItemRc.DoMultiple;
                }
                else
                {
                    if (TextExtensions.isNull(AActData.JDate))
                    {
                        // New orders default JDate to today and ignore a given exchange rate
                        // unless CanInputCRateRece allows it.
                        AActData.JDate = AppGlobals.Today19S;
                    }
                    if (DMode == TDMode.New && !(settings.CanInputCRateRece))
                    {
                        AActData.CRate = settings.AActFloatDefVal;
                    }
                }
                int BIDDef = -1;
                // A new row that gives only the case volume gets the key volume converted from it
                // before the checks run.
                if (DMode == TDMode.New && AActData.CaseVolume != settings.AActFloatDefVal && AActData.KeyVolume == settings.AActFloatDefVal)
                {
                    if (TextExtensions.isNotNull(ItemRc.Code) && ItemRc.KanzanK != 0M && !(settings.TextNoKanzan))
                    {
                        AActData.KeyVolume = quantityCalc.SetKanzanJ(AActData.CaseVolume, ItemRc.KanzanJ, ItemRc.KanzanK);
                    }
                    else
                    {
                        AActData.KeyVolume = AActData.CaseVolume;
                    }
                }

                // CODE is checked first so item and customer records are loaded before the other
                // columns. BIDDef is shared by ref, so each later call starts from the price row
                // found by the previous one.
                if (!CheckRece(true, AActData, DMode, "CODE", ref BIDDef, ref ErrStr, ref ItemRc, ref SectRc, ref CustRc, ref NoubaRc, ref CurrRc,
                     settings.CanCorrectCode || OrgRc.Code == ReceData.Code))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(31561), ErrStr);
                }
                foreach (System.Data.DataColumn col in AActData.Table.Columns)
                {
                    if (col.ColumnName != "CODE")
                    {
                        if (DMode != TDMode.Modi || !(WNotNullField.Contains(col.ColumnName)))
                        {
                            if (!CheckRece(true, AActData, DMode, col.ColumnName, ref BIDDef, ref ErrStr, ref ItemRc, ref SectRc, ref CustRc, ref NoubaRc, ref CurrRc,
                                 (settings.CanCorrectCode || OrgRc.Code == ReceData.Code), OrgRc))
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(31561), ErrStr);
                            }
                        }
                    }
                }
                //データのコピー
                database.CopyDt2Dt(AActData, ReceData, null, false, null, true, true);

                NewRc = ReceData.All;
                TItemMemoryRc Qu_ItemRc;
                Qu_ItemRc = default(TItemMemoryRc);
                // The item is read again by code and Bumo to give the master values that new rows
                // copy.
                database.GetItemRc(ItemRc.Code, ItemRc.Bumo, ref Qu_ItemRc, "", true);
                if (DMode == TDMode.Modi)
                {
                    NewRc.SetNeedOrgVal(OrgRc, OrgRc.Code != NewRc.Code);
                }
                else
                {
                    NewRc.SetMasterKubun(Qu_ItemRc);
                }

            }
            return true;
        }
        //****************************************
        //　アクト情報を登録する前処理
        public bool TranMaeShoriRAct(DataRowEditor AActData, TDMode DMode, ref TItemMemoryRc ItemRc, ref TSectRc SectRc, ref TCustRc CustRc, ref TCustRc NoubaRc, ref TCurrRc CurrRc, ref string ErrStr)
        {

            TRActRc OrgActRc;
            OrgActRc = default(TRActRc);

            if (!AppGlobals.TextReadWrite)
            {
                // In interactive mode the input is itself an RActTable holding the original; in
                // text mode the original is read by SOrder, SEda and Bun for changes.
                OrgActRc = ((RActTable)(object)AActData).All;
            }
            else if (TextExtensions.NotIn((object)DMode, new object[] { TDMode.New }))
            {
                RActTable R_ws = new RActTable();
                if (R_ws.GetSQL("select * from " + AppStartup.RActTbl +
                   " where " + database.MakeSOrderEBStr(AActData.SOrder, AActData.SlipNumber, AActData.Portion, "")))
                {
                    OrgActRc = R_ws.All;
                }
            }

            SetRcs(AActData.Code, AActData.Hokan, AActData.Cust, AActData.FDate, ref ItemRc, ref SectRc, ref CustRc, ref CurrRc);
            if (TextExtensions.In((object)DMode, new object[] { TDMode.New }) && AActData.FieldExist("DORIREKIKO"))
            {
                AActData.DoRirekiKo = ItemRc.DoRirekiKo;
            }
            int BIDDef = -1;

            // For jSeikiKubuSet rows an unset APrice comes from the related order's price.
            if (AActData.APrice == settings.AActFloatDefVal && TextExtensions.In(AActData.AccountClass, AppGlobals.jSeikiKubuSet))
            {
                AActData.APrice = database.GetDcm("Select PRICE from " + AppStartup.ReceTbl + " where " +
                   database.MakeSOrderEStr(AActData.SOrder, AActData.SlipNumber, ""));
            }
            // Every column is checked in act mode with the original act record. The first failure
            // stops registration.
            foreach (System.Data.DataColumn col in AActData.Table.Columns)
            {
                if (!CheckRece(false, AActData, DMode, col.ColumnName, ref BIDDef, ref ErrStr, ref ItemRc, ref SectRc, ref CustRc, ref NoubaRc, ref CurrRc,
                     true, default(TReceRc), false, false, OrgActRc))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(31561), ErrStr);
                }
            }
            // A cost price of 0 or -999 is read from ATUMIPRICE of the stock row.
            if (AActData.HPrice == 0M || AActData.HPrice == -999M)
            {
                AActData.HPrice = database.GetDcm("select ATUMIPRICE from " + AppStartup.ZaikTbl +
                  " where CODE=" + database.QuoteValue(AActData.Code) + " and HOKAN=" + database.QuoteValue(AActData.Hokan));
            }
            return true;
        }
        //****************************************
        //　受注の完了（削除または数量調整）

        public void CloseShori(TReceRc CloseRc, TItemMemoryRc ItemRc, bool DelMode, bool DoDelete)
        {
            // Deletion is forced when close slips are off and Del0KVol is set.
            DelMode = DelMode || !settings.MakeCloseDenp && settings.Del0KVol;
            ReceiptTableAccess A = new ReceiptTableAccess();
            ItemTable B = new ItemTable();
            string Message;
            Message = MessageTranslator.TransMsg(8254) + CloseRc.SOrder + MessageTranslator.TransMsg(2) + CloseRc.SEda.ToString();
            string msg;
            if (DelMode)
            {
                msg = MessageTranslator.TransMsg(3772);
            }
            else
            {
                msg = MessageTranslator.TransMsg(536);
            }
            if (TextExtensions.isNull(CloseRc.SOrder))
            {
                AppStartup.Err.Exit(msg + MessageTranslator.TransMsg(31550));
            }
            decimal CloseStr = 0M;
            string Sqlstr = database.MakeSOrderEStr(CloseRc.SOrder, CloseRc.SEda, "");
            // In delete mode a shipped or used row raises a pooled error before the transaction
            // starts.
            Action ErrRtnVal = () =>
            {
                if (DelMode)
                {
                    if (CloseRc.TJitu > 0M || CloseRc.TJituM > 0M)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(31551), MessageTranslator.TransMsg(31552), Message);
                    }
                }
                AppStartup.Err.Return();
            };
            string Msg01;
            string FF01 = "";
            ErrRtnVal();
            database.BeginTrans(msg + MessageTranslator.TransMsg(5107), true);
            if (DelMode)
            {
                if (DoDelete || AppGlobals.TextReadWrite)
                {
                    // The row is deleted when asked to, or always in text mode, which also writes
                    // a delete log entry.
                    if (0 > database.ExeSQL("delete from " + AppStartup.ReceTbl + " where " + Sqlstr))
                    {
                        AppStartup.Err.Pool(msg + MessageTranslator.TransMsg(31558), Message);
                    }
                    if (AppGlobals.TextReadWrite)
                    {
                        A.InsertLogATrn(CloseRc, CloseRc, TDMode.Del, false);
                    }
                }
            }
            else
            {
                Msg01 = util.CutStr(msg + MessageTranslator.TransMsg(31559) + util.ConvS(CloseRc.KVol, false) + " " + CloseRc.Note, 1000);
                if (settings.Del0KVol)
                {
                    FF01 = ",SEDA=SEDA+" + settings.AkaDefEdaRece.ToString();
                }
                // Closing sets KVOL to the larger of shipped and used quantities, moves SEDA by
                // AkaDefEdaRece when Del0KVol is set, and writes a note.
                CloseStr = util.Large(CloseRc.TJitu, CloseRc.TJituM);
                if (0 > database.ExeSQL("Update " + AppStartup.ReceTbl + " Set KVOL=" + CloseStr.ToString() +
                  FF01 + ",NOTE=" + database.QuoteValue(Msg01) + database.SetInputDate(false) + " Where " + Sqlstr))
                {
                    AppStartup.Err.Pool(msg + MessageTranslator.TransMsg(31560), Message);
                }
            }

            SlipProcessor PL = new SlipProcessor(settings);
            // Stock is reduced by the closed remainder. For example, KVol 10 with TJitu 6 and
            // TJituM 4 closes at 6 and posts −4; CVol 12 posts −6. A deletion leaves CloseStr at
            // 0, so the full quantities are removed.
            decimal AddUVol = CloseStr - CloseRc.KVol;
            decimal AddCVol = CloseStr - CloseRc.CVol;

            PL.MentSeikforRece(CloseRc.Code, ItemRc.Bumo, ItemRc.NextBumo, ItemRc.Hokan, CloseRc.SLevel,
                AddCVol, CloseRc.CDate, AddUVol, CloseRc.HDate, CloseRc.DoFukusuu, CloseRc.DoSeiban);
            A.Free();
            B.Free();
            AppStartup.Err.Return();
        }
        //****************************************
        //　消費税額の計算
        public void GetTaxJ(TCustRc CustRc, int dTaxKubu, decimal dPrice, decimal dKVol, decimal dGaku, decimal dTaxRate, string dTDate, out decimal Tax)
        {
            // No tax class, or no amount with a zero price times volume, gives zero tax.
            if (dTaxKubu == 0 || dGaku == 0M && dPrice * dKVol == 0M)
            {
                Tax = 0M;
                return;
            }
            if (dTaxRate == 0M)
            {
                // A zero rate means the default settings.Tax is used.
                dTaxRate = settings.Tax;
            }
            decimal WTax;
            if (dGaku != 0M)
            {
                // The rate is a percentage of the currency-rounded amount, and a given amount
                // takes priority over price × volume. For example, 1100 at rate 10 gives 110.
                WTax = util.CurrCustGF45(dGaku, CustRc.Cust, dTDate) * dTaxRate * 0.01M;
            }
            else
            {
                WTax = util.CurrCustGF45(dPrice * dKVol, CustRc.Cust, dTDate) * dTaxRate * 0.01M;
            }
            // The result is rounded with OrgF45 using PeriodGaku and the customer's HasuuTax.
            Tax = util.OrgF45(WTax, settings.PeriodGaku, CustRc.HasuuTax);
        }
        //****************************************
        //　売価マスター検索条件
        public string MakeBaikWhereSQL(string dCode, string dCCode, string dCust, string dNouba)
        {
            string WCCode;
            string WCust = "";
            string WCode = "";
            // Without a code or CCode no condition can be built; a message is given and "" tells
            // callers there is no match.
            if (TextExtensions.isNull(dCode) && TextExtensions.isNull(dCCode))
            {
                util.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(2713), null);
                return "";
            }
            if (TextExtensions.isNotNull(dCode))
            {
                WCode = "(CODE=" + database.QuoteValue(dCode) + ")";
            }
            if (TextExtensions.isNotNull(dCCode))
            {
                if (TextExtensions.isNotNull(dCode))
                {
                    // With a code, the CCode matches either the given value or rows with no CCode.
                    // Alone it must match exactly.
                    WCCode = "((CCODE=" + database.QuoteValue(dCCode) + ")or(" + database.IsNull("CCODE", false) + "))";
                }
                else
                {
                    WCCode = "(CCODE=" + database.QuoteValue(dCCode) + ")";
                }
            }
            else
            {
                WCCode = "";
            }
            string SearchCust;
            // SearchByNouba makes the delivery place, not the customer, select the price row.
            if (settings.SearchByNouba)
            {
                SearchCust = dNouba;
            }
            else
            {
                SearchCust = dCust;
            }
            if (TextExtensions.isNotNull(SearchCust))
            {
                WCust = "(CUST=" + database.QuoteValue(SearchCust) + ")";
                // A customer matches its own rows and rows without a customer. In text mode a
                // missing customer is logged and returns "", but interactively it adds no customer
                // condition.
                WCust = "(" + WCust + "or(" + database.IsNull("CUST", false) + "))";
            }
            else if (AppGlobals.TextReadWrite)
            {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(16998), true);
                return "";
            }
            // The code, CCode and customer parts are joined with BetweenAnd and prefixed by
            // PlusWhere.
            return database.PlusWhere(database.BetweenAnd(WCode, database.BetweenAnd(WCCode, WCust)));
        }
        //****************************************
        //　売価と税額の取得
        public bool GetBaikPriceByAll(ref TCustRc CustRc, ref string dCode, ref string dCCode, string dNouba, ref string dHokan, ref int dBID, string dHDate, string dJDate, string dCDate, string dTDate, decimal dVol, ref decimal dPrice, out decimal dTax, ref string ErrStr)
        {
            return _GetBaikPriceByAll(ref CustRc, ref dCode, ref dCCode, dNouba, ref dHokan, ref dBID, dHDate, dJDate, dCDate, dTDate, dVol, ref dPrice, out dTax, 0M, false, ref ErrStr);
        }
        //****************************************
        //　売上金額からの税額の取得
        public bool GetTaxByUriageGaku(TCustRc CustRc, ref string dCode, ref string dCCode, string dNouba, ref string dHokan, ref int dBID, string dHDate, string dJDate, string dCDate, string dTDate, decimal dVol, ref decimal dPrice, out decimal dTax, decimal dGaku, ref string ErrStr)
        {
            return _GetBaikPriceByAll(ref CustRc, ref dCode, ref dCCode, dNouba, ref dHokan, ref dBID, dHDate, dJDate, dCDate, dTDate, dVol, ref dPrice, out dTax, dGaku, true, ref ErrStr);
        }
        //****************************************
        //　売価マスター検索SQLの作成
        public bool GetDateJyokenBln(string dCode, string dCCode, string dCust, string dNouba, string dHDate, string dJDate, string dCDate, string tmpDate, decimal dVol, out string SQLStr)
        {
            bool result = false;
            SQLStr = "";
            try
            {
                string WhereStr = MakeBaikWhereSQL(dCode, dCCode, dCust, dNouba);
                // An empty condition leaves SQLStr as "" and returns false.
                if (TextExtensions.isNull(WhereStr))
                {
                    return result;
                }
                // SearchByJDate picks the date: 1 uses JDate, 0 uses HDate, 2 uses CDate. Other
                // values keep tmpDate as passed.
                if (settings.SearchByJDate == 1)
                {
                    tmpDate = dJDate;
                }
                else if (settings.SearchByJDate == 0)
                {
                    tmpDate = dHDate;
                }
                else if (settings.SearchByJDate == 2)
                {
                    tmpDate = dCDate;
                }
                string DateStr;
                if (TextExtensions.isNotNull(tmpDate))
                {
                    tmpDate = util.SetYMD19S(tmpDate);
                    // A row matches when the date lies between TDATE and EDATE, inclusive.
                    DateStr = "TDATE<=" + database.QuoteValue(tmpDate) + " and EDATE>=" + database.QuoteValue(tmpDate);
                }
                else
                {
                    DateStr = "";
                }
                string VolStr;
                if (dVol > 0M)
                {
                    // A positive volume selects rows with TVOL up to it. Zero or negative volume
                    // ignores TVOL.
                    VolStr = "TVOL<=" + database.ParenthesizeNumber(dVol);
                }
                else
                {
                    VolStr = "";
                }
                // Sorting puts specific customer and CCode rows before generic ones and then the
                // lowest price first. Only the top row is kept; Oracle needs a subquery before the
                // limit.
                SQLStr = "select * from " + AppStartup.BaikTbl + WhereStr + database.AndPlus(DateStr) + database.AndPlus(VolStr) + database.SQL.Query.MakeOrderByStrWithNullFields("CUST DESC,CCODE DESC,PRICE", "CUST,CCODE");
                if (database.DBType == TDBType.OracleType)
                {
                    SQLStr = "select * from (" + SQLStr + ")";
                }
                SQLStr = database.SQL.Query.MakeLimitRowCount(SQLStr, 1);
            }
            catch
            {
                // Any exception while building the query returns false.
                return false;
            }
            return true;
        }
        //****************************************
        //　元データの売価マスターIDの取得
        public int GetBaikBID(bool ReceMode, TReceRc dReceRc = default(TReceRc), TRActRc dRActRc = default(TRActRc))
        {
            int BID = 0;
            string SQLStr = "";
            string baikHDate = "";
            string baikJDate = "";
            string baikCode = "";
            string baikCCode = "";
            string baikNouba = "";
            decimal baikVol;
            baikVol = 0M;
            decimal baikPrice;
            baikPrice = 0M;
            TCustRc wCustRc;
            wCustRc = default(TCustRc);
            TCustRc wNoubaRc;
            wNoubaRc = default(TCustRc);
            TItemMemoryRc wItemRc;
            wItemRc = default(TItemMemoryRc);
            TSectRc wSectRc;
            wSectRc = default(TSectRc);
            TCurrRc wCurrRc;
            wCurrRc = default(TCurrRc);
            BaikRecordTable ws = new BaikRecordTable();
            // The original row's values are used to search again. When HDate is empty it is
            // derived from CDate and the delivery lead, as CheckRece does.
            if (ReceMode)
            {
                string SearchDate = "";
                if (settings.SearchByJDate == 1)
                {
                    SearchDate = dReceRc.JDate;
                }
                else
                {
                    SearchDate = dReceRc.CDate;
                }
                SetRcs(dReceRc.Code, dReceRc.Hokan, dReceRc.Cust, SearchDate, ref wItemRc, ref wSectRc, ref wCustRc, ref wCurrRc);
                if (!AppGlobals.TextReadWrite || dReceRc.Price != settings.AActFloatDefVal)
                {
                    baikPrice = dReceRc.Price;
                }
                baikHDate = dReceRc.HDate;
                baikJDate = dReceRc.JDate;
                baikVol = dReceRc.KVol;
                baikCode = dReceRc.Code;
                baikCCode = dReceRc.CCode;
                baikNouba = dReceRc.Nouba;
                if (TextExtensions.isNull(dReceRc.HDate))
                {
                    if (TextExtensions.isNotNull(dReceRc.Nouba))
                    {
                        database.GetCustRc(dReceRc.Nouba, ref wNoubaRc, settings.DoNoubaCheck, true);
                    }
                    else
                    {
                        wNoubaRc = wCustRc;
                    }
                    baikHDate = CalcHDate(dReceRc.CDate, dReceRc.HDate, wNoubaRc.YLead, wNoubaRc.CaleN, wSectRc.CaleN);
                }
            }
            else
            {
                SetRcs(dRActRc.Code, dRActRc.Hokan, dRActRc.Cust, dRActRc.FDate, ref wItemRc, ref wSectRc, ref wCustRc, ref wCurrRc);
                if (!AppGlobals.TextReadWrite || dRActRc.APrice != settings.AActFloatDefVal)
                {
                    baikPrice = dRActRc.APrice;
                }
                baikHDate = dRActRc.FDate;
                baikJDate = dRActRc.FDate;
                baikCode = dRActRc.Code;
                baikCCode = dRActRc.CCode;
                baikNouba = dRActRc.Nouba;
                // Act rows use FDate for both dates and the unit price from GetJituForGaku as the
                // volume.
                baikVol = quantityCalc.GetJituForGaku(dRActRc.Jitu, dRActRc.Jitu0, wItemRc.LevelJ);
            }
            if (ReceMode || TextExtensions.NotIn(dRActRc.AKubu, AppGlobals.jSeikiKubuSet))
            {
                // Without a known price, the volume is converted to the case basis before being
                // compared with TVOL.
                if (baikPrice == 0M)
                {
                    baikVol = quantityCalc.GetVolAsCVolBase(baikVol, wItemRc);
                }
            }
            GetDateJyokenBln(baikCode, baikCCode, wCustRc.Cust, baikNouba, baikHDate, baikJDate, "", "", baikVol, out SQLStr);
            if (ws.GetSQL(SQLStr))
            {
                BID = ws.BuyerId;
            }
            // 0 means no row matched; CheckRece compares this with the BID it finds.
            return BID;
        }
        //****************************************
        //　売価マスターから売価と税額を取得する
        public bool _GetBaikPriceByAll(ref TCustRc CustRc, ref string dCode, ref string dCCode, string dNouba, ref string dHokan, ref int dBID, string dHDate, string dJDate, string dCDate, string dTDate, decimal dVol, ref decimal dPrice, out decimal dTax, decimal dGaku, bool GetTaxByGakuMode, ref string ErrStr)
        {
            bool found = false;
            string tmpDate = "";
            dTax = 0M;
            string SQLStr;
            BaikRecordTable ws = new BaikRecordTable();
            // A known BID reads that row directly, skipping the date and volume conditions.
            if (dBID > 0)
            {
                SQLStr = "select * from " + AppStartup.BaikTbl + " where BID=" + dBID.ToString();
            }
            else
            {
                GetDateJyokenBln(dCode, dCCode, CustRc.Cust, dNouba, dHDate, dJDate, dCDate, tmpDate, dVol, out SQLStr);
            }
            if (ws.GetSQL(SQLStr))
            {
                dBID = ws.BuyerId;
                // A price row belonging to another customer replaces the caller's customer record.
                // A customer that does not exist stops processing.
                if (ws.Cust != CustRc.Cust && TextExtensions.isNotNull(ws.Cust))
                {
                    CustomerTable wc = new CustomerTable();
                    if (wc.GetSQL("select * from " + AppStartup.CustTbl + " where CUST=" + database.QuoteValue(ws.Cust)))
                    {
                        CustRc = wc.All;
                    }
                    else
                    {
                        CustRc.Clear();
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(33105) + ws.Cust);
                    }
                }
                // A zero price takes the row's price. Tax uses the row's class and rate. Without a
                // row, tax uses class 1 and the default rate.
                if (dPrice == 0M)
                {
                    dPrice = ws.Price;
                }
                GetTaxJ(CustRc, ws.TaxClass, dPrice, dVol, dGaku, ws.TaxRate, dTDate, out dTax);
                found = true;
            }
            else
            {
                GetTaxJ(CustRc, 1, dPrice, dVol, dGaku, 0M, dTDate, out dTax);
            }
            if (found)
            {
                // A found row fills an empty code and CCode, replaces the storage location when it
                // has one, and fills an empty customer.
                if (TextExtensions.isNull(dCode))
                {
                    dCode = ws.Code;
                }
                if (TextExtensions.isNull(dCCode))
                {
                    dCCode = ws.CCode;
                }
                if (TextExtensions.isNotNullBumo(ws.Hokan))
                {
                    dHokan = ws.Hokan;
                }
                if (TextExtensions.isNull(CustRc.Cust))
                {
                    CustRc.Cust = ws.Cust;
                }
                // A found row whose customer still differs from the loaded one is reported as an
                // error and counted as not found.
                if (TextExtensions.isNotNull(ws.Cust) && ws.Cust != CustRc.Cust)
                {
                    ErrStr += "\r\n" + MessageTranslator.TransMsg(31578);
                    found = false;
                }
            }
            return found;
        }
        //****************************************
        //　受注日から納期を計算する
        public string CalcHDate(string CDate, string HDate, decimal YLead, int CaleN, int BumoCaleN)
        {
            // A CDate shorter than 6 characters or not a valid date returns HDate unchanged, as
            // does a date missing from the calendar.
            if (CDate.Length >= 6 && util.IsDate(CDate, false, true))
            {
                bool found;
                int CaleNo = 0;
                if (settings.CanInputOverSeik)
                {
                    CaleNo = util.CaleFind(CDate, 0, out found);
                    if (!found)
                    {
                        return HDate;
                    }
                }
                else
                {
                    CaleNo = util.CaleFindNr(CDate, 0, out found);
                    if (!found)
                    {
                        return HDate;
                    }
                }
                // The index is moved by YLead on the delivery and section calendars, then turned
                // back into a date.
                CaleNo = util.CaleOiageYLead(CaleNo, YLead, CaleN, BumoCaleN);
                return util.GetDate(CaleNo);
            }
            return HDate;
        }
        //****************************************
        //　納期から受注日を計算する
        public string CalcCDate(string HDate, string CDate, decimal YLead, int CaleN, int BumoCaleN)
        {
            if (HDate.Length >= 6 && util.IsDate(HDate, false, true))
            {
                bool found;
                int CaleNo = 0;
                if (settings.CanInputOverSeik)
                {
                    CaleNo = util.CaleFind(HDate, 0, out found);
                    if (!found)
                    {
                        return CDate;
                    }
                }
                else
                {
                    CaleNo = util.CaleFindNr(HDate, 0, out found);
                    if (!found)
                    {
                        return CDate;
                    }
                }
                // The lead is negated, for example 3 becomes −3, so the calendar step runs the
                // opposite way to CalcHDate.
                CaleNo = util.CaleOiageYLead(CaleNo, -YLead, CaleN, BumoCaleN);
                return util.GetDate(CaleNo);
            }
            return CDate;
        }
        //****************************************
        //　為替レートの取得
        public static decimal GetCrateFloatStatic(TCurrRc dCurrRc)
        {
            decimal CRate = 1M;
            if (dCurrRc.Curre != null)
            {
                // With no currency the rate is 1. A "/" operator with a nonzero rate returns the
                // rate negated, for example 150 becomes −150; otherwise the stored rate is
                // returned as is.
                if (dCurrRc.COpe == "/" && dCurrRc.CRateS != 0M)
                {
                    CRate = -dCurrRc.CRateS;
                }
                else
                {
                    CRate = dCurrRc.CRateS;
                }
            }
            return CRate;
        }
        public decimal GetCrateFloat(TCurrRc dCurrRc)
        {
            return GetCrateFloatStatic(dCurrRc);
        }
        //****************************************
        //　リンク伝票の作成
        public bool MakeLinkSlip(SlipProcessor PL, SlipTable SlipData, TReceRc ReceRc, TItemMemoryRc ItemRc, ref TSectRc SectRc)
        {
            SlipTable ws = new SlipTable();
            TSlipRc OrgSlipRc;
            OrgSlipRc = default(TSlipRc);
            TSlipRc NewSlipRc;
            NewSlipRc = default(TSlipRc);
            bool dummyFlag;
            // An existing slip for the order is reused. A D slip with no actual quantity is closed
            // first, after confirmation interactively; with quantities it is an error. Any other
            // slip is just relinked with the new NDate.
            if (ws.GetSQL("select* from " + AppStartup.SlipTbl + " where " + database.MakePOrderEStr(ReceRc.SOrder, ReceRc.SEda, "")))
            {
                if (ws.PSumi == "D")
                {
                    if (ws.ActualQuantity + ws.ActualQuantityM == 0M)
                    {
                        if (TextExtensions.isNull(PL))
                        {
                            PL = new SlipProcessor(settings);
                        }
                        if (AppGlobals.TextReadWrite || util.MsgDlg(MessageTranslator.TransMsg(42291) + "\r\n" + MessageTranslator.TransMsg(42292), null))
                        {
                            TSlipRc DelRc = ws.All;
                            DelRc.LinkSlip = 0;
                            PL.CloseShori(DelRc, true, true, false, false, default(TSlipRc), false, false, false, true, false);
                        }
                        else
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(22864));
                        }
                    }
                    else
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(42294) + "\r\n" + MessageTranslator.TransMsg(42295));
                        return false;
                    }
                }
                else
                {
                    database.ExeSQL("update " + AppStartup.SlipTbl + " set LINKSLIP=1,NDATE = " + database.QuoteValue(ReceRc.NDate) + database.SetInputDate(false) + " where " + database.MakePOrderEStr(ReceRc.SOrder, ReceRc.SEda, ""));
                    return true;
                }
            }
            if (SectRc.Bumo != ItemRc.Bumo && TextExtensions.isNotNull(ItemRc.Bumo))
            {
                SectionTable wSect = new SectionTable();
                wSect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + database.QuoteValue(ItemRc.Bumo));
            }
            NewSlipRc.POrder = ReceRc.SOrder;
            NewSlipRc.PEda = ReceRc.SEda;
            NewSlipRc.Code = ReceRc.Code;
            NewSlipRc.NDate = ReceRc.NDate;
            // RStatus 1 marks the new slip N.
            if (TextExtensions.In(ReceRc.RStatus, new int[] { 1 }))
            {
                SlipData.PSumi = "N";
                NewSlipRc.PSumi = "N";
            }
            // The slip quantity is raised to cover the defect rate when it is meaningful. For
            // example, 100 with Furyou 5 gives 100 / 0.95, about 105.26, before RoundVolume.
            if (1.0M - ItemRc.Furyou / 100.0M > settings.Gosa && ItemRc.Furyou > settings.Gosa)
            {
                NewSlipRc.KVol = util.RoundVolume(ReceRc.KVol / (1.0M - ItemRc.Furyou / 100.0M));
            }
            else
            {
                NewSlipRc.KVol = ReceRc.KVol;
            }
            NewSlipRc.Opt = ReceRc.Opt;
            // SetSlip fills the slip from item and section; MentSlip posts it. Its first row, KBAN
            // 0, is then flagged LINKSLIP.
            NewSlipRc = PL.SetSlip(NewSlipRc, ItemRc, SectRc, true, out dummyFlag);
            PL.MentSlip(null, SlipData, OrgSlipRc, ref NewSlipRc, ref ItemRc, TMentHost.Yes, true, false, false, false, true, false, false, false, true, true, null, false, false);
            database.ExeSQL("update " + AppStartup.SlipTbl + " set LINKSLIP=1 " + database.SetInputDate(false) + " where " + database.MakePOrderEKStr(NewSlipRc.POrder, NewSlipRc.PEda, 0, ""));
            AppStartup.Err.Return();
            return true;
        }
        //****************************************
        //　リンク伝票の訂正
        public void MentLinkSlip(SlipProcessor PL, SlipTable SlipData, TReceRc OrgRc, TReceRc NewRc, TItemMemoryRc ItemRc, ref TSectRc SectRc)
        {
            // Only changes to quantity, NDate or status affect the link slip.
            if (OrgRc.KVol == NewRc.KVol && OrgRc.NDate == NewRc.NDate && OrgRc.RStatus == NewRc.RStatus)
            {
                return;
            }
            if (SectRc.Bumo != ItemRc.Bumo && TextExtensions.isNotNull(ItemRc.Bumo))
            {
                SectionTable wSect = new SectionTable();
                wSect.GetSQL("select * from " + AppStartup.SectTbl + " where BUMO=" + database.QuoteValue(ItemRc.Bumo));
            }
            TSlipRc OrgSlipRc;
            OrgSlipRc = default(TSlipRc);
            TSlipRc NewSlipRc;
            NewSlipRc = default(TSlipRc);
            // A missing link slip stops processing; the slip becomes both the original and the new
            // record.
            if (SlipData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + database.MakePOrderEStr(NewRc.SOrder, NewRc.SEda, "")))
            {
                OrgSlipRc = SlipData.All;
                NewSlipRc = OrgSlipRc;
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(33106) + database.MakePOrderECodeStr(NewRc.SOrder, NewRc.SEda, NewRc.Code, ""));
            }
            if (OrgRc.KVol != NewRc.KVol)
            {
                // The slip moves by the order's quantity change. For example, a slip of 105 with
                // the order changing from 100 to 120 becomes 125.
                NewSlipRc.KVol = OrgSlipRc.KVol + NewRc.KVol - OrgRc.KVol;
            }
            if (OrgRc.NDate != NewRc.NDate)
            {
                // A new NDate moves an unchanged PDate with IdouDate and recalculates YDate when
                // no DDate is set. A slip with DDate and status gets a note with the old date.
                NewSlipRc.NDate = NewRc.NDate;
                if (NewSlipRc.PDate == OrgSlipRc.PDate)
                {
                    NewSlipRc.PDate = util.IdouDate(OrgSlipRc.NDate, NewSlipRc.NDate, OrgSlipRc.PDate, NewSlipRc.Bumo, 1);
                }
                if (NewSlipRc.YDate == OrgSlipRc.YDate && TextExtensions.isNull(OrgSlipRc.DDate))
                {
                    NewSlipRc.YDate = util.CalcYDate(NewSlipRc.PDate, NewSlipRc.NDate, database.GetDenpPattern(NewSlipRc.Vendor), ItemRc.DRate, database.GetCaleNo(NewSlipRc.Bumo));
                }
                if (TextExtensions.isNotNull(OrgSlipRc.DDate) && TextExtensions.isNotNull(OrgSlipRc.PSumi))
                {
                    NewSlipRc.SysNote = util.CutStr(NewSlipRc.SysNote + MessageTranslator.TransMsg(35707) + util.ShowDateFormat(OrgSlipRc.NDate), 1000);
                }
            }
            if (OrgRc.RStatus != NewRc.RStatus)
            {
                // Status 1 marks an unmarked slip N, and other statuses clear N. The new value is
                // copied to HikiTbl rows and to KBAN>0 slips that are still unmarked or N.
                if (NewRc.RStatus == 1)
                {
                    if (NewSlipRc.PSumi == "")
                    {
                        SlipData.PSumi = "N";
                        NewSlipRc.PSumi = "N";
                    }
                }
                else if (NewSlipRc.PSumi == "N")
                {
                    SlipData.PSumi = "";
                    NewSlipRc.PSumi = "";
                }
                if (TextExtensions.In(NewSlipRc.PSumi, new string[] { "", "N" }))
                {
                    HikiTable wHiki = new HikiTable();
                    if (wHiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + database.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch, "")))
                    {
                        do
                        {
                            wHiki.PSumi = NewSlipRc.PSumi;
                        } while (wHiki.Next());
                        wHiki.Post(true, false, true);
                    }
                    SlipTable wSlip = new SlipTable();
                    if (wSlip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + database.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch, "") + " and KBAN>0"))
                    {
                        do
                        {
                            if (TextExtensions.In(wSlip.PSumi, new string[] { "", "N" }))
                            {
                                wSlip.PSumi = NewSlipRc.PSumi;
                            }
                        } while (wSlip.Next());
                        wSlip.Post(true, false, true);
                    }
                }
            }
            // The slip is reposted only when the actual quantities fit the new quantity. Otherwise
            // it is unlinked from the order, with LinkSlip set to 0.
            if (SlipData.ActualQuantity <= NewSlipRc.KVol && SlipData.ActualQuantityM <= NewSlipRc.KVol)
            {
                NewSlipRc.YDate = util.CalcYDate(NewSlipRc.PDate, NewSlipRc.NDate, database.GetDenpPattern(NewSlipRc.Vendor), ItemRc.DRate, SectRc.CaleN);
                OrgSlipRc.LinkSlip = 0;
                NewSlipRc.LinkSlip = 0;
                PL.MentSlip(SlipData, null, OrgSlipRc, ref NewSlipRc, ref ItemRc, TMentHost.Yes, true, false, false, false, true, false, false, false, true, true, null, false, false);
                SlipData.KeyVolume = NewSlipRc.KVol;
                SlipData.NDate = NewSlipRc.NDate;
                if (TextExtensions.isNotNull(NewSlipRc.PDate))
                {
                    SlipData.PDate = NewSlipRc.PDate;
                }
                if (TextExtensions.isNotNull(NewSlipRc.YDate))
                {
                    SlipData.YDate = NewSlipRc.YDate;
                }
            }
            else
            {
                SlipData.LinkSlip = 0;
            }
            SlipData.Post(true, false, true);
        }
        //****************************************
        //　リンク伝票の削除
        public void DelLinkSlip(SlipProcessor PL, SlipTable SlipData, TReceRc OrgRc, bool MentCode = false)
        {
            TSlipRc DelRc;
            DelRc = default(TSlipRc);
            // A missing slip stops processing. Under a code change, any progress is refused;
            // otherwise an interactive slip in cPSumiSet needs confirmation.
            if (SlipData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + database.MakePOrderEStr(OrgRc.SOrder, OrgRc.SEda, "")))
            {
                if (MentCode)
                {
                    if (SlipData.ActualQuantity > 0M || SlipData.ActualQuantityM > 0M || TextExtensions.In(SlipData.PSumi, AppGlobals.cPSumiSet))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(42376) + "\r\n\r\n" + MessageTranslator.TransMsg(39183) + "\r\n" + MessageTranslator.TransMsg(39184) + "\r\n" + MessageTranslator.TransMsg(38916) + "\r\n" + database.MakePOrderECodeStr(OrgRc.SOrder, OrgRc.SEda, OrgRc.Code, ""));
                    }
                }
                else if (!AppGlobals.TextReadWrite && TextExtensions.In(SlipData.PSumi, AppGlobals.cPSumiSet) && !util.MsgDlg(MessageTranslator.TransMsg(42377) + "\r\n" + MessageTranslator.TransMsg(43035), null))
                {
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42331));
                }
                DelRc = SlipData.All;
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(33106) + database.MakePOrderECodeStr(OrgRc.SOrder, OrgRc.SEda, OrgRc.Code, ""));
            }
            // The slip is closed as a deletion with LinkSlip cleared, and a delete log entry is
            // written.
            DelRc.LinkSlip = 0;
            PL.CloseShori(DelRc, true, true, true, false, default(TSlipRc), false, false, false, true, false);
            SlipData.InsertLogATrn(DelRc, DelRc, TDMode.Del, false);
        }
        //****************************************
        //　売価マスターの存在チェック
        public bool isExistBaikM(DataRowEditor ad, bool AndDoSet = false)
        {
            TCustRc wCustRc;
            wCustRc = default(TCustRc);
            // The customer must exist; the price lookup then runs with the row's values.
            if (!database.GetCustRc(ad.Cust, ref wCustRc, true, true))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(33107));
            }
            string baikTK = ad.Code;
            string baikTS = ad.CCode;
            string baikHK = ad.Hokan;
            string baikJDate = ad.JDate;
            string baikHDate = ad.HDate;
            string ErrStr = "";
            decimal baikVol = ad.KeyVolume;
            decimal baikPrice = ad.Price;
            decimal baikTax;
            int BID = -1;
            string SearchDate = "";
            // The date chosen by SearchByJDate is used for both CDate and tax date; HDate and
            // JDate are passed as stored.
            if (settings.SearchByJDate == 1 && ad.FieldExist("JDATE"))
            {
                SearchDate = ad.JDate;
            }
            else if (TextExtensions.In(settings.SearchByJDate, new int[] { 0, 2 }) && ad.FieldExist("CDATE"))
            {
                SearchDate = ad.CDate;
            }
            else
            {
                SearchDate = AppGlobals.Today19S;
            }
            bool BaikOk = GetBaikPriceByAll(ref wCustRc, ref baikTK, ref baikTS, ad.Nouba, ref baikHK, ref BID, baikHDate, baikJDate, SearchDate, SearchDate, baikVol, ref baikPrice, out baikTax, ref ErrStr);
            // Only order rows get CCode, price and tax written, and only when AndDoSet is set.
            if (BaikOk && AndDoSet && ad is ReceiptTableAccess)
            {
                ad.CCode = baikTS;
                ad.Price = baikPrice;
                ad.Tax = baikTax;
            }
            return BaikOk;
        }
        //****************************************
        //　アクトの読込後処理
        public void ReadToDataTable_AtoShoriRAct(TDMode DMode, System.Collections.Generic.SortedList<int, string> TargetList, DataRowEditor RActData)
        {
            RActTable OrgData;
            if (TextExtensions.In((object)DMode, new object[] { TDMode.New, TDMode.MinusJitu }))
            {
                // For new or MinusJitu act rows, the unset marker clears AccountClass2, and an
                // empty value takes the item's DefaultJKu2.
                if (RActData.AccountClass2 == settings.AActNullVal)
                {
                    RActData.AccountClass2 = "";
                }
                else if (TextExtensions.isNull(RActData.AccountClass2))
                {
                    TItemMemoryRc wItemRc;
                    wItemRc = default(TItemMemoryRc);
                    database.GetItemRc(RActData.Code, RActData.Hokan, ref wItemRc, "", true);
                    RActData.AccountClass2 = wItemRc.DefaultJKu2;
                }
            }
            if (!RActData.FieldExist("SORDER"))
            {
                RActData.Table.Columns.Add("SORDER", typeof(string));
                RActData.Table.Columns.Add("SEDA", typeof(int));
            }
            // Rows imported with PORDER and PEDA take them as SOrder and SEda when SOrder is
            // empty.
            if (RActData.FieldExist("PORDER") && TextExtensions.isNull(RActData.SOrder))
            {
                RActData.SOrder = RActData.POrder;
                RActData.SlipNumber = RActData.ProcessBranch;
            }
            OrgData = new RActTable();
            // An existing row is an error for New. For Del, Modi and MinusJitu, empty fields are
            // filled from the stored row. Zero unit prices and, on a customer change, CRATE are
            // recomputed instead.
            if (OrgData.GetSQL(" select * from " + AppStartup.RActTbl + " where " + database.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, RActData.Portion, "")))
            {
                if (TextExtensions.In((object)DMode, new object[] { TDMode.New }))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34882) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString());
                }
                else if (TextExtensions.In((object)DMode, new object[] { TDMode.Del, TDMode.Modi, TDMode.MinusJitu }))
                {
                    List<string> WModiMember = new List<string>();
                    if (RActData.UnitPrice == 0M)
                    {
                        WModiMember.Add("JITU");
                    }
                    if (RActData.OriginalUnitPrice == 0M)
                    {
                        WModiMember.Add("JITU0");
                    }
                    if (TextExtensions.isNotNull(RActData.Cust) && RActData.Cust != OrgData.Cust)
                    {
                        if (RActData.CRate == settings.AActFloatDefVal || !settings.CanInputCRateRAct)
                        {
                            WModiMember.Add("CRATE");
                        }
                    }
                    if (!settings.CanInputCRateRAct)
                    {
                        RActData.CRate = settings.AActFloatDefVal;
                    }
                    database.OrgDataToModiData(OrgData, RActData, WModiMember, false, TextExtensions.NotIn(RActData.AccountClass, AppGlobals.jSeikiKubuSet), false, TargetList);
                }
            }
            else if (TextExtensions.In((object)DMode, new object[] { TDMode.Del, TDMode.Modi }))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(34883) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString());
            }
            // Rows in jSeikiKubuSet must have an order row and are filled from it: UnitPrice from
            // its key volume, APrice from its price. A new row for the same customer also takes
            // its exchange rate.
            if (TextExtensions.In(RActData.AccountClass, AppGlobals.jSeikiKubuSet))
            {
                ReceiptTableAccess ReceData = new ReceiptTableAccess();
                if (ReceData.GetSQL(" select * from " + AppStartup.ReceTbl + " where " + database.MakeSOrderEStr(RActData.SOrder, RActData.SlipNumber, "")))
                {
                    List<string> WModiMember = new List<string>();
                    WModiMember.Add("CRATE");
                    database.OrgDataToModiData(ReceData, RActData, WModiMember, false, true, false, TargetList);
                    if (RActData.UnitPrice == settings.AActFloatDefVal)
                    {
                        RActData.UnitPrice = ReceData.KeyVolume;
                    }
                    if (RActData.OriginalUnitPrice == settings.AActFloatDefVal)
                    {
                        RActData.OriginalUnitPrice = RActData.UnitPrice;
                    }
                    if (RActData.APrice == settings.AActFloatDefVal)
                    {
                        RActData.APrice = ReceData.Price;
                    }
                    if (DMode == TDMode.New && RActData.CRate == settings.AActFloatDefVal && (TextExtensions.isNull(RActData.Cust) || TextExtensions.isNotNull(RActData.Cust) && RActData.Cust == ReceData.Cust))
                    {
                        RActData.CRate = ReceData.CRate;
                    }
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34884));
                }
            }
            else
            {
                // Otherwise an unset unit price or original unit price is filled from the other
                // one.
                if (RActData.UnitPrice == settings.AActFloatDefVal)
                {
                    RActData.UnitPrice = RActData.OriginalUnitPrice;
                }
                if (RActData.OriginalUnitPrice == settings.AActFloatDefVal)
                {
                    RActData.OriginalUnitPrice = RActData.UnitPrice;
                }
            }
            // The exchange rate is left unset on new rows unless CanInputCRateRAct allows entering
            // it.
            if (DMode == TDMode.New && !settings.CanInputCRateRAct)
            {
                RActData.CRate = settings.AActFloatDefVal;
            }
            if (TextExtensions.In((object)DMode, new object[] { TDMode.New }))
            {
                database.TranDefvalErase(RActData);
            }
        }
        //****************************************
        //　受注の読込後処理
        public void ReadToDataTable_AtoShori(System.Collections.Generic.SortedList<int, string> TargetList, ref ReceiptTableAccess ReadData, ActivityTable AActData, TDMode DMode)
        {
            // An empty order number is generated when MakeSOrderAut is set.
            if (TextExtensions.isNull(ReadData.SOrder) && settings.MakeSOrderAut)
            {
                ReadData.SOrder = util.GetSetLastOrder(10, settings.MultiSetSOrder);
            }
            // An empty customer takes the delivery place, and an empty delivery place takes the
            // customer.
            if (TextExtensions.isNull(ReadData.Cust))
            {
                if (TextExtensions.isNotNull(ReadData.Nouba))
                {
                    ReadData.Cust = ReadData.Nouba;
                }
            }
            else if (TextExtensions.isNull(ReadData.Nouba))
            {
                ReadData.Nouba = ReadData.Cust;
            }
            // A volume given only as key or only as case volume is copied to the other.
            if (ReadData.KeyVolume != 0M && ReadData.CaseVolume == 0M)
            {
                ReadData.CaseVolume = ReadData.KeyVolume;
            }
            if (ReadData.CaseVolume != 0M && ReadData.KeyVolume == 0M)
            {
                ReadData.KeyVolume = ReadData.CaseVolume;
            }
            // JDate defaults to today except when modifying.
            if (TextExtensions.isNull(ReadData.JDate) && DMode != TDMode.Modi)
            {
                ReadData.JDate = AppGlobals.Today19S;
            }
        }
    }
}
