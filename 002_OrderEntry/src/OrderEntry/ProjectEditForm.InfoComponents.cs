/*
 * Builds project rows for the code dOya and, by recursion, for the KCODE of each EPBM row whose
 * CODE is dOya. For each EPBM row it works out the volume needed from OrgOyaKVol and the row's
 * usage. It then either reuses the existing RBAN=0 project rows linked to OyaRc through NEXTEDA,
 * deleting and re-inserting them with new volume and status when they no longer fit, or inserts a
 * new row numbered MaxJEda + 1. Each row kept or created is passed back into the method as the
 * next OyaRc, and MaxJEda is shared by ref across the whole recursion. After the walk the EPBM
 * rows get their Old* fields refreshed and are posted in one go.
 */
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry;

public partial class ProjectEditForm : DataEntryForm
{
    /// <summary>
    /// dOya is the code whose EPBM rows are expanded, and OyaRc is the project row that new rows
    /// point at through NEXTEDA. OrgOyaKVol is the volume each row's need is computed from. Because
    /// MaxJEda is passed by ref, each insert anywhere in the tree takes the next number.
    /// JibunFukumu asks for a row for dOya itself first. ErrAri marks a missing HEAD row.
    /// AddNewMode leaves EPBM rows in EStatus 8, 9 or 99 out.
    /// </summary>
    public void Sons_MakeProjDataFromInfo(string dOya, TProjRc OyaRc, decimal OrgOyaKVol, ref int MaxJEda, bool JibunFukumu, bool ErrAri, bool AddNewMode = false)
    {
        // prc is the one working record: first the dOya row, then cleared or overwritten for each
        // EPBM row and each matched project row.
        TProjRc prc = new();
        prc.Clear();
        TPrtsMemoryRc ktmp = new();
        decimal wSiyouVol = 0;
        decimal wOyaKVol = 0;
        decimal wSVol = 0;
        decimal wKVol = 0;
        decimal wDefKVol = 0;
        string zzcdBumon = "";
        bool NoneRegProj = false;
        bool ProjMoved = false;
        EpbmTable djmPBM = new();
        ProjectTable djPrcC = new();
        HeadRecordTable djEH_ = new();
        ItemTable djEI_ = new();
        ProjectTable dqE_Rban1 = new();
        ZuCdTable djET_ = new();
        ProjectTable djS_2 = new();
        ProjectTable djmRC = new();
        DataRowEditor dqA_mm_Seiban = new();
        prc.Kahi = GetKahi();
        // Without a PDate on OyaRc, one is derived from its NDate by OiageDate. It uses the
        // default project period and the calendar found from the MAINBUMO of dOya, so the date
        // steps below always have a PDate to use.
        if (OyaRc.PDate.isNull())
        {
            if (SystemSettings.DevelopMode)
                Msg("if (prc.PDate.isNull()) in Sons_MakeProjDataFromInfo ");
            var caleif = SqlHelper.GetStr(@"select MAINBUMO from "+AppStartup.ZuCdTbl+" where CODE=" + SqlHelper.MojiIns(dOya));
            var caleNo = SqlHelper.GetCaleNo(caleif);
            OyaRc.PDate = UiMessages.OiageDate(OyaRc.NDate, SystemSettings.DefProjKouki, caleNo);
            prc.YDate = AppGlobals.Today19S;
        }
        // A row for dOya itself is made when OyaRc has no JEDA yet or the caller asks for it. It
        // takes MaxJEda + 1 and sets NEXTEDA to the current OyaRc.JEda.
        if (((OyaRc.JEda == 0) || JibunFukumu))
        {
            prc.Seiban = OyaRc.Seiban;
            prc.BEda = OyaRc.BEda;
            MaxJEda = MaxJEda + 1;
            prc.JEda = MaxJEda;
            prc.NextEda = OyaRc.JEda;
            prc.Code = dOya;
            zzcdBumon = SqlHelper.GetStr(@"select MAINBUMO from "+AppStartup.ZuCdTbl+" where CODE=" + SqlHelper.MojiIns(prc.Code));
            // A code with no MAINBUMO in the ZuCd table ends the run through Err.Exit. So does a
            // HEAD row with no ITEM row for that MAINBUMO. When no HEAD row exists, the record is
            // filled from the ZuCd table and the rows for the code are added by
            // AddProjectFromZuCd.
            if (zzcdBumon.isNull())
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(35742) + " → " + prc.Code + "\r\n\r\n" + MessageTranslator.TransMsg(35743));
            }
            SqlHelper.CheckItemErrExit(prc.Code, zzcdBumon, AppStartup.Teigi.DrawingCode.TableCaption);
            if (djEH_.GetSQL("select * from "+AppStartup.HeadTbl+" where CODE=" + SqlHelper.MojiIns(prc.Code)))
            {
                if (SqlHelper.GetInt("select count(CODE) from "+AppStartup.ItemTbl+" where CODE=" + SqlHelper.MojiIns(prc.Code) + " and BUMO=" + SqlHelper.MojiIns(zzcdBumon)) > 0)
                    LoadProjRcFromItem(prc.Code, ref prc);
                else
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(54827)
                        + "\r\n    " + MessageTranslator.TransMsg(1739) + "=" + prc.Code + ", " + MessageTranslator.TransMsg(1916) + "=" + zzcdBumon
                        + "\r\n\r\n" + MessageTranslator.TransMsg(35743));
            }
            else
            {
                Sons_MakeProjDataFromInfo_SetRcFromZuCd(prc.Code, ref prc);
                AddProjectFromZuCd(djEH_, djEI_, djET_, prc.Code, SystemSettings.DefaultItemKubu);
            }
            // The dOya row carries the full OyaRc volume. Its dates come from OyaRc's PDate and
            // NDate with mode 0.
            prc.KVol = OyaRc.KVol;
            Sons_MakeProjDataFromInfo_Set_Date_Kubu(ref prc, OyaRc.PDate, OyaRc.NDate, SystemSettings.DefaultItemKubu, 0);
            Sons_MakeProjDataFromInfo_SetDefBumoProjRc(ref prc);
            prc.Tax = projCalculator.GetTaxForProj(prc);
            // The row addressed by SEIBAN, BEDA and the current OyaRc.JEda is loaded so
            // CheckOyaProjJissekiAri can compare it with prc before the insert.
            dqA_mm_Seiban.GetSQL("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeProjStr(prc.Seiban, UiMessages.ConvI(prc.BEda), UiMessages.ConvI(OyaRc.JEda)));
            projCalculator.CheckOyaProjJissekiAri(dqA_mm_Seiban, prc, null , true, false);
            // After a successful insert the stored RBAN=0 row is read back. AddItem, AddZaik and
            // AddSect run on it, and AddJika runs only when AddTank returns false.
            if (djPrcC.Insert(prc))
            {
                if (djmRC.GetSQLw("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeSeibEStr(prc.Seiban, prc.BEda) + " and JEDA=" + prc.JEda + " and RBAN=0"))
                {
                    projCalculator.AddItem(djmRC, prc.YDate, prc.PDate, prc.NDate);
                    projCalculator.AddZaik(djmRC);
                    projCalculator.AddSect(djmRC, true);
                    if (!projCalculator.AddTank(djmRC))
                        projCalculator.AddJika(djmRC);
                }
            }
            // OyaRc now points at the new dOya row, so the rows made below get NEXTEDA equal to
            // its JEDA and use its PDate.
            OyaRc.JEda = prc.JEda;
            OyaRc.PDate = prc.PDate;
        }
        // Cleared so recursive calls never add another self row. It is a value parameter, so the
        // caller's copy is untouched.
        JibunFukumu = false;
        string WEditMode = "";
        int migKesuCnt = 0;
        string migKouSeib = "";
        string AI_OldNot = "";
        List<string> AI_Old_Saki = new();
        var wo_PEDAB2005 = new TPrtsMemoryRc();
        decimal wOldKVol = 0 ;
        int w_RecordCnt = 0;
        string rargoneme;
        if (AddNewMode)
            WEditMode = " and ESTATUS not in(8,9,99)";
        // Rows come ordered by CODE, KCODE, then null REV first, REV and KEDA, so the rows of one
        // KCODE arrive together. The sibling count below depends on that order, since it is
        // recomputed only when KCODE changes.
        if (djmPBM.GetSQLw("select * from "+AppStartup.EPBMTbl+" where CODE=" + SqlHelper.MojiIns(dOya) + WEditMode + " order by CODE,KCODE" + ",(case when " + SqlHelper.IsNull("REV") + " then '1' else '2' end),REV,KEDA"))
        {
            do
            {
                // EStatus is saved because the loop may set it to 9 to steer the decisions below.
                // It is put back before the final post.
                int w_EStatus = djmPBM.EStatus;
                // For ItemKubu 10 or 19 rows not in EStatus 9 or 99, the kubu is reset from
                // whether a HEAD row exists for the KCODE. A missing row gives 19 and sets ErrAri;
                // a present one gives 10 and adds the ZuCd-based rows.
                if (TextExtensions.In(djmPBM.ItemKubu, new int[]{ 10, 19}) && !TextExtensions.In(djmPBM.EStatus, new int[]{ 9, 99}))
                {
                    if ( !djEH_.GetSQL("select * from "+AppStartup.HeadTbl+" where CODE=" + SqlHelper.MojiIns(djmPBM.KCode)))
                    {
                        djmPBM.ItemKubu = 19;
                        ErrAri = true;
                    }
                    else
                    {
                        djmPBM.ItemKubu = 10;
                        AddProjectFromZuCd(djEH_, djEI_, djET_, djmPBM.KCode, djmPBM.ItemKubu);
                    }
                }
                // Once ErrAri is true it stays true for the rest of this loop and is passed down.
                // Later rows only recurse into their KCODE: they get no project row work here and
                // no Old* refresh.
                if (ErrAri)
                    Sons_MakeProjDataFromInfo(djmPBM.KCode, prc, wOyaKVol, ref MaxJEda, JibunFukumu, ErrAri, AddNewMode);
                else
                {
                    // A fresh record for this EPBM row. ktmp holds the usage and validity dates
                    // that SiyouVolMemory and OyakYuukMemory read.
                    prc.Clear();
                    prc.Kahi = GetKahi();
                    ktmp.Code = djmPBM.Code;
                    ktmp.KCode = djmPBM.KCode;
                    ktmp.Usage = djmPBM.UsageAmount;
                    ktmp.UsageWeight = djmPBM.UsageAmountW;
                    ktmp.SDate = djmPBM.SDate;
                    ktmp.EDate = djmPBM.EDate;
                    AppStartup.Counter.Count();
                    AppStartup.Counter.CMsg2(ktmp.KCode);
                    bool ForceNew = false;
                    bool ShortFound = false;
                    // wSiyouVol is the volume this EPBM row needs, computed by SiyouVolMemory from
                    // OrgOyaKVol and the row's usage.
                    wSiyouVol = SqlHelper.SiyouVolMemory(OrgOyaKVol, ktmp, 0, 0);
                    wOyaKVol = wSiyouVol;
                    var AI_Date = OyaRc.NDate;
                    // Validity is checked against OyaRc's NDate, or against its PDate when
                    // SearchPrtsByNDate is off.
                    if (!SystemSettings.SearchPrtsByNDate)
                         AI_Date = OyaRc.PDate;
                    // In AddNewMode a row not valid on that date is skipped; continue moves to the
                    // next EPBM row without the Old* refresh. Otherwise the row is treated as
                    // EStatus 9 for this pass, which zeroes its need below.
                    if ( !SqlHelper.OyakYuukMemory(AI_Date, ktmp))
                    {
                        if (AddNewMode)
                            continue;
                        djmPBM.EStatus = 9;
                    }
                    // migKesuCnt counts other rows in the loaded EPBM table with the same CODE,
                    // KCODE and REV but a different KEDA, not in EStatus 8, 9 or 99. It is taken
                    // once per KCODE, then counted down as project rows are claimed or reserved.
                    if ((djmPBM.KCode) != AI_OldNot)
                    {
                        migKesuCnt = djmPBM.Table.Select("ESTATUS not in(8,9,99) and " + SqlHelper.MojiInsS_Null(djmPBM.Code, "CODE") + " and " + SqlHelper.MojiInsS_Null(djmPBM.KCode, "KCODE") + " and " + SqlHelper.MojiInsS_Null(djmPBM.Revision, "REV")
                            + " and " + AppStartup.LedgerDb.NotEqOrNull("KEDA", SqlHelper.MojiInsS(UiMessages.ConvS(djmPBM.KBranchNumber)))).Length;
                        AI_OldNot = djmPBM.KCode;
                    }
                    // When such sibling rows exist, the existing project rows are ordered so the
                    // one whose KVOL equals the volume from the Old* values saved on the previous
                    // pass comes first. That lets each EPBM row meet its own earlier row first.
                    // With no siblings the highest JEDA comes first.
                    if (migKesuCnt > 0)
                    {
                        wo_PEDAB2005.Code = djmPBM.Code;
                        wo_PEDAB2005.KCode = djmPBM.KCode;
                        wo_PEDAB2005.Usage = djmPBM.OldSiyou;
                        wo_PEDAB2005.UsageWeight = djmPBM.OldUsageAmountW;
                        wo_PEDAB2005.SDate = djmPBM.OldSDate;
                        wo_PEDAB2005.EDate = djmPBM.OldEDate;
                        wOldKVol = SqlHelper.SiyouVolMemory(OrgOyaKVol, wo_PEDAB2005, 0, 0);
                        rargoneme = " order by (case when KVOL=" + wOldKVol + " then 1 else 2 end),JEDA ";
                    }
                    else
                    {
                        rargoneme = " order by JEDA desc ";
                    }
                    // AI_Old_Saki holds keys of project rows already claimed by an earlier
                    // sibling. Each becomes an and not(...) term so the queries below skip those
                    // rows, and an entry equal to the text CODE is ignored.
                    migKouSeib = "";
                    if (AI_Old_Saki.Count > 0)
                    {
                        foreach (var my in AI_Old_Saki)
                        {
                            if ((my) != "CODE")
                                migKouSeib = migKouSeib + " and not(" + my + ")";
                        }
                    }
                    wSVol = 0;
                    prc.Seiban = OyaRc.Seiban;
                    prc.BEda = OyaRc.BEda;
                    // Existing unclaimed RBAN=0 rows that point at OyaRc through NEXTEDA and carry
                    // this KCODE, in the order chosen above.
                    if (djS_2.GetSQLw("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(OyaRc.Seiban, OyaRc.BEda) + " and NEXTEDA=" + OyaRc.JEda + " and CODE=" + SqlHelper.MojiIns(djmPBM.KCode) + " and RBAN=0 " + migKouSeib + rargoneme))
                    {
                        // w_RecordCnt counts the rows still left for the shortfall handling under
                        // keepKouteiFlag.
                        w_RecordCnt = djS_2.RecordCount;
                        do
                        {
                            NoneRegProj = false;
                            ProjMoved = false;
                            // ForceNew starts true for each existing row. No extra row is inserted
                            // after the loop unless a break below clears it.
                            ForceNew = true;
                            prc = djS_2.All;
                            wOyaKVol = prc.KVol;
                            // With siblings, each row is judged alone, with wSVol 0. Otherwise
                            // wSVol is the summed KVOL of the other rows with the same SEIBAN,
                            // BEDA, NEXTEDA and code in the listed PSTATUS values. Claimed rows
                            // are excluded, so the check is this row plus its peers against the
                            // need.
                            if ( migKesuCnt > 0)
                            {
                                migKouSeib = "";
                                wSVol = 0;
                            }
                            else
                            {
                                migKouSeib = "";
                                if (AI_Old_Saki.Count > 0)
                                {
                                    foreach (var my in AI_Old_Saki)
                                    {
                                        if ((my) != "CODE")
                                            migKouSeib = migKouSeib + " and not(" + my + ")";
                                    }
                                }
                                wSVol = SqlHelper.GetDcmField("select sum(KVOL) from "+AppStartup.ProjTbl+" where SEIBAN=" + SqlHelper.MojiIns(djS_2.Seiban)
                                    + " and BEDA=" + djS_2.BEda + " and " + SqlHelper.NotEqOrNull("JEDA", djS_2.JobBranch + "") + " and NEXTEDA=" + djS_2.NextEda + " and CODE=" + SqlHelper.MojiIns(djmPBM.KCode)
                                    + " and RBAN=0 and (PSTATUS in (0,2,1,12,4,42,5,52,10,102,11,112,7,72,8,82,9,92,50,502,55,552,59,592,77,772,88,882,13,132))" + migKouSeib);
                            }
                            // The existing volume falls short of the need. Under keepKouteiFlag
                            // outside AddNewMode, each remaining row is first recursed into as is
                            // and the loop moves on. When none remain, ShortFound is set and
                            // ForceNew is cleared, and the break leads to a new row for the gap.
                            // In AddNewMode the shortfall goes straight to that new row.
                            if ((wSiyouVol > djS_2.KeyVolume + wSVol))
                            {
                                if (keepKouteiFlag)
                                {
                                    if (!AddNewMode)
                                    {
                                        if ((w_RecordCnt > 0))
                                        {
                                            if ((prc.PStatus == 9) && (prc.KVol == 0))
                                                wKVol = 0;
                                            else
                                                wKVol = prc.KVol;
                                            Sons_MakeProjDataFromInfo(djmPBM.KCode, prc, wKVol, ref MaxJEda, JibunFukumu, ErrAri, AddNewMode);
                                            w_RecordCnt = w_RecordCnt - 1;
                                            if ((w_RecordCnt > 0))
                                                continue;
                                        }
                                    }
                                    ShortFound = true;
                                    ForceNew = false;
                                    break;
                                }
                                else if (AddNewMode && migKesuCnt > 0)
                                {
                                    ForceNew = false;
                                    break;
                                }
                            }
                            // In AddNewMode with sibling rows, an existing row is never rewritten;
                            // the EPBM row gets a new project row instead.
                            if (AddNewMode && migKesuCnt > 0)
                            {
                                ForceNew = false;
                                break;
                            }
                            // A row is rebuilt in three cases: its volume plus the peers' differs
                            // from the need, the EPBM row is in EStatus 9, or it has PSTATUS 6,
                            // 62, 77, 88, 772 or 882 with zero key volume. Its project records are
                            // deleted first. Unless NoneRegProj is set, prc is then inserted again
                            // under the same JEDA.
                            if ((djS_2.KeyVolume + wSVol != wSiyouVol) || (djmPBM.EStatus == 9) || (TextExtensions.In(djS_2.PStatus,new int[]{ 6, 62, 77, 88, 772, 882}) && (djS_2.KeyVolume == 0)))
                            {
                                DeleteProjRecords(OyaRc.Seiban, OyaRc.BEda, prc.JEda);
                                // When a zero-volume row in those states meets an EStatus 9 EPBM
                                // row, no adjustment is made. The record as read is inserted back
                                // after the deletion, with only Tax recomputed.
                                if (!(TextExtensions.In(djS_2.PStatus,new int[]{ 6, 62, 77, 88, 772, 882}) && (djS_2.KeyVolume == 0) && djmPBM.EStatus == 9))
                                {
                                    if (TextExtensions.In(djS_2.PStatus,new int[]{ 6, 62, 77, 88, 772, 882}) && (djS_2.KeyVolume == 0))
                                    {
                                        // Worked case with a need of 10, peers of 3 and an old
                                        // KVOL of 5: 10 > 8, so KVol becomes 7. With a need of 6,
                                        // KVol keeps its read value, and if that is 0 it takes the
                                        // old KVOL of 5.
                                        if ((djS_2.KeyVolume + wSVol <= wSiyouVol))
                                        {
                                            if ((wSiyouVol > (wSVol + djS_2.GetOldDcm("KVOL"))))
                                                prc.KVol = wSiyouVol - wSVol;
                                            // PSTATUS 6 or 62 restarts at 1 when a SEIB row exists
                                            // for the SEIBAN and BEDA, and at 0 otherwise. The
                                            // other listed states restart at 0 with the order link
                                            // cleared.
                                            if (TextExtensions.In(djS_2.PStatus,new int[]{  6, 62}) && (djS_2.KeyVolume == 0))
                                            {
                                                if ((0 < SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.SeibTbl + " where SEIBAN=" + SqlHelper.MojiIns(OyaRc.Seiban)
                                                    + " and BEDA=" + prc.BEda)))
                                                    prc.PStatus = 1;
                                                else
                                                    prc.PStatus = 0;
                                            }
                                            else
                                            {
                                                prc.PStatus = 0;
                                                prc.POrder = "";
                                                prc.PEda = 0;
                                            }
                                            if ((prc.KVol == 0))
                                                prc.KVol = djS_2.GetOldDcm("KVOL");
                                        }
                                    }
                                    else
                                    {
                                        // An EStatus 9 EPBM row zeroes both the need and the row's
                                        // volume. Rows in PSTATUS 0, 2, 4, 5, 42, 52, 50, 59, 502
                                        // or 592 are then not inserted again (NoneRegProj); any
                                        // other state is mapped by NewDelePStatus.
                                        if ((djmPBM.EStatus == 9))
                                        {
                                            if (TextExtensions.In(djS_2.PStatus,new int[]{ 0, 2, 4, 5, 42, 52, 50, 59, 502, 592}))
                                            {
                                                NoneRegProj = true;
                                            }
                                            else
                                            {
                                                if (projCalculator == null)
                                                    projCalculator = new AllocationManager(SystemSettings);
                                                prc.PStatus = projCalculator.NewDelePStatus(prc.PStatus);
                                            }
                                            wSiyouVol = 0;
                                            prc.KVol = 0;
                                        }
                                        else if (TextExtensions.NotIn(prc.PStatus, new int[]{ 0, 2, 4, 42}))
                                        {
                                            // For rows outside PSTATUS 0, 2, 4 and 42 whose volume
                                            // no longer matches, a new state comes from comparing
                                            // a base volume plus the peers with the need. The base
                                            // is the old KVOL for the listed states and the
                                            // current key volume otherwise.
                                            if ((djS_2.KeyVolume + wSVol != wSiyouVol))
                                            {
                                                if (TextExtensions.In(prc.PStatus,new int[]{ 6, 62, 7, 72, 8, 82, 9, 92, 10, 102, 50, 502, 59, 592, -7, -72, -8, -82}))
                                                    wDefKVol = djS_2.GetOldDcm("KVOL");
                                                else
                                                    wDefKVol = djS_2.KeyVolume;
                                                // PSTATUS 5 or 52 first sets ISTATUS 9 on the IRAI
                                                // rows linked by POrder and PEda. Over, under and
                                                // equal then map to 59, 50 and 5.
                                                if (TextExtensions.In(prc.PStatus,new int[]{ 5, 52}))
                                                {
                                                    SqlHelper.ExeSQL("update "+AppStartup.IraiTbl+" set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(prc.POrder, prc.PEda));
                                                    if ((wDefKVol + wSVol > wSiyouVol))
                                                        prc.PStatus = 59;
                                                    else if ((wDefKVol + wSVol < wSiyouVol))
                                                        prc.PStatus = 50;
                                                    else
                                                        prc.PStatus = 5;
                                                }
                                                else
                                                {
                                                    // Rows already in 50, 59, 502 or 592 map over, under
                                                    // and equal to 59, 50 and 5; all others map to 9, 10
                                                    // and 1. For example, a base of 4, peers of 3 and a
                                                    // need of 10 give 7 < 10, so 10, or 50 for those
                                                    // states.
                                                    if ((wDefKVol + wSVol > wSiyouVol))
                                                    {
                                                        if (TextExtensions.In(prc.PStatus,new int[]{ 50, 59, 502, 592}))
                                                            prc.PStatus = 59;
                                                        else
                                                            prc.PStatus = 9;
                                                    }
                                                    else if ((wDefKVol + wSVol < wSiyouVol))
                                                    {
                                                        if (TextExtensions.In(prc.PStatus,new int[]{ 50, 59, 502, 592}))
                                                            prc.PStatus = 50;
                                                        else
                                                            prc.PStatus = 10;
                                                    }
                                                    else
                                                    {
                                                        if (TextExtensions.In(prc.PStatus,new int[]{ 50, 59, 502, 592}))
                                                            prc.PStatus = 5;
                                                        else
                                                            prc.PStatus = 1;
                                                    }
                                                }
                                            }
                                        }
                                        // A row at zero volume that is about to get a positive
                                        // remainder loses its order link.
                                        if ((prc.KVol == 0))
                                        {
                                            if ((wSiyouVol - wSVol > 0))
                                            {
                                                prc.POrder = "";
                                                prc.PEda = 0;
                                            }
                                        }
                                        // If the peers already cover the need, the row ends at
                                        // KVol 0: as NoneRegProj for the listed states, or with a
                                        // NewDelePStatus state, and DeleteProjAddItemFromInfo runs
                                        // on it. After EStatus 9 the need is 0, so this compares 0
                                        // with the peers. Otherwise the row takes the remainder,
                                        // for example a need of 10 minus peers of 3 gives 7.
                                        if ((wSiyouVol - wSVol <= 0))
                                        {
                                            if (TextExtensions.In(djS_2.PStatus,new int[]{ 0, 2, 4, 5, 42, 52, 50, 59, 502, 592}))
                                            {
                                                NoneRegProj = true;
                                                prc.KVol = 0;
                                            }
                                            else
                                            {
                                                if (projCalculator == null)
                                                    projCalculator = new AllocationManager(SystemSettings);
                                                prc.PStatus = projCalculator.NewDelePStatus(prc.PStatus);
                                                prc.KVol = 0;
                                            }
                                            DeleteProjAddItemFromInfo(prc);
                                        }
                                        else
                                        {
                                            prc.KVol = wSiyouVol - wSVol;
                                        }
                                        // The rebuilt row is always RBAN 0 and takes the EPBM
                                        // row's current ItemKubu.
                                        prc.RBan = 0;
                                        prc.ItemKubu = djmPBM.ItemKubu;
                                        Sons_MakeProjDataFromInfo_SetDefBumoProjRc(ref prc);
                                    }
                                }
                                prc.Tax = projCalculator.GetTaxForProj(prc);
                                // Skipped for NoneRegProj rows, which stay deleted.
                                if (!NoneRegProj)
                                {
                                    dqA_mm_Seiban.GetSQL("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeProjStr(prc.Seiban, UiMessages.ConvI(prc.BEda), UiMessages.ConvI(OyaRc.JEda)));
                                    projCalculator.CheckOyaProjJissekiAri(dqA_mm_Seiban, prc, null , true, false, prc.KVol, false);
                                }
                                if ((!NoneRegProj) && (djPrcC.Insert(prc)))
                                {
                                    // ProjMoved marks a reinsert. The hooks run on djS_2, the row
                                    // as read, not on a fresh read of the inserted row.
                                    ProjMoved = true;
                                    projCalculator.AddItem(djS_2, prc.YDate, prc.PDate, prc.NDate);
                                    projCalculator.AddZaik(djS_2);
                                    projCalculator.AddSect(djS_2, true);
                                    if ( !projCalculator.AddTank(djS_2))
                                        projCalculator.AddJika(djS_2);
                                }
                            }
                            // wKVol is the volume handed to the recursion. It is 0 for dropped
                            // rows and for PSTATUS 9 rows with zero volume, and the row's KVol
                            // otherwise.
                            if (((prc.PStatus==9 && prc.KVol==0) || NoneRegProj))
                                wKVol = 0;
                            else
                                wKVol = prc.KVol;
                            // Column copying onto the stored RBAN=0 row. Under copyAddedRow a
                            // reinserted row gets priorRowColumns from its RBAN=1 row; under
                            // copyOnUpdate with copyCurrentRow it gets currentRowColumns from the
                            // EPBM row. One Post writes both.
                            if ((copyAddedRow && ProjMoved) || (copyOnUpdate && copyCurrentRow))
                            {
                                if (djmRC.GetSQLw("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeSeibEStr(prc.Seiban, prc.BEda) + " and JEDA=" + prc.JEda + " and RBAN=0"))
                                {
                                    if (copyAddedRow && ProjMoved && dqE_Rban1.GetSQLw("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeSeibEStr(prc.Seiban, prc.BEda) + " and JEDA=" + prc.JEda + " and RBAN=1"))
                                        SqlHelper.CopyDt2Dt(dqE_Rban1, djmRC, priorRowColumns, false, null, true, true);
                                    if (copyOnUpdate && copyCurrentRow)
                                        SqlHelper.CopyDt2Dt(djmPBM, djmRC, currentRowColumns, false, null, true, true);
                                    djmRC.Post(true);
                                }
                            }
                            // With siblings, each EPBM row claims just one existing project row.
                            // Its key goes into AI_Old_Saki so later siblings skip it, the row is
                            // recursed into, and the loop ends with ForceNew still true, so no new
                            // row is added.
                            if (migKesuCnt > 0)
                            {
                                migKesuCnt = migKesuCnt - 1;
                                AI_Old_Saki.Add(SqlHelper.MakeProjStr(djS_2.Seiban, djS_2.BEda, djS_2.JobBranch));
                                Sons_MakeProjDataFromInfo(djmPBM.KCode, prc, wKVol, ref MaxJEda, JibunFukumu, ErrAri, AddNewMode);
                                break;
                            }
                            // Without siblings, every matching row is recursed into in turn as the
                            // next OyaRc.
                            Sons_MakeProjDataFromInfo(djmPBM.KCode, prc, wKVol, ref MaxJEda, JibunFukumu, ErrAri, AddNewMode);
                        } while (djS_2.Next());
                    }
                    else
                    {
                        // No existing row matched. A sibling reserves the key with MaxJEda + 1,
                        // the JEDA the insert below takes, so later siblings exclude that row.
                        if (migKesuCnt > 0 && !ForceNew && djmPBM.EStatus != 9)
                        {
                            migKesuCnt = migKesuCnt - 1;
                            AI_Old_Saki.Add(SqlHelper.MakeProjStr(OyaRc.Seiban, OyaRc.BEda, MaxJEda + 1));
                        }
                        // When both the need and OyaRc's volume are zero, no new row is made.
                        if ((wSiyouVol == 0) && (OyaRc.KVol == 0))
                            ForceNew = true;
                    }
                    // A new row is added when nothing set ForceNew and the EPBM row is not in
                    // EStatus 9. It goes through the same MAINBUMO, HEAD and ITEM checks as the
                    // dOya row.
                    if (!ForceNew && djmPBM.EStatus != 9)
                    {
                        MaxJEda = MaxJEda + 1;
                        prc.JEda = MaxJEda;
                        prc.NextEda = OyaRc.JEda;
                        prc.Code = djmPBM.KCode;
                        prc.ItemKubu = djmPBM.ItemKubu;
                        zzcdBumon = SqlHelper.GetStr(@"select MAINBUMO from "+AppStartup.ZuCdTbl+" where CODE=" + SqlHelper.MojiIns(prc.Code));
                        if (zzcdBumon.isNull())
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(35742) + " → " + prc.Code + "\r\n\r\n" + MessageTranslator.TransMsg(35743));
                        }
                        SqlHelper.CheckItemErrExit(prc.Code, zzcdBumon, AppStartup.Teigi.DrawingCode.TableCaption);
                        if (djEH_.GetSQL("select * from "+AppStartup.HeadTbl+" where CODE=" + SqlHelper.MojiIns(prc.Code)))
                        {
                            if (SqlHelper.GetInt("select count(CODE) from "+AppStartup.ItemTbl+" where CODE=" + SqlHelper.MojiIns(prc.Code) + " and BUMO=" + SqlHelper.MojiIns(zzcdBumon)) > 0)
                                LoadProjRcFromItem(prc.Code, ref prc);
                            else
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(54827)
                                    + "\r\n    " + MessageTranslator.TransMsg(1739) + "=" + prc.Code + ", " + MessageTranslator.TransMsg(1916) + "=" + zzcdBumon
                                    + "\r\n\r\n" + MessageTranslator.TransMsg(35743));
                        }
                        else
                        {
                            Sons_MakeProjDataFromInfo_SetRcFromZuCd(prc.Code, ref prc);
                            AddProjectFromZuCd(djEH_, djEI_, djET_, prc.Code, djmPBM.ItemKubu);
                        }

                        if (keepKouteiFlag)
                        {
                            // When existing rows fell short, only the shortfall goes into the new
                            // row, otherwise the whole need does. For example, a need of 10,
                            // a key volume of 4 and others holding 3 gives 10 - (4 + 3) = 3. The
                            // new row starts with status 0 and no order link.
                            prc.KVol = ShortFound ? wSiyouVol - (djS_2.KeyVolume + wSVol) : wSiyouVol;
                            prc.PStatus = 0;
                            prc.POrder = "";
                            prc.PEda = 0;
                            prc.Kahi = GetKahi();
                        }
                        else
                            prc.KVol = SqlHelper.SiyouVolMemory(OyaRc.KVol, ktmp, 0, 0);
                        // Both date arguments take OyaRc.PDate, with mode 1.
                        Sons_MakeProjDataFromInfo_Set_Date_Kubu(ref prc, OyaRc.PDate, OyaRc.PDate, djmPBM.ItemKubu, 1);
                        Sons_MakeProjDataFromInfo_SetDefBumoProjRc(ref prc);
                        prc.Tax = projCalculator.GetTaxForProj(prc);
                        dqA_mm_Seiban.GetSQL("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeProjStr(prc.Seiban, UiMessages.ConvI(prc.BEda), UiMessages.ConvI(OyaRc.JEda)));
                        projCalculator.CheckOyaProjJissekiAri(dqA_mm_Seiban, prc, null , true, false);
                        // As with the dOya row, the stored row is read back for the hooks. Under
                        // copyCurrentRow it also gets the EPBM row's currentRowColumns. The new
                        // row then becomes OyaRc for the recursion, with its own KVol.
                        if (djPrcC.Insert(prc))
                        {
                            if (djmRC.GetSQLw("select * from "+AppStartup.ProjTbl+" where " + SqlHelper.MakeSeibEStr(prc.Seiban, prc.BEda) + " and JEDA=" + prc.JEda + " and RBAN=0"))
                            {
                                projCalculator.AddItem(djmRC, prc.YDate, prc.PDate, prc.NDate);
                                projCalculator.AddZaik(djmRC);
                                projCalculator.AddSect(djmRC, true);
                                if ( !projCalculator.AddTank(djmRC))
                                    projCalculator.AddJika(djmRC);
                                if ((copyCurrentRow))
                                {
                                    SqlHelper.CopyDt2Dt(djmPBM, djmRC, currentRowColumns, false, null, true, true);
                                    djmRC.Post(true);
                                }
                            }
                            Sons_MakeProjDataFromInfo(djmPBM.KCode, prc, prc.KVol, ref MaxJEda, JibunFukumu, ErrAri, AddNewMode);
                        }
                    }
                }
                // The current codes, usage and dates are saved into the Old* fields only after the
                // row is handled. The next run then uses them to order existing rows for sibling
                // matching.
                if (!ErrAri)
                {
                    djmPBM.OldKZuban = djmPBM.KZuban;
                    djmPBM.OldCode = djmPBM.Code;
                    djmPBM.OldKCode = djmPBM.KCode;
                    djmPBM.OldSiyou = djmPBM.UsageAmount;
                    djmPBM.OldUsageAmountW = djmPBM.UsageAmountW;
                    djmPBM.OldSiyouF = djmPBM.UsageAmountF;
                    djmPBM.OldSDate = djmPBM.SDate;
                    djmPBM.OldEDate = djmPBM.EDate;
                }
                // Restores the saved EStatus so a temporary 9 set in this pass is not posted.
                if ((djmPBM.EStatus != w_EStatus))
                    djmPBM.EStatus = w_EStatus;
            } while (djmPBM.Next());
            // One post writes back the ItemKubu and Old* changes of every EPBM row walked.
            djmPBM.Post(true);
        }
        djmPBM.Free();
        djPrcC.Free();
        djEH_.Free();
        djEI_.Free();
        djET_.Free();
        djmRC.Free();
    }
}
