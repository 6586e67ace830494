/*
 * Validates a head-table row and the item-table rows that share its code before they are saved,
 * pooling one translated error through AppStartup.Err for each rule that fails. Item_HeadCheck
 * holds paired rules: with HeadMode true it tests the header values in Data against counts queried
 * from the item table, and with HeadMode false it tests an edited item row in Data against the
 * head row already stored under that code. MentHead_Check runs header-only rules, calls
 * Item_HeadCheck in header mode, adds more item-table checks and ends with
 * SharedState.ErrF.Return. A failing rule does not stop later ones, so one call can pool several
 * errors.
 */
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// ヘッダ更新チェック
    /// </summary>
    public partial class DepartmentChangeService
    {
        #region                                                 Item_HeadCheck (明細標準値チェック)
        /// <summary>
        /// 明細標準値チェック
        /// </summary>
        public bool Item_HeadCheck
        (
         // マスタの値
         DataRowEditor Data,

         // 基本時:true、更新時:false
         bool HeadMode,

         // 新規時 : true
         bool NewRecord
        )
        {
            // Result
            bool result = true;

            // 更新前の値を保持するメモリ
            HeadRecordTable ms = new HeadRecordTable();

            // 品目テーブルからデータを読み込み
            ItemTable Itemw = new ItemTable();

            // 各チェックの結果
            bool b;

            // KEY
            string b_code = Data.Code;

            // エラーメッセージ
            string msg;

            // メッセージ
            if (AppGlobals.TextReadWrite)
            {
                // This suffix is appended to the pooled errors below so each one names the code
                // being checked; with TextReadWrite off it stays empty.
                msg = MessageTranslator.TransMsg(575) + b_code;
            }
            else
            {
                msg = "";
            }

            // The finally block frees both tables even if a query throws. Each check below sets b,
            // and a false b only pools its error and clears result, so every later check still
            // runs.
            try
            {
                // メモリの初期化
                ms.GetSQL("Select * from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code), false);
                // Itemw holds the item rows with this code, limited to the listed columns; its
                // RecordCount drives several checks below.
                Itemw.GetSQL("Select CODE,BUMO,TANKAH,FIXLEVEL,KAKU,DKAKU,PICKKU from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code), false);

                // 同一コードが存在しないか
                if (HeadMode)
                {
                    // Header mode: a DoMultiplicity of 0 allows at most one item row for the code.
                    // For example, two item rows under a code with DoMultiplicity 0 fail here,
                    // while any nonzero value lets several rows through.
                    b = (Data.DoMultiplicity != 0) || (Itemw.RecordCount <= 1);
                }
                else
                {
                    // Item mode with the stored head row at DoMultiplicity 0: a new item passes
                    // only if no item row exists yet, and an edit passes if its code is unchanged.
                    if (ms.DoMultiplicity == 0)
                    {
                        if (NewRecord)
                        {
                            b = (Itemw.RecordCount == 0);
                        }
                        else
                        {
                            if (b_code == formatHelper.ConvS(Data.OrgVal("CODE"), false))
                            {
                                b = true;
                            }
                            else
                            {
                                // An edit that moves the row to a different code passes only if
                                // that code has no item rows yet.
                                b = (AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code)) == 0);
                            }
                        }
                    }
                    else
                    {
                        b = true;
                    }
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33228) + "\r\n" + MessageTranslator.TransMsg(14538) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // Header mode fails when DoMultiplicity is in BunkHikiSet and any item row has
                    // PICKKU 2, 3, 12 or 13. Item mode tests the edited row's PickKu against
                    // PickKoSet instead.
                    b = (!TextExtensions.In(Data.DoMultiplicity, AppGlobals.BunkHikiSet)) || !(0 < AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and PICKKU in (2,3,12,13)"));
                }
                else
                {
                    b = (!TextExtensions.In(ms.DoMultiplicity, AppGlobals.BunkHikiSet)) || (!TextExtensions.In(Data.PickKu, AppGlobals.PickKoSet));
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33229) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // Header mode, DoMultiplicity in MultiHikiSet: each item row needs its own
                    // HOKAN, found by comparing the row count with the distinct HOKAN count. Three
                    // rows sharing two HOKAN values give 3 against 2 and fail; because
                    // count(distinct) skips nulls, a null HOKAN also makes the counts differ.
                    b = (!TextExtensions.In(Data.DoMultiplicity, AppGlobals.MultiHikiSet)) || (Itemw.RecordCount == AppStartup.LedgerDb.GetInt("Select count(distinct HOKAN) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code)));
                }
                else
                {
                    if (TextExtensions.In(ms.DoMultiplicity, AppGlobals.MultiHikiSet))
                    {
                        // Item mode: an unchanged HOKAN passes, and a changed one passes only if
                        // no item row under this code already holds the new value.
                        b = (formatHelper.ConvS(Data.OrgVal("HOKAN"), false) == Data.Hokan) || (AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and HOKAN=" + AppStartup.LedgerDb.MojiIns(Data.Hokan)) == 0);
                    }
                    else
                    {
                        b = true;
                    }
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33230) + "\r\n" + MessageTranslator.TransMsg(13396) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // A DoRirekiKo of 1 rejects HIKIKU 9: header mode fails if any item row has
                    // it, item mode if the edited row does.
                    b = (Data.DoRirekiKo != 1) || !(0 < AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and HIKIKU=9"));
                }
                else
                {
                    b = (ms.DoRirekiKo != 1) || (Data.HikiKu != 9);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33231) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // A DoRirekiOya of 2 rejects NoKanri: header mode fails on a positive sum of
                    // NOKANRI over the code's rows, item mode on a nonzero NoKanri in the edited
                    // row.
                    b = (Data.DoRirekiOya != 2) || !(0 < (AppStartup.LedgerDb.GetInt("Select sum(NOKANRI) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code))));
                }
                else
                {
                    b = (ms.DoRirekiOya != 2) || (Data.NoKanri == 0);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33232) + msg);
                    result = false;
                }

                if (HeadMode)
                {
                    // With DoSeiban in fbjs_SeibanSet, header mode fails if any item row has
                    // NOKANRI 1.
                    b = (!TextExtensions.In(Data.DoSeiban, AppGlobals.fbjs_SeibanSet)) || !(0 < AppStartup.LedgerDb.GetInt("Select Count( * ) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NOKANRI=1"));
                }
                else
                {
                    // The double negative reduces to NoKanri being 0, 2 or 9, so item mode rejects
                    // 1 and every other value outside those three.
                    b = (!TextExtensions.In(ms.DoSeiban, AppGlobals.fbjs_SeibanSet)) || (!TextExtensions.NotIn(Data.NoKanri, new int[] { 0, 2, 9 }));
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33233) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    b = (!TextExtensions.In(Data.DoSeiban, AppGlobals.fbjs_SeibanSet)) || !(0 < AppStartup.LedgerDb.GetInt("Select Count( * ) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NOKANRI=2"));
                }
                else
                {
                    // Together with the check above, item mode under fbjs_SeibanSet leaves only
                    // NoKanri 0 or 9. For example, 2 passes the earlier check but fails this one.
                    b = (!TextExtensions.In(ms.DoSeiban, AppGlobals.fbjs_SeibanSet)) || (Data.NoKanri != 2);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(37413) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // Any nonzero DoRirekiOya rejects NOKANRI 2, by row count in header mode or by
                    // the edited row in item mode.
                    b = (Data.DoRirekiOya == 0) || !(0 < AppStartup.LedgerDb.GetInt("Select Count( * ) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NOKANRI=2"));
                }
                else
                {
                    b = (ms.DoRirekiOya == 0) || (Data.NoKanri != 2);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(37414) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // Any nonzero DoRirekiKo rejects NOKANRI 2 in the same two ways.
                    b = (Data.DoRirekiKo == 0) || !(0 < AppStartup.LedgerDb.GetInt("Select Count( * ) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NOKANRI=2"));
                }
                else
                {
                    b = (ms.DoRirekiKo == 0) || (Data.NoKanri != 2);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(37415) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // Any nonzero DoMultiplicity rejects NOKANRI 1.
                    b = (Data.DoMultiplicity == 0) || !(0 < AppStartup.LedgerDb.GetInt("Select Count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NOKANRI=1"));
                }
                else
                {
                    b = (ms.DoMultiplicity == 0) || (Data.NoKanri != 1);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33234) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // A DoMultiplicity of 2 or 3 rejects NOKANRI 9.
                    b = (!TextExtensions.In(Data.DoMultiplicity, new int[] { 2, 3 })) || !(0 < AppStartup.LedgerDb.GetInt("Select Count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NOKANRI=9"));
                }
                else
                {
                    b = (!TextExtensions.In(ms.DoMultiplicity, new int[] { 2, 3 })) || (Data.NoKanri != 9);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33235) + msg);
                    result = false;
                }

                if (HeadMode)
                {
                    // Applies when DoMultiplicity is in NextBumoSet minus SikyuuSet and ParentFlag
                    // is 0. Header mode fails if any item row matches the NotEqOrNull condition on
                    // HOKAN and NEXTBUMO or the IsNull condition on NEXTBUMO. Header mode reads
                    // ParentFlag from Data.
                    b = (!TextExtensions.In(Data.DoMultiplicity, TextExtensions.Remove(AppGlobals.NextBumoSet, AppGlobals.SikyuuSet))) || (Data.ParentFlag != 0) || !(0 < AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and (" + AppStartup.LedgerDb.NotEqOrNull("HOKAN", "NEXTBUMO") + " or " + AppStartup.LedgerDb.IsNull("NEXTBUMO", false) + ")"));
                }
                else
                {
                    // Item mode reads ParentFlag from the stored head row and requires the edited
                    // row's Hokan to equal its NextBumo.
                    b = (!TextExtensions.In(ms.DoMultiplicity, TextExtensions.Remove(AppGlobals.NextBumoSet, AppGlobals.SikyuuSet))) || (ms.ParentFlag != 0) || (Data.Hokan == Data.NextBumo);
                }

                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33236) + "\r\n" + MessageTranslator.TransMsg(14540) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // A DoMultiplicity in BunkHikiSet or SikyuuSet requires a nonzero ParentFlag.
                    // No item rows are queried, so only the head values decide this check.
                    b = (!TextExtensions.In(Data.DoMultiplicity, TextExtensions.Concat(AppGlobals.BunkHikiSet, AppGlobals.SikyuuSet))) || (Data.ParentFlag != 0);
                }
                else
                {
                    b = (!TextExtensions.In(ms.DoMultiplicity, TextExtensions.Concat(AppGlobals.BunkHikiSet, AppGlobals.SikyuuSet))) || (ms.ParentFlag != 0);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33237) + msg);
                    result = false;
                }
                // 今後の部課が空白の場合のチェック
                if (HeadMode)
                {
                    // Header mode, DoMultiplicity in NextBumoSet: once the code has more than one
                    // item row, no row may have a null NEXTBUMO; a lone row is exempt.
                    b = (!TextExtensions.In(Data.DoMultiplicity, AppGlobals.NextBumoSet)) || (Itemw.RecordCount <= 1) || (AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and " + AppStartup.LedgerDb.IsNull("NEXTBUMO", false)) == 0);
                }
                else
                {
                    if (TextExtensions.In(ms.DoMultiplicity, AppGlobals.NextBumoSet))
                    {
                        if (NewRecord)
                        {
                            // A new item with a blank NextBumo is allowed only as the code's first
                            // item row.
                            if (Data.NextBumo.isNullBumo())
                            {
                                b = (Itemw.RecordCount == 0);
                            }
                            else
                            {
                                // A new item with a filled NextBumo passes only if no existing row
                                // under the code has a null NEXTBUMO.
                                b = (AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and " + AppStartup.LedgerDb.IsNull("NEXTBUMO", false)) == 0);
                            }
                        }
                        else
                        {
                            if (b_code == formatHelper.ConvS(Data.OrgVal("CODE"), false))
                            {
                                // For an edit with an unchanged code this passes when the code has
                                // one row, when NextBumo stays blank, when it stays filled, or
                                // when it is filled and no row has a null NEXTBUMO.
                                b = ((Itemw.RecordCount == 1) || (Data.NextBumo.isNullBumo() && formatHelper.ConvS(Data.OrgVal("NEXTBUMO"), false).isNullBumo())) || (Data.NextBumo.isNotNull() && formatHelper.ConvS(Data.OrgVal("NEXTBUMO"), false).isNotNull()) || (Data.NextBumo.isNotNull() && AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and " + AppStartup.LedgerDb.IsNull("NEXTBUMO", false)) == 0);
                            }
                        }
                    }
                    else
                    {
                        b = true;
                    }
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33239) + "\r\n" + MessageTranslator.TransMsg(14673) + "\r\n" + MessageTranslator.TransMsg(14674) + "\r\n" + MessageTranslator.TransMsg(19225) + msg);
                    result = false;
                }
                if (HeadMode)
                {
                    // A TankaH of 3 is allowed only when DoMultiplicity is in SikyuuSet. Header
                    // mode reads TankaH from the loaded item table, and item mode reads it from
                    // the edited row.
                    b = (Itemw.TankaH != 3) || (TextExtensions.In(Data.DoMultiplicity, AppGlobals.SikyuuSet));
                }
                else
                {
                    b = (Data.TankaH != 3) || (TextExtensions.In(ms.DoMultiplicity, AppGlobals.SikyuuSet));
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33240));
                    result = false;
                }

                if (HeadMode)
                {
                    // Header mode: each item row needs a distinct NEXTBUMO. Rows with NEXTBUMO A
                    // and null count 2 against a distinct count of 1 and fail, because
                    // count(distinct) skips nulls.
                    b = (!TextExtensions.In(Data.DoMultiplicity, AppGlobals.NextBumoSet)) || (Itemw.RecordCount == AppStartup.LedgerDb.GetInt("Select count(distinct NEXTBUMO) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code)));
                }
                else
                {
                    // Item mode: passes when an existing row keeps its NEXTBUMO or when no item
                    // row under the code already has the new value. Changing A to B while another
                    // row holds B fails, and new records always go through the query.
                    b = (!TextExtensions.In(ms.DoMultiplicity, AppGlobals.NextBumoSet)) || ((formatHelper.ConvS(Data.OrgVal("NEXTBUMO"), false) == Data.NextBumo) && (!NewRecord)) || (AppStartup.LedgerDb.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(b_code) + " and NEXTBUMO=" + AppStartup.LedgerDb.MojiIns(Data.NextBumo)) == 0);
                }
                if (!b)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33239) + "\r\n" + MessageTranslator.TransMsg(43709) + msg);
                    result = false;
                }
            }
            finally
            {
                ms.Free();
                Itemw.Free();
            }
            // True only if no check in this call pooled an error.
            return result;
        }
        #endregion
        #region                                                     MentHead_Check (明細標準値チェック)
        /// <summary>
        /// 明細標準値チェック
        /// </summary>
        public void MentHead_Check
        (
         // マスタの値
         DataRowEditor Db,

         // 新規時 : true
         bool NewRecord
        )
        {
            // メッセージの生成
            string m;
            // Suffix naming the code and name, appended to most errors below; empty when
            // TextReadWrite is off.
            if (AppGlobals.TextReadWrite)
            {
                m = MessageTranslator.TransMsg(1739) + "=" + Db.Code + " " + MessageTranslator.TransMsg(1740) + "=" + Db.Name;
            }
            else
            {
                m = "";
            }

            // 品名が空白でない
            if (Db.Name.isNull())
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13398) + m);
            }
            // 手配部課が全部課でない
            if (Db.MainBumo.isDefaultAllBumo(false))
            {
                // Rejects MainBumo when isDefaultAllBumo(false) reports true; the message includes
                // AppStartup.Network.DefaultAllBumo.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(44029) + AppStartup.Network.DefaultAllBumo + MessageTranslator.TransMsg(17332) + m);
            }

            // 新規時、コードの重複チェック
            if (NewRecord || Db.Changed("CODE"))
            {
                // This runs only for new records and for edits that change CODE, so an unchanged
                // code is not counted against its own stored row. Any head row already holding the
                // code fails.
                if (AppStartup.LedgerDb.GetInt("Select Count (CODE) from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code)) >= 1)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(17037));
                }
            }

            // ヘッダと品目の標準値チェック
            Item_HeadCheck(Db, true, NewRecord);

            // 指示区分が受払の場合のチェック
            if (!AppStartup.Opt.Rireki)
            {
                // When Opt.Rireki is off, a DoRirekiOya of 1 or 2 or a DoRirekiKo of 1 is
                // rejected. The Item_HeadCheck call above discards its bool, so its failures
                // surface only through the errors it pooled.
                if (TextExtensions.In(Db.DoRirekiOya, new int[] { 1, 2 }) || (Db.DoRirekiKo == 1))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(1769) + "\r\n" + MessageTranslator.TransMsg(33242) + m);
                }
            }
            // Only for existing records whose DOFUKUSUU changed to a NextBumoSet value. Fails if
            // ChngTbl has a row with NEWCODE equal to this code whose CODE joins a head row with
            // DOFUKUSUU from 0 to 3.
            if ((NewRecord == false) && Db.Changed("DOFUKUSUU") && TextExtensions.In(Db.DoMultiplicity, AppGlobals.NextBumoSet) && (0 < AppStartup.LedgerDb.GetInt("Select Count( * ) from " + AppStartup.ChngTbl + " c," + AppStartup.HeadTbl + " h where c.NEWCODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and c.CODE=h.CODE and h.DOFUKUSUU in (0,1,2,3)")))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(21612) + "\r\n" + MessageTranslator.TransMsg(33243) + "\r\n" + MessageTranslator.TransMsg(33244) + m);
            }

            // If any item row under the code has PICKKU 2 or 3, DoSeiban must be 0, DoRirekiOya
            // must be 0, and DoRirekiKo must be 0 or 2.
            if (AppStartup.LedgerDb.GetInt("select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and (PICKKU in (2,3))") > 0)
            {
                if ((Db.DoSeiban != 0))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(33993) + m);
                }
                if ((Db.DoRirekiOya != 0) || TextExtensions.NotIn(Db.DoRirekiKo, new int[] { 0, 2 }))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(34801) + m);
                }
            }

            // An item row at SPICKKU 2 applies a stricter rule: DoSeiban, DoRirekiOya and
            // DoRirekiKo must all be 0.
            if (AppStartup.LedgerDb.GetInt("select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and SPICKKU=2") > 0)
            {
                if ((Db.DoSeiban != 0))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(44677) + m);
                }
                if ((Db.DoRirekiOya != 0) || (Db.DoRirekiKo != 0))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(44678) + m);
                }
            }
            // 製番管理区分のチェック
            if (TextExtensions.In(Db.ProductionClass, new int[] { 1 }) && !TextExtensions.In(Db.DoSeiban, AppGlobals.bs_SeibanSet))
            {
                // A ProductionClass of 1 requires DoSeiban to be in bs_SeibanSet.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(35531));
            }
            // カンバンリンクチェック
            if (TextExtensions.In(Db.DoSeiban, AppGlobals.bs_SeibanSet) && AppStartup.LedgerDb.ExistsSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and LINKSLIP>0"))
            {
                // With DoSeiban in bs_SeibanSet, no item row under the code may have a LINKSLIP
                // above 0.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(33250));
            }
            // Compares the stored DOFUKUSUU, read through OrgVal, with the new value. A move from
            // BunkSeikSet to BunkHikiSet goes to formatHelper.MsgSW instead of
            // AppStartup.Err.Pool, so it adds nothing to the pooled errors.
            if (TextExtensions.In(formatHelper.ConvI(Db.OrgVal("DOFUKUSUU")), AppGlobals.BunkSeikSet) && TextExtensions.In(Db.DoMultiplicity, AppGlobals.BunkHikiSet))
            {
                formatHelper.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(33251) + "\r\n" + MessageTranslator.TransMsg(32463) + "\r\n" + MessageTranslator.TransMsg(32464), null);
            }
            // The reverse move, from BunkHikiSet to BunkSeikSet, is reported the same way through
            // MsgSW.
            if (TextExtensions.In(formatHelper.ConvI(Db.OrgVal("DOFUKUSUU")), AppGlobals.BunkHikiSet) && TextExtensions.In(Db.DoMultiplicity, AppGlobals.BunkSeikSet))
            {
                formatHelper.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(33252) + "\r\n" + MessageTranslator.TransMsg(32463) + "\r\n" + MessageTranslator.TransMsg(32464), null);
            }
            // Reached only after every check above has had its chance to pool an error.
            SharedState.ErrF.Return(null);
        }
        #endregion                                                                MentHead_Check
    }
}
