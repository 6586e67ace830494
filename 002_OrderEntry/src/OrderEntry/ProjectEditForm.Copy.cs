/*
 * Copies the project rows under one SEIBAN/BEDA/JEDA to a new SEIBAN/BEDA inside a single
 * transaction, then moves their dates onto a working-day calendar. OnCopyClick validates the form
 * inputs and asks for confirmation before BeginTrans. It then inserts the copied rows, renumbering
 * JEDA and relinking NEXTEDA when the copy joins an existing branch. Next it shifts or recomputes
 * the dates through DateZurasi or Sons_DateSettei1, and adds a seiban row if none exists.
 * CopyChildRows recursively builds project rows from TeikTbl template rows, taking new JEDA values
 * from the shared maxJEda counter. Both methods lazily create and reuse the projCalculator field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;


namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary>
        /// Every input check and existence check below shows a message and returns before
        /// BeginTrans, so a rejected request never opens a transaction. The finally block still
        /// runs on those returns, but with succeeded false it leaves the inputs untouched.
        /// </summary>
        private void OnCopyClick(object sender, EventArgs e)
        {
            // Set true only after EndTrans, so the form inputs are cleared only when the copy has
            // been committed; a cancelled or failed copy keeps them for another try.
            var succeeded = false;
            try
            {
                // Reset on every click. In the plain-copy path this value is never replaced, so
                // the later NDATE lookup reads the copied row with JEDA 1.
                FukushaMaxJEda = 1;
                var projTbl = AppStartup.ProjTbl;
                string minPDate, newRowNDate, missingDates, bumo, orgSeiban = "", orgBEda = "0", newSeiban, newBEda, newNDate, adjustedNDate, orgJEda = "0", newJEda = "0";
                decimal orgKVol = 0, newKVol, ratio;
                bool minPDateFound, newRowDateFound, newNDateFound, updateNDate = true, seibanExists = false;
                int parsedJEda, newRowDay, targetDay, caleNo, fromDay, toDay, kahi, shiftDays;

                if (TextExtensions.isNull(EditOrgSeiban._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42686));
                    return;
                }
                if (TextExtensions.isNull(EditOrgBEda._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42687));
                    return;
                }
                if (TextExtensions.isNull(EditNewSeiban._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42688));
                    return;
                }
                if (TextExtensions.isNull(EditNewBEda._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42689));
                    return;
                }
                if (TextExtensions.isNull(EditNewNDate._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42690));
                    return;
                }
                if (TextExtensions.isNull(EditNewKVol._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42691));
                    return;
                }
                // The || chain short-circuits, so TryParse rejects non-numeric text before ConvI
                // is called; the JEDA must also be greater than zero.
                if (TextExtensions.isNull(EditNewJEda._StrVal) || !int.TryParse(EditNewJEda._StrVal, out parsedJEda) || UiMessages.ConvI(EditNewJEda._StrVal) <= 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42692));
                    return;
                }
                orgSeiban = EditOrgSeiban._StrVal;
                // The BEDA and JEDA values are kept as the string form of their ConvI result,
                // because later SQL text embeds them unquoted.
                orgBEda = UiMessages.ConvI(EditOrgBEda._StrVal).ToString();
                UiMessages.SetDateFormat(EditOrgNDate._StrVal);
                orgJEda = UiMessages.ConvI(EditOrgJEda._StrVal).ToString();
                newSeiban = EditNewSeiban._StrVal;
                newBEda = UiMessages.ConvI(EditNewBEda._StrVal).ToString();
                newNDate = UiMessages.SetDateFormat(EditNewNDate._StrVal);
                // The same formatted delivery date goes into the FukusyaAddUnitNDate field, where
                // other members of the form can read it.
                FukusyaAddUnitNDate = UiMessages.SetDateFormat(EditNewNDate._StrVal);
                newKVol = UiMessages.ConvD(EditNewKVol._StrVal);
                newJEda = EditNewJEda._StrVal;
                var BUProj = new ProjectTable();
                // The source row must exist with RBAN 0, or there is nothing to copy.
                if (!SqlHelper.ExistsSQL("select SEIBAN from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(orgSeiban) + " and BEDA=" + orgBEda + " and JEDA=" + orgJEda + " and RBAN=0"))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42693));
                    return;
                }
                // A target JEDA of 1 may be new, but a target JEDA above 1 must already exist as
                // an RBAN 0 row, because the copy is hung beneath it.
                if (UiMessages.ConvI(newJEda) > 1)
                {
                    if (!SqlHelper.ExistsSQL("select SEIBAN from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and JEDA=" + newJEda + " and RBAN=0"))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(42694) + "\r\n" + MessageTranslator.TransMsg(42020));
                        return;
                    }
                }
                // A zero new volume is refused here, because the ratio computed below would then
                // be zero.
                if (newKVol == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(43007));
                    return;
                }
                // The source volume is read from the top row (NEXTEDA 0, RBAN 0), excluding
                // ITEMKUBU 5. A zero result is refused because it is the divisor of the ratio.
                orgKVol = SqlHelper.GetDcm("select KVOL from " + projTbl + " where SEIBAN=" + SqlHelper.QuoteValue(orgSeiban) + " and BEDA=" + orgBEda + " and NEXTEDA=0 and RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5"));
                if (orgKVol == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(20574));
                    return;
                }
                // Example: source volume 40 and new volume 100 give a ratio of 2.5, which is
                // passed on to DateZurasi or Sons_DateSettei1.
                ratio = newKVol / orgKVol;         // 新旧比率
                var note = "";
                // In mode index 0 the extra note text is appended to whichever confirmation is
                // shown.
                if (modeComboBox.SelectedIndex == 0)
                {
                    note = "\r\n\r\n" + MessageTranslator.TransMsg(20575) + "\r\n" + MessageTranslator.TransMsg(20576) + "\r\n" + MessageTranslator.TransMsg(20577);
                }
                // When the target SEIBAN/BEDA already has rows and the target JEDA row exists, the
                // new NDATE is compared as a string with CalcMaeKouteiNDate for the source CODE. A
                // later date is refused. This ordering holds only while both strings share the
                // same fixed date format.
                if (SqlHelper.ExistsSQL("select SEIBAN from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda))
                {
                    if (BUProj.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(EditNewSeiban._StrVal) + " and BEDA=" + newBEda + " and JEDA=" + newJEda + " and RBAN=0", false))
                    {
                        var OrgCode = SqlHelper.GetStr("select CODE from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(EditOrgSeiban._StrVal) + " and BEDA=" + orgBEda + " and JEDA=" + orgJEda + " and RBAN=0");
                        var maeKouteiNDateData = CalcMaeKouteiNDate(OrgCode, BUProj);
                        if (newNDate.CompareTo(maeKouteiNDateData) > 0)
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(54713));
                            return;
                        }
                    }
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(18799) + "\r\n" + MessageTranslator.TransMsg(42695) + note))
                    {
                        return;
                    }
                    // Remembered so that the plain-copy branch is skipped and the top copied row
                    // is linked under the target JEDA instead of NEXTEDA 0.
                    seibanExists = true;
                }
                else
                {
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(18799) + note))
                    {
                        return;
                    }
                }
                // From here to EndTrans, every write is inside one transaction. An exception lands
                // in the catch block, which calls RBTransErr with the same caption.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(6846));
                // Loads the target row keyed by new SEIBAN, BEDA, JEDA and RBAN 0. The fourth
                // argument of the check is true only when the SEIBAN/BEDA is new.
                BUProj.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(newSeiban, UiMessages.ConvI(newBEda), UiMessages.ConvI(newJEda), 0, ""), false);
                if (projCalculator == null)
                {
                    projCalculator = new AllocationManager(SystemSettings);
                }
                projCalculator.CheckOyaProjJissekiAri(BUProj, BUProj.All, !seibanExists, true, false, newKVol, true);
                // Fld starts as the full column list of the project table. Each ReplaceOnce swaps
                // the first matching name for a literal, so "insert … select Fld" copies every
                // column except the overridden ones. The result depends on the column name being
                // the first match in the list.
                var Fld = TextExtensions.CommaText(AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetFieldNameList);
                Fld = TextExtensions.ReplaceOnce(Fld, "SEIBAN", SqlHelper.QuoteValue(newSeiban) + " as SEIBAN");
                Fld = TextExtensions.ReplaceOnce(Fld, "BEDA", newBEda + " as BEDA");
                Fld = TextExtensions.ReplaceOnce(Fld, "PSTATUS", "0 as PSTATUS");
                Fld = TextExtensions.ReplaceOnce(Fld, "KAHI", GetKahi().ToString() + " as KAHI");
                // Plain copy: both JEDA values are empty or at most 1 and the target SEIBAN/BEDA
                // is new. Every RBAN 0 row with KVOL above 0 is copied with its JEDA and NEXTEDA
                // unchanged, so no renumbering is needed.
                if ((TextExtensions.isNull(orgJEda) || UiMessages.ConvI(orgJEda) <= 1) && (TextExtensions.isNull(newJEda) || UiMessages.ConvI(newJEda) <= 1) && seibanExists == false)
                {
                    //新規分納なので、工程情報はシフト処理をしない
                    SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.ProjTbl + " select " + Fld + " from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(orgSeiban) + " and BEDA=" + orgBEda + " and RBAN=0 and KVOL>0");
                }
                else
                {
                    // lastundSaki becomes the NEXTEDA of the top copied row. It is the target JEDA
                    // when joining an existing SEIBAN/BEDA, and 0 when the SEIBAN/BEDA is new.
                    var lastundSaki = newJEda;
                    if (!seibanExists)
                    {
                        lastundSaki = "0";
                    }
                    // An empty BEDA would leave gaps in the SQL text, so it falls back to 0.
                    if (TextExtensions.isNull(orgBEda))
                    {
                        orgBEda = "0";
                    }
                    // Builds the family query pieces for the source row. FamilyStr1 is placed in
                    // front of the insert statement, and FamilyStr2 adds the source that the FROM
                    // clause names as saiki.
                    MainDh.SetFamilyProje(orgSeiban, orgBEda, orgJEda);
                    MainDh.WithActStr = MainDh.FamilyStr1;
                    MainDh.FromActStr += MainDh.FamilyStr2;
                    var str1 = "";
                    var str2 = "";
                    var whereOrg = MainDh.WhereOrgStr;
                    var str3 = "";
                    var str4 = "";

                    // PrepareSQL receives whereOrg by ref and may rewrite it before it becomes the
                    // WHERE text.
                    MainDh.OwnerFrm.PrepareSQL(MainDh, ref str1, ref str2, ref whereOrg, ref str3, ref str4);
                    MainDh.WhereActStr = "where " + whereOrg;
                    MainDh.WhereActStr += MainDh.AddWhereAnd(MainDh.WhereActStr, MainDh.FamilyStr3);

                    // Ordering by saiki.lvl must be present, because the row numbering below
                    // follows the ORDER BY.
                    if (!MainDh.OrderByActStr.Contains("saiki.lvl"))
                    {
                        MainDh.OrderByActStr = MainDh.Inslvl(MainDh.OrderByActStr);
                    }
                    // The first copied row takes this JEDA, and the rest follow in sequence.
                    // Example: a value of 5 and three source rows give JEDA 5, 6 and 7.
                    FukushaMaxJEda = SqlHelper.GetMaxJEda1(newSeiban, UiMessages.ConvI(newBEda));
                    if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                    {
                        // row_number() starts at 1, so adding FukushaMaxJEda−1 makes the first
                        // copied row equal FukushaMaxJEda. The source JEDA is parked in RBAN so
                        // the parent links can be resolved afterwards.
                        Fld = TextExtensions.ReplaceOnce(Fld, "JEDA", "(row_number() over(order by p.SEIBAN,p.BEDA,p.NEXTEDA,p.JEDA,p.RBAN))+" + (FukushaMaxJEda - 1) + " as JEDA");
                        Fld = TextExtensions.ReplaceOnce(Fld, ",RBAN", ",JEDA as RBAN");
                        MainDh.SelectActStr = MainDh.FamilyStr1 + " insert into " + AppStartup.ProjTbl + " select " + Fld;
                        SqlHelper.ExeSQLNoInputDate(MainDh.SelectActStr + " from " + AppStartup.ProjTbl + " p,saiki " + MainDh.WhereActStr + " and p.KVOL>0" + "\r\n\r\n" + MainDh.OrderByActStr);
                        // Each copied row below the top one gets NEXTEDA set to the new JEDA of
                        // the copied row whose parked RBAN equals its old NEXTEDA. RBAN is then
                        // reset to 0. Example: source rows 1, 2 (under 1) and 3 (under 2) become
                        // 5, 6 and 7; row 6 points to 5 and row 7 points to 6.
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NEXTEDA=(select " + SqlHelper.SQL.Case("", new WhenThenPair(SqlHelper.IsNull("p.JEDA", false), "0"), "p.JEDA") + " from " + AppStartup.ProjTbl + " p" + " where p.SEIBAN=" + AppStartup.ProjTbl + ".SEIBAN and p.BEDA=" + AppStartup.ProjTbl + ".BEDA" + " and p.JEDA>" + (FukushaMaxJEda - 1) +
                                        "and p.RBAN=" + AppStartup.ProjTbl + ".NEXTEDA),RBAN=0" +
                                        " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and JEDA>" + FukushaMaxJEda);
                        // The top copied row is hung under lastundSaki, because its old parent is
                        // not part of the copy.
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NEXTEDA=" + lastundSaki + ",RBAN=0 where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and JEDA=" + FukushaMaxJEda);
                    }
                    else if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
                    {
                        // Oracle numbers rows with rownum inside a subquery, so the outer select
                        // uses the plain column list to insert the already renamed columns.
                        var CommaText = TextExtensions.CommaText(AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetFieldNameList);
                        Fld = TextExtensions.ReplaceOnce(Fld, "JEDA", "rownum+" + (FukushaMaxJEda - 1) + " as JEDA");
                        Fld = TextExtensions.ReplaceOnce(Fld, ",RBAN", ",JEDA as RBAN");
                        MainDh.SelectActStr = " insert into " + AppStartup.ProjTbl + " select " + CommaText + " from (" + MainDh.FamilyStr1 + " select " + Fld;
                        SqlHelper.ExeSQLNoInputDate(MainDh.SelectActStr + " from " + AppStartup.ProjTbl + " p,saiki " + MainDh.WhereActStr + " and p.KVOL>0) p" + "\r\n\r\n" + MainDh.OrderByActStr);
                        // Same NEXTEDA relinking and RBAN reset as the SQL Server path.
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NEXTEDA=(select " + SqlHelper.SQL.Case("", new WhenThenPair(SqlHelper.IsNull("p.JEDA", false), "0"), "p.JEDA") + " from " + AppStartup.ProjTbl + " p" +
                                        " where p.SEIBAN=" + AppStartup.ProjTbl + ".SEIBAN and p.BEDA=" + AppStartup.ProjTbl + ".BEDA" +
                                        " and p.JEDA>" + (FukushaMaxJEda - 1) +
                                        "and p.RBAN=" + AppStartup.ProjTbl + ".NEXTEDA)," +
                                        "RBAN=0" +
                                        " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and JEDA>" + FukushaMaxJEda);
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NEXTEDA=" + lastundSaki + ",RBAN=0 where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and JEDA=" + FukushaMaxJEda);

                    }
                }

                // These three dates are converted to calendar day indexes: the earliest PDATE of
                // the source rows, the NDATE of the top copied row (JEDA FukushaMaxJEda), and the
                // requested NDATE. A false flag means the date is not in the calendar.
                minPDate = SqlHelper.GetStr("select min(PDATE) from " + projTbl + " where SEIBAN=" + SqlHelper.QuoteValue(orgSeiban) + " and BEDA=" + orgBEda + " and RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5"));
                newRowNDate = SqlHelper.GetStr("select NDATE from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and JEDA=" + FukushaMaxJEda + " and RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5"));
                UiMessages.CaleFind(minPDate, -1, out minPDateFound);
                newRowDay = UiMessages.CaleFind(newRowNDate, -1, out newRowDateFound);
                targetDay = UiMessages.CaleFind(UiMessages.SetDateFormat(newNDate), -1, out newNDateFound);
                missingDates = "";
                shiftDays = 0;

                if (!minPDateFound)
                {
                    missingDates += MessageTranslator.TransMsg(33491) + minPDate + "\r\n";
                }
                if (!newRowDateFound)
                {
                    missingDates += MessageTranslator.TransMsg(42696) + newRowNDate + "\r\n";
                }
                if (!newNDateFound)
                {
                    missingDates += MessageTranslator.TransMsg(42697) + UiMessages.SetDateFormat(newNDate) + "\r\n";
                }
                // If any date is missing and the user declines, CancelProc is called. If the user
                // accepts, shiftDays stays 0, so the dates are recomputed by Sons_DateSettei1 from
                // the requested date.
                if (TextExtensions.isNotNull(missingDates))  //存在しない日付がある場合
                {
                    missingDates += MessageTranslator.TransMsg(42698);
                    if (!UiMessages.MsgDlg(missingDates))
                    {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                    }
                    adjustedNDate = newNDate;
                }
                else
                {
                    // updateNDate is cleared here and set again only when the user accepts moving
                    // the date later. The working calendar comes from the BUMO of the source row.
                    adjustedNDate = newNDate;
                    updateNDate = false;
                    bumo = SqlHelper.GetStr("select BUMO from " + projTbl + " where SEIBAN=" + SqlHelper.QuoteValue(orgSeiban) + " and BEDA=" + orgBEda + " and JEDA=" + orgJEda + " and RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5"));
                    caleNo = SqlHelper.GetCaleNo(bumo);
                    // When past dates are not allowed and the new date is before today, the date
                    // becomes today and targetDay becomes one day before the copied NDATE. The
                    // loop then sums exactly one day, and the result is negated to zero or below,
                    // so Sons_DateSettei1 runs from today.
                    if (!SystemSettings.CanInputPastDate && adjustedNDate.CompareTo(AppGlobals.Today19S) < 0)
                    {
                        targetDay = newRowDay - 1;
                        adjustedNDate = AppGlobals.Today19S;
                    }
                    else if (UiMessages.KadouJikan(UiMessages.GetCDays(caleNo, targetDay)) <= 0)
                    {
                        if (targetDay > newRowDay)
                        {
                            targetDay = UiMessages.ChokkinKadoubiFind(targetDay, caleNo, 1);
                            adjustedNDate = UiMessages.GetDate(targetDay);
                        }
                        else
                            if (SystemSettings.CanInputPastDate || adjustedNDate != AppGlobals.Today19S)
                        {
                            targetDay = UiMessages.ChokkinKadoubiFind(targetDay, caleNo, -1);
                            adjustedNDate = UiMessages.GetDate(targetDay);
                        }
                        // A changed date needs the user's choice. Cancel aborts through
                        // CancelProc. Yes on a forward move sets updateNDate; Yes on a backward
                        // move restores the requested date and its index. No keeps the adjusted
                        // date.
                        if ((newNDate) != adjustedNDate)
                        {
                            DialogButton answer;
                            answer = UiMessages.MsgDlgManual2(MessageTranslator.TransMsg(21705) + newNDate + "\r\n" + MessageTranslator.TransMsg(21706) + "\r\n" + MessageTranslator.TransMsg(21707) + adjustedNDate + MessageTranslator.TransMsg(21708), new DialogButton[]{
                                DialogButton.Yes,
                                DialogButton.No
                            });
                            if (TextExtensions.In(answer, new[] { DialogButton.Cancel }))
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                            }
                            if (answer == DialogButton.Yes)
                            {
                                if (targetDay > newRowDay)
                                {
                                    updateNDate = true;
                                }
                                else
                                {
                                    adjustedNDate = newNDate;
                                    targetDay = UiMessages.CaleFind(adjustedNDate, -1, out newNDateFound);
                                }
                            }
                        }
                    }
                    // shiftDays is the sum of the rounded GetCDays values over the half-open range
                    // between the two day indexes. Example: indexes 100 to 103 with values 1, 0
                    // and 1 give 2.
                    if (newRowDay < targetDay)
                    {
                        fromDay = newRowDay;
                        toDay = targetDay;
                    }
                    else
                    {
                        fromDay = targetDay;
                        toDay = newRowDay;
                    }
                    for (var day = fromDay; day < toDay; day++)
                    { shiftDays += UiMessages.ConvI(Math.Round(UiMessages.GetCDays(caleNo, day))); }
                }
                kahi = GetKahi();
                // The shift is negative when the requested date is earlier than the copied NDATE.
                if (newRowDay > targetDay)
                {
                    shiftDays = -shiftDays;
                }
                // Only a positive shift moves the copied dates through DateZurasi. A zero or
                // negative shift recomputes them through Sons_DateSettei1 from the adjusted date.
                if (shiftDays > 0)
                {
                    DateZurasi(newSeiban, newBEda, shiftDays, ratio, kahi);
                    //納入日の更新
                    if (updateNDate)
                    {
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set NDATE=" + SqlHelper.QuoteValue(newNDate) + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and NDATE=" + SqlHelper.QuoteValue(adjustedNDate) + " and PSTATUS in (0,2,4,42) and RBAN=0");
                        //PDATEの更新
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set PDATE=" + SqlHelper.QuoteValue(newNDate) + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and PDATE=" + SqlHelper.QuoteValue(adjustedNDate) + " and PSTATUS in (0,2,4,42) and RBAN=0");
                        //YDATE
                        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set YDATE=" + SqlHelper.QuoteValue(newNDate) + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and YDATE=" + SqlHelper.QuoteValue(adjustedNDate) + " and PSTATUS in (0,2,4,42) and RBAN=0");
                    }
                }
                else
                {
                    Sons_DateSettei1(newSeiban, UiMessages.ConvI(newBEda), adjustedNDate, 0, ratio, kahi);
                }
                // ITEMKUBU is re-derived from the head table: 1 when PROJONLY is 1 or 3, otherwise
                // 0. Only rows already at 0 or 1 are touched, matching the rule in CopyChildRows.
                SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set ITEMKUBU=(select " + SqlHelper.SQL.Case("", new WhenThenPair(" PROJONLY in(1,3) ", "1"), "0") + " from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.ProjTbl + ".CODE) where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and RBAN=0 and ITEMKUBU in(0,1)");


                // A seiban row is added from the top copied row only when none exists for the new
                // SEIBAN/BEDA; the list naming PDATE is passed to CopyDt2Dt. The NOT EXISTS clause
                // makes this run at most once per SEIBAN/BEDA.
                var BUSeib = new SeibanTable();
                if (BUProj.GetSQL("select * from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + " and RBAN=0 and NEXTEDA=0 and not exists(select SEIBAN from " + AppStartup.SeibTbl + " where SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda + ")", false))
                {
                    BUSeib.AddRow(true);
                    SqlHelper.CopyDt2Dt(BUProj, BUSeib, new List<string>() { "PDATE" });
                    BUSeib.HLevel = 3;
                    BUSeib.Post(true, false, true);
                }
                // The view is reloaded filtered to the new SEIBAN/BEDA before the commit, so it
                // shows the copied rows.
                MainDh.GetSiboriDataByLinkSQL(" SEIBAN=" + SqlHelper.QuoteValue(newSeiban) + " and BEDA=" + newBEda);

                CloseDPnl();

                SqlHelper.EndTrans(MessageTranslator.TransMsg(6846));
                succeeded = true;
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(6846), ex);
            }
            finally
            {
                if (succeeded)
                {
                    // Clears the inputs, restores the defaults of "0" for the source BEDA and "1"
                    // for both JEDA fields, and makes the new date field editable again with its
                    // normal background.
                    EditOrgSeiban._StrVal = "";
                    EditOrgBEda._StrVal = "0";
                    EditOrgNDate._StrVal = "";
                    EditOrgKVol._StrVal = "";
                    EditOrgJEda._StrVal = "1";
                    EditNewSeiban._StrVal = "";
                    EditNewBEda._StrVal = "";
                    EditNewNDate._StrVal = "";
                    EditNewNDate.EditDbEdt0.ReadOnly = false;
                    EditNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
                    EditNewKVol._StrVal = "";
                    EditNewJEda._StrVal = "1";
                }

            }

        }
        /// <summary>
        /// For each TeikTbl row with a non-null TEKIYOU, NEXTEDA equal to nextEda and PCODE equal
        /// to pCode (optionally restricted to JEDA jEdaFilter), builds a project row under
        /// parentJEda and then recurses into that row's children. On entry, result is reset to ""
        /// by each call and overwritten by every insert and by every recursive call, so it holds
        /// the latest outcome.
        /// </summary>
        private void CopyChildRows(string seiban, string bEda, string pDate, string nDate, int nextEda, decimal vol, string pCode, int teikJEda, int kahi, out string result, string jEdaFilter, int parentJEda, bool appendNew)
        {
            result = "";
            var BUTeik = new ItemLedger();
            var BUProj = new ProjectTable();
            var BUProj2 = new ProjectTable();
            TProjRc Proj;
            var BUScheV = new DataRowEditor();
            TItemMemoryRc ItemRc = default(TItemMemoryRc);
            // One buffer row is reused for every template row in this call; each iteration
            // overwrites its fields.
            BUProj.AddRow(true);
            // Holds the JEDA values already claimed in this call and excludes them from the next
            // lookup, so two template rows with the same CODE map to different existing rows.
            var usedJEdas = new List<string>();
            var jEdaCond = "";
            var targetCond = "";
            var excludeCond = "";
            if (TextExtensions.isNotNull(jEdaFilter))
            {
                jEdaCond = " and JEDA=" + jEdaFilter;
            }
            var existing = false;
            if (BUTeik.GetSQLw("select * from " + AppStartup.TeikTbl +
                               " where  " + SqlHelper.IsNotNull("TEKIYOU", false) + " and NEXTEDA=" + nextEda + " and PCODE=" + SqlHelper.QuoteValue(pCode) + jEdaCond))
            {
                do
                {
                    // CheckItemErrExit is called on each template row's CODE and BUMO before any
                    // of its data is used.
                    SqlHelper.CheckItemErrExit(BUTeik.Code, BUTeik.Bumo, AppStartup.Teigi.Teik.TableCaption);
                    SqlHelper.CopyDt2Dt(BUTeik, BUProj, null, false);
                    // Same ITEMKUBU rule as the update in OnCopyClick, applied to both the new row
                    // and the template row, which is posted back after the loop.
                    if (SqlHelper.GetItemRc(BUProj.Code, BUProj.Bumo, ref ItemRc, "", true))
                    {
                        if (TextExtensions.In(BUTeik.ItemKubu, new[] { 0, 1 }))
                        {
                            if (TextExtensions.In(ItemRc.ProjOnly, new[] { 1, 3 }))
                            {
                                BUProj.ItemKubu = 1;
                                BUTeik.ItemKubu = 1;
                            }
                            else
                            {
                                BUProj.ItemKubu = 0;
                                BUTeik.ItemKubu = 0;
                            }
                        }
                    }
                    existing = false;
                    // In append mode every row takes a fresh JEDA from the maxJEda field, which is
                    // shared across all recursion levels. Example: maxJEda 8 and three children
                    // give 8, 9 and 10.
                    if (appendNew)
                    {
                        BUProj.JobBranch = maxJEda;
                        maxJEda++;
                        BUProj.NextEda = parentJEda;
                    }
                    else
                    {
                        // Otherwise an existing RBAN 0 row with the same CODE is looked for. With
                        // a JEDA filter the match is on JEDA built from UiMessages.Large(1,
                        // parentJEda); without one, on NEXTEDA = parentJEda. A match keeps its
                        // JEDA and is not inserted again.
                        if (TextExtensions.isNotNull(jEdaFilter))
                        {
                            targetCond = " and JEDA=" + UiMessages.ConvS(UiMessages.Large(1, parentJEda));
                        }
                        else
                        {
                            targetCond = " and NEXTEDA=" + parentJEda;
                        }
                        if (usedJEdas.Count > 0)
                        {
                            excludeCond = " and (JEDA not in (" + TextExtensions.CommaText(usedJEdas) + "))";
                        }
                        else
                        {
                            excludeCond = "";
                        }
                        if (BUProj2.GetSQL("select JEDA,NEXTEDA from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.QuoteValue(seiban) + " and BEDA=" + bEda + targetCond + excludeCond + " and RBAN=0 and CODE=" + SqlHelper.QuoteValue(BUTeik.Code), false))
                        {
                            existing = true;
                            BUProj.JobBranch = BUProj2.JobBranch;
                        }
                        else
                        {
                            BUProj.JobBranch = maxJEda;
                            maxJEda++;
                            BUProj.NextEda = parentJEda;
                        }
                        if (!usedJEdas.Contains(UiMessages.ConvS(BUProj.JobBranch)))
                        {
                            usedJEdas.Add(UiMessages.ConvS(BUProj.JobBranch));
                        }
                    }
                    BUProj.Seiban = seiban;
                    BUProj.BEda = UiMessages.ConvI(bEda);
                    // Volumes multiply down the tree. Example: usage 2 under a parent volume of 3
                    // gives 6, and a grandchild with usage 4 gives 24.
                    BUProj.KeyVolume = BUTeik.UsageAmount * vol;
                    var NoteCale = SqlHelper.GetCaleNo(BUProj.Bumo);

                    // With a parent PDATE, the dates come from SetYPNDate using the lead time.
                    // Without one, NDATE is taken as given, and PDATE and YDATE are derived from
                    // it on the BUMO's calendar.
                    if (TextExtensions.isNotNull(pDate))
                    {
                        string yd, pd, nd;
                        projCalculator.SetYPNDate(BUProj.Bumo, BUProj.Vendor, BUProj.KeyVolume, pDate, BUTeik.Lead, 0, BUTeik.PeriodCode, 0, BUTeik.DisplayRounding, out yd, out pd, out nd, false);
                        BUProj.YDate = yd;
                        BUProj.PDate = pd;
                        BUProj.NDate = nd;
                    }
                    else
                    {
                        BUProj.NDate = nDate;
                        var q = UiMessages.CalcKouki(BUTeik.PeriodCode, 0, 0, BUProj.KeyVolume);
                        BUProj.PDate = UiMessages.OiageDate(BUProj.NDate, q, NoteCale);
                        BUProj.YDate = UiMessages.CalcYDate(BUProj.PDate, BUProj.NDate, SqlHelper.GetDenpPattern(BUProj.Vendor), BUTeik.DisplayRounding, NoteCale);
                    }
                    BUProj.ProvisionalFlag = kahi;
                    // Only rows without an existing match are inserted. Price and time are looked
                    // up only when all three are zero, using the lazily created closer and the
                    // shared slipRecord, which is cleared first.
                    if (!existing)
                    {
                        Proj = BUProj.All;
                        if (BUProj.Price == 0 && BUProj.DTime == 0 && BUProj.STime == 0)
                        {
                            slipRecord.Clear();
                            var KVol = SqlHelper.GetGku(BUProj.Vendor);
                            slipRecord.KBan = 0;
                            slipRecord.Code = BUProj.Code;
                            slipRecord.Bumo = BUProj.Bumo;
                            slipRecord.Vendor = BUProj.Vendor;
                            slipRecord.NDate = BUProj.NDate;
                            slipRecord.YDate = BUProj.YDate;
                            slipRecord.KVol = BUProj.KeyVolume;
                            if (closer == null)
                            {
                                closer = new AlneNix.SlipProcessor(SystemSettings);
                            }
                            if (closer.ReadJikaTank(KVol, ref slipRecord, true))
                            {
                                Proj.Price = slipRecord.Price;
                                Proj.DTime = slipRecord.DTime;
                                Proj.STime = slipRecord.STime;
                                Proj.TID = slipRecord.TID;
                            }
                        }
                        Proj.Tax = projCalculator.GetTaxForProj(Proj);
                        BUScheV.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(seiban, UiMessages.ConvI(bEda), parentJEda, 0, ""), false);
                        // The parent project row is loaded first because the check receives it
                        // together with the new row.
                        projCalculator.CheckOyaProjJissekiAri(BUScheV, Proj, null, true, false, -999, null);
                        // After a successful insert, projCalculator accumulates item, stock and
                        // section entries. Price and time entries are added only when non-zero.
                        if (BUProj.Insert(Proj))
                        {
                            projCalculator.AddItem(BUTeik, Proj.YDate, Proj.PDate, Proj.NDate);
                            projCalculator.AddZaik(BUTeik);
                            projCalculator.AddSect(BUTeik, true);
                            if (BUProj.Price != 0)
                            {
                                projCalculator.AddTank(BUProj);
                            }
                            if (BUProj.DTime != 0 || BUProj.STime != 0)
                            {
                                projCalculator.AddJika(BUProj);
                            }
                            result = "Ok";
                        }
                        else
                        {
                            result = "AddErr";
                        }
                        // The outcome is written into the template row's Description, which the
                        // Post after the loop stores.
                        BUTeik.Description = result;
                    }
                    // After a failed insert the subtree is skipped. Otherwise recursion follows
                    // the template's JobBranch as the next NEXTEDA and uses the new row's JEDA as
                    // the parent.
                    if (result != "AddErr")
                    {
                        CopyChildRows(seiban, bEda, BUProj.PDate, BUProj.NDate, BUTeik.JobBranch, BUProj.KeyVolume, pCode, BUTeik.JobBranch, kahi, out result, "", BUProj.JobBranch, appendNew);
                    }
                } while (BUTeik.Next());
                BUTeik.Post(true, false, true);
            }
            BUTeik.Free();

        }
    }
}
