/*
 * Keeps the tree rows in AppStartup.TogoTbl consistent after the form's main record is saved, then
 * copies newly created tree rows into AppStartup.TOrgTbl once the save is committed. Each row's
 * position is a SAIKILVL path made of four-character ":NNN" segments, so a row's children are
 * found by prefix match plus a length of exactly four more characters. EachCheckAfterUpdate runs
 * inside the save, copies a new child under other occurrences of its parent and pushes code,
 * status and field changes to every row sharing the code. EachCheckAfterCommit then uses OrgTogoRc
 * and lastCid, which it resets after each commit.
 */
using AlneNix;

namespace OrderEntry
{
    public partial class BomDetailForm : DataEntryForm
    {
        /// <summary>
        /// Runs once per data house after its update; only work for MainDh is done for new or
        /// renamed records, while the status and field propagation below reads MainDh whatever Dh
        /// is.
        /// </summary>
        public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
        {
            base.EachCheckAfterUpdate(Dh, NewRecord, ref Cancel);

            // A new record under a parent must also appear under every other occurrence of that
            // parent in the tree, so one insert-select builds those copies.
            if (NewRecord && Dh == MainDh)
            {
                // The two branches build the same insert in different SQL dialects, using
                // LEFT/LEN/RIGHT here and substr/LENGTH/LPAD in the other branch.
                if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                {
                    // t1 is the row just saved and t2 each other row for its parent code with FLAG
                    // 'C' and a path other than t1's own parent path. The new SAIKILVL is t2's
                    // path plus the next segment: with children ":001:002:001" and ":001:002:003"
                    // under ":001:002", the last three digits of the maximum give 3+1, so
                    // ":001:002:004"; with no children it gets ":001". LVL02 to LVL10 become one
                    // more than the highest value in the same ENDITEM, but only when the parent's
                    // previous level is filled.
                    SqlHelper.ExeSQL("insert into " + AppStartup.TogoTbl + " (TREE,OYACODE,ENDITEM,SAIKILVL,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10," +
                            MakeFldStr("", false) + SqlHelper.DateUserStr(false) + ")" +
                            "select LEFT(RTRIM(t2.TREE), LEN(RTRIM(t2.TREE)) - 1) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("   ┗ ") + " as TREE" +
                            ", t1.OYACODE, t2.ENDITEM" +
                            @", (t2.SAIKILVL + (select(case when(MAX(SAIKILVL) is null) then(':001') else (':' + RIGHT('000' + cast((cast(RIGHT(MAX(SAIKILVL), 3) as int) + 1) as nvarchar), 3)) end) from " + AppStartup.TogoTbl + " where SAIKILVL LIKE(t2.SAIKILVL + '%') and LEN(SAIKILVL) = (LEN(t2.SAIKILVL) + 4))) as SAIKILVL " +
                            @"
,null as LVL01
,case when t2.LVL01 is null or t2.LVL01 = '' then null else (select MAX(CAST(LVL02 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL02" +
                            @"
,case when t2.LVL02 is null or t2.LVL02 = '' then null else (select MAX(CAST(LVL03 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL03" +
                            @"
,case when t2.LVL03 is null or t2.LVL03 = '' then null else (select MAX(CAST(LVL04 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL04" +
                            @"
,case when t2.LVL04 is null or t2.LVL04 = '' then null else (select MAX(CAST(LVL05 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL05" +
                            @"
,case when t2.LVL05 is null or t2.LVL05 = '' then null else (select MAX(CAST(LVL06 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL06" +
                            @"
,case when t2.LVL06 is null or t2.LVL06 = '' then null else (select MAX(CAST(LVL07 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL07" +
                            @"
,case when t2.LVL07 is null or t2.LVL07 = '' then null else (select MAX(CAST(LVL08 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL08" +
                            @"
,case when t2.LVL08 is null or t2.LVL08 = '' then null else (select MAX(CAST(LVL09 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL09" +
                            @"
,case when t2.LVL09 is null or t2.LVL09 = '' then null else (select MAX(CAST(LVL10 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL10" +
                            @"
," + MakeFldStr("t1", false) + @"
" + SqlHelper.DateUserVal(false) + @"
from " + AppStartup.TogoTbl + @" t1 left join " + AppStartup.TogoTbl + @" t2
on t1.OYACODE = t2.CODE and t2.SAIKILVL<> LEFT(t1.SAIKILVL, LEN(t1.SAIKILVL) - 4) 
where t1.CODE = " + SqlHelper.MojiIns(Dh.Database.Code) + " and t1.OYACODE = " + SqlHelper.MojiIns(Dh.Database.OyaCode) + " and t2.FLAG=" + SqlHelper.MojiIns("C"));
                }
                else
                {
                    // Same statement as the branch above; substr with -3 takes the last three
                    // characters, and LPAD pads the incremented number to three digits.
                    SqlHelper.ExeSQL("insert into " + AppStartup.TogoTbl + " (TREE,OYACODE,ENDITEM,SAIKILVL,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10," +
                            MakeFldStr("", false) + SqlHelper.DateUserStr(false) + ")" +
                            "select substr(RTRIM(t2.TREE), 1, LENGTH(RTRIM(t2.TREE)) - 1) " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns("   ┗ ") + " as TREE" +
                            ", t1.OYACODE, t2.ENDITEM" +
                        @", (t2.SAIKILVL " + SqlHelper.SQL.Joint() + " (select(case when(MAX(SAIKILVL) is null) then(':001') else (':' " + SqlHelper.SQL.Joint() + " LPAD(to_char((cast(substr(MAX(SAIKILVL), -3) as int) + 1)), 3, '0')) end) from " + AppStartup.TogoTbl + " where SAIKILVL LIKE(t2.SAIKILVL || '%') and LENGTH(SAIKILVL) = (LENGTH(t2.SAIKILVL) + 4))) as SAIKILVL " +
                            @"
,null as LVL01
,case when t2.LVL01 is null or t2.LVL01 = '' then null else (select MAX(CAST(LVL02 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL02" +
                            @"
,case when t2.LVL02 is null or t2.LVL02 = '' then null else (select MAX(CAST(LVL03 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL03" +
                            @"
,case when t2.LVL03 is null or t2.LVL03 = '' then null else (select MAX(CAST(LVL04 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL04" +
                            @"
,case when t2.LVL04 is null or t2.LVL04 = '' then null else (select MAX(CAST(LVL05 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL05" +
                            @"
,case when t2.LVL05 is null or t2.LVL05 = '' then null else (select MAX(CAST(LVL06 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL06" +
                            @"
,case when t2.LVL06 is null or t2.LVL06 = '' then null else (select MAX(CAST(LVL07 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL07" +
                            @"
,case when t2.LVL07 is null or t2.LVL07 = '' then null else (select MAX(CAST(LVL08 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL08" +
                            @"
,case when t2.LVL08 is null or t2.LVL08 = '' then null else (select MAX(CAST(LVL09 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL09" +
                            @"
,case when t2.LVL09 is null or t2.LVL09 = '' then null else (select MAX(CAST(LVL10 as int) + 1) from " + AppStartup.TogoTbl + " where ENDITEM = t2.ENDITEM) end as LVL10" +
                            @"
," + MakeFldStr("t1", false) + @"
" + SqlHelper.DateUserVal(false) + @"
from " + AppStartup.TogoTbl + @" t1 left join " + AppStartup.TogoTbl + @" t2
on t1.OYACODE = t2.CODE and t2.SAIKILVL<> substr(t1.SAIKILVL, 1, LENGTH(t1.SAIKILVL) - 4) 
where t1.CODE = " + SqlHelper.MojiIns(Dh.Database.Code) + " and t1.OYACODE = " + SqlHelper.MojiIns(Dh.Database.OyaCode) + " and t2.FLAG=" + SqlHelper.MojiIns("C"));
                }

                // The export only runs when the new code already has children in the tree or
                // appears in PrtsTbl, meaning it brings its own subtree to export.
                if (SqlHelper.GetInt("select COUNT(CODE) from " + AppStartup.TogoTbl + " where OYACODE= " + SqlHelper.MojiIns(Dh.Database.Code)) > 0 || SqlHelper.GetInt("select COUNT(CODE) from " + AppStartup.PrtsTbl + " where CODE= " + SqlHelper.MojiIns(Dh.Database.Code)) > 0)
                {
                    // The progress counter is started before ExportTree and stopped after it, so
                    // the two calls must bracket the export.
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(44214), 2);
                    AppStartup.Counter.Count_as1();

                    ExportTree(Dh.Database);

                    AppStartup.Counter.Stop();
                }
            }

            // For an edited record, only a change of CODE needs follow-up in the tree; OrgVal
            // gives the value loaded before editing.
            if (!NewRecord && Dh == MainDh)
            {
                if (UiMessages.ConvS(Dh.Database.OrgVal("CODE"), false) != Dh.Database.Code)
                {
                    // A row without a parent code is a top-level item, so every row beneath it,
                    // itself included, takes the new code as ENDITEM.
                    if (TextExtensions.isNull(Dh.Database.OyaCode))
                    {
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TogoTbl + " set ENDITEM=" + SqlHelper.MojiIns_Cast(Dh.Database.Code) + " where SAIKILVL LIKE " + SqlHelper.MojiIns_Cast(Dh.Database.GetStr("SAIKILVL") + "%"));
                    }

                    // Renames the parent code on direct children only: for a path ":003" of length
                    // 4 the filter matches rows starting with ":003" whose path length is 4+4 = 8.
                    SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TogoTbl + " set OYACODE=" + SqlHelper.MojiIns_Cast(Dh.Database.Code) + " where (SAIKILVL LIKE " + SqlHelper.MojiIns_Cast(Dh.Database.GetStr("SAIKILVL") + "%") + ") and " + Dh.Database.GetStr("SAIKILVL").Length.ToString() + "+" + 4.ToString() + " = " + SqlHelper.SQL.Len("SAIKILVL"));
                }
            }

            // Status 4 is copied only to rows at the same parent and KEDA branch as the main
            // record; when any are found, the method returns and the field propagation below is
            // skipped.
            if (MainDh.Database.TransferStatus == 4 && MainDh.Database.Flag == "C")
            {
                // The do/while relies on GetSQL leaving the first row current when it returns
                // true, and on Next returning false after the last row.
                if (childRecords.GetSQL("select * from " + AppStartup.TogoTbl + " where CODE=" + SqlHelper.MojiIns(MainDh.Database.Code) + " and OYACODE=" + SqlHelper.MojiIns(MainDh.Database.OyaCode) + " and KEDA=" + MainDh.Database.KBranchNumber.ToString()))
                {
                    do
                    {
                        childRecords.TransferStatus = 4;
                        childRecords.Update(false);
                    } while (childRecords.Next());
                    return;
                }
            }

            // Status 3 is copied to every row with the same code, in any position, and again ends
            // the method when rows exist.
            if (MainDh.Database.TransferStatus == 3 && MainDh.Database.Flag == "C")
            {
                if (childRecords.GetSQL("select * from " + AppStartup.TogoTbl + " where CODE=" + SqlHelper.MojiIns(MainDh.Database.Code), false, null))
                {
                    do
                    {
                        childRecords.TransferStatus = 3;
                        childRecords.Update(false);
                    } while (childRecords.Next());
                    return;
                }
            }

            // Every row sharing the main record's code, the saved row included, is brought in line
            // with the main record in one of three ways.
            if (MainDh.Database.Flag == "C")
            {
                if (childRecords.GetSQL("select * from " + AppStartup.TogoTbl + " where CODE=" + SqlHelper.MojiIns(MainDh.Database.Code), false, null))
                {
                    do
                    {
                        // Rows with a multiplicity and a different Bumo receive every HeadTbl
                        // field except NOTE that both records hold and that TogoTbl does not mark
                        // as a user field.
                        if (childRecords.DoMultiplicity != 0 && childRecords.Bumo != MainDh.Database.Bumo)
                        {
                            foreach (string strFieldName in AppStartup.Teigi.GetTable(AppStartup.HeadTbl).GetFieldNameList)
                            {
                                if (strFieldName != "NOTE")
                                {
                                    if (MainDh.Database.FieldExist(strFieldName) && childRecords.FieldExist(strFieldName) && !AppStartup.Teigi.GetTable(AppStartup.TogoTbl).GetField(strFieldName).isUserField)
                                    {
                                        childRecords.SetVal(strFieldName, MainDh.Database.GetVal(strFieldName));
                                    }
                                }
                            }
                            // A child still at status 0 becomes 2 when the main record is at 1 or
                            // 2; in this branch it is done after any copy, while the two branches
                            // below do it only when CopyDt2Dt returns true.
                            if (childRecords.TransferStatus == 0 && TextExtensions.In(MainDh.Database.TransferStatus, 1, 2))
                            {
                                childRecords.TransferStatus = 2;
                            }
                            childRecords.Update(false);
                        }
                        else if (childRecords.OyaCode == MainDh.Database.OyaCode && childRecords.KBranchNumber == MainDh.Database.KBranchNumber)
                        {
                            // A row at the same parent and branch gets only baseFields.
                            if (SqlHelper.CopyDt2Dt(MainDh.Database, childRecords, baseFields, false) && childRecords.TransferStatus == 0 && TextExtensions.In(MainDh.Database.TransferStatus, 1, 2))
                            {
                                childRecords.TransferStatus = 2;
                            }
                            childRecords.Update(false);
                        }
                        else
                        {
                            // Any other occurrence of the code gets allFields.
                            if (SqlHelper.CopyDt2Dt(MainDh.Database, childRecords, allFields, false) && childRecords.TransferStatus == 0 && TextExtensions.In(MainDh.Database.TransferStatus, 1, 2))
                            {
                                childRecords.TransferStatus = 2;
                            }
                            childRecords.Update(false);
                        }
                    } while (childRecords.Next());
                }
            }
        }
        /// <summary>
        /// Runs after the transaction is committed, so CIDs assigned to new tree rows can now be
        /// read back.
        /// </summary>
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            // Redisplay comes before the base call, so the form is refreshed before the base
            // commit handling runs.
            Redisplay(0);
            base.EachCheckAfterCommit(Dh, NewRecord);

            // A pending OrgTogoRc record is written to TOrgTbl only for a new record, keyed by the
            // CID of the tree row with the same SAIKILVL.
            if (NewRecord && TextExtensions.isNotNull(OrgTogoRc.Code))
            {
                TogoTable orgTable = new TogoTable();
                orgTable.tName = AppStartup.TOrgTbl;

                OrgTogoRc.CID = SqlHelper.GetInt("select CID from " + AppStartup.TogoTbl + " where SAIKILVL=" + SqlHelper.MojiIns(OrgTogoRc.SaikiLvl));
                orgTable.Insert(OrgTogoRc);
            }
            // OrgTogoRc is cleared on every commit so a stale record is never inserted on a later
            // save.
            OrgTogoRc.Clear();

            // lastCid of -1 means no CID baseline is set; otherwise every tree row with a higher
            // CID was created during this save.
            if (NewRecord && lastCid != -1)
            {
                // Copies those newer tree rows into TOrgTbl when their code exists in HeadTbl,
                // skipping CIDs already there, so running it twice adds nothing.
                if (SqlHelper.ExeSQL("insert into " + AppStartup.TOrgTbl + @"
(CID,TSTATUS,OYACODE,ENDITEM," + MakeFldStr("", false) + @"
" + SqlHelper.DateUserStr(false) + @")
(select distinct t.CID,TSTATUS,OYACODE,ENDITEM,
" + MakeFldStr("t", false) + @"
" + SqlHelper.DateUserVal(false) + @"
from " + AppStartup.TogoTbl + @" t 
where t.CID > " + lastCid.ToString() + @"
and EXISTS(select CODE from " + AppStartup.HeadTbl + @" h where t.CODE = h.CODE)
and NOT EXISTS(select CID from " + AppStartup.TOrgTbl + @" o where t.CID = o.CID))") > 0)
                {
                    // When rows were added, their fields are overwritten from an older TOrgTbl row
                    // (CID at or below lastCid) with the same CODE, using a dialect-specific
                    // update.
                    if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                    {
                        // Joins TOrgTbl to itself as t, older rows with the same CODE, and updates
                        // only rows whose CID is above lastCid.
                        SqlHelper.ExeSQL("update " + AppStartup.TOrgTbl + @" set 
" + MakeFldStr("t", true) + SqlHelper.SetInputDate(false) + @"
 from " + AppStartup.TOrgTbl + @" inner join 
" + AppStartup.TOrgTbl + @" t on t.CID<=" + lastCid.ToString() + " and t.CODE=" + AppStartup.TOrgTbl + ".CODE" + @"
 and exists (select distinct " + MakeFldStr("t", false) + @" from " + AppStartup.TOrgTbl + " where t.CID<=" + lastCid.ToString() + @")
 where " + AppStartup.TOrgTbl + ".CID>" + lastCid.ToString());
                    }
                    else
                    {
                        string strFldStr = MakeFldStr("", false);

                        // Assigns the field list as a tuple from an older row with the same CODE;
                        // the exists clause limits the update to codes that have such a row.
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TOrgTbl + " set " +
                                             "(" + strFldStr + ")" +
                                             "=(select distinct " + strFldStr + " from " + AppStartup.TOrgTbl + " t2 where " + AppStartup.TOrgTbl + ".CODE=t2.CODE and t2.CID<=" + lastCid.ToString() + ") " +
                                             " where exists (select distinct CODE from " + AppStartup.TOrgTbl + " t2 where " + AppStartup.TOrgTbl + ".CODE=t2.CODE and t2.CID<=" + lastCid.ToString() + ")" +
                                             " and " + AppStartup.TOrgTbl + ".CID>" + lastCid.ToString());
                    }
                }
            }

            // The baseline is reset so the next commit does not copy rows again from the same CID.
            lastCid = -1;
        }

    }
}
