/*
 * Maps an accounting-form code to a display name, looks up a seiban in the manufacturing table,
 * fills the sub-account fields of a journal entry, asks for a start date, and rebuilds the SeikTbl
 * forecast rows from slip data. SetHojyoKamoku turns a write mode into a layout and two flags,
 * then hands them to _SetHojyoKamoku. ReWriteSeikBySlip does its work inside one transaction. It
 * deletes rows, inserts any missing forecast rows, fills in null slip NEXTBUMO values and zeroes
 * the PV buckets. It then walks the slip totals sorted by key and date, posting the Forecast and
 * AccForecast records each time the key changes.
 */
using System;
using System.Collections.Generic;
using AlneNix;
using System.Windows.Forms;
using System.Data;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
        /// <summary>
        /// Returns cActSysMisettei for 0 and a fixed literal for 6. Codes 1 to 5, 7 and 8 each
        /// return a translated message. Any other value, negative ones included, falls to the
        /// default message, so the result is never null unless one of those sources returns null.
        /// The order of the case labels has no effect.
        /// </summary>
        public string KaikeiVersionName(int KeiriForm)
        {
            //会計バージョン名
            string trt = "";
            switch (KeiriForm)
            {
                case 0:
                    trt = cActSysMisettei;
                    break;
                case 1:
                    trt = MessageTranslator.TransMsg(17452);
                    break;
                case 3:
                    trt = MessageTranslator.TransMsg(17337);
                    break;
                case 2:
                    trt = MessageTranslator.TransMsg(17336);
                    break;
                case 6:
                    trt = "Dream21";
                    break;
                case 4:
                    trt = MessageTranslator.TransMsg(17338);
                    break;
                case 5:
                    trt = MessageTranslator.TransMsg(17339);
                    break;
                case 7:
                    trt = MessageTranslator.TransMsg(20392);
                    break;
                case 8:
                    trt = MessageTranslator.TransMsg(47204);
                    break;
                default:
                    trt = MessageTranslator.TransMsg(17346);
                    break;
            }
            return trt;
        }

        /// <summary>
        /// The correlated subquery counts the MfctTbl rows that share this row's PORDER and PEDA.
        /// SEIBAN is returned only when that count is exactly 1; otherwise the quoted empty value
        /// is returned. So if two or more rows share the pair, each of them yields the empty value.
        /// POrder goes through QuoteValue, while PEda is written as plain integer text.
        /// </summary>
        public string GetTukawaresakiSeibanFromPOdrderEda(string POrder, int PEda)
        {
            /* POrder,PEdaに該当する部品表から一度使われている図番を拾う */
            string string_sql = "Select " + Database.SQL.Case( "Case (Select COUNT( * ) From " + AppStartup.MfctTbl + " k2 Where k1.PORDER=k2.PORDER and k1.PEDA=k2.PEDA)",new List<string>{"When 1 Then SEIBAN"}, Database.QuoteValue(""))+ " as SEIBAN From " + AppStartup.MfctTbl
                            + " k1 Where PORDER=" + Database.QuoteValue(POrder) + " and PEDA=" + PEda.ToString();
            return Database.GetStr(string_sql);
        }

        /// <summary>
        /// HojyoKamokuMode picks the layout for both the Kari* and the Kasi* fields. Mode 1 writes
        /// TpHojyoKamoku into the first sub-account and clears the second. Mode 2 writes
        /// TpVedororCust into the first and clears the second. Mode 3 writes TpVedororCust into the
        /// first and TpHojyoKamoku into the second. Any other mode leaves these fields as they
        /// were.
        /// </summary>
        public void _SetHojyoKamoku(ref JournalEntry KaikeiRc, int HojyoKamokuMode, int KaiUriMode, bool UseVendorAtKamokuIsNull, bool SiireUriageDakaHojyoBeNull, string TpHojyoKamoku, string TpVedororCust, string TpHojyoKamokuName)
        {
            switch (HojyoKamokuMode)
            {
                case 1:  //2行
                    // The fallback replaces only the local copy of TpHojyoKamoku, since the string
                    // is passed by value. An empty sub-account therefore takes the vendor/customer
                    // code on both sides.
                    if (UseVendorAtKamokuIsNull && TextExtensions.isNull(TpHojyoKamoku))
                    {
                        TpHojyoKamoku = TpVedororCust;
                    }
                    KaikeiRc.KariHojoKamoku = TpHojyoKamoku;
                    // The name is assigned only when a code is being written. If the code is null,
                    // the name already on KaikeiRc stays, even though the code beside it has just
                    // been blanked.
                    if (TextExtensions.isNotNull(TpHojyoKamoku)) KaikeiRc.KariHojoKamokuName = TpHojyoKamokuName;
                    KaikeiRc.KariHojoKamoku2 = "";
                    KaikeiRc.KasiHojoKamoku = TpHojyoKamoku;
                    if (TextExtensions.isNotNull(TpHojyoKamoku)) KaikeiRc.KasiHojoKamokuName = TpHojyoKamokuName;
                    KaikeiRc.KasiHojoKamoku2 = "";
                    break;
                case 2:  //ベンダー
                    // Modes 2 and 3 guard the name with TpVedororCust, because that is the value
                    // written into the first sub-account.
                    KaikeiRc.KariHojoKamoku = TpVedororCust; //meisai.vendor
                    if (TextExtensions.isNotNull(TpVedororCust)) KaikeiRc.KariHojoKamokuName = TpHojyoKamokuName;
                    KaikeiRc.KariHojoKamoku2 = "";
                    KaikeiRc.KasiHojoKamoku = TpVedororCust; //meisai.vendor
                    if (TextExtensions.isNotNull(TpVedororCust)) KaikeiRc.KasiHojoKamokuName = TpHojyoKamokuName;
                    KaikeiRc.KasiHojoKamoku2 = "";
                    break;
                case 3:  //3行
                    KaikeiRc.KariHojoKamoku = TpVedororCust; //meisai.vendor
                    if (TextExtensions.isNotNull(TpVedororCust)) KaikeiRc.KariHojoKamokuName = TpHojyoKamokuName;
                    KaikeiRc.KariHojoKamoku2 = TpHojyoKamoku;
                    KaikeiRc.KasiHojoKamoku = TpVedororCust; //meisai.vendor
                    if (TextExtensions.isNotNull(TpVedororCust)) KaikeiRc.KasiHojoKamokuName = TpHojyoKamokuName;
                    KaikeiRc.KasiHojoKamoku2 = TpHojyoKamoku;
                    break;
            }
            // This block runs after the layout switch, so it overrides what was just written.
            // KaiUriMode 0 and 2 clear the three Kari* fields, and 1 and 3 clear the three Kasi*
            // fields. Any other value clears nothing.
            if (SiireUriageDakaHojyoBeNull)
            {
                switch (KaiUriMode)//INPUTMODE
                {
                    case 0:  //購入
                        KaikeiRc.KariHojoKamoku = "";
                        KaikeiRc.KariHojoKamokuName = "";
                        KaikeiRc.KariHojoKamoku2 = "";
                        break;
                    case 1:  //売上
                        KaikeiRc.KasiHojoKamoku = "";
                        KaikeiRc.KasiHojoKamokuName = "";
                        KaikeiRc.KasiHojoKamoku2 = "";
                        break;
                    case 2:  //外注
                        KaikeiRc.KariHojoKamoku = "";
                        KaikeiRc.KariHojoKamokuName = "";
                        KaikeiRc.KariHojoKamoku2 = "";
                        break;
                    case 3:  //外結→外売
                        KaikeiRc.KasiHojoKamoku = "";
                        KaikeiRc.KasiHojoKamokuName = "";
                        KaikeiRc.KasiHojoKamoku2 = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Write modes 0 to 3 all use layout 1 and differ only in the two flags; mode 4 uses layout
        /// 3 with no clearing. An unknown mode keeps layout 0 and both flags true. The layout
        /// switch is then skipped, but one side is still cleared for KaiUriMode. Example: mode 2,
        /// an empty TpHojyoKamoku, vendor "V1" and KaiUriMode 1 leave Kari = "V1" and an empty Kasi
        /// side.
        /// </summary>
        public void SetHojyoKamoku(ref JournalEntry KaikeiRc, int ssWriteHojyoKamokuMode, int KaiUriMode, string TpHojyoKamoku, string TpVedororCust, string TpHojyoKamokuName)
        {
            int HojyoKamokuMode = 0;
            bool UseVendorAtKamokuIsNull = true;
            bool SiireUriageDakaHojyoBeNull = true;
            switch (ssWriteHojyoKamokuMode)
            {
                case 0:  //補助１
                    HojyoKamokuMode = 1;  //2行
                    SiireUriageDakaHojyoBeNull = true;
                    UseVendorAtKamokuIsNull = false;
                    break;
                case 1:  //補助１補助２共通
                    HojyoKamokuMode = 1;  //2行
                    SiireUriageDakaHojyoBeNull = false;
                    UseVendorAtKamokuIsNull = false;
                    break;
                case 2:  //担当課
                    HojyoKamokuMode = 1;  //2行
                    SiireUriageDakaHojyoBeNull = true;
                    UseVendorAtKamokuIsNull = true;
                    break;
                case 3:  //補助２
                    HojyoKamokuMode = 1;  //2行
                    SiireUriageDakaHojyoBeNull = false;
                    UseVendorAtKamokuIsNull = true;
                    break;
                case 4:  //ベンダー，顧客
                    HojyoKamokuMode = 3;  //3行
                    SiireUriageDakaHojyoBeNull = false;
                    UseVendorAtKamokuIsNull = false;
                    break;
            }
            _SetHojyoKamoku(ref KaikeiRc, HojyoKamokuMode, KaiUriMode, UseVendorAtKamokuIsNull, SiireUriageDakaHojyoBeNull, TpHojyoKamoku, TpVedororCust, TpHojyoKamokuName);
        }

        public void DoTeikeiProc(string Job, ProgressStatusStrip Footer, bool JobTaishou, int JobCount, ref Button[] JobArray, int[] JobInt, ref string JobKankaku)
        {
        }          

        /// <summary>
        /// Returns true with SDate set, or false when the dialog is cancelled. Under an automatic
        /// task, SDate is set from the computed default without any prompt.
        /// </summary>
        public bool CaleStartInputQuery(ref string SDate)
        {
            bool trt = true;
            string tmpSDate = SDate;
            while (true)
            {
                // Each pass rebuilds the default from AppGlobals.Today19S, offset by
                // -settings.CaleSentouYoyuu. After an entry fails the format check, the dialog
                // reopens showing this default, not what the user typed.
                tmpSDate = Calendar.ShowDateFormat(Calendar.CalcYYMMDD(AppGlobals.Today19S, -settings.CaleSentouYoyuu));

                if (AppGlobals.AutoTask.On)
                {
                    SDate = Calendar.SetDateFormat(tmpSDate);
                    return trt;
                }

                if(!Calendar.InputQuery(MessageTranslator.TransMsg(714), MessageTranslator.TransMsg(29822), ref tmpSDate, null, true))
                {
                    trt = false;
                    break;
                }
                else
                {
                    // SetDateFormatChk takes tmpSDate by ref and may rewrite it before it is
                    // copied to SDate. When the check fails, trt is set false and the loop runs
                    // again rather than returning.
                    if (Calendar.SetDateFormatChk(ref tmpSDate, true))
                    {
                        SDate = tmpSDate;
                        trt = true;
                        break;
                    }
                    else
                    {
                        trt = false;
                    }
                }
            }
            return trt;
        }

        public void ReWriteSeikBySlip(ref bool DoMsgNNB)
        {
            DataRowEditor Slip = new DataRowEditor();
            SeikTable Forecast = new SeikTable();
            SeikTable AccForecast = new SeikTable();
            TItemMemoryRc ItemMemoryRc = new TItemMemoryRc();
            int pSDKaku = 0, zSDKaku = 0, A = 0;
            string LastCode = "", LastBumo = "", LastNextBumo = "", string_sql = "", tmpSQl2 = "";
            bool aforexist = false, acforexist = false, orgUsePrevDay = true;

            // In interactive mode the user must confirm first. Declining returns before anything
            // is logged, locked or changed. When TextReadWrite is set, no prompt is shown.
            if (!AppGlobals.TextReadWrite && !Calendar.MsgDlg(MessageTranslator.TransMsg(32500), null))
            {
                return;
            }

            AppStartup.Log.Write(0, MessageTranslator.TransMsg(29824), true);

            try
            {
                // Everything up to EndTrans runs in this transaction. Any exception reaches the
                // catch block, which calls RBTransErr with the same message text.
                Database.BeginTrans(MessageTranslator.TransMsg(35095), true);
                // Locks the HeadTbl rows whose CODE has at least one SeikTbl row.
                Database.LockWithSQLStr("Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE)", true);

                // tmpSQl2 is appended through AndPlus to each of the inserts and to the main slip
                // query. When WriteSeikProjOnly is false, it limits them to head rows with
                // PROJONLY 0 or 2; otherwise it adds no condition.
                if (!settings.WriteSeikProjOnly)
                {
                    tmpSQl2 = "hd.PROJONLY in(0,2)";
                }
                else
                {
                    tmpSQl2 = "";
                }

                // Pairs with MouseD in the finally block, which runs even when an exception is
                // thrown.
                Calendar.MouseH();

                // UsePrevDay is forced to true so that slips whose calendar lookup returns status
                // 2 are accepted below. The finally block restores the saved value whether the run
                // succeeds or fails.
                orgUsePrevDay = settings.UsePrevDay;
                settings.UsePrevDay = true;

                // The insert and slip queries only take items with NOKANRI 0 or 2. This removes
                // any existing rows for items with NOKANRI 1 or 9.
                Database.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE in (Select CODE from " + AppStartup.ItemTbl + " where NOKANRI in (1,9))");  //納管品消し

                // Drops the SKUBU=1 rows of codes whose head has DOSEIBAN 2 or 4. The inserts that
                // follow add SKUBU 0 and 1 rows for each slip key that lacks them. DOFUKUSUU 0 to
                // 3 get NEXTBUMO set to NotNextBumo, while 4 and 5 keep the slip's NEXTBUMO, and
                // the not-Exists checks keep the inserts from duplicating rows.
                Database.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE=(select CODE from " + AppStartup.HeadTbl + " hd where hd.CODE=" + AppStartup.SeikTbl + ".CODE and hd.DOSEIBAN in(2,4) ) and SKUBU=1");  //受注系消し

                //1 AF
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO" + Database.DateUserStr(false) + ") Select Distinct sl.CODE,0,sl.BUMO,cast(" + Database.QuoteValue(AppGlobals.NotNextBumo) + "as varchar(" + settings.BumoLen.ToString() + "))" + Database.DateUserVal(false) +
                   " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd Where not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.SKUBU=0 and s.NEXTBUMO=" +
                    Database.QuoteValue(AppGlobals.NotNextBumo) + ") and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and i.NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (0,1,2,3)" + Database.AndPlus(tmpSQl2), true);

                //2 AC    
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO" + Database.DateUserStr(false) + ") Select Distinct sl.CODE,1,sl.BUMO,cast(" + Database.QuoteValue(AppGlobals.NotNextBumo) + "as varchar(" + settings.BumoLen.ToString() + "))" + Database.DateUserVal(false) +
                   " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd Where not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.SKUBU=1 and s.NEXTBUMO=" +
                    Database.QuoteValue(AppGlobals.NotNextBumo) + ") and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and i.NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (0,1,2,3) " + Database.AndPlus(tmpSQl2), true);

                //3 AF 引数保管(ワースト、本番）
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") Select Distinct sl.CODE,0,sl.BUMO,sl.NEXTBUMO,i.HOKAN" + Database.DateUserVal(false) +
                   " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd Where not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=0) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and sl.NEXTBUMO=i.NEXTBUMO and i.NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(tmpSQl2), true);

                //3 AF 引数保管(受注処理）
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") Select Distinct sl.CODE,0,sl.BUMO,sl.NEXTBUMO,sl.NEXTBUMO" + Database.DateUserVal(false) +
                   " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd Where not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=0) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and i.NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(tmpSQl2), true);

                //4 AC 引数保管(ワースト、本番） 
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") Select Distinct sl.CODE,1,sl.BUMO,sl.NEXTBUMO,i.HOKAN" + Database.DateUserVal(false) +
                   " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd Where not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=1) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and sl.NEXTBUMO=i.NEXTBUMO and i.NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(tmpSQl2), true);

                //4 AC 引数保管(受注処理）
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") Select Distinct sl.CODE,1,sl.BUMO,sl.NEXTBUMO,sl.NEXTBUMO" + Database.DateUserVal(false) +
                   " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd Where not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=1) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and i.NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(tmpSQl2), true);

                // Looks for slips dated on or after calendar date 1 that have no matching ItemTbl
                // row. Each one is only pooled as an error; the rebuild still goes on.
                string_sql = "Select distinct s.CODE,s.BUMO from " + AppStartup.SlipTbl + " s left join " + AppStartup.ItemTbl + " i on s.CODE=i.CODE and s.BUMO=i.BUMO" +
                                " where " + Database.IsNull("i.CODE", false) + " and NDATE>=" + Database.QuoteValue(Calendar.GetDate(1));
                // The do/while reads the current row before calling Next, so a true result from
                // GetSQL is taken to mean a row is in place.
                if (Slip.GetSQL(string_sql, false, null))
                {
                    do
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(29825) +
                                    Slip.Code + MessageTranslator.TransMsg(145) + Slip.Bumo);
                    } while (Slip.Next());
                }

                // Slips with DOFUKUSUU 0 to 3 and a null NEXTBUMO get NotNextBumo, the same value
                // the first two inserts used. The keyed lookups in the loop match on NEXTBUMO, so
                // without this such slips would find no forecast row. tmpInt is the number of rows
                // changed.
                int tmpInt = Database.ExeSQL("update " + AppStartup.SlipTbl + " set NEXTBUMO=" + Database.QuoteValue(AppGlobals.NotNextBumo) + Database.SetInputDate(false) + " where " + Database.IsNull("NEXTBUMO", false) +
                                        " and DOFUKUSUU in (0,1,2,3)");
                if (tmpInt > 0)
                {
                    // DoMsgNNB is passed by ref. If the dialog returns true, it becomes false, so
                    // a caller that passes the same variable again sees no further notice.
                    if (DoMsgNNB)
                    {
                        DoMsgNNB = !Calendar.MsgDlg(MessageTranslator.TransMsg(29826) + AppGlobals.NotNextBumo + MessageTranslator.TransMsg(23191) + "\r\n" + MessageTranslator.TransMsg(11950) + tmpInt.ToString() + "\r\n\r\n" + MessageTranslator.TransMsg(36363), null);
                    }
                }

                AppStartup.Counter.Start("Doing...", AppGlobals.Maxb, "", true);

                Forecast.Open();
                AccForecast.Open();

                // One UPDATE is run for each bucket from 1 to Maxb. SKUBU 0 rows have PV zeroed
                // only for buckets up to their SDKAKU, while SKUBU 1 rows have every bucket
                // zeroed. Example: with Maxb 3 and SDKAKU 2, a SKUBU 0 row gets PV1 and PV2 zeroed
                // and keeps PV3.
                for (int T = 1; T <= AppGlobals.Maxb; T++)
                {
                    AppStartup.Counter.Count();
                    Database.ExeSQL("update " + AppStartup.SeikTbl + " set PV" + T.ToString() + "=0 " + Database.SetInputDate(false) + "where (SDKAKU>=" + T.ToString() + " and SKUBU=0) or SKUBU=1");
                }

                string_sql = "";
                decimal tmpCaleBucket = 0;

                // Builds the upper bound on NDATE for the main query. Day buckets stop at the date
                // of bucket Maxb inclusive. Week, Season10 and Season15 stop just before bucket
                // Maxb+1 when that index (plus SaCaleP) is still inside WideCaleBucket. Otherwise,
                // and for every other bucket type, the bound is the first six characters of bucket
                // Maxb's date followed by the suffix shown.
                tmpCaleBucket = Calendar.GetCaleBucket(AppGlobals.Maxb);
                if (tmpCaleBucket == Calendar.ConvD(AppUtilities.TBucketType.Day))
                {
                    string_sql = " and NDATE<=" + Database.QuoteValue(Calendar.GetDate(AppGlobals.Maxb));
                }
                else if (TextExtensions.In(tmpCaleBucket, new object[] { Calendar.ConvD(AppUtilities.TBucketType.Week), Calendar.ConvD(AppUtilities.TBucketType.Season10), Calendar.ConvD(AppUtilities.TBucketType.Season15) }))
                {
                    if (AppGlobals.Maxb + 1 + AppGlobals.SaCaleP < AppUtilities.WideCaleBucket.Length)
                    {
                        string nextBucketDate = Calendar.GetDate(AppGlobals.Maxb + 1);
                        string_sql = " and NDATE<" + Database.QuoteValue(nextBucketDate);
                    }
                    else
                    {
                        string_sql = " and NDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
                    }
                }
                else
                {
                    string_sql = " and NDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
                }

                // KVOL is summed for each code, bumo, NEXTBUMO, date and DOSEIBAN. The ordering
                // keeps each key's rows together and in date order, which the key-change posting
                // and the overwrite-then-add logic below depend on. DOSEIBAN 2 and 4 slips are
                // included only when their head also has DOSEIBAN 2 or 4.
                if (Slip.GetSQL("Select s.CODE,s.BUMO,s.NEXTBUMO,sum(s.KVOL) as VOL,NDATE,s.DOSEIBAN from " + AppStartup.SlipTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd  where NDATE>=" + Database.QuoteValue(Calendar.GetDate(1)) +
                                " and ((s.DOSEIBAN in(0,1) ) or ( s.DOSEIBAN in(2,4)  and hd.DOSEIBAN in(2,4)  )) " + string_sql +
                                " and KBAN=0 and HAND=0 and s.CODE=i.CODE and s.BUMO=i.BUMO and NOKANRI in(0,2) " +
                                " and s.CODE=hd.CODE" + Database.AndPlus(tmpSQl2) +
                                "\r\n Group by s.CODE,s.BUMO,s.NEXTBUMO,NDATE,s.DOSEIBAN Order by s.CODE,s.BUMO,s.NEXTBUMO,NDATE", false, null))
                {
                    AppStartup.Counter.Start("Doing...", Slip.RecordCount, "", true);
                    LastCode = "";
                    LastBumo = "";
                    LastNextBumo = "";
                    do
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg2(Slip.Code);
                        // Cancelling leaves the loop, but the code after the loop still posts
                        // pending edits and commits the transaction. Work done so far is kept.
                        if (AppStartup.Counter.Canceled)
                        {
                            break;
                        }
                        this.Database.GetItemRc(Slip.Code, Slip.Bumo, ref ItemMemoryRc, "", true);
                        // CaleFindNew returns the bucket number and sets the status A. Only status
                        // 0, or status 2 with UsePrevDay set, is processed. Skipped rows also
                        // leave the Last* key unchanged.
                        int TmpSlipCaleNo = Calendar.CaleFindNew(Slip.NDate, -1, out A);
                        if ((A == 0) || ((A == 2) && settings.UsePrevDay))
                        {
                            // On a change of key, the pending edits of the previous key are posted
                            // before new records are loaded. Both flags are reset, so a key whose
                            // row is missing is never written into the previous key's record.
                            if ((LastCode != Slip.Code) || (LastBumo != Slip.Bumo) || (LastNextBumo != Slip.NextBumo))
                            {
                                if (TextExtensions.In(Forecast.DbState, new List<DataRowState> { DataRowState.Modified, DataRowState.Added }))
                                {
                                    Forecast.Post(true, false, true);
                                }
                                if (TextExtensions.In(AccForecast.DbState, new List<DataRowState> { DataRowState.Modified, DataRowState.Added }))
                                {
                                    AccForecast.Post(true, false, true);
                                }
                                aforexist = false;
                                acforexist = false;
                                // A missing SKUBU 0 row is pooled as an error. aforexist stays
                                // false, so no row of this key changes any PV.
                                if (Forecast.GetSQLw("Select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(Slip.Code) + " and BUMO=" + Database.QuoteValue(Slip.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(Slip.NextBumo) + " and SKUBU=0"))
                                {
                                    aforexist = true;
                                }
                                else
                                {  //ﾜｰｽﾄ,本番(計画編集時Forecast.NewでSKUBU=0を追加しているのでプログラムエラー)
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(29827) + "\r\n" +
                                                MessageTranslator.TransMsg(29828) + "\r\n" +
                                                MessageTranslator.TransMsg(29829) + "\r\n" +
                                                MessageTranslator.TransMsg(23075) + MessageTranslator.TransMsg(1612) + Slip.Code + "/" + MessageTranslator.TransMsg(5433) + Slip.Bumo + "/" + MessageTranslator.TransMsg(14517) + Slip.NextBumo);
                                }

                                // A missing SKUBU 1 row is reported only for DoSeiban values
                                // outside bjs_SeibanSet. For values inside the set it is expected
                                // to be missing, and AccForecast is never updated for them.
                                if (AccForecast.GetSQLw("Select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(Slip.Code) + " and BUMO=" + Database.QuoteValue(Slip.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(Slip.NextBumo) + " and SKUBU=1"))    //ﾜｰｽﾄ, 本番
                                {
                                    acforexist = true;
                                }
                                else if (TextExtensions.NotIn(Slip.DoSeiban, AppGlobals.bjs_SeibanSet))
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(29830) + "\r\n" +
                                                MessageTranslator.TransMsg(29828) + "\r\n" +
                                                MessageTranslator.TransMsg(29829) + "\r\n" +
                                                MessageTranslator.TransMsg(23075) + MessageTranslator.TransMsg(1612) + Slip.Code + "/" + MessageTranslator.TransMsg(5433) + Slip.Bumo + "/" + MessageTranslator.TransMsg(14517) + Slip.NextBumo);
                                }
                            }
                            if (aforexist)
                            {
                                // zSDKaku is computed from the item's rate and period data for the
                                // status A. It serves as the lower bound when SalesDetailConfirm
                                // is moved below.
                                zSDKaku = Database.ComputeSDKakuPoint(AppGlobals.TodayPoint, Forecast.All, ItemMemoryRc.DRate, ItemMemoryRc.ExpiryPeriod, ItemMemoryRc.ExpiryPeriod2, ItemMemoryRc.TaniKouki, A);    //画面SDKAKU取得
                                // This applies only when the stored SalesDetailConfirm is earlier
                                // than the slip's bucket. A seiban-set slip whose count of
                                // matching slips on the same key and date is zero keeps the stored
                                // value. Otherwise the value becomes the smaller of zSDKaku and
                                // the bucket. Example: stored 2, bucket 5, zSDKaku 3 gives 3. In
                                // both branches pSDKaku becomes the bucket number.
                                if (Forecast.SalesDetailConfirm < TmpSlipCaleNo)
                                {
                                    if (TextExtensions.In(Slip.DoSeiban, AppGlobals.bjs_SeibanSet) && (Database.GetInt("Select Count( * ) from " + AppStartup.SlipTbl + " where (" + Database.IsNull("PSUMI", false) + " or " + AppStartup.LedgerDb.NotEqOrNull("PSUMI", Database.QuoteValue("B")) + ") and KBAN=0 and HAND=0 and CODE=" + Database.QuoteValue(Slip.Code) + " and BUMO=" + Database.QuoteValue(Slip.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(Slip.NextBumo) + " and NDATE=" + Database.QuoteValue(Slip.NDate)) == 0))
                                    {
                                        pSDKaku = TmpSlipCaleNo;
                                    }
                                    else
                                    {
                                        if (zSDKaku < TmpSlipCaleNo)
                                        {
                                            Forecast.SalesDetailConfirm = zSDKaku;
                                        }
                                        else
                                        {
                                            Forecast.SalesDetailConfirm = TmpSlipCaleNo;
                                        }
                                        pSDKaku = TmpSlipCaleNo;
                                    }
                                }
                                else
                                {
                                    pSDKaku = Forecast.SalesDetailConfirm;
                                }
                                // Zeroes the buckets between the confirmed point and the slip's
                                // bucket. The start is pSDKaku for seiban-set slips and
                                // SalesConfirm otherwise. When the start is at or past
                                // TmpSlipCaleNo-1, the loop does nothing.
                                if (TextExtensions.In(Slip.DoSeiban, AppGlobals.bjs_SeibanSet))
                                {
                                    for (int B = pSDKaku + 1; B < TmpSlipCaleNo; B++)
                                    {
                                        Forecast.SetPV(B, 0);
                                    }
                                }
                                else
                                {
                                    for (int B = Forecast.SalesConfirm + 1; B < TmpSlipCaleNo; B++)
                                    {
                                        Forecast.SetPV(B, 0);
                                    }
                                }
                                // A seiban-set slip pushes SalesConfirm to Maxb, which makes the
                                // zeroing loop above empty for later non-seiban rows of the same
                                // key. Other slips move it only as far as their own bucket.
                                if (Forecast.SalesConfirm < TmpSlipCaleNo)
                                {
                                    if (TextExtensions.In(Slip.DoSeiban, AppGlobals.bjs_SeibanSet))
                                    {
                                        Forecast.SalesConfirm = AppGlobals.Maxb;
                                    }
                                    else
                                    {
                                        Forecast.SalesConfirm = TmpSlipCaleNo;
                                    }
                                }
                                // If the slip's date is the bucket's own date, the volume
                                // overwrites the PV; otherwise it is added to it. Rows come sorted
                                // by date, so the bucket-start slip overwrites first and later
                                // dates add on. Example: 10 on the start date, then 5 two days
                                // later, gives 15.
                                if (Calendar.GetDate(TmpSlipCaleNo) == Slip.NDate)
                                {
                                    Forecast.SetPV(TmpSlipCaleNo, Slip.Volume2);
                                }
                                else
                                {
                                    Forecast.SetPV(TmpSlipCaleNo, Slip.Volume2 + Forecast.GetPV(TmpSlipCaleNo));
                                }
                                // AccForecast gets the same overwrite-or-add update, but only when
                                // its SKUBU 1 row was found and DoSeiban is outside bjs_SeibanSet.
                                if (acforexist && (TextExtensions.NotIn(Slip.DoSeiban, AppGlobals.bjs_SeibanSet)))
                                {
                                    if (Calendar.GetDate(TmpSlipCaleNo) == Slip.NDate)
                                    {
                                        AccForecast.SetPV(TmpSlipCaleNo, Slip.Volume2);
                                    }
                                    else
                                    {
                                        AccForecast.SetPV(TmpSlipCaleNo, Slip.Volume2 + AccForecast.GetPV(TmpSlipCaleNo));
                                    }
                                }
                            }
                            // The key is recorded only for processed rows, so a skipped row never
                            // starts a new group.
                            LastCode = Slip.Code;
                            LastBumo = Slip.Bumo;
                            LastNextBumo = Slip.NextBumo;
                        }
                    } while (Slip.Next());                    
                    // The last key has no following change of key to trigger its post, so its
                    // pending edits are posted here.
                    if (TextExtensions.In(Forecast.DbState, new List<DataRowState> { DataRowState.Modified, DataRowState.Added }))
                    {
                        Forecast.Post(true, false, true);
                    }
                    if (TextExtensions.In(AccForecast.DbState, new List<DataRowState> { DataRowState.Modified, DataRowState.Added }))
                    {
                        AccForecast.Post(true, false, true);
                    }
                }
                AccForecast.Free();
                // The transaction is ended only on this success path. A failure ends it through
                // RBTransErr instead.
                Database.EndTrans(MessageTranslator.TransMsg(35095));
                AppStartup.Err.Return();
                if (!AppGlobals.TextReadWrite)
                {
                    Calendar.MsgEnd(AppGlobals.EndMsg, null);
                }
                // The finally block still runs after this return.
                return;
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so the caller returns normally whether or not the
                // rebuild succeeded.
                Database.RBTransErr(MessageTranslator.TransMsg(35095), e);
            }
            finally
            {
                settings.UsePrevDay = orgUsePrevDay;

                // The "XSEIK" change-time key is written on both success and failure. The counter
                // is stopped and Slip is freed on either path as well.
                ChangeLog.WriteKeyChangedTime("XSEIK", null);

                AppStartup.Counter.Stop();
                Slip.Free();
                Calendar.MouseD();
            }
        }
    }
}
