/*
 * Splits order slips that have no supplier across the suppliers listed in the split master.
 * DenpBunkatu copies the qualifying slip rows into a work table and hands it to BunkatuTempWork.
 * BunkatuTempWork ranks the master rows per CODE and builds a second work table with one row per
 * slip and supplier. It then divides the original quantity by ratio, rounds to whole lots, caps by
 * a maximum and adjusts rows so each slip's total moves back toward its original quantity. The
 * split rows replace their source rows in the work table, after which DenpBunkatu runs the
 * renumber and append routines in that order. Progress, cancel and errors go through the shared
 * counter, log and error objects.
 */
using AlneNix;
using OrderEntry;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace OrderEntry
{
    public partial class SlipProcessor
    {
        /// <summary>
        /// Returns 0 when no supplier-less row matches a master row, -2 when the user cancels at a
        /// counter step, -1 on a failed step, an exception or a duplicate supplier match, and
        /// otherwise the number of split rows left with a nonzero quantity. TempWorkTbl is
        /// rewritten in place. MakeByUnderLotMethod picks floor rounding with the remainder on the
        /// first-ranked supplier; otherwise ceiling rounding with iterative trimming is used.
        /// UseBMaxLotValMethod caps by the maximum rounded down to whole lots instead of the raw
        /// maximum.
        /// </summary>
        public int BunkatuTempWork(TxTable BunkatuMasterTbl, string TempWorkTbl, string DateField, string VolField, bool CreateAsPermanentTbl, bool DeleteTblAfterWork, bool MakeByUnderLotMethod = false, bool UseBMaxLotValMethod = false, bool IncludeValIsTAISHOU = false)
        {
            // Local aliases for the two condition builders. The first returns the SQL condition
            // that pairs a master row with a work row, given the date and volume field names, the
            // two table aliases and the TAISHOU flag; it is rebuilt with different aliases in each
            // join below. The second returns the restriction on master rows for the given alias.
            Func<TxTable, string, string, string, string, bool, string> MakeBunkJokenStr = BuildPeriodCondition;
            Func<TxTable, string, string> RelatedBunkTblIsBidRestrict = BuildBkubuCondition;

            int ret;
            string WSQL;
            string SQL;
            string TempBunkTbl;
            string TempWorkTbl2;
            var tName = default(HsFcTable);
            string ZenFields;
            string[] AFields = new string[501];
            string[] AZenFields = new string[501];
            string ZenFields2;
            ret = 0;

            TempWorkTbl2 = "TDENPWB";
            // The working names come from MentTmpTblName and are also passed by ref to the create
            // calls, which may change them, so later SQL and the drops must use these variables
            // rather than the literals.
            TempWorkTbl2 = Database.Ddl.TempTable.MentTmpTblName(TempWorkTbl2);
            TempBunkTbl = "TBUNK";
            TempBunkTbl = Database.Ddl.TempTable.MentTmpTblName(TempBunkTbl);
            try
            {
                // Precheck that counts work rows whose VENDOR passes the IsNull test and that
                // match at least one master row. A count of zero returns 0 before any table is
                // created.
                WSQL = "Select Count( * ) From " + AppStartup.BunkTbl + " b," + TempWorkTbl + " tw Where (" + MakeBunkJokenStr(BunkatuMasterTbl, DateField, VolField, "b", "tw", IncludeValIsTAISHOU) + ") and " + Database.IsNull("tw.VENDOR");
                if (Database.GetInt(WSQL) <= 0)
                {
                    ret = 0;
                    return ret;
                }
                string MSG = "";
                // Message ids depend on whether the master is the forecast or the slip table; for
                // any other table MSG keeps its previous value, here the empty string.
                if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                {
                    MSG = MessageTranslator.TransMsg(20712);
                }
                else if (BunkatuMasterTbl.TableName == AppStartup.Teigi.Denp.TableName)
                {
                    MSG = MessageTranslator.TransMsg(4504);
                }
                AppStartup.Counter.CMsg(MSG);

                if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                {
                    MSG = MessageTranslator.TransMsg(21097);
                }
                else if (BunkatuMasterTbl.TableName == AppStartup.Teigi.Denp.TableName)
                {
                    MSG = MessageTranslator.TransMsg(21098);
                }
                AppStartup.Log.Write(1, MSG);
                AppGlobals.LogWritten = false;

                AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(21099));
                // Cancel checks between steps return -2; those before the inner try also skip the
                // closing log entry and the drops in the inner finally.
                if (AppStartup.Counter.Canceled)
                {
                    ret = -2;
                    return ret;
                }
                AppStartup.Counter.Count();

                // Builds the ranked master copy. TEMPBID counts the master rows of the same CODE
                // whose concatenated key (CODE, 99/(BKUBU+1) as two characters, CJYUN, VENDOR
                // padded to CodeLen, SDATE, EDATE) sorts at or below this row's key. That makes it
                // a 1-based rank within CODE, and rows with equal keys share a rank. BKUBU 0 gives
                // 99 and BKUBU 1 a term starting 49, so a BKUBU 1 row ranks before a BKUBU 0 row
                // of the same CODE. Lower ranks later decide which master row a supplier uses and
                // which row takes the rounding gap.
                WSQL = "Select (Select Count( * ) From " + AppStartup.BunkTbl + " bcount Where " + RelatedBunkTblIsBidRestrict(BunkatuMasterTbl, "bcount") + " and b.CODE=bcount.CODE and (bcount.CODE" + Database.SQL.Joint() + Database.SQL.Cast("99/(bcount.BKUBU+1)", "Char(2)") + Database.SQL.Joint() + Database.SQL.Cast("bcount.CJYUN", "Char(5)") + Database.SQL.Joint() + Database.SQL.Cast("bcount.VENDOR", "Char(" + settings.CodeLen.ToString() + ")") + Database.SQL.Joint() + "bcount.SDATE" + Database.SQL.Joint() + "bcount.EDATE)<=(b.CODE" + Database.SQL.Joint() + Database.SQL.Cast("99/(b.BKUBU+1)", "Char(2)") + Database.SQL.Joint() + Database.SQL.Cast("b.CJYUN", "Char(5)") + Database.SQL.Joint() + Database.SQL.Cast("b.VENDOR", "Char(" + settings.CodeLen.ToString() + ")") + Database.SQL.Joint() + "b.SDATE" + Database.SQL.Joint() + "b.EDATE)) as TEMPBID,b.* From " + AppStartup.BunkTbl + " b Where " + RelatedBunkTblIsBidRestrict(BunkatuMasterTbl, "b");
                if (!Database.Ddl.TempTable.CreateTempTableFromSubQuery(ref TempBunkTbl, WSQL, new List<string>(), CreateAsPermanentTbl))
                {
                    AppStartup.Err.Log(MessageTranslator.TransMsg(21100));
                    ret = -1;
                    return ret;
                }

                if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                {
                    MSG = MessageTranslator.TransMsg(20716);
                }
                else if (BunkatuMasterTbl.TableName == AppStartup.Teigi.Denp.TableName)
                {
                    MSG = MessageTranslator.TransMsg(21101);
                }
                AppStartup.Counter.CMsg2(MSG);
                if (AppStartup.Counter.Canceled)
                {
                    ret = -2;
                    return ret;
                }
                // Where 1=2 creates an empty table with every work column plus the split columns;
                // the six quantity columns are taken from VolField so they share its type.
                WSQL = "Select tw.*,tb.CJYUN as B_CJYUN,tb.TEMPBID,tb.BRITU as B_BRITU,tb.BRITU as BUNBOBRITU,tb.LOTS as B_LOTS,tb.BMAX as B_BMAX,tw." + VolField + " as ORGRCVOL,tw." + VolField + " as BUNKRCVOL,tw." + VolField + " as BUNKLOTVOL,tw." + VolField + " as MAXLOTVOL,tw." + VolField + " as SUMKVOL,tw." + VolField + " as TYOUSEIVOL From " + TempWorkTbl + " tw," + TempBunkTbl + " tb Where 1=2";
                if (!Database.Ddl.TempTable.CreateTempTableFromSubQuery(ref TempWorkTbl2, WSQL, new List<string>(), CreateAsPermanentTbl))
                {
                    if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                    {
                        MSG = MessageTranslator.TransMsg(20717);
                    }
                    else if (BunkatuMasterTbl.TableName == AppStartup.Teigi.Denp.TableName)
                    {
                        MSG = MessageTranslator.TransMsg(21102);
                    }
                    AppStartup.Log.Write(1, MSG);
                    ret = -1;
                    return ret;
                }
                AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(20718));
                if (AppStartup.Counter.Canceled)
                {
                    ret = -2;
                    return ret;
                }
                AppStartup.Counter.Count();
                try
                {
                    tName = new HsFcTable();
                    tName.tName = TempWorkTbl;
                    try
                    {
                        // Rejects ambiguous setups. A work row is listed when, for the same CODE,
                        // BUMO, NEXTBUMO and date, the same supplier matches through more than one
                        // work and master row pair. Every such row is logged and the method
                        // returns -1 before anything is inserted.
                        WSQL = "Select  tw.CODE,tw.BUMO,tw.NEXTBUMO,tw." + DateField + ",tw." + VolField + ",tb.VENDOR,tb.BKUBU,tb.SDATE,tb.EDATE,tb.TAISHOU,tb.BMAX From " + TempWorkTbl + " tw," + TempBunkTbl + " tb Where (" + MakeBunkJokenStr(BunkatuMasterTbl, DateField, VolField, "tb", "tw", IncludeValIsTAISHOU) + ") and 1<(Select  Count(tb2.VENDOR)  From " + TempWorkTbl + " tw2," + TempBunkTbl + " tb2 Where (" + MakeBunkJokenStr(BunkatuMasterTbl, DateField, VolField, "tb2", "tw2", IncludeValIsTAISHOU) + ")  and tw.CODE=tw2.CODE and tw.BUMO=tw2.BUMO and tw.NEXTBUMO=tw2.NEXTBUMO and tw." + DateField + "=tw2." + DateField + " and tb.VENDOR=tb2.VENDOR)";
                        if (tName.GetSQL(WSQL))
                        {
                            if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                            {
                                MSG = MessageTranslator.TransMsg(21103);
                            }
                            else if (BunkatuMasterTbl.TableName == AppStartup.Teigi.Denp.TableName)
                            {
                                MSG = MessageTranslator.TransMsg(21104);
                            }
                            AppStartup.Err.Log(MSG);
                            do
                            {
                                if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                                {
                                    MSG = MessageTranslator.TransMsg(21105) + tName.Code + MessageTranslator.TransMsg(145) + tName.Bumo + MessageTranslator.TransMsg(13128) + tName.NextBumo + MessageTranslator.TransMsg(113) + tName.GetStr(DateField) + MessageTranslator.TransMsg(15) + tName.GetStr(VolField) + MessageTranslator.TransMsg(21106) + tName.Vendor + MessageTranslator.TransMsg(21107) + tName.SegmentCode.ToString() + MessageTranslator.TransMsg(21108) + tName.SDate + MessageTranslator.TransMsg(21109) + tName.EDate + MessageTranslator.TransMsg(21110) + Ui.ConvS(tName.Taishou) + MessageTranslator.TransMsg(21111) + Ui.ConvS(tName.BMax);
                                }
                                else if (BunkatuMasterTbl.TableName == AppStartup.Teigi.Denp.TableName)
                                {
                                    MSG = MessageTranslator.TransMsg(21112) + tName.Code + MessageTranslator.TransMsg(145) + tName.Bumo + MessageTranslator.TransMsg(13128) + tName.NextBumo + MessageTranslator.TransMsg(113) + tName.GetStr( DateField) + MessageTranslator.TransMsg(15) + tName.GetStr(VolField) + MessageTranslator.TransMsg(21106) + tName.Vendor + MessageTranslator.TransMsg(21107) + tName.SegmentCode.ToString() + MessageTranslator.TransMsg(21108) + tName.SDate + MessageTranslator.TransMsg(21109) + tName.EDate + MessageTranslator.TransMsg(21110) + Ui.ConvS(tName.Taishou) + MessageTranslator.TransMsg(21111) + Ui.ConvS(tName.BMax);
                                }
                                AppStartup.Err.Log(MSG);
                            } while (tName.Next());
                            ret = -1;
                            return ret;
                        }
                    }
                    finally
                    {
                        // Freed in the finally so the reader is released whether or not duplicates
                        // were found.
                        tName.Free();
                    }
                    // The work table's real columns drive both the insert column list and the
                    // select list. In the select copy each column gets the tw. prefix. VENDOR then
                    // comes from the master row and VENDORNAME from the section table's BNAME,
                    // while the quantity, INPUTDATE and INPUTUSER are blanked.
                    ZenFields = Ui.RealFieldName(TempWorkTbl);
                    Ui.SetElementOfArrayCutAtKugiri(ZenFields, ",", ref AFields);
                    Ui.CopyArray(ref AZenFields, AFields);
                    Ui.AddStrOnArray(ref AZenFields, "tw.");
                    Ui.ReplaseStrArray(ref AZenFields, "tw.VENDOR", "tb.VENDOR", true, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
                    Ui.ReplaseStrArray(ref AZenFields, "tw.VENDORNAME", "s.BNAME as VENDORNAME", true, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
                    Ui.ReplaseStrArray(ref AZenFields, "tw." + VolField, "0 as " + VolField, true, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
                    Ui.ReplaseStrArray(ref AZenFields, "tw.INPUTDATE", "0 as INPUTDATE", true, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
                    Ui.ReplaseStrArray(ref AZenFields, "tw.INPUTUSER", Database.QuoteValue("") + " as INPUTUSER", true, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
                    ZenFields2 = Ui.ArrayStrToStr(AZenFields, ",");
                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(20720));
                    if (AppStartup.Counter.Canceled)
                    {
                        ret = -2;
                        return ret;
                    }
                    AppStartup.Counter.Count();
                    // Inserts one row per supplier-less work row and supplier. When a supplier
                    // matches the work row through several master rows, only the one with the
                    // lowest TEMPBID is used, and a supplier with no BUMO row in the section table
                    // is dropped by the join. LOTS 0 becomes 1 so the lot divisions below never
                    // divide by zero. ORGRCVOL keeps the original quantity; the quantity and the
                    // other split columns start at 0.
                    SQL = "Insert Into " + TempWorkTbl2 + " (" + ZenFields + ",B_CJYUN,TEMPBID,B_BRITU,BUNBOBRITU,B_LOTS,B_BMAX,ORGRCVOL,BUNKRCVOL,BUNKLOTVOL,MAXLOTVOL,SUMKVOL,TYOUSEIVOL)\r\n Select  " + ZenFields2 + ",tb.CJYUN,tb.TEMPBID,tb.BRITU,0 as BUNBOBRITU," + Database.SQL.Case("" , " when tb.LOTS=0 then 1","tb.LOTS") + ",tb.BMAX,tw." + VolField + " as ORGRCVOL,0 as BUNKRCVOL,0 as BUNKLOTVOL,0 as MAXLOTVOL,0 as SUMKVOL,0 as TYOUSEIVOL\r\n From " + TempWorkTbl + " tw," + TempBunkTbl + " tb," + AppStartup.SectTbl + " s\r\n Where (" + MakeBunkJokenStr(BunkatuMasterTbl, DateField, VolField, "tb", "tw", IncludeValIsTAISHOU) + ") and tb.TEMPBID=(Select MIN(tb2.TEMPBID) From " + TempBunkTbl + " tb2 Where tb.VENDOR=tb2.VENDOR and (" + MakeBunkJokenStr(BunkatuMasterTbl, DateField, VolField, "tb2", "tw", IncludeValIsTAISHOU) + ")) and tb.VENDOR=s.BUMO and " + Database.IsNull("tw.VENDOR");
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }


                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(20721));
                    if (AppStartup.Counter.Canceled)
                    {
                        ret = -2;
                        return ret;
                    }
                    AppStartup.Counter.Count();
                    // BUNBOBRITU is the sum of ratios across all suppliers of the same slip. A sum
                    // of 0 becomes the supplier count so the share division below stays defined.
                    SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(BUNBOBRITU)", "Select " + Database.SQL.Case("Case SUM(twb.B_BRITU)", new List<string>{ "When 0 then COUNT(*)"}, "Else SUM(twb.B_BRITU) End") + " as BUNBOBRITU From " + TempWorkTbl2 + " twb", "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb." + DateField + "=twb." + DateField + ")");
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }


                    // Runs after the sum, so the sum still sees true zeros. A zero ratio is then
                    // treated as 1 per row. With all ratios at 0, each share is 1/N of the
                    // original quantity, N being the supplier count.
                    SQL = "Update " + TempWorkTbl2 + " set B_BRITU = ( case when( B_BRITU = 0 ) then (1) else (B_BRITU) END )";
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }
                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(20723));
                    if (AppStartup.Counter.Canceled)
                    {
                        ret = -2;
                        return ret;
                    }
                    AppStartup.Counter.Count();
                    // Splits each row's share and rounds it to whole lots. Example with ORGRCVOL
                    // 100, ratios 1 and 2 (BUNBOBRITU 3), LOTS 10 and fractional division: shares
                    // 33.3 and 66.7 give BUNKLOTVOL 30 and 60 by floor here, or 40 and 70 by
                    // ceiling in the other branch. MAXLOTVOL is BMAX rounded down to whole lots,
                    // so BMAX 25 gives 20.
                    if (MakeByUnderLotMethod)
                    {
                        SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(BUNKRCVOL,BUNKLOTVOL,MAXLOTVOL)", "Select (twb.B_BRITU/twb.BUNBOBRITU)*twb.ORGRCVOL," + Database.SQL.Func.Floor("((twb.B_BRITU/twb.BUNBOBRITU)*twb.ORGRCVOL)/twb.B_LOTS") + "*twb.B_LOTS," + Database.SQL.Func.Floor("twb.B_BMAX/twb.B_LOTS") + "*twb.B_LOTS From " + TempWorkTbl2 + " twb", "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb.VENDOR=twb.VENDOR and utwb." + DateField + "=twb." + DateField + ")");
                        if (0 > Database.ExeSQLNoInputDate(SQL))
                        {
                            ret = -1;
                            return ret;
                        }
                    }
                    else
                    {
                        // Ceiling rounding can push the slip total above the original quantity;
                        // the loop in the ceiling branch further down trims it back.
                        SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(BUNKRCVOL,BUNKLOTVOL,MAXLOTVOL)", "Select (twb.B_BRITU/twb.BUNBOBRITU)*twb.ORGRCVOL," + Database.SQL.Func.Ceil("((twb.B_BRITU/twb.BUNBOBRITU)*twb.ORGRCVOL)/twb.B_LOTS") + "*twb.B_LOTS," + Database.SQL.Func.Floor("twb.B_BMAX/twb.B_LOTS") + "*twb.B_LOTS From " + TempWorkTbl2 + " twb", "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb.VENDOR=twb.VENDOR and utwb." + DateField + "=twb." + DateField + ")");
                        if (0 > Database.ExeSQLNoInputDate(SQL))
                        {
                            ret = -1;
                            return ret;
                        }
                    }
                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(20724));
                    if (AppStartup.Counter.Canceled)
                    {
                        ret = -2;
                        return ret;
                    }
                    AppStartup.Counter.Count();
                    // Sets the quantity to the lot-rounded share, capped only when the cap is
                    // positive and smaller. With BUNKLOTVOL 70 and BMAX 25 this branch gives 20
                    // (MAXLOTVOL) and the other gives 25, so the raw-cap result need not be a
                    // whole number of lots. A cap of 0 means no limit.
                    if (UseBMaxLotValMethod)
                    {
                        SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(" + VolField + ")", "Select " + Database.SQL.Case("Case " , new List<string>{"when (0<twb.MAXLOTVOL and twb.MAXLOTVOL<twb.BUNKLOTVOL) then twb.MAXLOTVOL" }, "Else twb.BUNKLOTVOL End") + " From " + TempWorkTbl2 + " twb", "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb.VENDOR=twb.VENDOR and utwb." + DateField + "=twb." + DateField + ")");
                        if (0 > Database.ExeSQLNoInputDate(SQL))
                        {
                            ret = -1;
                            return ret;
                        }
                    }
                    else
                    {
                        SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(" + VolField + ")", "Select " + Database.SQL.Case("Case ", new List<string> { "when (0<twb.B_BMAX and twb.B_BMAX<twb.BUNKLOTVOL) then twb.B_BMAX" }, "Else twb.BUNKLOTVOL End") + " From " + TempWorkTbl2 + " twb", "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb.VENDOR=twb.VENDOR and utwb." + DateField + "=twb." + DateField + ")");
                        if (0 > Database.ExeSQLNoInputDate(SQL))
                        {
                            ret = -1;
                            return ret;
                        }
                    }
                    // SUMKVOL holds the capped total per slip key, summed across suppliers; only
                    // the floor branch below reads it.
                    SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(SUMKVOL)", "Select SUM(" + VolField + ") as SUMKVOL From " + TempWorkTbl2 + " sumtwb Group By CODE,BUMO,NEXTBUMO," + DateField, "(utwb.CODE=sumtwb.CODE and utwb.BUMO=sumtwb.BUMO and utwb.NEXTBUMO=sumtwb.NEXTBUMO and utwb." + DateField + "=sumtwb." + DateField + ")");
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }

                    string SWSQL;
                    string KakureWSQL;
                    int SKazu;
                    if (MakeByUnderLotMethod)
                    {
                        AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(21113));
                        if (AppStartup.Counter.Canceled)
                        {
                            ret = -2;
                            return ret;
                        }
                        AppStartup.Counter.Count();
                        // Floor branch: the whole gap between the original quantity and the capped
                        // total goes to the lowest-TEMPBID row of each slip. Continuing the
                        // example, 100-(30+60)=10 lands on the first-ranked supplier, giving 40
                        // and 60.
                        SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(TYOUSEIVOL)", "Select twb.ORGRCVOL-twb.SUMKVOL From " + TempWorkTbl2 + " twb", "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb.VENDOR=twb.VENDOR and utwb." + DateField + "=twb." + DateField + ")", "utwb.TEMPBID=(Select Min(twb2.TEMPBID) From " + TempWorkTbl2 + " twb2 Where utwb.CODE=twb2.CODE and utwb.BUMO=twb2.BUMO and utwb.NEXTBUMO=twb2.NEXTBUMO and utwb." + DateField + "=twb2." + DateField + ")");
                        if (0 > Database.ExeSQLNoInputDate(SQL))
                        {
                            ret = -1;
                            return ret;
                        }
                    }

                    else
                    {

                        AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(21113));
                        if (AppStartup.Counter.Canceled)
                        {
                            ret = -2;
                            return ret;
                        }
                        AppStartup.Counter.Count();
                        // SWSQL totals the current quantity and adjustment per slip key.
                        // KakureWSQL picks, per slip key, the lowest-TEMPBID row whose adjustment
                        // is still 0.
                        SWSQL = "Select CODE,BUMO,NEXTBUMO," + DateField + ",SUM(" + VolField + ") as SUMRCVOL,SUM(TYOUSEIVOL) as SUMTYOUSEIVOL From " + TempWorkTbl2 + " Group By CODE,BUMO,NEXTBUMO," + DateField;
                        KakureWSQL = "Select *  From " + TempWorkTbl2 + " twb Where twb.TYOUSEIVOL=0 and twb.TEMPBID=(Select Min(twb2.TEMPBID) From " + TempWorkTbl2 + " twb2 Where twb2.TYOUSEIVOL=0 and twb.CODE=twb2.CODE and twb.BUMO=twb2.BUMO and twb.NEXTBUMO=twb2.NEXTBUMO and twb." + DateField + "=twb2." + DateField + ")";
                        // Each pass gives the chosen row the gap ORGRCVOL-(quantity
                        // total+adjustment total), clamped to minus its own quantity so the row
                        // cannot go below 0. A row that takes a nonzero adjustment leaves
                        // KakureWSQL, so the next pass moves to the next rank, and the loop ends
                        // when no chosen row has a gap passing the NotEqOrNull test. Example: 40
                        // and 70 against 100 give a gap of -10 on the first row, then 0. With 5
                        // and 70 against 50, the first row is held at -5 and the second pass gives
                        // -20 to the second row.
                        do
                        {
                            SQL = "Select Count( * ) From (" + KakureWSQL + ") stwb,(" + SWSQL + ") sumtwb Where stwb.CODE=sumtwb.CODE and stwb.BUMO=sumtwb.BUMO and stwb.NEXTBUMO=sumtwb.NEXTBUMO and stwb." + DateField + "=sumtwb." + DateField + " and " + Database.NotEqOrNull("(stwb.ORGRCVOL-(sumtwb.SUMRCVOL+sumtwb.SUMTYOUSEIVOL))", "0");
                            SKazu = Database.GetInt(SQL);
                            if (0 < SKazu)
                            {
                                SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(TYOUSEIVOL)", "Select " + Database.SQL.Case("Case" , new List<string>{ "When (stwb." + VolField + "+(stwb.ORGRCVOL-(sumtwb.SUMRCVOL+sumtwb.SUMTYOUSEIVOL)))<0 then -stwb." + VolField},"Else (stwb.ORGRCVOL-(sumtwb.SUMRCVOL+sumtwb.SUMTYOUSEIVOL)) End" )+ " as TYOUSEIVOL From (" + KakureWSQL + ") stwb,(" + SWSQL + ") sumtwb Where stwb.CODE=sumtwb.CODE and stwb.BUMO=sumtwb.BUMO and stwb.NEXTBUMO=sumtwb.NEXTBUMO and stwb." + DateField + "=sumtwb." + DateField, "(utwb.CODE=stwb.CODE and utwb.BUMO=stwb.BUMO and utwb.NEXTBUMO=stwb.NEXTBUMO and utwb.VENDOR=stwb.VENDOR and utwb." + DateField + "=stwb." + DateField + ")");
                                if (0 > Database.ExeSQLNoInputDate(SQL))
                                {
                                    ret = -1;
                                    return ret;
                                }
                            }
                        } while (SKazu != 0);
                    }
                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(21114));
                    if (AppStartup.Counter.Canceled)
                    {
                        ret = -2;
                        return ret;
                    }
                    AppStartup.Counter.Count();
                    // Applies the adjustment to the quantity only on rows whose TYOUSEIVOL passes
                    // the ledger database's NotEqOrNull test against 0; if that helper returns
                    // null, no extra filter is passed.
                    SQL = Database.SQL.Query.UpdateBySubQuery("Update " + TempWorkTbl2 + " utwb", "Set(" + VolField + ")", "Select twb." + VolField + "+twb.TYOUSEIVOL From " + TempWorkTbl2 + " twb",
                        "(utwb.CODE=twb.CODE and utwb.BUMO=twb.BUMO and utwb.NEXTBUMO=twb.NEXTBUMO and utwb.VENDOR=twb.VENDOR and utwb." + DateField + "=twb." + DateField + ")",
                        AppStartup.LedgerDb.NotEqOrNull("utwb.TYOUSEIVOL", "0") ?? "");
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }

                    if (BunkatuMasterTbl.TableName == AppStartup.Teigi.HsForecast.TableName)
                    {
                        // For forecasts the rank is copied into CJYUN; this update's result is not
                        // checked, so the method continues either way.
                        SQL = "Update " + TempWorkTbl2 + " Set CJYUN=TEMPBID";
                        Database.ExeSQLNoInputDate(SQL);
                    }
                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(20727));
                    if (AppStartup.Counter.Canceled)
                    {
                        ret = -2;
                        return ret;
                    }
                    AppStartup.Counter.Count();
                    // Replace step: every work row whose slip key has at least one split row with
                    // a nonzero quantity is deleted, then those nonzero split rows are inserted
                    // with the original column list. A slip whose split rows all came out 0 keeps
                    // its original row, and zero-quantity split rows are never copied back.
                    SQL = Database.SQL.Query.ReMakeDeleteStr("Delete From " + TempWorkTbl + " tw Where Exists(Select * From " + TempWorkTbl2 + " twb Where tw.CODE=twb.CODE and tw.BUMO=twb.BUMO and tw.NEXTBUMO=twb.NEXTBUMO and tw." + DateField + "=twb." + DateField + " and " + Database.NotEqOrNull("0", "twb." + VolField) + ")");
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }
                    SQL = "Insert Into " + TempWorkTbl + " (" + ZenFields + ") Select " + ZenFields + " From " + TempWorkTbl2 + " twb Where " + Database.NotEqOrNull("0", "twb." + VolField);
                    if (0 > Database.ExeSQLNoInputDate(SQL))
                    {
                        ret = -1;
                        return ret;
                    }
                    // The count uses the same nonzero test as the insert, so it equals the number
                    // of rows just copied back.
                    ret = Database.GetInt("Select Count( * ) From " + TempWorkTbl2 + " Where " + Database.NotEqOrNull("0", VolField));
                }
                finally
                {
                    // Drops happen only when DeleteTblAfterWork is set; the closing log entry is
                    // written on every exit from the inner try.
                    if (DeleteTblAfterWork)
                    {
                        Database.Ddl.TempTable.Drop(TempBunkTbl);
                        Database.Ddl.TempTable.Drop(TempWorkTbl2);
                    }
                    AppStartup.Log.End(MessageTranslator.TransMsg(20728), false);
                }
            }
            catch
            {
                // Any exception becomes -1; returns inside the try keep their own codes.
                ret = -1;
            }
            finally
            {
                // Runs on every exit, including the early return of 0.
                SharedState.ErrF.Return(null);
            }
            return ret;

        }

        /// <summary>
        /// Splits the supplier-less slips selected by EMA 0 or 1, DOSEIBAN 0 or 1 and WhereSQL.
        /// WhereSQL is appended directly after the fixed conditions, so it must be empty or start
        /// with a connector such as and. Returns true when nothing qualifies or every step
        /// succeeds, and false on the first negative result. An empty selection returns before the
        /// counter, the lock or any message.
        /// </summary>
        public bool DenpBunkatu(string WhereSQL, bool NoMsg = false)
        {
            // The renumber and append routines are bound to local delegates and run after the
            // split, in that order, on the same work table.
            Func<string, int> TempWorkDataFromTDenpGet = RenumberTable;
            Func<string, int> UpdateDenpKVIs0Get = AppendToDenp;
            string SQL;
            string WorkTbl = "TDENPW";
            bool MakePermanentTbl = false;
            bool DeleteTempTbl = true;
            int Kazu = 0;
            // In debug mode the work tables are created as permanent and never dropped, and the
            // same two flags are passed on to BunkatuTempWork.
            if (AppStartup.Network.DebugMode)
            {
                MakePermanentTbl = true;
                DeleteTempTbl = false;
            }
            SQL = "Select * From " + AppStartup.DenpTbl + " Where EMA in (0,1) and " + Database.IsNull("VENDOR") + " and DOSEIBAN in(0,1) " + WhereSQL;
            if (Database.GetInt(Database.SQL.ReMakeTargetCountStr(SQL)) <= 0)
            {
                return true;
            }
            AppStartup.Counter.Start(MessageTranslator.TransMsg(29940), 15, "", true);
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(29941));
            try
            {
                // The last-ID lock on the slip table is held through the split, renumber and
                // append steps and released in the finally on every exit after this point.
                Ids.CanLockContLastID(AppStartup.DenpTbl);
                if (!Database.Ddl.TempTable.CreateTempTableFromSubQuery(ref WorkTbl, SQL, new List<string>(), MakePermanentTbl))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(29942));
                    return false;
                }
                // Passes the slip master with NDATE and KVOL as the date and quantity fields,
                // ceiling rounding with the raw maximum cap, and the TAISHOU flag set. A result of
                // 0 still continues to the later steps.
                Kazu = BunkatuTempWork( Database.teigi.Denp, WorkTbl, "NDATE", "KVOL", MakePermanentTbl, DeleteTempTbl, false, false, true);
                if (Kazu < 0) return false;
                Kazu = TempWorkDataFromTDenpGet(WorkTbl);
                if (Kazu < 0) return false;
                Kazu = UpdateDenpKVIs0Get(WorkTbl);
                if (Kazu < 0) return false;
                return true;
            }
            finally
            {
                Ids.UnLockContLastID(AppStartup.DenpTbl);
                if (DeleteTempTbl  )
                {
                    Database.Ddl.TempTable.Drop(WorkTbl);
                }
                // Kazu holds the result of the last step that ran, so on success the logged count
                // is the append step's result, not the split count.
                if (0 < Kazu)
                {
                    AppStartup.Log.Write(0, MessageTranslator.TransMsg(34816) + Kazu.ToString() + MessageTranslator.TransMsg(2492));
                }
                if (NoMsg==false)
                {
                    // The closing message appears on failure as well as success unless NoMsg is
                    // set.
                    Ui.MsgEnd( MessageTranslator.TransMsg(2490));
                }

            }
        }
        /// <summary>
        /// Runs the shared vendor price routine with its flag set to false.
        /// </summary>
        public bool DenpSetVendorTanka()
        {
            return _DenpSetVendorTanka(false);
        }

        public void SetMitumoriIrai()
        {
            bool MakeSlipEvenIfSlipPrice0 = settings.MakeSlipEvenIfSlipPrice0;
            bool MakeSlipEvenIfGaicPrice0 = settings.MakeSlipEvenIfGaicPrice0;

        }

    }

}
