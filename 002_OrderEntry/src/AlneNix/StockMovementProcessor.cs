/*
 * Posts one order-activity record into stock, the previous month's stock row and the matching
 * selling-price record. The constructor creates the table accessors. ZaikMentJ_New then works out
 * the activity category and skips "P" records. It loads the item when its code changes and finds
 * the stock row. For dates before the current-month start it finds, or offers to insert, the
 * previous-month row. It then adds the signed volume to category-specific columns, runs the
 * stock-level checks and posts. The unit helpers convert volumes between display and fixed units
 * for the price lookup and price update.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Management;
using System.Net.Mail;
using System.Runtime.Remoting;
using WeifenLuo.WinFormsUI.Docking;
using System.Security.Cryptography;

namespace AlneNix
{
    /// <summary>
    /// Holds cached master and transaction records that are reused across calls. ZaikMentJ_New
    /// reads ItemRc.Code, CustRc.Cust and MotoReceRc directly, so the caller must assign these
    /// before calling it.
    /// </summary>
    public class StockMovementProcessor
    {
        //---------------------------------------------------------------------------
        //
        //      受注(売上)の際のユーティリティークラス
        //
        //---------------------------------------------------------------------------

        //'TRActRc クラスでレコードを保持して管理。削除やチェックは、レコードへの変更として扱う。
        public const string ggOldHasuuCust =    "";

        public static int ggOldHasuuTaxJ = 0;//old端数処理
        /// <summary>
        /// Supplies the current-month start date and the option flags that choose each branch of
        /// ZaikMentJ_New.
        /// </summary>
        private AppSettings NN;
        private ReceManager RLib;

        public TRActRc OrgRc;       //元データ
        public TRActRc NewRc;       //新しいデータ、出荷済みデータは比較用にコピーして持っておく
        public TRActRc RActBlnk;    //消去用
        public TReceRc MotoReceRc;  //受注データ
        public TReceRc ReceBlnk;    //良く使う
        /// <summary>
        /// Reloaded by ZaikMentJ_New only when its Code differs from the record's code, so a new
        /// storage code with the same item code keeps the cached item.
        /// </summary>
        public TItemMemoryRc ItemRc;//単価マスター
        /// <summary>
        /// Refetched in ZaikMentJ_New when its Cust is empty, or when the record has a customer
        /// that differs from the cached one.
        /// </summary>
        public TCustRc CustRc;      //得意先マスター
        public TCustRc NoubaRc;     //納品場所
        public TSectRc SectRc;      //部門コードRc
        public TCurrRc CurrRc;      //通貨マスター


        /// <summary>
        /// Positioned on a code/storage row by FindZaik, changed in memory by PutZaikVolPlus_New
        /// and written back by Post at the end of ZaikMentJ_New.
        /// </summary>
        public StockEntity ZaikData;  //最も使用する
        /// <summary>
        /// Positioned on the previous month's row only for records dated before the current-month
        /// start, and posted only when that row was found.
        /// </summary>
        public ZoldTable ZOldData;
        public BaikRecordTable BaikData;
        public ReceiptTableAccess ReceData;  //元受注のほうが良く使う
        public RActTable RActData;
        public List<ActLinkRecord> OrgLnkARc = new List<ActLinkRecord>();//'ReceBlnk/ReceRc  [0:PLink 1:nShipAllow  2:nReceiveCan](new を作る時点で、すでに出荷済み分を OrgRc で持っておき、比較用に保存)

        /// <summary>
        /// Only the table accessors are created here; the record fields stay unassigned until the
        /// caller sets them.
        /// </summary>
        public StockMovementProcessor(AppSettings _NN, ReceManager _RLib)
        {
            NN = _NN;
            RLib = _RLib;
            DataAllCreate();
        }

        /// <summary>
        /// True only when all three keys match; the record's SEda is compared with the row's
        /// SlipNumber and Bun with its Portion.
        /// </summary>
        public bool SameOrderJ(TRActRc Mrc, DataRowEditor rd)
        {
            bool c = (Mrc.SOrder == rd.SOrder) && (Mrc.SEda == rd.SlipNumber) && (Mrc.Bun == rd.Portion);
            return c;
        }

        /// <summary>
        /// Replaces all five accessors with new instances, so calling it again drops any row they
        /// were positioned on.
        /// </summary>
        public void DataAllCreate()
        {
            ZaikData = new StockEntity();
            ZOldData = new ZoldTable();
            ReceData = new ReceiptTableAccess();
            RActData = new RActTable();
            BaikData = new BaikRecordTable();
        }

        /// <summary>
        /// Display unit to fixed unit: mode 1 divides by KanzanK, mode 2 multiplies, and mode 0
        /// returns vol unchanged. Any other mode returns 0. Example: vol 24 with KanzanK 12 gives 2
        /// in mode 1 and 288 in mode 2. KanzanK must be nonzero for mode 1, because decimal
        /// division by zero throws.
        /// </summary>
        public decimal ResetKanzanJ(decimal vol, int KanzanJ, decimal KanzanK)
        {
            //'表示単位から確定単位にセット
            decimal c = 0;
            switch (KanzanJ)
            {
                case 0:
                    c = vol;
                    break;
                case 1:
                    c = vol / KanzanK;
                    break;
                case 2:
                    c = vol * KanzanK;
                    break;
            }
            return c;
        }

        /// <summary>
        /// Inverse of ResetKanzanJ, fixed unit to display unit: mode 1 multiplies and mode 2
        /// divides. Example: 2 with KanzanK 12 in mode 1 gives 24, which ResetKanzanJ turns back
        /// into 2.
        /// </summary>
        public decimal SetKanzanJ(decimal vol, int KanzanJ, decimal KanzanK)
        {
            //'確定単位から表示単位にセット
            decimal c = 0;
            switch (KanzanJ)
            {
                case 0:
                    c = vol;
                    break;
                case 1:
                    c = vol * KanzanK;
                    break;
                case 2:
                    c = vol / KanzanK;
                    break;
            }
            return c;
        }

        /// <summary>
        /// Picks the volume used for an amount: mode 0 gives dJitu0, mode 1 gives dJitu and mode 2
        /// gives the result of Ui.Small on both. Any other mode returns 0.
        /// </summary>
        public decimal GetJituForGaku(decimal dJitu, decimal dJitu0, int dGakuJ)
        {
            decimal c = 0;
            switch (dGakuJ)
            {
                case 0:
                    c = dJitu0;
                    break;
                case 1:
                    c = dJitu;
                    break;
                case 2:
                    c = AppStartup.Ui.Small(dJitu, dJitu0);
                    break;
            }
            return c;
        }

        /// <summary>
        /// Returns dVol unchanged when it is zero, when the item has no code or when KanzanK is
        /// zero. The zero-KanzanK test is what keeps ResetKanzanJ from dividing by zero. Example:
        /// 36 with KanzanJ 1 and KanzanK 12 gives 3.
        /// </summary>
        public decimal GetVolAsCVolBase(decimal dVol, TItemMemoryRc dItemRc)
        {
            decimal c = dVol;
            //'cVolBaseにあたるものを取得
            if (c != 0)
            {
                if (TextExtensions.isNotNull(dItemRc.Code))
                {
                    if (dItemRc.KanzanK != 0)
                    {
                        c = ResetKanzanJ(c, dItemRc.KanzanJ, dItemRc.KanzanK);
                    }
                }
            }
            return c;
        }

        /// <summary>
        /// The RLib and ReceData parameters hide the fields of the same names, so the parameter
        /// objects are used inside. sw multiplies the volume, so a negative sw reverses every
        /// addition made here. The method returns false only when the below-zero protection trips.
        /// </summary>
        public bool ZaikMentJ_New(ReceManager RLib, TRActRc MRc, int sw, ProgressStatusStrip Footer, bool IkkatuMode, bool NeedBelowZeroChk, ReceiptTableAccess ReceData)
        {


            bool c = true;//'OK:true NG:false
            // ggTmp1 is passed by ref to the price lookup. JituW holds the divisor for the
            // average-price update.
            decimal ggTmp1 = 0; decimal JituW = 0;
            // Category "P" returns true at once, changing no stock or price data.
            string AKubu = AppStartup.Ui.GetAKubu(MRc.AKubu, MRc.AKubu2);
            string SQLWHR = "";//'共通のWHERE句
            if (AKubu == "P")
            {
                return c;//'OK
            }

            // Item and storage-department lookups run only when the cached item differs, which
            // saves repeated reads for runs of the same code.
            if (ItemRc.Code != MRc.Code)
            {
                RLib.SetItem(MRc.Code, MRc.Hokan, ref ItemRc);
                AppStartup.Err.Return();
                AppStartup.LedgerDb.GetBumoFromHokan(MRc.Code, MRc.Hokan, out var bumoW, true);
            }

            // Without a stock row the user gets a message and the method still returns true, with
            // nothing changed or posted.
            if (!ZaikData.FindZaik(MRc.Code, MRc.Hokan, 9))
            {
                AppStartup.Ui.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(2352) + MRc.Code + "/" + MRc.Hokan, null);
                return c;
            }

            bool ZOldOK = false;
            // String comparison of dates, so dates must share one sortable text format for this to
            // follow date order.
            if (string.Compare(MRc.FDate, NN.TogetuStartDate) < 0)//'前月以前は月次データチェック
            {
                string OldYMW = AppStartup.LedgerDb.GetZengetu("", false);
                ZOldOK = ZOldData.FindZOld(OldYMW, MRc.Code, MRc.Hokan, 9);
                // With AutoAddNouba set, a missing previous-month row is inserted using the cost
                // from GetGenkaFromCodeHokan. In TextReadWrite mode this happens without asking.
                // The row is then searched for again.
                if (!ZOldOK && NN.AutoAddNouba)
                {
                    if (AppGlobals.TextReadWrite || AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(42922) + "\r\n" + MessageTranslator.TransMsg(1612) + MRc.Code + MessageTranslator.TransMsg(11) + MRc.Hokan, null))
                    {
                        AppStartup.LedgerDb.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZOldTbl + "(Y4MMDD,CODE,HOKAN,GENKA" + AppStartup.LedgerDb.DateUserStr(false) + ") " +
                        "values (" + AppStartup.LedgerDb.MojiIns(OldYMW) + "," + AppStartup.LedgerDb.MojiIns(MRc.Code) + "," + AppStartup.LedgerDb.MojiIns(MRc.Hokan) + "," + AppStartup.LedgerDb.MojiIns(AppStartup.LedgerDb.GetGenkaFromCodeHokan(MRc.Code, MRc.Hokan)) + AppStartup.LedgerDb.DateUserVal(false) + ")", true);
                        AppStartup.Ui.MsgIkkatu(Footer, AppGlobals.TextReadWrite, MessageTranslator.TransMsg(42923) + MRc.Code + ":" + MRc.Hokan, null);
                        ZOldOK = ZOldData.FindZOld(OldYMW, MRc.Code, MRc.Hokan, 9);
                    }
                    else
                    {
                        // Declining the insert cancels the process through the error handler.
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                    }
                }
                // If the previous-month row is still missing, processing exits with a message
                // naming the month, code and storage.
                if (!ZOldOK)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42712) + "\r\n" +
                        MessageTranslator.TransMsg(35904) + "\r\n\r\n" + MessageTranslator.TransMsg(35905) + OldYMW + "  " + MessageTranslator.TransMsg(1612) + MRc.Code + "  " + MessageTranslator.TransMsg(6235) + MRc.Hokan);
                }
            }

            // Example: sw -1 and Jitu0 5 give VolW -5, which subtracts from each column that a +1
            // call adds to. KVol is the same value, passed as the last argument wherever VolW is
            // the amount.
            decimal VolW = sw * MRc.Jitu0;
            decimal KVol = VolW;
            // Price-record work runs for the sales categories, and for "R" or "A" only when
            // SonotaHaneiJ is on.
            if (TextExtensions.In(AKubu, AppGlobals.jSeikiHaneiSet) ||
                (TextExtensions.In(AKubu, new[] { "R", "A" }) && NN.SonotaHaneiJ))
            {
                if (TextExtensions.isNull(CustRc.Cust) || (TextExtensions.isNotNull(MRc.Cust) && CustRc.Cust != MRc.Cust))
                {
                    AppStartup.LedgerDb.GetCustRc(MRc.Cust, ref CustRc, false, true);
                }

                // Builds the WHERE clause inside RLib before GetBaikPriceByAll runs.
                RLib.MakeBaikWhereSQL(MRc.Code, MRc.CCode, MRc.Cust, MRc.Nouba);//Where句作成
                string csStr = "";
                string hCodx = MRc.Hokan;
                decimal dKinGaku = 0;
                // Order-based categories look up the price with the order's dates and quantity;
                // SearchByJDate 1 uses the order's JDate, otherwise its CDate.
                if (TextExtensions.In(AKubu, AppGlobals.jSeikiKubuSet))//受注データから
                {
                    int BIDW = -1;
                    string dRDate = "";
                    if (NN.SearchByJDate == 1)
                    {
                        dRDate = MotoReceRc.JDate;
                    }
                    else
                    {
                        dRDate = MotoReceRc.CDate;
                    }
                    if (RLib.GetBaikPriceByAll(ref CustRc, ref MRc.Code, ref MRc.CCode, MRc.Nouba, ref hCodx, ref BIDW, MotoReceRc.HDate, MotoReceRc.JDate,
                        dRDate, dRDate, MotoReceRc.CVol, ref ggTmp1, out dKinGaku,
                        ref csStr))
                    {
                        // SQLWHR stays empty when the lookup fails, and that disables every
                        // price-record update below.
                        SQLWHR = " where BID=" + BIDW;
                    }
                    // With BIDHanei on, the buyer ID from the ReceData parameter replaces the
                    // found BID, even when the lookup failed.
                    if (AppStartup.Network.BIDHanei)
                    {
                        SQLWHR = " where BID=" + ReceData.BuyerId;
                    }
                }
                else
                {
                    // Other categories use FDate for every date and the quantity converted to the
                    // fixed unit.
                    decimal dCVolBase = GetVolAsCVolBase(MRc.Jitu0, ItemRc);
                    int BIDW = -1;
                    if (RLib.GetBaikPriceByAll(ref CustRc, ref MRc.Code, ref MRc.CCode, MRc.Nouba, ref hCodx, ref BIDW, MRc.FDate, MRc.FDate,
                        MRc.FDate, MRc.FDate, dCVolBase, ref ggTmp1, out dKinGaku,
                        ref csStr))
                    {
                        SQLWHR = " where BID=" + BIDW;
                    }
                }

                // A missing price record only produces a message, when NotFindBaik is nonzero;
                // stock processing goes on.
                if (TextExtensions.isNull(SQLWHR) && NN.NotFindBaik != 0)
                {
                    AppStartup.Ui.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(1441) +
                                MRc.Code + " " + MRc.CCode + " " + MRc.Cust, null);
                }

                // Example: APrice 100 and VolW 3 add 300 to SOUOUTKINGAKU; with sw -1 they
                // subtract 300.
                if (TextExtensions.isNotNull(SQLWHR))
                {
                    AppStartup.LedgerDb.ExeSQL("Update " + AppStartup.BaikTbl +
                     " set SOUOUTKINGAKU=SOUOUTKINGAKU+" + AppStartup.LedgerDb.KakkoF(MRc.APrice * VolW) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                }


            }
            // Splits the volume between months: a current-month record puts VolW in TMinusVol, and
            // an earlier one puts it in ZMinusVol. Both are passed to the outgoing-column call.
            // Example: an earlier FDate with VolW 5 gives TMinusVol 0 and ZMinusVol 5.
            decimal ZMinusVol = 0, TMinusVol = 0;
            if (MRc.FDate.CompareTo(NN.TogetuStartDate) >= 0)//'当月
            {
                TMinusVol = VolW;
                ZMinusVol = 0.0M;
            }
            else
            {
                ZMinusVol = VolW;
                TMinusVol = 0.0M;
            }

            // Categories not listed here, such as "H" or "A", change no stock column but still
            // reach the checks and the Post below.
            switch (AKubu) //'棚データのマイナス処理
            {
                // Adds to the outgoing column, moves stock out to SOUSUUOUT and adds HPrice times
                // VolW to the stock amount. The price record instead gets APrice in SOUOUTKINGAKU.
                case "S":
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOUT", TMinusVol, "", MRc.FDate, ZMinusVol);
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -VolW, "", MRc.FDate, -KVol);
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", VolW, "", MRc.FDate, KVol);
                    ZaikData.SouOutKinGaku = ZaikData.SouOutKinGaku + MRc.HPrice * VolW;
                    if (TextExtensions.isNotNull(SQLWHR))
                    {
                        AppStartup.LedgerDb.ExeSQL("update " + AppStartup.BaikTbl + " set SOUSUUOUT=SOUSUUOUT+" + AppStartup.LedgerDb.KakkoF(VolW) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                    }
                    break;
                // Writes to TMOOUT rather than TMOUT. SOUSUUOUT and its amount are updated only
                // when SonotaHaneiJ is on.
                case "R":
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", TMinusVol, "", MRc.FDate, ZMinusVol);
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -VolW, "", MRc.FDate, -KVol);
                    if (NN.SonotaHaneiJ)
                    {
                        AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", VolW, "", MRc.FDate, KVol);
                        ZaikData.SouOutKinGaku = ZaikData.SouOutKinGaku + MRc.HPrice * VolW;
                        if (TextExtensions.isNotNull(SQLWHR))
                        {
                            AppStartup.LedgerDb.ExeSQL("update " + AppStartup.BaikTbl + " set SOUSUUOUT=SOUSUUOUT+" + AppStartup.LedgerDb.KakkoF(VolW) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                        }
                    }
                    break;
                // Moves the volume from ZAIK into ZAIKM. The outgoing column is written here only
                // when ShukkoHanei is 0.
                case "V":
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -VolW, "", MRc.FDate, -KVol);
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKM", VolW, "", MRc.FDate, KVol);
                    if (NN.ShukkoHanei == 0)
                    {
                        AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOUT", TMinusVol, "", MRc.FDate, ZMinusVol);
                    }
                    break;
                // Takes the volume out of ZAIKM into SOUSUUOUT. The outgoing column is written
                // here only when ShukkoHanei is 1, so V and X between them post it once.
                case "X":
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKM", -VolW, "", MRc.FDate, -KVol);
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", VolW, "", MRc.FDate, KVol);
                    ZaikData.SouOutKinGaku = ZaikData.SouOutKinGaku + MRc.HPrice * VolW;
                    if (TextExtensions.isNotNull(SQLWHR))
                    {
                        AppStartup.LedgerDb.ExeSQL("update " + AppStartup.BaikTbl + " set SOUSUUOUT=SOUSUUOUT+" + AppStartup.LedgerDb.KakkoF(VolW) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                    }
                    if (NN.ShukkoHanei == 1)
                    {
                        AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOUT", TMinusVol, "", MRc.FDate, ZMinusVol);
                    }
                    break;
                // Only reduces ZAIKM.
                case "Y":
                    AppStartup.LedgerDb.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKM", -VolW, "", MRc.FDate, -KVol);
                    break;
            }
                if (TextExtensions.In(AKubu, AppGlobals.jSeikiHaneiSet) ||
                    (TextExtensions.In(AKubu, new[] { "R", "A" }) && NN.SonotaHaneiJ))
                {
                    // TankaH 1 stores APrice converted to the display unit. TankaH 2 stores the
                    // average SOUOUTKINGAKU divided by SOUSUUOUT in the fixed unit. Example:
                    // SOUSUUOUT 24 with KanzanJ 1 and KanzanK 12 gives JituW 2, so APRICE becomes
                    // the total over 2.
                    if (TextExtensions.In(NN.TankaH, new[] { 1, 2 }) && TextExtensions.isNotNull(SQLWHR))
                    {
                        switch (NN.TankaH)
                        {
                        case 1:
                            AppStartup.LedgerDb.ExeSQL("Update " + AppStartup.BaikTbl + " set APRICE=" + AppStartup.LedgerDb.KakkoF(SetKanzanJ(MRc.APrice, ItemRc.KanzanJ, ItemRc.KanzanK)) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                            break;

                        case 2:
                            // Mode 1 with a zero KanzanK is forced to 0 so ResetKanzanJ never
                            // divides by zero. A zero JituW then skips the SQL division.
                            JituW = (ItemRc.KanzanJ == 1 && ItemRc.KanzanK == 0) ? 0 : ResetKanzanJ(AppStartup.LedgerDb.GetDcm("select SOUSUUOUT from " + AppStartup.BaikTbl + SQLWHR), ItemRc.KanzanJ, ItemRc.KanzanK);
                            if (JituW != 0)
                            {
                                AppStartup.LedgerDb.ExeSQL("update " + AppStartup.BaikTbl + " set APRICE=SOUOUTKINGAKU/" + AppStartup.LedgerDb.KakkoF(JituW) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                            }
                            break;
                        }
                    }
                }
                // An outgoing R/H/S/V movement that leaves StockQuantity2 negative returns false
                // before Post, so the stock changes are not posted by this method. The
                // price-record statements already issued above are not undone here.
                if (NN.ProtectUnderZaikVal && TextExtensions.In(AKubu, new[] { "R", "H", "S", "V" }) && VolW > 0 && ZaikData.StockQuantity2 < 0)
                {
                    AppStartup.Ui.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(31593) + "\r\n" +
                                    MessageTranslator.TransMsg(33108) + "\r\n" +
                                    MessageTranslator.TransMsg(369) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan, null);
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33109));
                    c = false;//'NG
                    return c;
                }
                // Falling below the item's MinZaik only warns and does not stop processing.
                if (NN.DoJituMsgJMinZaik && TextExtensions.In(AKubu, new[] { "R", "H", "S", "V" }) && //'処理済
                    VolW > 0 && ZaikData.StockQuantity2 < ItemRc.MinZaik)
                {
                    AppStartup.Ui.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(31591) + "\r\n" +
                                    MessageTranslator.TransMsg(369) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan, null);
                }
                // For X/V/Y, a negative end quantity is logged in batch mode and shown otherwise;
                // it never fails the call.
                if (NN.DoJituMsgZaikM & NeedBelowZeroChk && ZaikData.StockEndQuantity < 0 && TextExtensions.In(AKubu, new[] { "X", "V", "Y" }))
                {
                    if (IkkatuMode)
                    {
                        AppStartup.Err.Log(MessageTranslator.TransMsg(33110), MessageTranslator.TransMsg(7) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan);
                    }
                    else
                    {

                        AppStartup.Ui.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(33110) + "\r\n" +
                                        MessageTranslator.TransMsg(369) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan, null);
                    }
                }
                // FinalOutDate only moves forward, including on reversing calls with a negative
                // sw.
                if (string.Compare(ZaikData.FinalOutDate, MRc.FDate) < 0)
                {
                    ZaikData.FinalOutDate = MRc.FDate;
                }
                // Order-based categories also stamp the record's date on the matched price record.
                if (TextExtensions.In(AKubu, AppGlobals.jSeikiKubuSet)) //'売値はBaikTblです！カスタマイズ時はここをよく見てください。
                {
                    if (TextExtensions.isNotNull(SQLWHR))
                    {
                        AppStartup.LedgerDb.ExeSQL("update " + AppStartup.BaikTbl + " set FDATE=" + AppStartup.LedgerDb.MojiIns(MRc.FDate) + AppStartup.LedgerDb.SetInputDate(false) + SQLWHR);
                    }
                }
            // Reached on every path that does not return earlier. The previous-month row is posted
            // only when it was found, which happens only for records dated before the current
            // month.
            ZaikData.Post(true, false, true);
            if (ZOldOK)
            {
                ZOldData.Post(true, false, true);
            }
            AppStartup.Err.Return();
            return c;

        }
    }
}
