/*
 * Runs when an item master record is saved. MentHead acts only on existing records. When the main
 * department (MAINBUMO) changes, it moves the item to the new department through MentBumo after a
 * prompt, registers the item in a department that has no row for it yet, or moves matching SeikTbl
 * rows for items with DoMultiplicity 1 or 2. It then aligns KAKU and DKAKU, and clears HOKAN when
 * the item leaves batch allocation. MentItem_Check validates the record: hard problems go to
 * Err.Pool, and warnings go through MsgCheckLog or MsgSW. Both methods show dialogs only when
 * AppGlobals.TextReadWrite is false; otherwise they take a default answer or write to the log.
 */
using System;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// M_Itemのさまざまな処理を記述するクラス
    /// </summary>
    public partial class DepartmentChangeService
    {
        #region// 新規転送・削除判定、伝票印刷の判定
        /// <summary>
        /// M_Item 主Bumoが変更された場合の確認メッセージ
        /// </summary>
        /// <returns>DialogButton</returns>
        public DialogButton MentHead(DataRowEditor Db, bool NewRecord, DialogButton HowMent)
        {
            // Validation runs before any prompt or database update in this method.
            MentHead_Check(Db, NewRecord);
            // Cleared at the start of every call; a department move, a cancel or aligning delivery
            // units sets it back to true below.
            NeedSaihyoujiFlg = false;
            // The whole body applies only to existing records; for a new record HowMent is
            // returned exactly as passed in.
            if (NewRecord == false)
            {
                // 主Bumo変更
                if (Db.Changed("MAINBUMO") == true)
                {
                    // The department move is attempted only when the stored CODE had a value
                    // before editing.
                    if (TextExtensions.isNotNull(Db.OrgVal("CODE")) == true)
                    {
                        // Cleared here so that only the All choice below can turn it on.
                        VendorChangeFlg = false;
                        // A DoMultiplicity of 0 gets the three-way prompt; every other value goes
                        // to the auto-registration or used-item handling in the else branch.
                        if (Db.DoMultiplicity == 0)
                        {
                            DialogButton QBtn;
                            // In text read/write mode no dialog appears: the normal move (Yes) is
                            // chosen and the item code is written to the log.
                            if (AppGlobals.TextReadWrite == false)
                            {
                                QBtn = formatHelper.MsgDlgManual2(MessageTranslator.TransMsg(44030) + "\r\n\r\n"
                                                       + MessageTranslator.TransMsg(39627) + "\r\n" + MessageTranslator.TransMsg(39628) + "\r\n" + MessageTranslator.TransMsg(44031) + "\r\n" + MessageTranslator.TransMsg(44032) + "\r\n" + MessageTranslator.TransMsg(39631) + "\r\n" + MessageTranslator.TransMsg(39632)
                                                       , new DialogButton[3] { DialogButton.Yes, DialogButton.Abort, DialogButton.All }, null);
                            }
                            else
                            {
                                QBtn = DialogButton.Yes;
                                AppStartup.Log.Write(1, MessageTranslator.TransMsg(44033) + Db.Code);
                            }
                            // Any button other than the four listed cases leaves the switch
                            // without moving anything or cancelling.
                            switch (QBtn)
                            {
                                case DialogButton.Yes:        // 通常
                                    // MentBumo receives the code, the original MAINBUMO as a
                                    // string, the new main department and the head table. A false
                                    // result requests redisplay before Err.Exit is called.
                                    if (MentBumo(Db.Code, formatHelper.ConvS(Db.OrgVal("MAINBUMO")), Db.MainBumo, AppStartup.HeadTbl) == false)
                                    {
                                        NeedSaihyoujiFlg = true;
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(44034));    // 'エラー
                                    }
                                    break;
                                case DialogButton.All:        // 全件
                                    // QBtn is always All inside this case, so the flag depends
                                    // only on GetGku for the new main department. For example, a
                                    // result of 1 sets it true and a result of 2 sets it false.
                                    VendorChangeFlg = (QBtn == DialogButton.All && TextExtensions.In(AppStartup.LedgerDb.GetGku(Db.MainBumo), new int[] { 0, 1 }));
                                    if (MentBumo(Db.Code, formatHelper.ConvS(Db.OrgVal("MAINBUMO")), Db.MainBumo, AppStartup.HeadTbl) == false)
                                    {
                                        NeedSaihyoujiFlg = true;
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(44034));    // 'エラー
                                    }
                                    // Reset right after the move, so the flag is raised only for
                                    // the duration of this MentBumo call.
                                    VendorChangeFlg = false;
                                    break;
                                case DialogButton.Cancel:
                                // Cancel and Abort both keep the current state: they request
                                // redisplay and cancel the save.
                                case DialogButton.Abort:      // 現状継続
                                    NeedSaihyoujiFlg = true;
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452));
                                    break;
                            }
                        }
                        else
                        {
                            // 変更先部門に商品マスターがない場合
                            if (AppGlobals.TextReadWrite == false && Db.Changed("MAINBUMO") == true && AppStartup.LedgerDb.ExistsSQL(" select CODE,BUMO from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " and BUMO=" + AppStartup.LedgerDb.QuoteValue(Db.MainBumo)) == false)
                            {
                                // The question is asked only when the caller passed OK or Yes; any
                                // other HowMent value is kept and decides the steps below. The
                                // DoMultiplicity 1 or 2 wording announces automatic registration,
                                // while the other wording names the code and the new main
                                // department.
                                if (TextExtensions.In(HowMent, new DialogButton[] { DialogButton.OK, DialogButton.Yes }))
                                {
                                    if (TextExtensions.In(Db.DoMultiplicity, new int[] { 1, 2 }))
                                    {
                                        HowMent = formatHelper.MsgDlgManual2(
                                          MessageTranslator.TransMsg(44035) + "\r\n\r\n" + //'Bumoの変更に伴い、変更先部門のマスターが無いため自動登録されます。
                                          MessageTranslator.TransMsg(20088)        // よろしいですか？　
                                          + "\r\n" + MessageTranslator.TransMsg(42219),            // ⇒（「はい」＝自動登録の上処理開始　「いいえ」＝処理中断）
                                         new DialogButton[2] { DialogButton.Yes, DialogButton.Abort }, null);
                                    }
                                    else
                                    {
                                        HowMent = formatHelper.MsgDlgManual2(MessageTranslator.TransMsg(44036) + "\r\n"
                                              + MessageTranslator.TransMsg(38246) + "\r\n"
                                              + MessageTranslator.TransMsg(38247) + "\r\n\r\n"
                                              + MessageTranslator.TransMsg(38249) + Db.Code + MessageTranslator.TransMsg(44000) + Db.MainBumo,
                                              new DialogButton[2] { DialogButton.Yes, DialogButton.Abort }, null);   //主Bumo 
                                    }
                                }
                                // Receives the item row from the original department, which is
                                // then re-posted under the new one.
                                ItemTable Db2b = new ItemTable();
                                if (TextExtensions.In(HowMent, new DialogButton[] { DialogButton.Yes }) == true)
                                {
                                    // If no row exists for CODE in the old MAINBUMO, nothing is
                                    // registered, even after a Yes answer.
                                    if (Db2b.GetSQL(" select CODE,BUMO,INPUTDATE,INPUTUSER from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " and BUMO=" + AppStartup.LedgerDb.QuoteValue(Db.OrgVal("MAINBUMO").ToString())) == true)
                                    {
                                        // With DoMultiplicity 1 or 2, registration happens through
                                        // the full MentBumo move.
                                        if (TextExtensions.In(Db.DoMultiplicity, new int[] { 1, 2 }))
                                        {
                                            if (MentBumo(Db.Code, formatHelper.ConvS(Db.OrgVal("MAINBUMO")), Db.MainBumo, AppStartup.HeadTbl) == false)
                                            {
                                                NeedSaihyoujiFlg = true;
                                                AppStartup.Err.Exit(MessageTranslator.TransMsg(44034));    // 'エラー
                                            }
                                        }
                                        // This condition is the exact complement of the one above,
                                        // so exactly one of the two registration paths runs. Here
                                        // the loaded row's BUMO is replaced with the new main
                                        // department and posted.
                                        if (TextExtensions.NotIn(Db.DoMultiplicity, new int[] { 1, 2 }))
                                        {
                                            Db2b.Bumo = Db.MainBumo;
                                            Db2b.Post(true);
                                        }
                                    }
                                }
                                // Abort cancels whether it was chosen in the dialog above or
                                // passed in by the caller unchanged.
                                if (HowMent == DialogButton.Abort)
                                { AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452)); }
                            }
                            else if (AppGlobals.TextReadWrite == false && Db.Changed("MAINBUMO") == true)
                            {
                                //　使用品の場合
                                if (TextExtensions.In(Db.DoMultiplicity, new int[] { 1, 2 }))
                                {
                                    // Both the message text and the SKUBU filter depend on the
                                    // Jyuchuu option: SKUBU 3, 5 or 6 with the option on, and only
                                    // SKUBU 6 with it off.
                                    String TuJyuStr = "";
                                    String SQLStr33 = "";
                                    if (AppStartup.Opt.Jyuchuu == true)
                                    {
                                        TuJyuStr = MessageTranslator.TransMsg(44037) + "\r\n"
                                                      + MessageTranslator.TransMsg(43029) + "\r\n" + MessageTranslator.TransMsg(2189);
                                        SQLStr33 = " (SKUBU=3 or SKUBU=5 or SKUBU=6) ";
                                    }
                                    else
                                    {
                                        TuJyuStr = MessageTranslator.TransMsg(44037) + "\r\n"
                                             + MessageTranslator.TransMsg(43030) + "\r\n" + MessageTranslator.TransMsg(2189);
                                        SQLStr33 = " SKUBU=6 ";
                                    }
                                    // A false answer requests redisplay and cancels the save.
                                    if (formatHelper.MsgDlgSW(AppGlobals.TextReadWrite == false, TuJyuStr, null) == true)
                                    {
                                        // Called before any SeikTbl row is touched, with the old
                                        // and new main department.
                                        MentHikiBumo(Db.Code, formatHelper.ConvS(Db.OrgVal("MAINBUMO")), Db.MainBumo);
                                        // Rows are moved only when the new department has no
                                        // matching SKUBU rows for this code. For example, if two
                                        // such rows already exist there, the count is 2, the
                                        // update is skipped and the old department's rows stay
                                        // where they are.
                                        if (AppStartup.LedgerDb.GetInt("select count(CODE) from " + AppStartup.SeikTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " and " + SQLStr33 + " and BUMO=" + AppStartup.LedgerDb.QuoteValue(Db.MainBumo)) == 0)
                                        {
                                            // 変更前のBumoのものを変更先のBumoに移す
                                            AppStartup.LedgerDb.ExeSQL("update " + AppStartup.SeikTbl + " set BUMO=" + AppStartup.LedgerDb.QuoteValue(Db.MainBumo) + AppStartup.LedgerDb.SetInputDate(false) + "where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " and " + SQLStr33 + " and BUMO=" + AppStartup.LedgerDb.QuoteValue(formatHelper.ConvS(Db.OrgVal("MAINBUMO"))));
                                        }
                                    }
                                    else
                                    {
                                        NeedSaihyoujiFlg = true;
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452));
                                    }
                                }
                            }
                        }
                        // Set after any MAINBUMO change of a record with a non-null original CODE,
                        // whichever branch ran.
                        NeedSaihyoujiFlg = true;
                    }
                }
                // 需要伝票区分を見て、対象商品の納期単位を揃える
                if (Db.Changed("DOFUKUSUU") == true
                    && TextExtensions.In(Db.DoMultiplicity, AppGlobals.BunkSeikSet) == true
                    && 1 < AppStartup.LedgerDb.GetInt("Select Count(dum) from (" + AppStartup.LedgerDb.MakeUnionSQLStr("Union", new String[] {
                     "Select KAKU as dum From " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " group by KAKU",
                     "Select DKAKU as dum From " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " group by DKAKU",
                 }) + ") i")) //　異なる納期単位の確定納期日を含む場合
                {
                    // Reached when DOFUKUSUU changed, the new value is in BunkSeikSet, and the
                    // UNION of distinct KAKU and DKAKU values over all rows for the code holds
                    // more than one value. For example, KAKU 1 and DKAKU 1 everywhere give a count
                    // of 1 and nothing happens, while KAKU 1 with DKAKU 2 gives a count of 2.
                    // Declining the dialog cancels the save.
                    if (AppGlobals.TextReadWrite == false)
                    {
                        if (formatHelper.MsgDlg(MessageTranslator.TransMsg(33257)
                            + "\r\n" + MessageTranslator.TransMsg(32467)
                            + "\r\n" + MessageTranslator.TransMsg(44038)
                            + "\r\n" + MessageTranslator.TransMsg(14535)
                            + "\r\n" + MessageTranslator.TransMsg(14536)) == false)
                        { AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452)); }
                    }
                    else
                    { AppStartup.Log.Write(1, MessageTranslator.TransMsg(33258)); }
                    // 主Bumoの納期単位を取得
                    int DKakuInt = AppStartup.LedgerDb.GetInt("Select DKAKU from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " and BUMO=" + AppStartup.LedgerDb.QuoteValue(Db.MainBumo));
                    // Falls back when the main department row yields 0, either because it has no
                    // row or because its DKAKU is 0. The fallback reads DKAKU from some row of the
                    // code, and the query does not fix which one.
                    if (DKakuInt == 0)
                    { DKakuInt = AppStartup.LedgerDb.GetInt("Select DKAKU from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code)); }
                    // 対象商品の納期単位を揃える
                    AppStartup.LedgerDb.ExeSQL("update " + AppStartup.ItemTbl + " set DKAKU=" + DKakuInt + ",KAKU=" + DKakuInt
                      + AppStartup.LedgerDb.SetInputDate(false) + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code));
                    // KAKU and DKAKU were rewritten in the database, so the screen must be
                    // redisplayed; a request set by a department move earlier is kept.
                    NeedSaihyoujiFlg = true;
                }
                // Applies when the original DOFUKUSUU is a batch-allocation value and the new one
                // is not. HOKAN is then set to an empty string on every SeikTbl row of the code,
                // in all departments.
                if (TextExtensions.In(formatHelper.ConvI(Db.OrgVal("DOFUKUSUU")), AppGlobals.MultiHikiSet) == true                //一括引当処理から
                  && TextExtensions.In(Db.DoMultiplicity, AppGlobals.NotMultiHikiSet) == true)                               //一括引当でない処理へ
                {
                    // 一括引当のデフォルトをクリアする
                    AppStartup.LedgerDb.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=" + AppStartup.LedgerDb.QuoteValue("") + " " + AppStartup.LedgerDb.SetInputDate(false)
                               + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code));
                }
            }

            // The caller receives HowMent, which may have been replaced by the auto-registration
            // answer (Yes or Abort).
            return HowMent;
        }
        #endregion


        #region// 登録・削除・印刷判定時
        /// <summary>
        /// M_Item Checkボタン時のチェック処理
        /// </summary>
        public void MentItem_Check(DataRowEditor Db, bool NewRecord)
        {
            // Appended to pooled messages only in text read/write mode, so log entries identify
            // the item code; it is empty when dialogs are shown.
            String Soubi;
            if ((AppGlobals.TextReadWrite))
            { Soubi = MessageTranslator.TransMsg(575) + Db.Code; }     // 装備　No.
            else
            { Soubi = ""; }

            // 主Bumoの確認
            if (TextExtensions.isDefaultAllBumo(Db.Bumo) == true)
            {
                // Err.Pool collects problems, so every check below still runs after a failure.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(21655)
                          + AppStartup.Network.DefaultAllBumo + MessageTranslator.TransMsg(32469) + Soubi);           // "`には、入力することができません。"
            }

            // 仕入先コードの確認
            if (Db.Vendor == AppGlobals.NotNextBumo)
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(17331) + AppGlobals.NotNextBumo + MessageTranslator.TransMsg(32469) + Soubi); }    // 仕入先コード. "`には、入力することができません。"
            // 重複コードの確認
            if (NewRecord == true || Db.Changed("CODE") == true || Db.Changed("BUMO") == true)
            {
                // The duplicate check runs only when the key may have changed (a new record, or a
                // changed CODE or BUMO), and counts existing rows with the same CODE and BUMO.
                if (AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code) + " and BUMO=" + AppStartup.LedgerDb.QuoteValue(Db.Bumo)) > 0)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(16979));      // "入力したコードは既に登録されているコードです。"
                }
            }

            // Head-level checks run with false as the second argument, before the item-specific
            // date checks.
            Item_HeadCheck(Db, false, NewRecord);
            // 需要納期確定納期の納期単位及び納期が矛盾してないか
            if (Db.NoKanri != 9)            // 分納対象外でないとき
            {
                // Date checks are skipped entirely when NoKanri is 9.
                if (Db.DisplayRounding > Db.Rounding)     // 需要納期日確定納期日より大きいのはおかしい
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(32470)); // "客先要求納期が客先確定納期より遅いです"
                }
                if (AppStartup.Network.MakeDenpByPDate == false)
                {
                    // A negative DisplayRounding skips this check. For example, PeriodCode 3 plus
                    // Kouki2 2 gives 5, which exceeds a DisplayRounding of 4, so the error is
                    // pooled.
                    if (Db.DisplayRounding >= 0 && Db.PeriodCode + Db.Kouki2 > Db.DisplayRounding) // 需要納期まで後調整が入るのはおかしい
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(20401));
                    }
                }
                else
                {
                    // In this mode the sum includes DisplayRounding and is compared with Rounding.
                    // For example, 2 + 1 + 1 = 4 against a Rounding of 3 pools the error.
                    if (Db.DisplayRounding >= 0 && Db.DisplayRounding + Db.PeriodCode + Db.Kouki2 > Db.Rounding) // 需要納期まで後調整が入るのはおかしい
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(32471));
                    }
                }
            }
            // MsgCheckLog gives a warning keyed by "MItem" and the name in the call; the problem
            // is not pooled as an error.
            if (Db.KanzanK != 1 && AppStartup.Network.DoKanzan == false)     // 互換率が違っている
            {
                formatHelper.MsgCheckLog(AppGlobals.TextReadWrite == false, "MItem", "Kanzank",
                       MessageTranslator.TransMsg(32472) + "\r\n" + MessageTranslator.TransMsg(32473) + Soubi);
            }
            // A differing digit count only warns, and only when item-level period volume is not in
            // use; the check below pools an error whenever the digits exceed PeriodVol.
            if (Db.PieceDigits != AppStartup.Network.PeriodVol && AppStartup.Network.UseItemPeriodVol == false)  // 手配期間の桁数が違っている
            {
                formatHelper.MsgCheckLog(AppGlobals.TextReadWrite == false, "MItem", "PKet",
                          MessageTranslator.TransMsg(32474) + "\r\n" + MessageTranslator.TransMsg(32475) + Soubi);
            }
            if (Db.PieceDigits > AppStartup.Network.PeriodVol)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(32476) + "\r\n" +
                            MessageTranslator.TransMsg(32477) + "  = " + AppStartup.Network.PeriodVol);
            }
            // 在庫管理の制約条件
            HeadRecordTable Db2b = new HeadRecordTable();
            // Stock-management flags are read from the head record for the same code and checked
            // against the item's picking settings.
            Db2b.GetSQL("Select DOSEIBAN,DORIREKIOYA,DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Db.Code));

            int DoSeibanInt = Db2b.DoSeiban;
            int DoRirekiOyaInt = Db2b.DoRirekiOya;
            int DoRirekiKoInt = Db2b.DoRirekiKo;

            if (DoSeibanInt != 0 && TextExtensions.In(Db.PickKu, new int[] { 2, 3 }))
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(33994) + Soubi); }                                     // "子装備ではピッキング区分に続番を入力できません。"
            // With a DoRirekiKo other than 0 or 2, PickKu values 2 and 3 are rejected.
            if (TextExtensions.NotIn(DoRirekiKoInt, new int[] { 0, 2 }) && TextExtensions.In(Db.PickKu, new int[] { 2, 3 }))
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(34802) + Soubi); }                                     // "在庫管理対象でないブロックで、ピッキング区分に続番を入力できません"
            if (DoSeibanInt != 0 && Db.SPickKu == 2)          // 製番フラグ・続番出庫の場合         
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(44521) + Soubi); }                                      // "子装備では続番出庫を入力できません。"
            if (DoRirekiKoInt == 1 && Db.SPickKu == 2)
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(44522) + Soubi); }                                      // "子在庫管理となるブロックでは続番出庫を入力できません。"
            if (Db.NoKanri == 1 && AppStartup.Opt.Pull == false)
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(34355) + Soubi); }
            // デフォルト引当区分の制約条件
            if (TextExtensions.isNotNull(Db.DefaultAKu) && TextExtensions.In(formatHelper.Character(Db.DefaultAKu), AppGlobals.SeikiKubuSet) == false)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33263) + Soubi);
            if (TextExtensions.isNotNull(Db.DefaultJKu) && TextExtensions.In(formatHelper.Character(Db.DefaultJKu), AppGlobals.jSeikiKubuSet) == false)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33264) + Soubi);
            // 分納対象外のメッセージ
            if (NewRecord == false && Db.Changed("NOKANRI") == true)
            {
                // The message depends only on the original value: a change from a value other than
                // 9 gets one text, and a change from 9 gets the other.
                if (formatHelper.ConvI(Db.OrgVal("NOKANRI")) != 9)
                {            // 分納対象外を設定

                    formatHelper.MsgCheckLog(AppGlobals.TextReadWrite == false, "MItem", "MsgNoKanri",
                        MessageTranslator.TransMsg(9512) + "\r\n" + MessageTranslator.TransMsg(32479) + Soubi);
                }
                else
                {           // 分納対象外を解除
                    formatHelper.MsgCheckLog(AppGlobals.TextReadWrite == false, "MItem", "MsgNoKanri",
                        MessageTranslator.TransMsg(9512) + "\r\n" + MessageTranslator.TransMsg(32480) + Soubi);
                }
            }
            // 定置基準在庫の上限と下限の比較
            if ((Db.MaxZaik != 0) && (Db.MaxZaik < Db.MinZaik))
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(33265)); }
            // The vendor code is checked after the stock-level comparison.
            CheckGku(Db.Vendor);
            // For NoKanri 1 or 9, any nonzero lead time is cleared on Db itself after a notice, so
            // the record carries zeros from here on.
            if (TextExtensions.In(Db.NoKanri, new int[] { 1, 9 }))
            {
                if (Db.Lead != 0 || Db.Lead2 != 0)
                {
                    formatHelper.MsgSW((AppGlobals.TextReadWrite == false), MessageTranslator.TransMsg(37416) + Soubi);  // "分納対象外に設定した調達日数をクリアしました。"
                    Db.Lead = 0;
                    Db.Lead2 = 0;
                }
            }
            // 所要ロット管理とLotH or LotSとの相関
            if (Db.LotHT != 0 && Db.LotKikan == 0)
            {
                // This only gives notice and pools nothing: lot management is on but the lot
                // period is 0.
                formatHelper.MsgSW(AppGlobals.TextReadWrite == false, MessageTranslator.TransMsg(1767) + "\r\n" +     // 所要ロットを管理しますが、
                              MessageTranslator.TransMsg(1768) + Soubi);      // ロット期間がないと所要ロットの計算を実行しません。
            }
            // LotHT 1 or 11 requires a fixed lot quantity (LotH).
            if (TextExtensions.In(Db.LotHT, new int[] { 1, 11 }) && Db.LotH == 0)
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(33267) + "\r\n"  //"所要ロットの管理対象を毎回にしましたが
                        + MessageTranslator.TransMsg(33268) + Soubi); }  // "固定ロット数が入力されていません。"             

            // LotHT 2 or 12 requires a periodic lot unit (LotS2).
            if (TextExtensions.In(Db.LotHT, new int[] { 2, 12 }) && Db.LotS2 == 0)
            { AppStartup.Err.Pool(MessageTranslator.TransMsg(33269)); }   //  "所要ロットの管理対象を定期にしましたが、定期ロット単位が入力されていません。"

            // 安全在庫管理の制約条件
            if (Db.MinZaik > Db.StockQuantity)
            {
                // A minimum stock above the stock quantity only gives notice; the save is not
                // blocked here.
                formatHelper.MsgSW(AppGlobals.TextReadWrite == false, MessageTranslator.TransMsg(43826) + "\r\n" +
                                                         MessageTranslator.TransMsg(43827) + "\r\n" +
                                                         MessageTranslator.TransMsg(43828) + "\r\n" +
                                                         MessageTranslator.TransMsg(43829));
            }
            // The quantity formula number may not exceed the configured CaleCnt.
            if (Db.CaleM > AppStartup.Network.CaleCnt)     //数量計算式番号がCaleCntより大きい
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(40091));
            }
            // 分納対象外とちらし置き場区分指定の際はエラーにする。
            if (TextExtensions.In(Db.NoKanri, new int[] { 9 }) && (TextExtensions.In(Db.MatomeH, new int[] { 1, 2 })))
            {
                // NoKanri 9 combined with MatomeH 1 or 2 is pooled as an error.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(45842));
            }

            // Called last, once every check has added its messages to the pool.
            SharedState.ErrF.Return(null);
        }
        #endregion
    }
}
